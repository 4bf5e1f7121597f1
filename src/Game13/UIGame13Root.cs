/*
 * Runs the client side of a three-dice betting table. It turns taps on table cells into bet
 * requests, applies the server's replies to local bet records, and pushes the results into the
 * chip, button, header, result and history widgets. Server game messages arrive as event 9 in
 * LS_blindMsgAck, which checks each message's logic sequence against LogicSeq and asks for a
 * resync instead of applying a message that is out of step. Bets are tracked per table cell (0-51)
 * in three dictionaries: this player's unconfirmed stakes, this player's confirmed stakes, and all
 * players' confirmed stakes. CalcTableIndexByType and TenthIndexToType convert between a cell and
 * a (bet type, start value) pair. MyStart registers the listeners and calls InitRoomInfo, which
 * rebuilds all of this state from the lobby's cached room-enter body; event 14 can trigger the
 * same rebuild later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SICBOProto;

namespace Game13
{
    // 骰宝
    public class UIGame13Root : MonoBehaviour
    {
        // 提示
        [SerializeField]
        private UIGame13TextInfo mTextInfoScp = null;
        //骰宝历史记录
        [SerializeField]
        private UIGame13DataHistory m_DataHishtoryScp = null;
        // 游戏记录面板 
        [SerializeField]
        private UIGame13DataRecord m_DataRecordScp = null;
        // 游戏规则
        [SerializeField]
        private UIGame13DataRule m_DataRuleScp = null;

        // 旋转
        [SerializeField]
        private UIGame13WhirlManager mWhirlMgScp = null;
        // 筹码管理
        [SerializeField]
        private UIGame13TableChips mTableChipsScp = null;
        // cmd
        [SerializeField]
        private UIGame13TableButtons mTableButtonsScp = null;
        //提示面板
        [SerializeField]
        private Game7.UIGame7Prompt mTableTipsScp = null;
        // 提示对话框 
        [SerializeField]
        private Game7.UIGame7Box mBoxInfoScp = null;
        //结果动画
        [SerializeField]
        private UIGame13Resulet mResultScp = null;
        /// <summary>
        /// Limit popup opened by ShowFloatingBox. Every use in this class is guarded by a Unity
        /// null check, so the field may be left unassigned in the scene without breaking rotation
        /// or cell taps.
        /// </summary>
        [SerializeField]
        private Game7.UIGame7FloatingBox m_FloatingBox = null;
        // 支付记录详情
        [SerializeField]
        private UIGame13PayHistroyItem mHistoryDetail = null;
        /// <summary>
        /// Payment-record list panel, filled by LS_queryHisPayRowAck. ShowPanel, OpenHistory and
        /// the switch to vertical layout in Update hide it whenever another history view takes
        /// over.
        /// </summary>
        [SerializeField]
        private UIGame13Payment m_DataHishtorysScp = null;
        /// <summary>
        /// Live video widget. MyStart starts it, and InitRoomInfo and LS_gameStartAck pass it the
        /// video address whenever the server sends a non-empty one.
        /// </summary>
        [SerializeField]
        private UILotteryLiveStream m_LiveStreamScp = null;

        // 艺术字: 确认下注
        [SerializeField]
        private Sprite mArtFontBetConfirmSpt = null;
        // 艺术字: 抽水
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt = null;
        // 艺术字: 请下注
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt = null;
        // 艺术字: 开始发牌
        [SerializeField]
        private Sprite mArtFontStartdealingSpt = null;
        // 牌类型
        [SerializeField]
        private Sprite[] m_CardTypeSpt = null;

        // 单例
        private static UIGame13Root _instances = null;

        #region 数据
        #region 数值(成员)
        // 是否第一次进入界面
        private bool IsFirst = true;
        /// <summary>
        /// Multipliers indexed by (int)OddsType. ShowFloatingBox reads them through LocalOdds,
        /// which InitRoomInfo points at this same array at its end. Until then LocalOdds is null
        /// and the popup receives -1 as its multiplier.
        /// </summary>
        private int[] _localOdds = new int[]{1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50};

        /// <summary>
        /// Handed out to other classes through SingleOdds.
        /// </summary>
        private float[] _singleODDS = new float[]{50.0f, 30.0f, 18.0f, 12.0f, 8.0f, 6.0f, 6.0f, 6.0f, 6.0f, 8.0f, 12.0f, 18.0f, 30.0f, 50.0f};
        // 1金币基础单位
        private long BaseOneChip = 1000;
        /// <summary>
        /// 闪烁的协程
        /// </summary>
        private Coroutine ShanshuoCor;

        // cur total count
        private int TotalCount = 80000;
        // cur count
        private int CurCount = 80000;

        // 赔率不低于10的下注类型
        private List<OddsType> CurTenWinType = new List<OddsType>();
        // 未确定筹码押注 Key :  betIndex Value : count
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        // 已确定筹码押注 Key :  betIndex Value : count
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        // 已确认筹码押注(所有玩家) Key :  betIndex Value : count
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        // 中奖区域
        private List<int> mWinGameBetLst = new List<int>() ;

        // 当前玩家信息
        private SICBOProto.ChairStatus CurPlayerInfo;

        /// <summary>
        /// The room's leopard rule, copied from gameStatus.leopardType on every InitRoomInfo.
        /// IsLeopard treats three equal dice as leopard. CanBetLeopard reads this value, and so
        /// does the total-sum rule in CalcBetTypeNum, which also runs when a stored result is
        /// replayed during InitRoomInfo.
        /// </summary>
        public LeopardType leoprardType;

        #endregion
        #region 骰宝游戏中的具有代表意义的数据成员

        // 玩家金币
        internal long PlayerJetton { get; private set; }
        // 当前下注
        internal long CurBet { get; private set; }
        // 单次下注筹码
        internal long OneChip { get; private set; }
        // 总押注(已确认)
        internal long TotalBet { get; private set; }
        // 未确认下注
        internal long UnConfirmBet { get; private set; }
        // 最小筹码
        internal int BlindMin { get; private set; }
        // 最大筹码
        internal int BlindMax { get; private set; }
        /// <summary>
        /// Set to -1 by InitRoomInfo.
        /// </summary>
        internal long CurGameIndex { get; private set; }
        /// <summary>
        /// Copied from blindShow in InitRoomInfo; the same array is also handed to the button bar's
        /// Init.
        /// </summary>
        internal int[] BlindShow { get; private set; }
        /// <summary>
        /// Per-type stake limits indexed by (int)OddsType, filled together with BlindMinLists.
        /// Every limit check in this class compares the combined stake on one cell with the bounds
        /// of that cell's type, and WarnBetType holds an index into both arrays.
        /// </summary>
        internal int[] BlindMaxLists { get; private set; }
        internal int[] BlindMinLists { get; private set; }
        // 赔率
        internal int[] LocalOdds { get; private set; }
        // 超出限额的下注类型, -1 表示无
        internal int WarnBetType { get; private set; }
        // 输赢
        internal long WinLose { get; private set; }
        // 从大厅跳转进来传入的参数
        internal string GameId { get; private set; }
        /// <summary>
        /// Taken from the room info in InitRoomInfo together with GameId.
        /// </summary>
        internal string RoomId { get; private set; }
        // cur logic seq.
        internal int LogicSeq { get; private set; }
        // 派发游戏ID
        internal string GameUniqueId { get; private set; }
        // 历史记录
        public SICBOProto.historyBallLists HistoryBalls { get; private set; }
        #endregion
        #endregion

        // 局部单例
        public static UIGame13Root Instance
        {
            // Awake sets this and OnDestroy clears it. It is therefore null before the object
            // wakes and after it is destroyed, and a second instance waking replaces the first.
            get { return _instances; }
        }

        /// <summary>
        /// Returns the array object itself, not a copy, so a caller that writes into it changes the
        /// values every other reader sees.
        /// </summary>
        internal float[] SingleOdds
        {
            get { return _singleODDS; }
        }

        /// <summary>
        /// Publishes this component as Instance as soon as Unity wakes it, before any external call
        /// to MyStart can reach it.
        /// </summary>
        private void Awake()
        {
            _instances = this;
        }

        /// <summary>
        /// Sends an empty undo request as sub-command 3. Nothing changes locally until the server's
        /// reply comes back through LS_blindMsgAck to LS_sendBetUndoAck.
        /// </summary>
        internal void BetUndo()
        {
            SC_SUBS_SEND_BET_UNDO BetInfo = new SC_SUBS_SEND_BET_UNDO();
            string param1 = JsonUtility.ToJson(BetInfo);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 3, param1);
        }

        /// <summary>
        /// Sends an empty clear request as sub-command 4. Local state changes only when
        /// LS_sendBetClearAck handles the reply.
        /// </summary>
        internal void BetClear()
        {
            SC_SUBS_SEND_BET_CLEAR BetInfo = new SC_SUBS_SEND_BET_CLEAR();
            string param1 = JsonUtility.ToJson(BetInfo);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 4, param1);
        }

        // 重复上一局下注
        internal void AlreadyRepeatBet()
        {
            // Sub-command 5. The reply reaches LS_sendSameGameAck, which replaces all pending bets
            // with the list the server returns.
            SC_SUBS_SEND_SAME_GAME BetInfo = new SC_SUBS_SEND_SAME_GAME();
            string param1 = JsonUtility.ToJson(BetInfo);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 5, param1);
        }

        /// <summary>
        /// Overload used only for bet-confirm messages (sub-command 2). The window check applies
        /// only when the confirm belongs to the logged-in account; another player's confirm simply
        /// adopts its sequence. A sequence passes when it equals LogicSeq or is one or two ahead.
        /// For example, with LogicSeq 10, a sequence of 10, 11 or 12 is stored and false is
        /// returned. A sequence of 9 or 13 sets LogicSeq to -1, passes the current real time plus 2
        /// to SendRevertAction, and returns true so the caller drops the message.
        /// </summary>
        private bool ProcessNeedRevertGame(int newSeq, string newPlayerid)
        {
            Debug.LogError("ISEQ:" + newSeq + ":" + LogicSeq);
            if (MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(newPlayerid) == 0)
            {
                if (LogicSeq != newSeq && LogicSeq != newSeq - 1 && LogicSeq != newSeq - 2)
                {
                    Debug.LogError("ProcessNeedRevertGame:" + newSeq + ":" + LogicSeq);
                    LogicSeq = -1;
                    LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2);
                    LMNetManager.UpdateRevert();
                    return true;
                }

            }
            LogicSeq = newSeq;
            return false;
        }

        /// <summary>
        /// Same window test without the player filter, used for every other sequenced sub-command.
        /// While LogicSeq is -1, only sequences -1, 0 and 1 pass, so larger sequences keep failing
        /// until LogicSeq is set again. InitRoomInfo does this from the room status.
        /// </summary>
        private bool ProcessNeedRevertGame(int v_curGameSeq)
        {
            Debug.LogError("ISEQ:" + v_curGameSeq + ":" + LogicSeq);
            if (LogicSeq != v_curGameSeq && LogicSeq != v_curGameSeq - 1 && LogicSeq != v_curGameSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + v_curGameSeq + ":" + LogicSeq);
                LogicSeq = -1;
                LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2);
                LMNetManager.UpdateRevert();
                return true;
            }

            LogicSeq = v_curGameSeq;
            return false;
        }

        /// <summary>
        /// 停止投注提示
        /// </summary>
        internal void BuGouSiChange()
        {
            // Shows mArtFontChipsBugouSpt for 2 seconds and plays the ROULETTE_NOMOREBET sound
            // key.
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_NOMOREBET));
        }

        /// <summary>
        /// Both popup helpers forward to the same prompt widget, mTableTipsScp, with a default
        /// duration of 2 seconds. Every tip and art-font sprite in this class goes through that one
        /// widget.
        /// </summary>
        internal void PopTipInfo(string v_Info, float v_Time = 2.0f)
        {
            mTableTipsScp.Show(v_Info, v_Time);
        }

        internal void PopArtFont(Sprite v_Sprite, float v_Time = 2.0f)
        {
            mTableTipsScp.Show(v_Sprite, v_Time);
        }

        /// <summary>
        /// 显示文本对应下划线
        /// </summary>
        /// <param name="curText"></param>
        internal void ShowUnderLine(Text curText)
        {
            try
            {
                // The width comes from the text's preferred width, so the line matches the
                // rendered string rather than the size of the text's RectTransform. The height is
                // fixed at 1.
                float wordWidth = curText.preferredWidth;
                // If the child is missing or is not a RectTransform, line is null and the next
                // statement throws. The catch below logs that instead of letting it propagate.
                RectTransform line = curText.transform.Find("image_underline") as RectTransform;
                line.sizeDelta = new Vector2(wordWidth, 1);
            }
            catch (System.Exception e)
            {
                Debug.LogError("add underline error.\n" + e.Message);
            }
        }

        /// <summary>
        /// 获取对应的牌型
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal Sprite GetCardTypeSprite(int index)
        {
            // The index is 1-based: index 1 reads element 0. An index of 0, or one above the array
            // length, throws IndexOutOfRangeException.
            index--;
            return m_CardTypeSpt[index];
        }

        internal void SetOneChip(long v_Chip)
        {
            // Zero and negative values are ignored, so OneChip keeps its previous amount, which is
            // 0 before the first valid call. SingleRepeatBet stakes exactly this amount per tap.
            if (v_Chip > 0)
            {
                Debug.LogError("setOneChipS:" + v_Chip);
                OneChip = v_Chip;
            }
        }

        /// <summary>
        /// 获取屏幕方向
        /// </summary>
        /// <returns></returns>
        internal ScreenType GetScreenType()
        {
            return mWhirlMgScp.GetScreenType();
        }

        internal void CloseFloatingBox()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        /// <summary>
        /// 登入消息通知初始化
        /// </summary>
        internal void MyStart()
        {
            // Widgets start first, then the background sound and the history panel, then the
            // listeners, then the room state. Event 9 carries game sub-commands into
            // LS_blindMsgAck; event 14 goes to LS_roomOverTimeAck, which may rebuild the room.
            mTableButtonsScp.MyStart();
            m_LiveStreamScp.MyStart();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_BG), true);
            OpenHistory();

            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventHandler(LS_blindMsgAck));
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventHandler(LS_roomOverTimeAck));
            // Resetting IsFirst makes the InitRoomInfo call below repeat its one-time setup:
            // title, horizontal screen and chip table Init.
            WarnBetType = -1;
            IsFirst = true;

            InitRoomInfo();
            // Dice-history request, sub-command 16. When room info is present, InitRoomInfo also
            // sends the same request through QueryPanelData, so LS_historyBallsAck may run twice.
            // Each run overwrites the panel's data.
            SC_SUBS_QUERY_BALL_HISTORY betIfno = new SC_SUBS_QUERY_BALL_HISTORY();
            string param1 = JsonUtility.ToJson(betIfno);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 16, param1);
            // Empties the lobby's cached message list after the room state has been loaded from
            // the cached room-enter body.
            MonoSingleton<LobbyManager>.GetInstance().GetCacheMsgList().Clear();
            m_DataRecordScp.Init();
        }

        /// <summary>
        /// 销毁
        /// </summary>
        private void OnDestroy()
        {
            // Looks up the notifier without creating it and checks it for null. The handlers are
            // then removed under the same event ids, 9 and 14, that MyStart registered.
            if (null != MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, new GlobalEventHandler(LS_blindMsgAck));
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, new GlobalEventHandler(LS_roomOverTimeAck));
            }

            // Clearing the static makes Instance return null for any code that runs after
            // destruction.
            _instances = null;

            mTextInfoScp = null;
            m_DataHishtoryScp = null;
            m_DataRuleScp = null;

            mWhirlMgScp = null;

            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;

            CurPlayerInfo = null;
            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            CurTenWinType = null;
            mWinGameBetLst = null;

            ShanshuoCor = null;

            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_DataHishtorysScp = null;
            m_LiveStreamScp = null;
        }

        private void Update()
        {
            // Escape toggles the leave dialog: a press while it is open closes it, and otherwise
            // the dialog opens. Confirming the dialog runs LeaveCurrentScene.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.GetIsOpen())
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    mBoxInfoScp.ShowBox(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_BOX_TITLE_LEAVE),
                        MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_BOX_CONTENT_LEAVE),
                        new Game7.UIGame7Box.OnClick(LeaveCurrentScene));
                }
            }
            // Tilt switching is skipped on the Windows player and in the Windows editor.
            // Acceleration beyond ±0.8 on x requests vertical layout, and beyond ±0.8 on y
            // requests horizontal layout. Both tests run every frame, and each branch body runs
            // only when TryRotate returns true.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    if (mWhirlMgScp.TryRotate(ScreenType.VerticalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }

                        // Switching to vertical closes the limit popup and every side panel,
                        // including the payment list, and clears the button selection.
                        MonoSingleton<GameManager>.GetInstance().SetHorizontal(false);
                        m_DataHishtoryScp.Hide();
                        // 切换成竖屏关掉支付次级页面
                        m_DataHishtorysScp.Hide();
                        mTableButtonsScp.SelectPanel(PanelType.CloseAll);
                    }
                }

                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    if (mWhirlMgScp.TryRotate(ScreenType.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }

                        // Switching to horizontal closes the limit popup and reopens the history
                        // panel through OpenHistory.
                        MonoSingleton<GameManager>.GetInstance().SetHorizontal(true);

                        //横屏默认打开历史记录页面
                        OpenHistory();
                    }
                }
            }
        }

        /// <summary>
        /// 打开历史记录页面
        /// </summary>
        private void OpenHistory()
        {
            // Hides the payment list, shows the history panel in horizontal mode (vertical =
            // false) and marks History as selected. It runs at start and on each switch to
            // horizontal.
            m_DataHishtorysScp.Hide();
            m_DataHishtoryScp.Show(false);
            mTableButtonsScp.SelectPanel(PanelType.History);
        }

        /// <summary>
        /// 打开操作选项弹框
        /// </summary>
        internal void OpenOperateDialog()
        {
            // Shows the leave dialog with the Game7 text keys. Confirming runs LeaveCurrentScene,
            // the same callback the Escape key uses.
            mBoxInfoScp.ShowBox(MonoSingleton<LocManager>.GetInstance().GetText(Game7TextKey.KEY_GAME7_BOX_TITLE_LEAVE), MonoSingleton<LocManager>.GetInstance().GetText(Game7TextKey.KEY_GAME7_BOX_CONTENT_LEAVE), new Game7.UIGame7Box.OnClick(LeaveCurrentScene));
        }

        // 返回大厅
        private void LeaveCurrentScene()
        {
            // Records the lobby page to open and this game's id before the leave request goes out.
            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_NumbergamePage);
            MonoSingleton<GameManager>.GetInstance().SetLastGameServerId(GameId);
            // A pending game resync is dropped before the lobby request.
            LMNetManager.SendRevertAction(-1);
            // The leave request goes through LMNetManager.SendRequest as a room command (cmd 32),
            // not through the game-message channel the bet methods use.
            ClientProto.CS_CMD_ROOM_BACKLOBBY PackData = new ClientProto.CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = 32
            };
            string strParam = JsonUtility.ToJson(PackData);
            LMNetManager.SendRequest(strParam, false);
        }

        /// <summary>
        /// 打开面板, 返回面板是否打开
        /// </summary>
        internal bool ShowPanel(PanelType v_Type)
        {
            // Rule opens on its own and leaves the tab selection alone. History, Record and
            // Payment exclude each other: showing one hides the other two. Any other type hides
            // Rule and, in vertical layout, the three history views as well. The return value is
            // what the chosen panel's Show reports, and false for the default branch.
            bool isOpen = false;
            bool isVertical = mWhirlMgScp.GetScreenType() == ScreenType.VerticalScreen;
            if (v_Type == PanelType.Rule)
            {
                isOpen = m_DataRuleScp.Show(isVertical);
            }
            else
            {
                switch (v_Type)
                {
                    case PanelType.History:
                        isOpen = m_DataHishtoryScp.Show(isVertical);
                        m_DataRecordScp.Hide();
                        m_DataHishtorysScp.Hide();
                        break;
                    case PanelType.Record:
                        isOpen = m_DataRecordScp.Show(isVertical);
                        m_DataHishtoryScp.Hide();
                        m_DataHishtorysScp.Hide();
                        break;
                    case PanelType.Payment:
                        isOpen = m_DataHishtorysScp.Show(isVertical);
                        m_DataHishtoryScp.Hide();
                        m_DataRecordScp.Hide();
                        break;
                    default:
                        if (isVertical)
                        {
                            m_DataHishtoryScp.Hide();
                            m_DataRecordScp.Hide();
                            m_DataHishtorysScp.Hide();
                        }
                        m_DataRuleScp.Hide();
                        break;
                }
                // The tab selection is updated for every non-Rule type, including the default
                // branch.
                mTableButtonsScp.SelectPanel(v_Type);
            }
            return isOpen;
        }

        /// <summary>
        /// 查询面板对应的数据
        /// </summary>
        internal void QueryPanelData(PanelType v_Type, bool v_CheckOpen = true)
        {
            // With v_CheckOpen set, the query goes out only if ShowPanel reports that the panel
            // opened. Passing false skips ShowPanel entirely, so InitRoomInfo and the confirm and
            // result handlers can refresh data without changing the visible panel.
            if (v_CheckOpen && !ShowPanel(v_Type))
            {
                return;
            }
            // Dice history uses sub-command 16, record 13 and payment 14. Rule and any other type
            // send nothing.
            if (v_Type == PanelType.History)
            {
                SC_SUBS_QUERY_BALL_HISTORY queryInfo = new SC_SUBS_QUERY_BALL_HISTORY();
                string param1 = JsonUtility.ToJson(queryInfo);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 16, param1);
            }
            else if (v_Type == PanelType.Record)
            {
                SC_SUBS_QUERY_HISTORY queryInfo = new SC_SUBS_QUERY_HISTORY();
                string param1 = JsonUtility.ToJson(queryInfo);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 13, param1);
            }
            if (v_Type == PanelType.Payment)
            {
                SC_SUBS_QUERY_ROW_HISTORY queryInfo = new SC_SUBS_QUERY_ROW_HISTORY();
                string param1 = JsonUtility.ToJson(queryInfo);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 14, param1);
            }
        }

        /// <summary>
        /// 查询支付记录详情
        /// </summary>
        internal void QueryHistoryDetail(int v_Index, string v_Title, int v_HistoryId)
        {
            // The detail panel is shown with its index and title before its data arrives. The
            // reply, sub-command 15, reaches LS_queryGamePayFloatingBoxACK, which fills the same
            // panel with bets, dice and game id.
            mHistoryDetail.gameObject.SetActive(true);
            mHistoryDetail.Show(v_Index, v_Title);
            OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail detailInfo = new OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail()
            {
                historyUniqueId = v_HistoryId
            };
            string param1 = JsonUtility.ToJson(detailInfo);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 15, param1);
        }

        /// <summary>
        /// 单点下注
        /// </summary>
        /// <param name="seatIdx"></param>
        internal void SingleRepeatBet(int seatIdx)
        {
            //1.Check local Data valid.
            if (CurPlayerInfo.jetton - UnConfirmBet - OneChip < 0)
            {
                // Reached when the stored balance minus the pending total minus one chip goes
                // negative. For example, jetton 1000, 900 pending and a chip of 200 give -100.
                // Only the tip is shown and no request is sent.
                PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_CHIPS_NOTENOUGT), 2.0f);
                return;
            }

            OddsType cur_bet_type = OddsType.enOdds_1In6;
            // Converts the cell into a bet type and start value. For example, cell 22 gives type
            // (OddsType)12 with start 9, and cell 47 gives enOdds_1In6 with start 2.
            int v_BetStart = TenthIndexToType(out cur_bet_type, seatIdx);

            Debug.LogFormat("bet type is : {0}, bet start is {1}.", cur_bet_type.ToString(), v_BetStart);
            //2.Check beted data old + new.
            long noConfirm = 0;
            // The projected stake on the cell is pending + confirmed + one chip, and it must lie
            // within the type's min and max. With min 10 and max 500, 450 already staked plus a
            // chip of 100 gives 550 and the limit tip. A first chip of 5 on an empty cell gives 5,
            // which fails the minimum.
            if (mUnConfirmNumberDic.ContainsKey(seatIdx))
            {
                noConfirm += mUnConfirmNumberDic[seatIdx];
            }
            if (mConfirmBeNumberDic.ContainsKey(seatIdx))
            {
                noConfirm += mConfirmBeNumberDic[seatIdx];
            }
            noConfirm = OneChip + noConfirm;
            if (BlindMinLists[(int)cur_bet_type] > noConfirm ||
                 noConfirm > BlindMaxLists[(int)cur_bet_type])
            {
                PopOkChangeGameDialog(seatIdx);
                return;
            }

            // Only the request is sent. The dictionaries, totals and balance change later, when
            // LS_sendBetAck handles the server's echo of this bet.
            CS_SUBS_SEND_BET playerBetInfo = new CS_SUBS_SEND_BET()
            {
                betType = cur_bet_type,
                betStart = v_BetStart,
                betCount = OneChip
            };
            string param1 = JsonUtility.ToJson(playerBetInfo);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 1, param1);
        }

        /// <summary>
        /// 确认下注
        /// </summary>
        internal void ConfirmBet()
        {
            // WarnBetType is -1 unless the last bet processed by AddBetChip left its cell outside
            // that type's limits. In that case the limits of that type are shown and sub-command 2
            // is not sent.
            if (WarnBetType == -1)
            {
                SC_SUBS_SEND_BET_CONFIRM playerBetInfo = new SC_SUBS_SEND_BET_CONFIRM();
                string param1 = JsonUtility.ToJson(playerBetInfo);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 2, param1);
            }
            else
            {
                string dest = MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_CONFIRM_ERROR);
                dest = string.Format(dest, SicboHelper.TransOddPrecision(BlindMinLists[WarnBetType]), SicboHelper.TransOddPrecision(BlindMaxLists[WarnBetType]));
                PopTipInfo(dest, 2.0f);
            }
        }

        /// <summary>
        /// 加倍下注
        /// </summary>
        internal void Send2XBet()
        {
            // Each pending cell is checked with its stake doubled, and the first cell outside its
            // limits shows the tip and stops the request. For example, 300 with a max of 500
            // doubles to 600. The server does the doubling itself, and LS_send2XBetAck applies it.
            foreach (KeyValuePair<int, long> betInfo in mUnConfirmNumberDic)
            {
                OddsType cur_bet_type;
                TenthIndexToType(out cur_bet_type, betInfo.Key);
                if (BlindMinLists[(int)cur_bet_type] > betInfo.Value * 2 || betInfo.Value * 2 > BlindMaxLists[(int)cur_bet_type])
                {
                    PopOkChangeGameDialog(betInfo.Key);
                    return;
                }
            }

            SC_SUBS_SEND_BET_2X PackData = new SC_SUBS_SEND_BET_2X();
            string param1 = JsonUtility.ToJson(PackData);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, 6, param1);
        }

        /// <summary>
        /// 点击下注区域显示限额浮框
        /// </summary>
        internal void ShowFloatingBox(int v_BetIndex, bool v_ShowBool, bool v_OpenState, Vector3 v_FloatingPos)
        {
            if (m_FloatingBox)
            {
                long begin = 0;
                long end = 0;
                float multi = -1.0f;
                OddsType cur_bet_type = OddsType.enOdds_1In6;
                // The limits and multiplier come from the cell's bet type. multi stays -1 until
                // InitRoomInfo has set LocalOdds.
                TenthIndexToType(out cur_bet_type, v_BetIndex);
                begin = BlindMinLists[(int)cur_bet_type];
                end = BlindMaxLists[(int)cur_bet_type];
                if (LocalOdds != null)
                {
                    multi = LocalOdds[(int)cur_bet_type];
                }
                m_FloatingBox.Show(v_FloatingPos, begin, end, multi, v_OpenState);
            }
        }

        internal bool CanBetLeopard(LeopardType v_Type)
        {
            // Returns true unless the room's leoprardType is EAT_EXCEPT_DICE or
            // EAT_EXCEPT_NUMBER_DICE.
            bool canBet = false;
            if (leoprardType != LeopardType.EAT_EXCEPT_DICE && leoprardType != LeopardType.EAT_EXCEPT_NUMBER_DICE)
            {
                canBet = true;
            }
            return canBet;
        }

        /// <summary>
        /// 是否为三个相同的骰子
        /// </summary>
        public bool IsLeopard(int[] v_Dice)
        {
            // Null, or any length other than 3, counts as not a triple.
            if (v_Dice == null || v_Dice.Length != 3)
            {
                return false;
            }
            if (v_Dice[0] == v_Dice[1] && v_Dice[0] == v_Dice[2])
            {
                return true;
            }
            return false;
        }

        private void PopOkChangeGameDialog(int v_Index)
        {
            // Puts the configured min and max of the cell's bet type, formatted by
            // SicboHelper.TransOddPrecision, into the confirm-error text and shows it as a
            // 2-second tip; no dialog or game change follows.
            OddsType cur_bet_type;
            TenthIndexToType(out cur_bet_type, v_Index);
            string dest = MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_CONFIRM_ERROR);
            dest = string.Format(dest, SicboHelper.TransOddPrecision(BlindMinLists[(int)cur_bet_type]), SicboHelper.TransOddPrecision(BlindMaxLists[(int)cur_bet_type]));
            PopTipInfo(dest, 2.0f);
        }

        private void LS_blindMsgAck(int F, object v_PackData)
        {
            // Makes two passes over subCmd. The first validates the logic sequence of sequenced
            // messages and may start a resync; the second dispatches to the handler. Sub-commands
            // 12, 13, 14, 15 and 16 carry no sequence check, so they always reach their handlers.
            SicboGameMessage PackData = (SicboGameMessage)v_PackData;
            bool needRevert = false;
            switch (PackData.subCmd)
            {
                case 1:
                    needRevert = ProcessNeedRevertGame(PackData.sendBet.logicSeq);
                    break;
                case 6:
                    needRevert = ProcessNeedRevertGame(PackData.send2XBet.logicSeq);
                    break;
                case 8:
                    needRevert = ProcessNeedRevertGame(PackData.gameStart.logicSeq);
                    break;
                case 5:
                    needRevert = ProcessNeedRevertGame(PackData.sameGame.logicSeq);
                    break;
                case 3:
                    needRevert = ProcessNeedRevertGame(PackData.betUndo.logicSeq);
                    break;
                case 7:
                    needRevert = ProcessNeedRevertGame(PackData.gameResult.logicSeq);
                    break;
                case 4:
                    needRevert = ProcessNeedRevertGame(PackData.betClear.logicSeq);
                    break;
                case 9:
                    needRevert = ProcessNeedRevertGame(PackData.gameStop.logicSeq);
                    break;
                case 10:
                    needRevert = ProcessNeedRevertGame(PackData.gameDealing.logicSeq);
                    break;
                case 2:
                    needRevert = ProcessNeedRevertGame(PackData.betConfirm.logicSeq, PackData.betConfirm.playerid);
                    break;
                case 17:
                    needRevert = ProcessNeedRevertGame(PackData.betError.logicSeq);
                    break;
            }

            // A rejected sequence drops the message entirely; ProcessNeedRevertGame has already
            // requested the resync.
            if (needRevert)
            {
                return;
            }

            switch (PackData.subCmd)
            {
                case 1:
                    LS_sendBetAck(PackData.sendBet);
                    break;
                case 6:
                    LS_send2XBetAck(PackData.send2XBet);
                    break;
                case 3:
                    LS_sendBetUndoAck(PackData.betUndo);
                    break;
                case 4:
                    LS_sendBetClearAck(PackData.betClear);
                    break;
                case 5:
                    LS_sendSameGameAck(PackData.sameGame);
                    break;
                case 8:
                    LS_gameStartAck(PackData.gameStart);
                    break;
                case 9:
                    LS_gameStopAck(PackData.gameStop);
                    break;
                case 10:
                    LS_gameDeliverAck(PackData.gameDealing);
                    break;
                case 2:
                    LS_sendBetConfirmAck(PackData.betConfirm);
                    break;
                case 7:
                    LS_gameResultAck(PackData.gameResult);
                    break;
                case 16:
                    LS_historyBallsAck(PackData.ballHistory);
                    break;
                case 15:
                    LS_queryGamePayFloatingBoxACK(PackData.historyDetail);
                    break;
                case 12:
                    LS_backToLobbyAck(PackData.backLobby);
                    break;
                case 14:
                    LS_queryHisPayRowAck(PackData.rowHistory);
                    break;
                case 13:
                    LS_queryHistoryAck(PackData.queryHistory);
                    break;
                case 17:
                    LS_betErrorAck(PackData.betError);
                    break;
            }
        }

        private void LS_roomOverTimeAck(int F, object v_PackData)
        {
            // Decides whether event 14 needs a rebuild. On a reconnect whose stored room status
            // has a non-zero logicSeq equal to LogicSeq, nothing is rebuilt. For example, LogicSeq
            // 42 with stored sequence 42 returns early, while a stored 43, a stored 0 or a
            // non-reconnect runs InitRoomInfo.
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (roomInfo == null)
            {
                return;
            }
            if (roomInfo.isReconnect)
            {
                ClientProto.FixRoomInfo pack = roomInfo.roomInfo;
                // Only gameStatus.logicSeq of this parsed object is used.
                Poker7Proto.PveRoomPoker7Info custom_pack = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(pack.fixRoomPrivate);
                if (custom_pack.gameStatus.logicSeq != 0)
                {
                    if (custom_pack.gameStatus.logicSeq == LogicSeq)
                    {
                        return;
                    }
                }
            }
            InitRoomInfo();
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void InitRoomInfo()
        {
            // Rebuilds the whole table from the lobby's cached room-enter body and returns without
            // changes when there is none. The room-private JSON string is parsed into
            // PveRoomSICBOInfo, which supplies limits, odds, phase, timers and bet lists.
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (roomInfo == null)
            {
                return;
            }
            ClientProto.FixRoomInfo pack = roomInfo.roomInfo;
            if (pack == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string strCustomPack = pack.fixRoomPrivate;
            if (strCustomPack == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            SICBOProto.PveRoomSICBOInfo custom_pack = JsonUtility.FromJson<SICBOProto.PveRoomSICBOInfo>(strCustomPack);

            // The rule is copied before any result replay further down, so the win-cell
            // calculation started from LS_gameResultAck uses this room's rule.
            leoprardType = custom_pack.gameStatus.leopardType;

            // 游戏顶部文本框初始化，
            if (IsFirst)
            {
                // One-time setup for each MyStart: the title, horizontal screen and chip table
                // Init. Later rebuilds triggered by event 14 skip it.
                IsFirst = false;
                mTextInfoScp.SetTitle(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_TITLE));
                mWhirlMgScp.SetScreen(ScreenType.HorizontalScreen);
                mTableChipsScp.Init();
            }

            if (custom_pack.gameStatus.gameStatus == 0)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }
            // 最小筹码设置
            BlindMin = custom_pack.blindMin;
            BlindMax = custom_pack.blindMax;
            // BaseOneChip follows the room minimum on every rebuild.
            BaseOneChip = custom_pack.blindMin;
            BlindShow = custom_pack.blindShow;

            // 游戏标识
            LogicSeq = custom_pack.gameStatus.logicSeq;

            // CurPlayerInfo is the player record from the room status. SingleRepeatBet,
            // ClearUnConfirmBets and the handlers read and write its jetton from here on.
            CurPlayerInfo = custom_pack.gameStatus.nowPlayer;

            PlayerJetton = custom_pack.gameStatus.nowPlayer.jetton;
            GameId = roomInfo.gameid;
            RoomId = roomInfo.roomInfo.roomId;

            // The totals restart at zero and are rebuilt from the bet lists below. LogicSeq, set
            // just above from the room status, becomes the new base for ProcessNeedRevertGame.
            TotalBet = 0;
            UnConfirmBet = 0;
            WinLose = 0;
            // 特殊处理
            if (CurPlayerInfo.notSureBetList == null)
            {
                // An empty array lets the pending-bet replay below iterate without a null list.
                CurPlayerInfo.notSureBetList = new SICBOProto.oneBet[0];
            }

            CurGameIndex = -1;

            // Clears cells and dictionaries before replaying, so bets from an earlier state do not
            // mix with the restored ones.
            ReSetBefore();
            mTableChipsScp.InitTable();

            mTableButtonsScp.Init(custom_pack.blindShow);
            mTextInfoScp.SetGameUniqueId(custom_pack.gameStatus.gameUniqueId);

            // 赔率检查
            for (int i = 0; i < custom_pack.odds.Length; i++)
            {
                // Bet types with odds of at least 10 go into CurTenWinType, using the odds array
                // position as the OddsType value. LS_gameResultAck plays the lucky-win sound when
                // a winning bet has one of these types.
                if (custom_pack.odds[i] >= 10)
                {
                    CurTenWinType.Add((OddsType)i);
                }
            }
            // 最大列表和最小列表
            BlindMaxLists = custom_pack.blindMaxLists;
            BlindMinLists = custom_pack.blindMinLists;
            // A zero in slot 0 of the max list is treated as no per-type limits. Every slot of
            // both arrays is then overwritten with the room-wide BlindMax and BlindMin. The arrays
            // belong to custom_pack, so this writes into them.
            if (BlindMaxLists[0] == 0)
            {
                for (int i = 0; i < BlindMaxLists.Length; i++)
                {
                    BlindMaxLists[i] = BlindMax;
                    BlindMinLists[i] = BlindMin;
                }
            }
            m_DataHishtoryScp.SetBlindRange(BlindMin, BlindMax, BlindMin, BlindMax);

            //***********第一步：将当局已确认的下注显示在界面
            foreach (oneBet betItem in CurPlayerInfo.confirmBetLists)
            {
                // Replays own confirmed bets. Each AddBetChip(false) first adds the bet to
                // mTotalCofmNumberDIc through LS_ConfirmBet, because its display call indexes that
                // dictionary right afterwards.
                TotalBet += betItem.betCount;

                AddBetChip(false, betItem);
            }

            // 显示这一期投注筹码
            mTotalCofmNumberDIc.Clear();
            // The Clear just above discards the totals gathered during the own-bet replay, so the
            // all-player totals shown come from allConfirmBetLists alone.
            foreach (oneBet betItem in custom_pack.gameStatus.allConfirmBetLists)
            {
                LS_ConfirmBet(betItem);
            }

            //***********第二步：将当局未确认的下注显示在界面
            if (custom_pack.gameStatus.gameStatus == GameStateType.enGameState_bet)
            {
                // Pending bets are restored only during the betting phase. In other phases they
                // stay out of UnConfirmBet and off the table.
                foreach (oneBet betItem in CurPlayerInfo.notSureBetList)
                {
                    UnConfirmBet += betItem.betCount;

                    AddBetChip(true, betItem);
                }
            }

            // The displayed balance excludes pending stakes. For example, jetton 1000 with 150
            // pending shows 850, and CurBet starts at 150.
            CurBet = UnConfirmBet;
            PlayerJetton = PlayerJetton - UnConfirmBet;

            // 播放动画等处理
            UpdateTextInfo(false);

            // A result phase without a stored result, or without its player, is shown as dealing.
            // When a stored result exists, LS_gameResultAck replays it and sets the result state
            // itself, so UpdateGameState is skipped.
            GameStateType gameState = custom_pack.gameStatus.gameStatus;
            bool resultShown = false;
            if (custom_pack.gameStatus.gameStatus == GameStateType.enGameState_result)
            {
                if (custom_pack.gameStatus.lastResult == null || custom_pack.gameStatus.lastResult.nowPlayer == null)
                {
                    gameState = GameStateType.enGameState_dealing;
                }
                else
                {
                    LS_gameResultAck(custom_pack.gameStatus.lastResult);
                    resultShown = true;
                }
            }

            if (!resultShown)
            {
                UpdateGameState(gameState, custom_pack.gameStatus.curOpAllSce, custom_pack.gameStatus.curOpRemainSec, false);
            }

            // 获取历史记录
            QueryPanelData(PanelType.History, false);
            // Both refreshes skip ShowPanel, so history and payment data reload without changing
            // which panel is open.
            QueryPanelData(PanelType.Payment, false);

            LocalOdds = _localOdds;
            // In vertical layout, the history panel opened in MyStart is closed again and the tab
            // selection cleared.
            if (!MonoSingleton<GameManager>.GetInstance().IsHorizontal())
            {
                // 关闭历史记录面板 
                m_DataHishtoryScp.Hide();

                mTableButtonsScp.SelectPanel(PanelType.CloseAll);
            }

            if (!string.IsNullOrEmpty(custom_pack.gameStatus.vedioAddress))
            {
                m_LiveStreamScp.SetUrlParams(custom_pack.gameStatus.vedioAddress, true);
            }
        }

        /// <summary>
        /// 根据游戏状态刷新界面
        /// </summary>
        private void UpdateGameState(GameStateType v_State, int v_AllTime = 0, int v_RemainTime = 0, bool v_PlayAni = true)
        {
            // Maps a phase to table rotation, button state, header text and bet availability.
            // Timer arguments are divided by 1000 before display, so 15000 shows 15. Dealing
            // ignores v_PlayAni and shows the start-dealing sprite and sound unconditionally. The
            // result phase leaves the result view as it is, while the other phases hide it.
            // Unknown states only log.
            switch (v_State)
            {
                case GameStateType.enGameState_noStart:
                    mTableChipsScp.RotateTable(false, v_PlayAni);
                    mTableButtonsScp.SetBetState(false);
                    mTextInfoScp.ShowWaitStart(v_AllTime / 1000, v_RemainTime / 1000);
                    RefreshBetButtons(false);
                    mResultScp.Hide();
                    break;
                case GameStateType.enGameState_bet:
                    mTableChipsScp.RotateTable(false, v_PlayAni);
                    mTableButtonsScp.SetBetState(v_PlayAni);
                    mTextInfoScp.ShowBetCountDown(v_AllTime / 1000, v_RemainTime / 1000);
                    RefreshBetButtons(true);
                    mResultScp.Hide();
                    break;
                case GameStateType.enGameState_waitDealing:
                    mTableChipsScp.RotateTable(true, v_PlayAni);
                    mTableButtonsScp.SetStopState(v_PlayAni);
                    mTextInfoScp.ShowWaitDealing();
                    RefreshBetButtons(false);
                    mResultScp.Hide();
                    break;
                case GameStateType.enGameState_dealing:
                    mTableChipsScp.RotateTable(true, false);
                    mTableButtonsScp.SetStopState(false);
                    mTextInfoScp.ShowDealing();
                    RefreshBetButtons(false);
                    mResultScp.Hide();
                    PopArtFont(mArtFontStartdealingSpt, 2.0f);
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_STARTDEALING));
                    break;
                case GameStateType.enGameState_result:
                    mTableChipsScp.RotateTable(true, v_PlayAni);
                    mTableButtonsScp.SetStopState(v_PlayAni);
                    mTextInfoScp.ShowResult();
                    RefreshBetButtons(false);
                    break;
                default:
                    Debug.LogError("Error game status.");
                    break;
            }
        }

        /// <summary>
        /// 刷新下注按钮和筹码区域的可操作状态
        /// </summary>
        private void RefreshBetButtons(bool v_CanBet)
        {
            // Only the betting phase lights the table. The button set then depends on the totals:
            // pending stakes come first, then confirmed ones, otherwise the empty set. Outside
            // betting, the confirmed set is shown regardless of the totals.
            if (v_CanBet)
            {
                if (UnConfirmBet != 0)
                {
                    mTableButtonsScp.ShowUnConfirmButtons();
                }
                else if (TotalBet != 0)
                {
                    mTableButtonsScp.ShowConfirmedButtons();
                }
                else
                {
                    mTableButtonsScp.ShowEmptyButtons();
                }
                mTableChipsScp.ShowTableLight();
            }
            else
            {
                mTableButtonsScp.ShowConfirmedButtons();
                mTableChipsScp.HideTableLight();
            }
        }

        /// <summary>
        /// 更新顶部文本信息
        /// </summary>
        /// <param name="v_PlayAni"></param>
        private void UpdateTextInfo(bool v_PlayAni = true, float v_PlayDelay = 0.0f)
        {
            Debug.Log("<color=#FF0D0DFF>开始动画</color>");
            // Resets the header animations before writing the name and balance, total bet, room
            // limits and win/lose. v_PlayAni and v_PlayDelay affect only the balance and total-bet
            // fields.
            mTextInfoScp.ResetAnim();
            mTextInfoScp.SetPlayerGold(CurPlayerInfo.playerNickName, PlayerJetton, v_PlayAni, v_PlayDelay);

            mTextInfoScp.SetTotalBet(TotalBet, v_PlayAni, v_PlayDelay);

            mTextInfoScp.SetBlindRange(BlindMin, BlindMax);
            mTextInfoScp.SetWinLose(WinLose);
        }

        /// <summary>
        /// 主界面筹码物体管理
        /// </summary>
        private void AddBetChip(bool ifUnConfirm, oneBet mzl)
        {
            // Adds the bet to the pending or confirmed dictionary under its cell index, creating
            // the entry on first use, then recomputes WarnBetType for that cell.
            Dictionary<int, long> tempRecord = ifUnConfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            int itemIndex = CalcTableIndexByType(mzl.betType, mzl.betStart);//数组第几项
            if (itemIndex != -1)
            {
                if (tempRecord.ContainsKey(itemIndex))
                {
                    tempRecord[itemIndex] = tempRecord[itemIndex] + mzl.betCount;
                }
                else
                {
                    tempRecord.Add(itemIndex, mzl.betCount);
                }
            }
            // Confirmed bets also go into the all-player totals. The display call at the end reads
            // mTotalCofmNumberDIc[itemIndex], so this step must come before it.
            if (!ifUnConfirm)
            {
                LS_ConfirmBet(mzl);
            }
            bool isTouch = true;

            //*****下注规则引导*****
            WarnBetType = (int)mzl.betType;
            // WarnBetType starts as this bet's type and is cleared only if the cell's combined
            // stake lies within that type's limits. With min 10 and max 500, 5 pending and 0
            // confirmed leaves it set, so ConfirmBet refuses. With 50 pending it becomes -1 and
            // isTouch becomes false.
            long totaltemp = 0;
            if (mUnConfirmNumberDic.ContainsKey(itemIndex)) //当前点击的筹码值
            {
                totaltemp += mUnConfirmNumberDic[itemIndex];
            }
            if (mConfirmBeNumberDic.ContainsKey(itemIndex)) //已经确认的筹码值
            {
                totaltemp += mConfirmBeNumberDic[itemIndex];
            }
            if ((BlindMinLists[(int)mzl.betType]) <= totaltemp && (totaltemp <= BlindMaxLists[(int)mzl.betType]))
            {
                isTouch = false;
                WarnBetType = -1;
            }
            // A pending bet writes the cell's pending amount with isTouch. A confirmed bet writes
            // the all-player and confirmed amounts with false. -1 fills the remaining slots.
            if (ifUnConfirm)
            {
                mTableChipsScp.SetMyBetNum(itemIndex, -1, mUnConfirmNumberDic[itemIndex], -1, isTouch);
            }
            else
            {
                mTableChipsScp.SetMyBetNum(itemIndex, mTotalCofmNumberDIc[itemIndex], -1, mConfirmBeNumberDic[itemIndex], false);
            }
        }

        private void LS_ConfirmBet(oneBet v_Data)
        {
            // Adds one bet to the all-player total for its cell and shows that total.
            // LS_sendBetConfirmAck uses it for other players' confirms, and AddBetChip uses it for
            // own confirmed bets.
            int itemIndex = CalcTableIndexByType(v_Data.betType, v_Data.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(itemIndex))
            {
                mTotalCofmNumberDIc[itemIndex] = mTotalCofmNumberDIc[itemIndex] + v_Data.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(itemIndex, v_Data.betCount);
            }
            mTableChipsScp.SetMyBetNum(itemIndex, mTotalCofmNumberDIc[itemIndex], -1, -1, false);
        }

        /// <summary>
        /// 清理未确认的下注
        /// </summary>
        private void ClearUnConfirmBets()
        {
            // Each pending cell falls back to its own confirmed amount, or to zero if it has none.
            // Cells that hold only confirmed bets are not touched.
            foreach (KeyValuePair<int, long> unConfirmBet in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(unConfirmBet.Key))
                {
                    mTableChipsScp.SetMyBetNum(unConfirmBet.Key, -1, 0, mConfirmBeNumberDic[unConfirmBet.Key], false);
                }
                else
                {
                    mTableChipsScp.SetMyBetNum(unConfirmBet.Key, 0, 0, 0, false);
                }
            }
            // CurBet drops by the pending total and is clamped at zero. The balance returns to
            // CurPlayerInfo.jetton, and the warning is cleared because no pending stake remains.
            CurBet = CurBet - UnConfirmBet;
            CurBet = CurBet < 0 ? 0 : CurBet;
            mUnConfirmNumberDic.Clear();
            UnConfirmBet = 0;
            PlayerJetton = CurPlayerInfo.jetton;
            WarnBetType = -1;
        }

        private void CancelUnConfirmBets()
        {
            // Called when betting stops or dealing begins.
            ClearUnConfirmBets();
        }

        /// <summary>
        /// 清理UI显示
        /// </summary>
        internal void ReSetBefore()
        {
            // Stops any win-area highlighting first, so the coroutine cannot mark cells after they
            // are reset.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            mTableChipsScp.HideTableLightBuying();

            // Pending cells are removed from the confirmed dictionary as they are zeroed, so the
            // next loop does not zero them again. Confirmed and all-player cells are zeroed after
            // that. The balance fields are left unchanged.
            foreach (KeyValuePair<int, long> unConfirmBet in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetMyBetNum(unConfirmBet.Key, 0, 0, 0, false);
                mConfirmBeNumberDic.Remove(unConfirmBet.Key);
            }

            foreach (KeyValuePair<int, long> confirmBet in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetMyBetNum(confirmBet.Key, 0, 0, 0, false);
            }
            foreach (KeyValuePair<int, long> confirmBet in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetMyBetNum(confirmBet.Key, 0, 0, 0, false);
            }

            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetLst.Clear();
            UnConfirmBet = 0;
            TotalBet = 0;//总下注
            CurBet = 0;
            WarnBetType = -1;//下注筹码警告
        }

        private void LS_sendBetAck(SC_SUBS_SEND_BET v_PackData)
        {
            // The bet echo is checked against the logged-in account's id, and one for any other
            // player is ignored.
            if (v_PackData.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // AddBetChip runs first, so WarnBetType reflects this cell when it is checked below.
            // The server's totalJetton then becomes both the stored and the displayed balance.
            AddBetChip(true, v_PackData.bet);
            CurPlayerInfo.jetton = v_PackData.totalJetton;
            CurBet += v_PackData.bet.betCount;
            UnConfirmBet += v_PackData.bet.betCount;
            PlayerJetton = v_PackData.totalJetton;
            mTextInfoScp.SetPlayerGold(CurPlayerInfo.playerNickName, PlayerJetton, true, 0f);
            mTableButtonsScp.ShowUnConfirmButtons();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_CHIPS_ADD));
            if (WarnBetType != -1)
            {
                string dest = MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_CONFIRM_ERROR);
                dest = string.Format(dest, SicboHelper.TransOddPrecision(BlindMinLists[WarnBetType]), SicboHelper.TransOddPrecision(BlindMaxLists[WarnBetType]));
                PopTipInfo(dest, 2.0f);
            }
        }

        private void LS_send2XBetAck(SC_SUBS_SEND_BET_2X v_PackData)
        {
            if (v_PackData.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // Has three outcomes: server error text, an empty list that shows the BET_2XBET tip,
            // or a list that replaces all pending bets. The chip sound plays in all three.
            if (!string.IsNullOrEmpty(v_PackData.errorMsg))
            {
                PopTipInfo(v_PackData.errorMsg, 2.0f);
            }
            else if (v_PackData.newBetLists == null || v_PackData.newBetLists.Length == 0)
            {
                PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_BET_2XBET), 2.0f);
            }
            else
            {
                ClearUnConfirmBets();

                foreach (oneBet oneRecord in v_PackData.newBetLists)
                {
                    AddBetChip(true, oneRecord);

                    CurBet += oneRecord.betCount;
                    UnConfirmBet += oneRecord.betCount;
                }
            }
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_CHIPS_ADD));
        }

        private void LS_sendBetUndoAck(SC_SUBS_SEND_BET_UNDO v_PackData)
        {
            if (v_PackData.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // With nothing pending locally, the undo tip is shown and the reply is ignored.
            // Otherwise the pending bets are rebuilt from newBetLists.
            if (mUnConfirmNumberDic.Count == 0)
            {
                PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_BET_UNDO), 2.0f);
                return;
            }

            ClearUnConfirmBets();
            foreach (oneBet oneRecord in v_PackData.newBetLists)
            {
                CurBet += oneRecord.betCount;
                UnConfirmBet += oneRecord.betCount;
                AddBetChip(true, oneRecord);
            }
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_CHIPS_ADD));
            // The button set follows what is left: nothing at all shows the empty set, and only
            // confirmed stakes show the confirmed set. If pending stakes remain, the current
            // buttons stay.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.ShowEmptyButtons();
            }
            else if (mUnConfirmNumberDic.Count == 0)
            {
                mTableButtonsScp.ShowConfirmedButtons();
            }

            // The rebuilt cells are rechecked against their limits, and the first one outside
            // shows the limit tip.
            foreach (KeyValuePair<int, long> betInfo in mUnConfirmNumberDic)
            {
                OddsType cur_bet_type;
                TenthIndexToType(out cur_bet_type, betInfo.Key);
                if (BlindMinLists[(int)cur_bet_type] > betInfo.Value || betInfo.Value > BlindMaxLists[(int)cur_bet_type])
                {
                    PopOkChangeGameDialog(betInfo.Key);
                    return;
                }
            }
        }

        private void LS_sendBetClearAck(SC_SUBS_SEND_BET_CLEAR v_PackData)
        {
            if (v_PackData.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            // Uses the same guard as undo. After clearing, the header is redrawn with animation,
            // and the buttons show the empty or confirmed set depending on whether confirmed
            // stakes exist.
            if (mUnConfirmNumberDic.Count == 0)
            {
                PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_BET_CLEAR), 2.0f);
                return;
            }

            ClearUnConfirmBets();
            UpdateTextInfo(true, 0);
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.ShowEmptyButtons();
            }
            else
            {
                mTableButtonsScp.ShowConfirmedButtons();
            }
        }

        private void LS_sendSameGameAck(SC_SUBS_SEND_SAME_GAME v_PackData)
        {
            if (v_PackData.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // Has the same three outcomes as doubling. On success, the server's list replaces the
            // pending bets and the pending button set is shown.
            if (!string.IsNullOrEmpty(v_PackData.errorMsg))
            {
                mTableTipsScp.Show(v_PackData.errorMsg, 2.0f);
            }
            else if (v_PackData.newBetLists == null || v_PackData.newBetLists.Length == 0)
            {
                PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(Game13TextKey.KEY_GAME13_PROMPT_BET_SAME), 2.0f);
            }
            else
            {
                ClearUnConfirmBets();
                for (int i = 0; i < v_PackData.newBetLists.Length; i++)
                {
                    CurBet += v_PackData.newBetLists[i].betCount;
                    UnConfirmBet += v_PackData.newBetLists[i].betCount;
                    AddBetChip(true, v_PackData.newBetLists[i]);
                }
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_CHIPS_ADD));
                mTableButtonsScp.ShowUnConfirmButtons();
            }
        }

        private void LS_sendBetConfirmAck(SC_SUBS_SEND_BET_CONFIRM v_PackData)
        {
            // A confirm from another player only adds to the all-player totals.
            if (v_PackData.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (oneBet oneRecord in v_PackData.betConfirm)
                {
                    LS_ConfirmBet(oneRecord);
                }

                return;
            }
            // For an own confirm, clearing pending bets first resets PlayerJetton to
            // CurPlayerInfo.jetton. Each confirmed bet then adds to TotalBet and comes off the
            // balance. For example, a balance of 1000 with confirms of 100 and 50 raises TotalBet
            // by 150 and leaves 850. Storing 850 into CurPlayerInfo.jetton makes later clears
            // return to it.
            QueryPanelData(PanelType.Payment, false);
            ClearUnConfirmBets();
            foreach (oneBet oneRecord in v_PackData.betConfirm)
            {
                TotalBet += oneRecord.betCount;
                PlayerJetton -= oneRecord.betCount;
                AddBetChip(false, oneRecord);
            }
            mTableButtonsScp.ShowConfirmedButtons();
            CurBet = 0;
            CurPlayerInfo.jetton = PlayerJetton;
            UpdateTextInfo(true, 0);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_BETCONFIRM));
        }

        /// <summary>
        /// 倒计时消息通知开始游戏
        /// </summary>
        /// <param name="v_Data"></param>
        private void LS_gameStartAck(SC_SUBS_GAME_START v_Data)
        {
            // A new round clears win/lose and all bet state before the betting phase starts.
            // waitTime is passed as both the total and the remaining time.
            WinLose = 0;
            ReSetBefore();
            UpdateTextInfo(false);
            mResultScp.Hide();
            GameUniqueId = v_Data.gameUniqueId;
            mTextInfoScp.SetGameUniqueId(GameUniqueId);
            Debug.Log("cur waite time is " + v_Data.waitTime);
            UpdateGameState(GameStateType.enGameState_bet, v_Data.waitTime, v_Data.waitTime, true);
            PopArtFont(mArtFontPlaceBetsSpt, 2.0f);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_PLACEYOURBETS));
            if (!string.IsNullOrEmpty(v_Data.vedioAddress))
            {
                m_LiveStreamScp.SetUrlParams(v_Data.vedioAddress, true);
            }
        }

        /// <summary>
        /// 倒计时停止下注
        /// </summary>
        /// <param name="v_Data"></param>
        private void LS_gameStopAck(SC_SUBS_GAME_STOP_BET v_Data)
        {
            // Pending bets are discarded when betting stops. The stop phase animates the change,
            // while the dealing handler below does not.
            CancelUnConfirmBets();
            UpdateTextInfo(false);
            UpdateGameState(v_Data.gameStatus, 0, 0, true);
            GameUniqueId = v_Data.gameUniqueId;
            mTextInfoScp.SetGameUniqueId(GameUniqueId);
        }

        /// <summary>
        /// 倒计时消息通知派发结果
        /// </summary>
        /// <param name="v_Data"></param>
        private void LS_gameDeliverAck(SC_SUBS_GAME_DEALING v_Data)
        {
            CancelUnConfirmBets();
            UpdateTextInfo(false);
            UpdateGameState(v_Data.gameStatus, 0, 0, false);
            GameUniqueId = v_Data.gameUniqueId;
            mTextInfoScp.SetGameUniqueId(GameUniqueId);
        }

        /// <summary>
        /// 本场输赢结果消息
        /// </summary>
        /// <param name="v_Data"></param>
        private void LS_gameResultAck(SC_SUBS_GAME_RESULET v_Data)
        {
            // Only the result for this account is applied. A first die of 0 shows the RESULT_LATER
            // tip and leaves the state unchanged.
            if (v_Data.nowPlayer.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            if (v_Data.ball[0] == 0)
            {
                PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(Game7TextKey.KEY_GAME7_RESULT_LATER), 2.0f);
                return;
            }

            // Server values replace the local totals. The balance starts from totalJetton and,
            // when this player had a confirmed stake, each winBet's winJetton is added on top. For
            // example, 850 with wins of 100 and 300 ends at 1250.
            CurPlayerInfo.playerNickName = v_Data.nowPlayer.nickName;
            CurPlayerInfo.playerid = v_Data.nowPlayer.playerid;
            TotalBet = v_Data.nowPlayer.confirmBet;

            CurBet = v_Data.nowPlayer.bet;
            PlayerJetton = v_Data.nowPlayer.totalJetton;
            WinLose = v_Data.nowPlayer.winLose;
            UpdateGameState(GameStateType.enGameState_result, 0, 0, false);
            mResultScp.ShowResult((v_Data.nowPlayer.winLose >= 0), v_Data.ball, v_Data.nowPlayer.winLose,
                v_Data.nowPlayer.confirmBet != 0);
            mResultScp.ShowWinEffect(v_Data.nowPlayer.confirmBet != 0 && v_Data.winBet != null && v_Data.winBet.Length > 0);

            if (v_Data.nowPlayer.confirmBet != 0)
            {
                // 下注成功，反写数据
                if (v_Data.winBet != null)
                {
                    for (int i = 0; i < v_Data.winBet.Length; i++)
                    {
                        PlayerJetton += v_Data.winBet[i].winJetton;
                    }
                }
                CurPlayerInfo.jetton = PlayerJetton;

                mTextInfoScp.SetPlayerGold(CurPlayerInfo.playerNickName, PlayerJetton, true, 1.0f);
                mTextInfoScp.SetWinLose(WinLose);

                // win data.
                if (v_Data.winBet != null && v_Data.winBet.Length != 0)
                {
                    bool isReach = false;
                    for (int i = 0; i < v_Data.winBet.Length; i++)
                    {
                        // The lucky sound plays if any winning type is in CurTenWinType, otherwise
                        // the normal win sound. No win sound plays when winBet is null or empty.
                        if (CurTenWinType.Contains(v_Data.winBet[i].betType))
                        {
                            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_WIN_LUCK));
                            isReach = true;
                            break;
                        }
                    }
                    if (!isReach)
                    {
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SicboSoundKey.SICBO_WIN));
                    }
                }
            }
            else
            {
                mTextInfoScp.SetPlayerGold(CurPlayerInfo.playerNickName, PlayerJetton, false, 0f);
            }
            // Any earlier highlighting is stopped before ShowWinAreas starts on these dice.
            // History and payment data are then refreshed.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(ShowWinAreas(v_Data.ball));
            QueryPanelData(PanelType.History, false);
            QueryPanelData(PanelType.Payment, false);
        }

        private void LS_historyBallsAck(SC_SUBS_QUERY_BALL_HISTORY v_PackData)
        {
            // Rows whose ball is null stay zero in both the dice and the period arrays. count
            // equals the array length.
            if (v_PackData == null || v_PackData.his == null)
            {
                return;
            }
            DiceHistoryData data = new DiceHistoryData()
            {
                dices = new int[v_PackData.his.Length, 3],
                periods = new int[v_PackData.his.Length],
                count = v_PackData.his.Length
            };
            for (int i = 0; i < v_PackData.his.Length; i++)
            {
                if (v_PackData.his[i].ball != null)
                {
                    data.dices[i, 0] = v_PackData.his[i].ball[0];
                    data.dices[i, 1] = v_PackData.his[i].ball[1];
                    data.dices[i, 2] = v_PackData.his[i].ball[2];
                    data.periods[i] = v_PackData.his[i].periode;
                }
            }
            m_DataHishtoryScp.SetData(data);
        }

        private void LS_queryHistoryAck(SC_SUBS_QUERY_HISTORY v_PackData)
        {
            // The even and big lists are copied only when present, otherwise DiceRecordData keeps
            // its own values. balls is copied as sent.
            DiceRecordData historyRecord = new DiceRecordData();
            if (v_PackData.bigBallList.evenLists != null)
            {
                historyRecord.evenLists = v_PackData.bigBallList.evenLists;
            }
            if (v_PackData.bigBallList.bigLists != null)
            {
                historyRecord.bigLists = v_PackData.bigBallList.bigLists;
            }
            historyRecord.balls = v_PackData.bigBallList.balls;
            m_DataRecordScp.SetData(historyRecord);
        }

        private void LS_queryHisPayRowAck(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY v_PackData)
        {
            if (v_PackData.his == null)
            {
                return;
            }

            m_DataHishtorysScp.SetData(v_PackData.his);
        }

        private void LS_queryGamePayFloatingBoxACK(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail v_PackData)
        {
            if (v_PackData.betLists == null)
            {
                return;
            }

            mHistoryDetail.Show(v_PackData.betLists, v_PackData.ball, v_PackData.gameId);
        }

        private void LS_backToLobbyAck(SC_SUBS_ROOM_BACKLOBBY v_PackData)
        {
            // The reply is applied only when the leaving player is this account. On success the
            // coin is updated unless jetton is at or below -999999999, and from the game state the
            // client switches home. A reason that parses as an integer becomes localized text
            // through FixLogicGameMin. Other text is kept as it is, and an empty reason or "0"
            // leaves none. On failure the reason is shown as a tip.
            if (v_PackData.levelPlayerId.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // 只要结果为true，不需要判断余额小于大厅配置
            if (v_PackData.result)
            {
                if (v_PackData.jetton > -999999999L)
                {
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(v_PackData.jetton);
                }
                if (StateMachineManager.GetStateName() == "CStateGame")
                {
                    // 后台退回一定是强制退回到大厅
                    StateMachineManager.ChangeState("CStateHome", false);
                    MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);

                    if (!string.IsNullOrEmpty(v_PackData.reason) && v_PackData.reason != "0")
                    {
                        int errNo = 0;
                        if (int.TryParse(v_PackData.reason, out errNo))
                        {
                            MonoSingleton<LobbyManager>.GetInstance().SetBackReason(MonoSingleton<LocManager>.GetInstance().GetText((FixLogicGameMin)errNo));
                        }
                        else
                        {
                            MonoSingleton<LobbyManager>.GetInstance().SetBackReason(v_PackData.reason);
                        }
                    }
                    Debug.LogError("backReason444:" + MonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                }
            }
            else
            {
                PopTipInfo(v_PackData.reason, 2.0f);
            }
        }

        private void LS_betErrorAck(SC_SUBS_BET_ERROR v_Data)
        {
            // Empty error text is ignored.
            if (string.IsNullOrEmpty(v_Data.errorMsg))
            {
                return;
            }
            PopTipInfo(v_Data.errorMsg, 2.0f);
        }

        /// <summary>
        /// 挑选出所有猜中的下标,依次闪烁
        /// </summary>
        private IEnumerator ShowWinAreas(int[] v_Dice)
        {
            // Highlights each winning cell and records it in mWinGameBetLst, yielding between
            // cells; invalid dice yield once. Setting ShanshuoCor to null at the end tells
            // ReSetBefore and the result handler that nothing is running.
            int[] winIndexs = CalcBetTypeNum(v_Dice);
            if (winIndexs == null)
            {
                yield return null;
            }
            else
            {
                float delay = 0f;
                for (int i = 0; i < winIndexs.Length; i++)
                {
                    mTableChipsScp.ShowBuyingFrame(winIndexs[i]);
                    mWinGameBetLst.Add(winIndexs[i]);
                    yield return new WaitForSeconds(delay);
                }
            }
            ShanshuoCor = null;
        }

        /// <summary>
        /// 根据骰子点数计算所有中奖的表格下标
        /// </summary>
        internal int[] CalcBetTypeNum(int[] v_Dice)
        {
            // Worked example with (2,5,2): sorted to (2,2,5), total 9. Singles give 47, 47 and 50,
            // one entry per die. Small gives 0 and odd gives 2. The pair of 2 gives 5, the total 9
            // gives 22, and the pair code 25 gives 38. Result: [47,47,50,0,2,5,22,38].
            List<int> win_bet = new List<int>();
            int total = 0;
            if (v_Dice != null && v_Dice.Length == 3)
            {
                // Any die above SicboHelper.MaxDicePoint returns null instead of an array. Null or
                // wrong-length input returns an empty array.
                if (v_Dice[0] > SicboHelper.MaxDicePoint() || v_Dice[1] > SicboHelper.MaxDicePoint() || v_Dice[2] > SicboHelper.MaxDicePoint())
                {
                    return null; //非正常返回
                }
                // Sorts the caller's array in place, so the ball array from the result message
                // ends up in ascending order.
                System.Array.Sort(v_Dice);
                for (int i = 0; i < v_Dice.Length; i++)
                {
                    total += v_Dice[i];
                }
                // 单点
                for (int i = 0; i < v_Dice.Length; i++)
                {
                    win_bet.Add(v_Dice[i] + 46 - 1);
                }

                // A triple wins neither big/small nor odd/even. It also loses the total-sum cell
                // unless the room rule is EAT_EXCEPT_NUMBER_DICE.
                bool canBigSmall = true;
                bool canDoubleSingle = true;
                if (IsLeopard(v_Dice))
                {
                    canBigSmall = false;
                    canDoubleSingle = false;
                }
                bool bBigSmallAction = true;
                if (leoprardType != LeopardType.EAT_EXCEPT_NUMBER_DICE && IsLeopard(v_Dice))
                {
                    bBigSmallAction = false;
                }
                //大小
                if (total <= 10 && total >= 4 && canBigSmall)
                {
                    // Totals 4-10 give cell 0 and 11-17 give cell 1. Totals of 3 and 18 need a
                    // triple and are already excluded.
                    win_bet.Add(0);
                }
                else if (total > 10 && total < 18 && canBigSmall)
                {
                    win_bet.Add(1);
                }

                // 单双
                if (total % 2 == 0 && canDoubleSingle)
                {
                    // Even totals give cell 3 and odd totals give cell 2, matching start values 6
                    // and 5 in TenthIndexToType.
                    win_bet.Add(3);
                }
                else if (total % 2 != 0 && canDoubleSingle)
                {
                    win_bet.Add(2);
                }

                //围骰
                if (v_Dice[0] == v_Dice[1] &&
                    v_Dice[1] == v_Dice[2])
                {
                    //任意三个相同
                    win_bet.Add(16);
                    //3个相同
                    win_bet.Add(10 + v_Dice[0] - 1);
                }

                // 2个相同
                int spceValue = CalcSpecTypeNormalNumbers(v_Dice);
                // CalcSpecTypeNormalNumbers also matches a triple. For example, (3,3,3) wins the
                // any-triple cell 16, the specific-triple cell 12 and the pair-of-3 cell 6.
                if (spceValue != -1)
                {
                    win_bet.Add(4 + spceValue - 1);
                }

                Debug.LogError(" winIndex:" + total + ":" + bBigSmallAction);
                // 点数
                if (total >= 4 && total <= 17 && bBigSmallAction)
                {
                    // Totals 4-17 map to cells 17-30 as total - 4 + 17.
                    win_bet.Add(17 + total - 4);
                }

                // Pair cells 31-45 follow this list's order. Both digit orders of each die pair
                // are formed, so the low-high codes in the list always get a chance to match; for
                // example, (1,1,2) gives 12, which is cell 31. Each list entry is added at most
                // once.
                int[] all_dou = new int[]{ 12,13,14,15,16,23,24,25,26,34,35,36,45,46,56};
                // 两个点数的关系
                int first_two = v_Dice[0] * 10 + v_Dice[1];
                int first_three = v_Dice[0] * 10 + v_Dice[2];
                int second_one = v_Dice[1] * 10 + v_Dice[0];
                int second_three = v_Dice[1] * 10 + v_Dice[2];
                int third_one = v_Dice[2] * 10 + v_Dice[0];
                int third_two = v_Dice[2] * 10 + v_Dice[1];
                for (int i = 0; i < all_dou.Length; i++)
                {
                    if(all_dou[i] == first_two ||
                        all_dou[i] == first_three ||
                        all_dou[i] == second_one  ||
                        all_dou[i] == second_three ||
                        all_dou[i] == third_one ||
                        all_dou[i] == third_two )
                    {
                        win_bet.Add(31 + i);
                    }
                }
            }
            return win_bet.ToArray();
        }

        private int CalcSpecTypeNormalNumbers(int[] v_Indexs)
        {
            // Returns the value shared by at least two dice, or -1 if all three differ. A triple
            // also returns its value.
            if (v_Indexs[0] == v_Indexs[1])
            {
                return v_Indexs[0];
            }
            if (v_Indexs[0] == v_Indexs[2])
            {
                return v_Indexs[0];
            }
            if (v_Indexs[1] == v_Indexs[2])
            {
                return v_Indexs[1];
            }
            return -1; //非正常返回
        }

        /// <summary>
        /// 根据下注类型和位置计算表格编号
        /// </summary>
        private int CalcTableIndexByType(OddsType type, int index)
        {
            // Inverse of TenthIndexToType; unknown types, or start values that are not listed,
            // give -1. Types 7-20 are total bets at start - 4 + 17, so start 9 gives 22. Big/small
            // accepts only start 4 or 17, odd/even maps 5 to 2 and 6 to 3, doubles and triples
            // take starts 1-6, and singles 1-6 map to 46-51.
            int finalIndex = -1;
            int winIndex = index;
            if (7 <= (int)type && (int)type <= 20)
            {
                finalIndex = winIndex + 17 - 4;
            }
            switch (type)
            {
                // 大小
                case OddsType.enOdds_BigSmall:
                    if (winIndex == 4)
                    {
                        finalIndex = 0;
                    }
                    else if (winIndex == 17)
                    {
                        finalIndex = 1;
                    }
                    break;
                // 单双
                case OddsType.enOdds_OddEven:
                    finalIndex = winIndex - 3;
                    break;
                // 2个相同
                case OddsType.enOdds_2sameIn6:
                    finalIndex = winIndex + 4 - 1;
                    break;
                // 3个相同
                case OddsType.enOdds_3sameIn6:
                    finalIndex = winIndex + 10 - 1;
                    break;
                // 任意三个相同
                case OddsType.enOdds_3sameIn1:
                    finalIndex = 16;
                    break;
                // 两个点数组合
                case OddsType.enOdds_2In15:
                    // The two-digit code maps to 31 plus its position in CalcBetTypeNum's pair
                    // list, so 25 gives 38.
                    if (winIndex == 12)
                    {
                        finalIndex = 31;
                    }
                    else if (winIndex == 13)
                    {
                        finalIndex = 32;
                    }
                    else if (winIndex == 14)
                    {
                        finalIndex = 33;
                    }
                    else if (winIndex == 15)
                    {
                        finalIndex = 34;
                    }
                    else if (winIndex == 16)
                    {
                        finalIndex = 35;
                    }
                    else if (winIndex == 23)
                    {
                        finalIndex = 36;
                    }
                    else if (winIndex == 24)
                    {
                        finalIndex = 37;
                    }
                    else if (winIndex == 25)
                    {
                        finalIndex = 38;
                    }
                    else if (winIndex == 26)
                    {
                        finalIndex = 39;
                    }
                    else if (winIndex == 34)
                    {
                        finalIndex = 40;
                    }
                    else if (winIndex == 35)
                    {
                        finalIndex = 41;
                    }
                    else if (winIndex == 36)
                    {
                        finalIndex = 42;
                    }
                    else if (winIndex == 45)
                    {
                        finalIndex = 43;
                    }
                    else if (winIndex == 46)
                    {
                        finalIndex = 44;
                    }
                    else if (winIndex == 56)
                    {
                        finalIndex = 45;
                    }
                    break;

                case OddsType.enOdds_1In6:
                    // 单点
                    finalIndex = winIndex + 46 - 1;
                    break;
            }
            return finalIndex;
        }

        /// <summary>
        /// 将表格编号 转换成 位置和下注类型
        /// </summary>
        /// <param name="v_idx"></param>
        /// <param name="v_ptable"></param>
        private int TenthIndexToType(out OddsType v_ptable, int v_idx)
        {
            // Cell layout: 0-1 big/small (starts 4 and 17), 2-3 odd/even (starts 5 and 6), 4-9
            // double 1-6, 10-15 triple 1-6, 16 any triple, 17-30 totals 4-17 with type 7 plus the
            // offset, 31-45 pair codes, 46-51 singles 1-6. For example, cell 22 gives type 12 with
            // start 9.
            int v_BetStart;
            if (0 <= v_idx && v_idx < 2)
            {
                v_ptable = OddsType.enOdds_BigSmall;
                v_BetStart = v_idx == 0 ? 4 : 17;
            }
            else if (2 <= v_idx && v_idx < 4)
            {
                v_ptable = OddsType.enOdds_OddEven;
                v_BetStart = v_idx == 3 ? 6 : 5;
            }
            else if (4 <= v_idx && v_idx < 10)
            {
                v_ptable = OddsType.enOdds_2sameIn6;
                v_BetStart = v_idx - 4 + 1;
            }
            else if (10 <= v_idx && v_idx < 16)
            {
                v_ptable = OddsType.enOdds_3sameIn6;
                v_BetStart = v_idx - 10 + 1;
            }
            else if (16 <= v_idx && v_idx < 17)
            {
                v_ptable = OddsType.enOdds_3sameIn1;
                v_BetStart = 0;
            }
            else if (17 <= v_idx && v_idx < 31)
            {
                v_ptable = (OddsType)(7 + v_idx - 17);
                v_BetStart = v_idx - 16 + 3;
            }
            else if (v_idx == 31)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 12;
            }
            else if (v_idx == 32)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 13;
            }
            else if (v_idx == 33)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 14;
            }
            else if (v_idx == 34)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 15;
            }
            else if (v_idx == 35)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 16;
            }
            else if (v_idx == 36)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 23;
            }
            else if (v_idx == 37)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 24;
            }
            else if (v_idx == 38)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 25;
            }
            else if (v_idx == 39)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 26;
            }
            else if (v_idx == 40)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 34;
            }
            else if (v_idx == 41)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 35;
            }
            else if (v_idx == 42)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 36;
            }
            else if (v_idx == 43)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 45;
            }
            else if (v_idx == 44)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 46;
            }
            else if (v_idx == 45)
            {
                v_ptable = OddsType.enOdds_2In15;
                v_BetStart = 56;
            }
            else if (46 <= v_idx && v_idx < 52)
            {
                v_ptable = OddsType.enOdds_1In6;
                v_BetStart = v_idx - 46 + 1;
            }
            else
            {
                // A cell outside 0-51 logs an error and comes back as a single bet with start 0.
                Debug.LogError("Error table index " + v_idx);
                v_BetStart = 0;
                v_ptable = OddsType.enOdds_1In6;
            }
            return v_BetStart;
        }
    }
}
