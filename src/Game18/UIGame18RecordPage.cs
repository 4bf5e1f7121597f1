/*
 * Shows the details of one history record in two parallel layouts, a horizontal set of widgets and
 * a vertical set, and fills both with the same values. CreateBeforeInitializeH must run first. It
 * builds the symbol-to-sprite map, resets the item templates, hooks the close buttons, the
 * orientation change and global event 9, then sends a detail request. The reply arrives through
 * OnGlobalGameMsg, which hands the record to CreateRecordH; that fills the header texts and calls
 * AddScrollView for the base and free game rows. Both the record and orientation changes schedule
 * Update to resize the active scroll content a few frames later.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム18の履歴画面
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
namespace Game18
{
    /// <summary>
    /// UIGame18RecordPage
    /// </summary>
    /// <seealso cref="UnityEngine.MonoBehaviour" />
    public class UIGame18RecordPage : MonoBehaviour
    {
        /// <summary>
        /// 画面回転
        /// </summary>
        [SerializeField] UIWhirlScp m_WhirlScp;

        /// <summary>
        /// The close button prefab
        /// </summary>
#pragma warning disable CS0649
        [Header("Horizontal")] [SerializeField]
        Button m_CloseButton;

        /// <summary>
        /// The unique Id text prefab.
        /// </summary>
        [SerializeField] Text m_UniqueIdText;

        /// <summary>
        /// The game Id text prefab.
        /// </summary>
        [SerializeField] Text m_GameIdText;

        /// <summary>
        /// The player name text prefab.
        /// </summary>
        [SerializeField] Text m_PlayerNameText;

        /// <summary>
        /// The end balance text prefeb.
        /// </summary>
        [SerializeField] Text m_EndBalanceText;

        /// <summary>
        /// The bet text prefab.
        /// </summary>
        [SerializeField] Text m_BetText;

        /// <summary>
        /// The win score text prefab.
        /// </summary>
        [SerializeField] Text m_WinScoreText;

        /// <summary>
        /// The time text prefab.
        /// </summary>
        [SerializeField] Text m_TimeText;

        /// <summary>
        /// The base game item prefab.
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_BaseGameItem;

        /// <summary>
        /// The free game prefab.
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_FreeGamePrefab;

        /// <summary>
        /// The jackpot item.
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_JackpotItem;

        /// <summary>
        /// UIGame18RecordPageItemの Gambleのプレハブ
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_GamblePrefab;

        /// <summary>
        /// The scroll content prefab.
        /// </summary>
        [SerializeField] RectTransform m_ScrollContent;

        /// <summary>
        /// The close button prefab
        /// </summary>
        [Header("Vertical")] [SerializeField] Button m_CloseButtonV;

        /// <summary>
        /// The unique Id text prefab.
        /// </summary>
        [SerializeField] Text m_UniqueIdTextV;

        /// <summary>
        /// The game Id text prefab.
        /// </summary>
        [SerializeField] Text m_GameIdTextV;

        /// <summary>
        /// The player name text prefab.
        /// </summary>
        [SerializeField] Text m_PlayerNameTextV;

        /// <summary>
        /// The end balance text prefeb.
        /// </summary>
        [SerializeField] Text m_EndBalanceTextV;

        /// <summary>
        /// The bet text prefab.
        /// </summary>
        [SerializeField] Text m_BetTextV;

        /// <summary>
        /// The win score text prefab.
        /// </summary>
        [SerializeField] Text m_WinScoreTextV;

        /// <summary>
        /// The time text prefab.
        /// </summary>
        [SerializeField] Text m_TimeTextV;

        /// <summary>
        /// The base game item prefab.
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_BaseGameItemV;

        /// <summary>
        /// The free game prefab.
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_FreeGamePrefabV;

        /// <summary>
        /// The jackpot item.
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_JackpotItemV;

        /// <summary>
        /// UIGame18RecordPageItemの Gambleのプレハブ
        /// </summary>
        [SerializeField] UIGame18RecordPageItem m_GamblePrefabV;

        /// <summary>
        /// The scroll content prefab.
        /// </summary>
        [SerializeField] RectTransform m_ScrollContentV;

        #region Resource

        /// <summary>
        /// Scorll content sprites.
        /// </summary>
        [Header("Resource")]
        [Tooltip("It's index must be same with symbol key value")]
        [SerializeField]
        Sprite[] m_ScorllIconSprites;

        /// <summary>
        /// Jakpot sprites.
        /// </summary>
        [Tooltip("It's index must be same with jackpot enum")]
        [SerializeField]
        Sprite[] m_JakpotSprites;

        /// <summary>
        /// The card sprite.
        /// </summary>
        [SerializeField] private Sprite[] m_CardSprites;

        /// <summary>
        /// <see cref="Sprite"/>の辞書
        /// </summary>
        /// <remarks>
        /// keyはシンボル、または、図柄
        /// </remarks>
        private Dictionary<String, Sprite> _scrollIconDic;
        #endregion


        /// <summary>
        /// トランプのカード値
        /// </summary>
        int[] _carValue = new[]
        {
            33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45,
            1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13,
            17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29,
            49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61
        };

        /// <summary>
        /// 画面サイズの更新を行うまでのフレーム数
        /// </summary>
        int _updateContentSizeDetalFrame = -1;


        /// <summary>
        /// 横画面初期化
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="uniqueid"></param>
        internal void CreateBeforeInitializeH(string roomId, string uniqueid)
        {
            // The symbol map is built only when the sprite array is assigned and LocManager
            // returns shorthands; otherwise _scrollIconDic stays null, and that null is what the
            // item methods receive later.
            if (m_ScorllIconSprites != null)
            {
                string[] symbols = MonoSingleton<LocManager>.GetInstance().GetTelriVexShorthands();
                if (symbols != null)
                {
                    _scrollIconDic = new Dictionary<string, Sprite>();
                    for (int a = 0; a < symbols.Length; a++)
                    {
                        // The symbol at position a gets the sprite at the same position, so the
                        // sprite array must be ordered like the shorthand list and be at least as
                        // long; Dictionary.Add throws if a shorthand repeats.
                        _scrollIconDic.Add(symbols[a], m_ScorllIconSprites[a]);
                    }
                }
            }

            // Every item template of both layouts is reset before any data arrives; the null
            // checks let a layout leave any of its slots unassigned.
            if (m_BaseGameItem != null)
            {
                m_BaseGameItem.ResetTextIndex();
            }

            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.ResetTextIndex();
            }

            if (m_FreeGamePrefab != null)
            {
                m_FreeGamePrefab.ResetTextIndex();
            }

            if (m_FreeGamePrefabV != null)
            {
                m_FreeGamePrefabV.ResetTextIndex();
            }

            if (m_JackpotItem != null)
            {
                m_JackpotItem.ResetTextIndex();
            }

            if (m_JackpotItemV != null)
            {
                m_JackpotItemV.ResetTextIndex();
            }

            if (m_GamblePrefab != null)
            {
                m_GamblePrefab.ResetTextIndex();
            }

            if (m_GamblePrefabV != null)
            {
                m_GamblePrefabV.ResetTextIndex();
            }

            // Both close buttons call the same handler, so either layout closes the page.
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(this.OnClickClose);
            }

            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(this.OnClickClose);
            }

            if (m_WhirlScp != null)
            {
                m_WhirlScp.AddOrientationChangeListener(this.OnWhirl);
            }

            // Registers for global event 9; OnDestroy removes this same listener.
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGlobalGameMsg);


            // The detail query is serialized to JSON and then embedded as a string inside an outer
            // message with command 302, so the sent payload is JSON nested inside JSON.
            TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailCmd = new TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
            // Sub-command 19 is also the code OnGlobalGameMsg checks in the reply before building
            // the record.
            detailCmd.cmd = 19;
            detailCmd.body = new TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body();
            // A roomId or uniqueid that fails to parse leaves its field at 0 instead of throwing,
            // and the request is still sent.
            int.TryParse(roomId, out detailCmd.body.roomId);
            long.TryParse(uniqueid, out detailCmd.body.periode);
            string detailCmdJson = JsonUtility.ToJson(detailCmd);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG CSCMD_SLOT_MSG = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG()
            {
                cmd = 302,
                body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body()
                {
                    gameId = UIRoomSlotMachine.GameTelriVexId,
                    subMsgId = 19,
                    subMsg = detailCmdJson
                }
            };
            string json = JsonUtility.ToJson(CSCMD_SLOT_MSG);
            // The request is fire-and-forget here; nothing is returned, and the page stays empty
            // until the matching global message arrives.
            LMNetManager.SendRequest(json, false);
        }


        /// <summary>
        /// 横画面ゲーム記録
        /// </summary>
        /// <param name="endBalance">End balance.</param>
        /// <param name="uniqueId">UniqueId</param>
        /// <param name="record">Game record.</param>
        private void CreateRecordH(int endBalance,long uniqueId, TelriVexProto.GameRecord record)
        {
            // With no record, nothing is filled and no resize is scheduled.
            if (record == null)
            {
                return;
            }

            if (m_UniqueIdText != null)
            {
                m_UniqueIdText.text = uniqueId.ToString();
            }

            if (m_UniqueIdTextV != null)
            {
                m_UniqueIdTextV.text = uniqueId.ToString();
            }

            // The game id is formatted once and shared by both layouts; the same string variable
            // is then reused for the win score and the time.
            string str = StringHelper.ParseGRID(record.gi);
            if (m_GameIdText != null)
            {
                m_GameIdText.text = str;
            }

            if (m_GameIdTextV != null)
            {
                m_GameIdTextV.text = str;
            }

            if (m_PlayerNameText != null)
            {
                m_PlayerNameText.text = record.pe;
            }

            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = record.pe;
            }

            if (m_EndBalanceText != null)
            {
                m_EndBalanceText.text = endBalance.ToString();
            }

            if (m_EndBalanceTextV != null)
            {
                m_EndBalanceTextV.text = endBalance.ToString();
            }

            // The win amount goes through MoneyFormat.Format and gets the " coin" suffix, the same
            // suffix used for the bet text.
            str = MoneyFormat.Format(record.we) + " coin";
            if (m_WinScoreText != null)
            {
                m_WinScoreText.text = str;
            }

            if (m_WinScoreTextV != null)
            {
                m_WinScoreTextV.text = str;
            }

            // The timestamp is in seconds since 1970. The seconds are added to the UTC epoch and
            // the result is moved into the device's local zone, so the time is shown in local time.
            str = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(record.tp).ToLocalTime()
                .ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
            {
                m_TimeText.text = str;
            }

            if (m_TimeTextV != null)
            {
                m_TimeTextV.text = str;
            }

            AddScrollView(record.be, record.ft, record.go, record.jn);

            // The resize is scheduled for two frames later, and Update acts on the first frame
            // after that. Called at frame 100, the value is 102 and the heights are summed at
            // frame 103, after the rows made by AddScrollView have existed for several frames.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// 一つスクロール欄を追加する
        /// </summary>
        /// <param name="baseGameMaterial">Base game material.</param>
        /// <param name="freeGames">Free games.</param>
        /// <param name="gamble">Gamble.</param>
        /// <param name="jackpot">Jackpot.</param>
        private void AddScrollView(string baseGameMaterial, string[] freeGames, string[] gamble, string jackpot)
        {
            // An empty base game string resets both base items and returns, so the free game rows
            // and the bet text are never filled for that record.
            if (string.IsNullOrEmpty(baseGameMaterial))
            {
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.ResetTextIndex();
                }

                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.ResetTextIndex();
                }

                return;
            }
            else
            {
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.SetDataRootActive();
                }

                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.SetDataRootActive();
                }
            }

            TelriVexProto.BaseGameRecord baseGame = JsonUtility.FromJson<TelriVexProto.BaseGameRecord>(baseGameMaterial);
            // The stored bet is divided by 10 before display and before being passed to the items
            // as the rate; a stored 250 becomes 25 and is shown as "25 coin".
            float convertBet = baseGame.bet / 10f;
            if (m_BetText != null)
            {
                //記録画面から入ったベット額と実際の賭け額に違いがあるので書き換えるようにする
                m_BetText.text = convertBet.ToString() + " coin";
            }

            if (m_BetTextV != null)
            {
                // The vertical label copies the horizontal label's text, so it depends on the
                // horizontal bet having been written just above.
                var str = m_BetText.text;
                m_BetTextV.text = str;
            }

            //真ん中スクロールに入る
            if (m_BaseGameItem != null)
            {
                // The base item receives the converted bet and the symbol map, which is null if
                // the map was not built during initialization.
                m_BaseGameItem.ShowBaseGameRecord(convertBet, baseGame,  _scrollIconDic);
            }

            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.ShowBaseGameRecord(convertBet, baseGame, _scrollIconDic);
            }

            // Free games are read only when the base record says a free game was triggered and the
            // array is present.
            if (baseGame.FreeGame && freeGames != null)
            {
                //解析
                long  freeGameWinScoreSum = 0,totalWinScore=0;

                int rewardCount = 0;
                // Each non-empty entry is cloned once per layout. The loop index, not a count of
                // non-empty entries, is passed along, so a skipped entry still keeps its index
                // slot.
                for (int i = 0; i < freeGames.Length; i++)
                {
                    if (string.IsNullOrEmpty(freeGames[i]))
                    {
                        continue;
                    }

                    TelriVexProto.FreeGameRecord freeGameRecord =
                        JsonUtility.FromJson<TelriVexProto.FreeGameRecord>(freeGames[i]);
                    if (m_FreeGamePrefab != null)
                    {
                        // Only the horizontal clone's returned win is summed. The vertical clone
                        // shows the same record, and its return value is dropped so the win is not
                        // counted twice. If the horizontal template is missing, the sum stays 0.
                        freeGameWinScoreSum += CreateFreeGameH(convertBet, m_FreeGamePrefab,freeGameRecord, i);
                    }

                    if (m_FreeGamePrefabV != null)
                    {
                        CreateFreeGameH(convertBet, m_FreeGamePrefabV, freeGameRecord, i);
                    }

                    //追加したフリーゲームで追加した報酬は数えないようにする
                    if (rewardCount< freeGameRecord.cft)
                    {
                        // tcfs is added only when cft rises above the highest value seen so far.
                        // For cft values 1, 1, 2, the first and third records are added and the
                        // second is skipped.
                        rewardCount = freeGameRecord.cft;
                        totalWinScore += freeGameRecord.tcfs;
                    }
                }

                // Both totals are shown after the loop, once every free game clone has been
                // created.
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.ShowCollectionGetNumMsg(freeGameWinScoreSum,totalWinScore);
                }

                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.ShowCollectionGetNumMsg(freeGameWinScoreSum, totalWinScore);
                }
            }
        }

        /// <summary>
        /// フリーゲームの勝利金額の概要を作る
        /// (倍率適応以外)
        /// </summary>
        /// <param name="rate"></param>
        /// <param name="freegameItem"></param>
        /// <param name="freeGameRecord"></param>
        /// <param name="callIndex"></param>
        /// <returns></returns>
        private long  CreateFreeGameH(float rate, UIGame18RecordPageItem freegameItem, TelriVexProto.FreeGameRecord freeGameRecord, int callIndex)
        {
            // Clones the template under the template's own parent, so the copy lands in the same
            // scroll content.
            try
            {
                Transform miniItem = GameObject.Instantiate(freegameItem.gameObject, freegameItem.gameObject.transform.parent).transform;
                // Entry i is placed at sibling position i + 2, after the first two children;
                // entries 0, 1 and 2 become children 2, 3 and 4 in array order.
                miniItem.SetSiblingIndex(callIndex+2);
                // Only the clone is activated; the template keeps its own active state and is
                // reused for the next entry.
                miniItem.gameObject.SetActive(true);

             return  miniItem.GetComponent<UIGame18RecordPageItem>().ShowFreeGameRecord(rate, freeGameRecord,
                    _scrollIconDic);
            }
            catch (System.Exception)
            {
                // Any exception while cloning or filling makes this entry contribute 0 to the sum,
                // and the loop in AddScrollView continues with the next entry.
                return 0;
            }
        }


        #region 画面の大きさの計算を行う

        //--------------------------------------------------
        //画面の大きさの計算を行う
        //--------------------------------------------------

        private void Update()
        {
            // -1 means no resize is pending; CreateRecordH and OnWhirl set a target frame.
            if (_updateContentSizeDetalFrame != -1)
            {
                if (_updateContentSizeDetalFrame < Time.frameCount)
                {
                    // Only the content of the current orientation is resized; the other one is
                    // recalculated when OnWhirl schedules a new pass after a rotation.
                    if (m_WhirlScp.CurMode == UIWhirlScp.WindowsMode.Horizontal)
                    {
                        if (m_ScrollContent != null)
                        {
                            // The width is kept and the height is rebuilt as the sum of the child
                            // heights. childCount includes inactive children, so every child's
                            // height counts, and each child is cast to RectTransform.
                            Vector2 contentSize = m_ScrollContent.sizeDelta;
                            contentSize.y = 0;
                            for (int a = 0; a < m_ScrollContent.childCount; a++)
                            {
                                contentSize.y += (m_ScrollContent.GetChild(a).transform as RectTransform).sizeDelta.y;
                            }
                            m_ScrollContent.sizeDelta = contentSize;
                        }
                    }
                    else
                    {
                        if (m_ScrollContentV != null)
                        {
                            Vector2 contentSize = m_ScrollContentV.sizeDelta;
                            contentSize.y = 0;
                            for(int a = 0; a < m_ScrollContentV.childCount; a++)
                            {
                                contentSize.y += (m_ScrollContentV.GetChild(a).transform as RectTransform).sizeDelta.y;
                            }
                            m_ScrollContentV.sizeDelta = contentSize;
                        }
                    }

                    // The flag is reset after one pass, so the sum is computed once per
                    // scheduling.
                    _updateContentSizeDetalFrame = -1;
                }
            }
        }

        #endregion



        #region トランプのカード

        
        /// <summary>
        /// トランプのカード
        /// </summary>
        /// <param name="card_V"></param>
        /// <returns></returns>
        private Sprite GetCardResultSprite(int card_V)
        {
            // Starting at 0 means a value missing from the table maps the same way as the first
            // entry.
            int cnt = 0;
            for (int i = 0; i < _carValue.Length; i++)
            {
                if (_carValue[i] == card_V)
                {
                    cnt = i;
                    break;
                }
            }

            // The table is four rows of 13; div is the row and modit the position within it. The
            // sprite index interleaves the rows as position times 4 plus row, so value 2, at table
            // index 14, gives row 1, position 1 and sprite 5.
            int div = cnt / 13;
            int modit = cnt % 13;

            int card_index = modit * 4 + div;
            // Clamping keeps the index inside the sprite array when it holds fewer than 52
            // sprites.
            card_index = Mathf.Clamp(card_index, 0, this.m_CardSprites.Length - 1);
            return this.m_CardSprites[card_index];
        }

        /// <summary>
        /// トランプのカードのシンボルから相当するスプライトを返します
        /// </summary>
        /// <param name="card_V"></param>
        /// <returns></returns>
        private Sprite GetCardSprites(int card_V)
        {
            // Uses the same lookup and index formula as GetCardResultSprite, with the same
            // fallback to index 0 for an unknown value.
            int cnt = 0;
            for (int i = 0; i < this._carValue.Length; i++)
            {
                if (this._carValue[i] == card_V)
                {
                    cnt = i;
                    break;
                }
            }

            int div = cnt / 13;
            int modit = cnt % 13;

            int card_index = modit * 4 + div;
            card_index = Mathf.Clamp(card_index, 0, this.m_CardSprites.Length - 1);
            return this.m_CardSprites[card_index];
        }

        #endregion


        #region リトライのデリゲート

        /// <summary>
        /// グローバルメッセージでのゲーム情報が来た場合
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="obj"></param>
        private void OnGlobalGameMsg(int msgId, object obj)
        {
            // The type must match SocketProtoParser exactly; any other payload, including a
            // subclass, is ignored.
            if (obj.GetType() != typeof(SocketProtoParser))
            {
                return;
            }

            SocketProtoParser p = (SocketProtoParser) obj;
            if (p.nc == 19)
            {
                // Only reply code 19, matching the sub-command sent in CreateBeforeInitializeH,
                // fills the page from the payload body.
                CreateRecordH(p.pl.body.roomId, p.pl.body.periode, p.pl.body.recode);
            }
        }

        /// <summary>
        /// 閉じられる際
        /// </summary>
        private void OnClickClose()
        {
           // Closing goes through UIManager with this page's path rather than destroying the
           // object here.
           UIManager.ClosePage(UIManager.UIGame18RecordPagePath);
        }


        /// <summary>
        /// 画面の回転
        /// </summary>
        void OnWhirl(UIWhirlScp.WindowsMode tate)
        {
            // The new orientation is not used. The rotation only reschedules the resize, so Update
            // sums the children of the content that is now active.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
            return;
        }
        #endregion

        /// <summary>
        /// オブジェクトが消されるとき
        /// </summary>
        private void OnDestroy()
        {
            // Removes the close handlers added in CreateBeforeInitializeH.
            if(m_CloseButton != null)
    {
            m_CloseButton.onClick.RemoveListener(this.OnClickClose);
    }

    if(m_CloseButtonV != null)
    {
            m_CloseButtonV.onClick.RemoveListener(this.OnClickClose);
    }

    // The global listener is removed only when GetInstanceWithoutCreate returns an instance.
    if(MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
    {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGlobalGameMsg);
    }
}

    }
}
