/*
 * Shows the details of one past round of game 21 on a record page that keeps a horizontal and a
 * vertical layout side by side, and every display step writes to both. SetInfo or
 * SetVeriticalHData hooks up the close buttons, clears the fields, subscribes OnSingleGameToggle
 * to event 9 and sends a detail query wrapped in a global game message. The reply comes back
 * through that event, and UpdateSingleHisData writes the summary texts and adds one row for the
 * base game and one row per free game. Each row is parsed from JSON and cloned from a hidden
 * template in each layout. Adding rows or changing orientation sets a target frame, and Update
 * later sums the row heights into the active scroll content. Each method whose name begins with
 * lowercase ins repeats the body of another method here.
 */
using BirdsPartyProto;
using Renrinex.Minigame;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// The UI fields come in two parallel sets, one per layout. m_WhirlScp.CurMode only decides
    /// which scroll content Update resizes; both sets are always filled.
    /// </summary>
    internal sealed class UIGame21RecordPage : MonoBehaviour
    {
        /// <summary>
        /// Id of the GlobalEventNotify event that SetInfo subscribes to and OnDestroy unsubscribes
        /// from; the detail reply is delivered under it.
        /// </summary>
        private const int RoomHistoryDetailResEvent = 9;
        /// <summary>
        /// Used twice in one request: as cmd of the inner query and as subMsgId of the outer
        /// envelope that carries it.
        /// </summary>
        private const int QueryRoomHistoryDetailMsgId = 17;
        /// <summary>
        /// cmd of the outer envelope built in SetInfo and SetVeriticalHData.
        /// </summary>
        private const int SingleGameGlobalMsgCmd = 302;
        /// <summary>
        /// Written as gameId into the outer envelope body.
        /// </summary>
        private const string BirdsPartyGameId = "21";

        /// <summary>
        /// Provides the current orientation mode (0 selects the horizontal content in Update) and
        /// the orientation-change callbacks registered in Start.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhirlScp;

        [Header("Horizontal")]
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Text m_UniqueIdText;
        [SerializeField]
        private Text m_GameIdText;
        [SerializeField]
        private Text m_PlayerNameText;
        [SerializeField]
        private Text m_EndBalanceText;
        [SerializeField]
        private Text m_TotalBetText;
        [SerializeField]
        private Text m_WinScoreText;
        [SerializeField]
        private Text m_TimeText;
        /// <summary>
        /// Template row: ClearInfo hides it, and each record row is a clone placed under the same
        /// parent and then activated.
        /// </summary>
        [SerializeField]
        private GameObject m_DataItemPrefabGo;
        /// <summary>
        /// Update recomputes its height as the sum of its children's heights; the width is left
        /// unchanged.
        /// </summary>
        [SerializeField]
        private RectTransform m_ScrollContent;

        [Header("Vertical")]
        [SerializeField]
        private Button m_CloseButtonV;
        [SerializeField]
        private Text m_UniqueIdTextV;
        [SerializeField]
        private Text m_GameIdTextV;
        [SerializeField]
        private Text m_PlayerNameTextV;
        [SerializeField]
        private Text m_EndBalanceTextV;
        [SerializeField]
        private Text m_TotalBetTextV;
        [SerializeField]
        private Text m_WinScoreTextV;
        [SerializeField]
        private Text m_TimeTextV;
        /// <summary>
        /// Vertical counterpart of m_DataItemPrefabGo; each row is cloned from both templates.
        /// </summary>
        [SerializeField]
        private GameObject m_DataItemPrefabGoV;
        /// <summary>
        /// Vertical counterpart of m_ScrollContent; Update resizes it when CurMode is not 0.
        /// </summary>
        [SerializeField]
        private RectTransform m_ScrollContentV;

        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_SpriteRes;

        /// <summary>
        /// -1 means no resize is pending. Any other value is a frame number; Update resizes the
        /// content once Time.frameCount has passed it, then resets the field to -1.
        /// </summary>
        private int _updateContentSizeDetalFrame = -1;

        /// <summary>
        /// Removes the two close-button handlers and the event handler added by SetInfo.
        /// GetInstanceWithoutCreate is used so that tearing down the page does not create the
        /// notifier.
        /// </summary>
        private void OnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(OnClickClose);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(OnClickClose);
            }

            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(RoomHistoryDetailResEvent, OnSingleGameToggle);
            }
        }

        /// <summary>
        /// Same body as InsPlayMessageAddLine2.
        /// </summary>
        private void insPlayMessageAddLine2(string[] ginfos)
        {
            if (ginfos == null || ginfos.Length == 0)
                return;

            string strWin = MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_FREEGAME_WIN);
            for (int i = 0; i < ginfos.Length; ++i)
            {
                string title = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_FREEGAME_TITLE), i + 1, ginfos.Length);
                InsatantiateChild(ginfos[i], title, strWin, 0);
            }
        }

        /// <summary>
        /// Adds one row per free-game JSON string. Each title is filled with the 1-based index and
        /// the total, so three entries give the pairs (1,3), (2,3) and (3,3).
        /// </summary>
        private void InsPlayMessageAddLine2(string[] ginfos)
        {
            if (ginfos == null || ginfos.Length == 0)
                return;

            // The win label is fetched once and shared by every row; only the titles differ.
            string strWin = MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_FREEGAME_WIN);
            for (int i = 0; i < ginfos.Length; ++i)
            {
                string title = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_FREEGAME_TITLE), i + 1, ginfos.Length);
                // Passes 0 as the free-game total, so InsatantiateChild never adds the free-game
                // count line to these rows.
                InsatantiateChild(ginfos[i], title, strWin, 0);
            }
        }

        /// <summary>
        /// Same body as OnClickClose.
        /// </summary>
        private void insOnClickClose()
        {
            UIManager.ClosePage(UIManager.UIGame21RecordPagePath);
        }

        /// <summary>
        /// Adds the base-game row from the record's base JSON. A null or empty string adds no row.
        /// </summary>
        private void InsPlayMessageAddLine1(string message, int freegameCount)
        {
            if (string.IsNullOrEmpty(message))
                return;

            string title = MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            string strwin = MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_BASEGAME_WIN);

            // Passes the number of free-game entries, so the base row can show the free-game line
            // when its graph has isFreeGame set.
            InsatantiateChild(message, title, strwin, freegameCount);
        }

        /// <summary>
        /// Same body as OnReposition.
        /// </summary>
        private void insOnReposition(UIWhirlScp.WindowsMode state)
        {
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// Resizes the active scroll content after the delay set by OnRecord, UpdateSingleHisData
        /// or OnReposition, so the new or re-laid-out rows have their sizes before they are summed.
        /// </summary>
        private void Update()
        {
            // Scheduled at frame 100, the field holds 102, and this runs on frame 103, the first
            // frame after 102.
            if (_updateContentSizeDetalFrame != -1 && _updateContentSizeDetalFrame < Time.frameCount)
            {
                // Mode 0 resizes the horizontal content; any other mode resizes the vertical one.
                if (m_WhirlScp.CurMode == 0)
                {
                    if (m_ScrollContent != null)
                    {
                        Vector2 vecCont = m_ScrollContent.sizeDelta;
                        // The height restarts at 0 and becomes the sum of every child's height.
                        // childCount also counts inactive children.
                        vecCont.y = 0;
                        for (int i = 0; i < m_ScrollContent.childCount; i++)
                        {
                            vecCont.y += (m_ScrollContent.GetChild(i).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContent.sizeDelta = vecCont;
                    }
                }
                else
                {
                    if (m_ScrollContentV != null)
                    {
                        Vector2 vecCont = m_ScrollContentV.sizeDelta;
                        vecCont.y = 0;
                        for (int i = 0; i < m_ScrollContentV.childCount; i++)
                        {
                            vecCont.y += (m_ScrollContentV.GetChild(i).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContentV.sizeDelta = vecCont;
                    }
                }

                // Cleared so the resize runs once per scheduling.
                _updateContentSizeDetalFrame = -1;
            }
        }

        /// <summary>
        /// Handler for event 9. It accepts only an argument whose runtime type is exactly
        /// Game21AckMsg; a derived type is rejected by the GetType comparison.
        /// </summary>
        private void OnSingleGameToggle(int message, object argObject)
        {
            if (argObject.GetType() != typeof(Game21AckMsg))
                return;

            Game21AckMsg ack = (Game21AckMsg)argObject;

            if (ack.gid == 17)
            {
                // Arguments are taken from the reply body in this order: periode becomes the
                // displayed unique id, recode is the record, and roomId fills the endBalance
                // parameter.
                UpdateSingleHisData(ack.message.body.periode, ack.message.body.recode, ack.message.body.roomId);
            }
        }

        /// <summary>
        /// Same steps as UpdateSingleHisData.
        /// </summary>
        private void OnRecord(long uniqueid, GameRecord record, int endBalance)
        {
            if (record == null)
                return;

            if (m_UniqueIdText != null)
                m_UniqueIdText.text = uniqueid.ToString();
            if (m_UniqueIdTextV != null)
                m_UniqueIdTextV.text = uniqueid.ToString();
            string str = StringHelper.ParseGRID(record.gi);
            if (m_GameIdText != null)
                m_GameIdText.text = str;
            if (m_GameIdTextV != null)
                m_GameIdTextV.text = str;
            if (m_PlayerNameText != null)
                m_PlayerNameText.text = record.pe;
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = record.pe;
            if (m_EndBalanceText != null)
                m_EndBalanceText.text = endBalance.ToString();
            if (m_EndBalanceTextV != null)
                m_EndBalanceTextV.text = endBalance.ToString();
            str = MoneyFormat.Format(record.we / 100) + " coin";
            if (m_WinScoreText != null)
                m_WinScoreText.text = str;
            if (m_WinScoreTextV != null)
                m_WinScoreTextV.text = str;
            // tp is taken as seconds since 1970 (UTC). The local offset in force at tp is applied.
            str = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(record.tp).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
                m_TimeText.text = str;
            if (m_TimeTextV != null)
                m_TimeTextV.text = str;
            str = (record.bet / 100).ToString() + " coin";
            if (m_TotalBetText != null)
                m_TotalBetText.text = str;
            if (m_TotalBetTextV != null)
                m_TotalBetTextV.text = str;

            this.InsPlayMessageAddLine1(record.be, record.ft.Length);
            this.InsPlayMessageAddLine2(record.ft);
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        private void OnReposition(UIWhirlScp.WindowsMode state)
        {
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        private void insPlayMessageAddLine1(string message, int freegameCount)
        {
            if (string.IsNullOrEmpty(message))
                return;

            string title = MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            string strwin = MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME17_RECORDS_BASEGAME_WIN);

            InsatantiateChild(message, title, strwin, freegameCount);
        }

        private void insOnSingleGameToggle(int message, object argObject)
        {
            if (argObject.GetType() != typeof(Game21AckMsg))
                return;

            Game21AckMsg ack = (Game21AckMsg)argObject;

            if (ack.gid == 17)
            {
                UpdateSingleHisData(ack.message.body.periode, ack.message.body.recode, ack.message.body.roomId);
            }
        }

        /// <summary>
        /// Same body as ClearInfo.
        /// </summary>
        private void insClearInfo()
        {
            m_UniqueIdText.text = string.Empty;
            m_GameIdText.text = string.Empty;
            m_PlayerNameText.text = string.Empty;
            m_EndBalanceText.text = string.Empty;
            m_TotalBetText.text = string.Empty;
            m_WinScoreText.text = string.Empty;
            m_TimeText.text = string.Empty;
            m_UniqueIdTextV.text = string.Empty;
            m_GameIdTextV.text = string.Empty;
            m_PlayerNameTextV.text = string.Empty;
            m_EndBalanceTextV.text = string.Empty;
            m_TotalBetTextV.text = string.Empty;
            m_WinScoreTextV.text = string.Empty;
            m_TimeTextV.text = string.Empty;
            m_DataItemPrefabGo.SetActive(false);
            m_DataItemPrefabGoV.SetActive(false);
        }

        /// <summary>
        /// Builds one record row from a JSON game graph and adds it to both layouts. If parsing
        /// yields null, no row is added.
        /// </summary>
        private void InsatantiateChild(string json, string title, string strwin, int freeGameCountTotal)
        {
            GameGraphEx gameGraph = JsonUtility.FromJson<GameGraphEx>(json);
            if (gameGraph == null)
                return;

            string[] descriptions;
            Sprite[] datas;
            int[] int_datas;

            var descList = new List<string>();

            // A win lists one icon and one number per winInfo entry, and the description shows
            // totalScore through the win format.
            if (gameGraph.isWin)
            {
                descList.Add(string.Format(strwin, gameGraph.totalScore));

                datas = new Sprite[gameGraph.winInfo.Length];
                int_datas = new int[gameGraph.winInfo.Length];
                for (int i = 0; i < gameGraph.winInfo.Length; i++)
                {
                    // Element 1 of each da array selects the icon and element 2 is the shown
                    // number, so each da needs at least three elements.
                    datas[i] = GetReward(gameGraph.winInfo[i].da[1]);
                    int_datas[i] = gameGraph.winInfo[i].da[2];
                }
            }
            else
            {
                // A loss reads the icons from the raw JSON text instead of the parsed object.
                descList.Add(MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME21_RECORD_BOTTXT_3));

                int_datas = new int[0];
                // Splitting on both "detail" and "]]" and taking part 1 keeps the text between
                // them. For input like {"isWin":false,"detail":[[1,2],[3,4]]} the parts are
                // {"isWin":false,", then ":[[1,2],[3,4, then }.
                string temp_detail = json.Split(new string[] { "detail", "]]" }, StringSplitOptions.RemoveEmptyEntries)[1];
                // Removing brackets, commas and the quote-colon pair leaves only the digits; the
                // example above becomes 1234.
                temp_detail = temp_detail.Replace("[", "").Replace("]", "").Replace(",", "").Replace("\":", "");
                datas = new Sprite[temp_detail.Length];
                // Every remaining character becomes one icon, so 1234 gives four icons and a value
                // written as 12 would give two, 1 and 2.
                for (int i = 0; i < temp_detail.Length; i++)
                {
                    datas[i] = GetReward(temp_detail[i] - 48); //還停留在ascii値
                }
            }

            // The free-game count line is added only when a positive total was passed, which
            // happens only for the base row, and the graph is marked as a free game.
            if (freeGameCountTotal > 0 && gameGraph.isFreeGame)
            {
                string s = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME21_RECORD_BOTTXT_2), freeGameCountTotal, gameGraph.freeGameOverride);
                descList.Add(s);
            }

            descriptions = descList.ToArray();

            // The same row data goes to both layouts so that switching orientation shows the same
            // list.
            InsatantiateChild(m_DataItemPrefabGo, gameGraph.isWin, title, descriptions, datas, int_datas);
            InsatantiateChild(m_DataItemPrefabGoV, gameGraph.isWin, title, descriptions, datas, int_datas);
        }

        /// <summary>
        /// Clones the template under its own parent, activates the clone and fills it through
        /// UIGame21RecordPageItem. A win gets the icons and numbers; a loss gets icons only.
        /// </summary>
        private void InsatantiateChild(GameObject target, bool isWin, string title, string[] descriptions, Sprite[] datas, int[] int_datas)
        {
            GameObject obj = GameObject.Instantiate<GameObject>(target, target.transform.parent);
            try
            {
                obj.gameObject.SetActive(true);

                UIGame21RecordPageItem itemScr = obj.GetComponent<UIGame21RecordPageItem>();
                if (isWin)
                {
                    itemScr.SetWinEffect(title, descriptions, datas, int_datas);
                }
                else
                {
                    itemScr.SetLoseEffect(title, descriptions, datas);
                }
            }
            catch (Exception ex)
            {
                // If anything fails while filling, the clone is destroyed so that no half-filled
                // row stays in the list.
                Debug.Log("Create child error. " + ex.Message);
                GameObject.Destroy(obj);
            }
        }

        /// <summary>
        /// Maps a 1-based value to the sprite array with a fallback to element 0. For example, 1
        /// returns element 0 and 3 returns element 2. With four sprites, both 0 and 5 fall outside
        /// the range and return element 0.
        /// </summary>
        private Sprite GetReward(int it)
        {
            it--; // transfrom to number
            if (it >= 0 && it < m_SpriteRes.Length)
            {
                return m_SpriteRes[it];
            }
            return m_SpriteRes[0];
        }

        /// <summary>
        /// Writes one record into both layouts, then adds its rows. A null record changes nothing,
        /// and each text field is written only if it is assigned.
        /// </summary>
        private void UpdateSingleHisData(long uniqueid, GameRecord record, int endBalance)
        {
            if (record == null)
                return;

            if (m_UniqueIdText != null)
                m_UniqueIdText.text = uniqueid.ToString();
            if (m_UniqueIdTextV != null)
                m_UniqueIdTextV.text = uniqueid.ToString();
            string str = StringHelper.ParseGRID(record.gi);
            if (m_GameIdText != null)
                m_GameIdText.text = str;
            if (m_GameIdTextV != null)
                m_GameIdTextV.text = str;
            if (m_PlayerNameText != null)
                m_PlayerNameText.text = record.pe;
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = record.pe;
            if (m_EndBalanceText != null)
                m_EndBalanceText.text = endBalance.ToString();
            if (m_EndBalanceTextV != null)
                m_EndBalanceTextV.text = endBalance.ToString();
            // The stored win and bet amounts are divided by 100 before being shown with the coin
            // suffix.
            str = MoneyFormat.Format(record.we / 100) + " coin";
            if (m_WinScoreText != null)
                m_WinScoreText.text = str;
            if (m_WinScoreTextV != null)
                m_WinScoreTextV.text = str;
            // tp counts seconds since 1970 UTC and is shown in local time, for example 2024/01/31
            // 08:05:09.
            str = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(record.tp).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
                m_TimeText.text = str;
            if (m_TimeTextV != null)
                m_TimeTextV.text = str;
            str = (record.bet / 100).ToString() + " coin";
            if (m_TotalBetText != null)
                m_TotalBetText.text = str;
            if (m_TotalBetTextV != null)
                m_TotalBetTextV.text = str;

            // The base row is added before the free-game rows, so it comes first among the
            // siblings. The ft array is read here for its length as well as below.
            this.InsPlayMessageAddLine1(record.be, record.ft.Length);
            this.InsPlayMessageAddLine2(record.ft);
            // Schedules the content resize for Update after the new rows exist.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// Same body as InsatantiateChild taking a GameObject.
        /// </summary>
        private void insInsatantiateChild(GameObject target, bool isWin, string title, string[] descriptions, Sprite[] datas, int[] int_datas)
        {
            GameObject obj = GameObject.Instantiate<GameObject>(target, target.transform.parent);
            try
            {
                obj.gameObject.SetActive(true);

                UIGame21RecordPageItem itemScr = obj.GetComponent<UIGame21RecordPageItem>();
                if (isWin)
                {
                    itemScr.SetWinEffect(title, descriptions, datas, int_datas);
                }
                else
                {
                    itemScr.SetLoseEffect(title, descriptions, datas);
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Create child error. " + ex.Message);
                GameObject.Destroy(obj);
            }
        }

        /// <summary>
        /// Starts loading one round. It adds the close handlers, clears the old texts, listens for
        /// the reply and sends the query.
        /// </summary>
        internal void SetInfo(string roomid, string periode)
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(OnClickClose);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(OnClickClose);
            }

            // Clearing happens before the request so that old texts do not stay visible while the
            // reply is pending.
            ClearInfo();
            // The listener must be in place before the request is sent, because the reply only
            // reaches this page through event 9.
            GlobalEventNotify.GetInstance().AddEventListener(RoomHistoryDetailResEvent, OnSingleGameToggle);
            CS_SUBS_QUERY_ROOM_HISTROY_DETAIL currentSingleGameMessage = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
            {
                cmd = QueryRoomHistoryDetailMsgId,
                body = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body()
            };
            // If parsing fails, TryParse leaves 0, so a roomid such as "abc" is sent as room 0;
            // periode is handled the same way.
            int.TryParse(roomid, out currentSingleGameMessage.body.roomId);
            long.TryParse(periode, out currentSingleGameMessage.body.periode);

            // The inner query is serialized first and embedded as the subMsg text, so the sent
            // request is JSON that contains JSON as a string.
            string currentSingleMessage = JsonUtility.ToJson(currentSingleGameMessage);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG currentGlobalMessage
                    = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG
                    {
                        cmd = SingleGameGlobalMsgCmd,
                        body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
                        {
                            gameId = BirdsPartyGameId,
                            subMsgId = QueryRoomHistoryDetailMsgId,
                            subMsg = currentSingleMessage
                        }
                    };
            string requestJsonString = JsonUtility.ToJson(currentGlobalMessage);
            LMNetManager.SendRequest(requestJsonString, false);
        }

        /// <summary>
        /// Same steps as SetInfo.
        /// </summary>
        internal void SetVeriticalHData(string roomid, string periode)
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(OnClickClose);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(OnClickClose);
            }

            ClearInfo();
            GlobalEventNotify.GetInstance().AddEventListener(RoomHistoryDetailResEvent, OnSingleGameToggle);
            CS_SUBS_QUERY_ROOM_HISTROY_DETAIL currentSingleGameMessage = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
            {
                cmd = QueryRoomHistoryDetailMsgId,
                body = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body()
            };
            int.TryParse(roomid, out currentSingleGameMessage.body.roomId);
            long.TryParse(periode, out currentSingleGameMessage.body.periode);

            string currentSingleMessage = JsonUtility.ToJson(currentSingleGameMessage);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG currentGlobalMessage
                    = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG
                    {
                        cmd = SingleGameGlobalMsgCmd,
                        body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
                        {
                            gameId = BirdsPartyGameId,
                            subMsgId = QueryRoomHistoryDetailMsgId,
                            subMsg = currentSingleMessage
                        }
                    };
            string requestJsonString = JsonUtility.ToJson(currentGlobalMessage);
            LMNetManager.SendRequest(requestJsonString, false);
        }

        /// <summary>
        /// Same body as OnDestroy.
        /// </summary>
        private void insOnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(OnClickClose);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(OnClickClose);
            }

            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(RoomHistoryDetailResEvent, OnSingleGameToggle);
            }
        }

        /// <summary>
        /// Same body as Start.
        /// </summary>
        private void insInitInfoH()
        {
            if (m_WhirlScp != null)
            {
                m_WhirlScp.AddOrientationChangeListener(OnReposition);
            }
        }

        /// <summary>
        /// Registers OnReposition so that every orientation change resizes the newly active scroll
        /// content.
        /// </summary>
        private void Start()
        {
            if (m_WhirlScp != null)
            {
                m_WhirlScp.AddOrientationChangeListener(OnReposition);
            }
        }

        /// <summary>
        /// Handler for both close buttons; it closes this page through UIManager.
        /// </summary>
        private void OnClickClose()
        {
            UIManager.ClosePage(UIManager.UIGame21RecordPagePath);
        }

        /// <summary>
        /// Same effect as Update, except that the content is picked once by mode before the heights
        /// are summed.
        /// </summary>
        private void insUpdate()
        {
            if (_updateContentSizeDetalFrame == -1 || _updateContentSizeDetalFrame >= Time.frameCount)
                return;

            RectTransform content = m_WhirlScp.CurMode == 0 ? m_ScrollContent : m_ScrollContentV;
            if (content != null)
            {
                Vector2 size = content.sizeDelta;
                size.y = 0;
                for (int i = 0; i < content.childCount; i++)
                {
                    size.y += (content.GetChild(i).transform as RectTransform).sizeDelta.y;
                }
                content.sizeDelta = size;
            }

            _updateContentSizeDetalFrame = -1;
        }

        /// <summary>
        /// Removes the orientation callback added in Start.
        /// </summary>
        private void UnregisterReposition()
        {
            if (m_WhirlScp != null)
            {
                m_WhirlScp.RemoveOrientationChangeListener(OnReposition);
            }
        }

        /// <summary>
        /// Empties all texts in both layouts and hides both templates. Unlike UpdateSingleHisData
        /// it does not check for null, so every field it touches must be assigned.
        /// </summary>
        private void ClearInfo()
        {
            m_UniqueIdText.text = string.Empty;
            m_GameIdText.text = string.Empty;
            m_PlayerNameText.text = string.Empty;
            m_EndBalanceText.text = string.Empty;
            m_TotalBetText.text = string.Empty;
            m_WinScoreText.text = string.Empty;
            m_TimeText.text = string.Empty;
            m_UniqueIdTextV.text = string.Empty;
            m_GameIdTextV.text = string.Empty;
            m_PlayerNameTextV.text = string.Empty;
            m_EndBalanceTextV.text = string.Empty;
            m_TotalBetTextV.text = string.Empty;
            m_WinScoreTextV.text = string.Empty;
            m_TimeTextV.text = string.Empty;
            // Hiding the templates means only the activated clones show as rows.
            m_DataItemPrefabGo.SetActive(false);
            m_DataItemPrefabGoV.SetActive(false);
        }

        /// <summary>
        /// Same body as GetReward.
        /// </summary>
        private Sprite insGetReward(int it)
        {
            it--;
            if (it >= 0 && it < m_SpriteRes.Length)
            {
                return m_SpriteRes[it];
            }
            return m_SpriteRes[0];
        }

        /// <summary>
        /// Same steps as InsatantiateChild taking JSON, with the loss text parsed in one
        /// expression.
        /// </summary>
        private void insInsatantiateChild(string json, string title, string strwin, int freeGameCountTotal)
        {
            GameGraphEx gameGraph = JsonUtility.FromJson<GameGraphEx>(json);
            if (gameGraph == null)
                return;

            Sprite[] datas;
            int[] int_datas;
            var descList = new List<string>();

            if (gameGraph.isWin)
            {
                descList.Add(string.Format(strwin, gameGraph.totalScore));

                int count = gameGraph.winInfo.Length;
                datas = new Sprite[count];
                int_datas = new int[count];
                for (int i = 0; i < count; i++)
                {
                    datas[i] = GetReward(gameGraph.winInfo[i].da[1]);
                    int_datas[i] = gameGraph.winInfo[i].da[2];
                }
            }
            else
            {
                descList.Add(MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME21_RECORD_BOTTXT_3));

                int_datas = new int[0];
                string detail = json.Split(new string[] { "detail", "]]" }, StringSplitOptions.RemoveEmptyEntries)[1]
                    .Replace("[", "").Replace("]", "").Replace(",", "").Replace("\":", "");
                datas = new Sprite[detail.Length];
                for (int i = 0; i < detail.Length; i++)
                {
                    datas[i] = GetReward(detail[i] - 48);
                }
            }

            if (freeGameCountTotal > 0 && gameGraph.isFreeGame)
            {
                descList.Add(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(ScriptLocalization.KEY_GAME21_RECORD_BOTTXT_2), freeGameCountTotal, gameGraph.freeGameOverride));
            }

            string[] descriptions = descList.ToArray();
            InsatantiateChild(m_DataItemPrefabGo, gameGraph.isWin, title, descriptions, datas, int_datas);
            InsatantiateChild(m_DataItemPrefabGoV, gameGraph.isWin, title, descriptions, datas, int_datas);
        }

        /// <summary>
        /// Same body as UnregisterReposition.
        /// </summary>
        private void insUnregisterReposition()
        {
            if (m_WhirlScp != null)
            {
                m_WhirlScp.RemoveOrientationChangeListener(OnReposition);
            }
        }
    }
}
