/*
 * Runs the client side of a roulette-style betting table that comes in 24, 36 or 50-ball layouts.
 * It listens for game-message and room-enter events, turns the server payloads into table state,
 * and sends player actions back as JSON game messages: bets, doubling, repeat, undo, clear,
 * confirm, history queries and leaving. Bet amounts are kept in three dictionaries keyed by a
 * table slot index (low indices for single numbers, 60 to 80 for outside bets): this player's
 * unconfirmed bets, this player's confirmed bets, and all players' confirmed totals. Every change
 * to these is pushed to the chips view. MyStart must run first, because it registers the listeners
 * and calls UpdateRoom, which rebuilds all state from the room-enter body. Each incoming message
 * first passes a logic-sequence check that can start a revert instead of handling the message.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Game12;

namespace Game7
{
    public enum enWhirlDir
    {
        FORWARD,
        REVERSE
    }

    /// <summary>
    /// Layout variants. CurTableType holds one of them and it selects the index, colour and
    /// midpoint rules used from UIGame7Config. UpdateRoom only ever assigns T24, T36 or T50.
    /// </summary>
    public enum enTableType
    {
        T24,
        T36,
        T50,
        NONE
    }


    public enum enGameStatus
    {
        GAME_NOSTART,
        GAME_BET,
        GAME_WAITCARD,
        GAME_Cards,
        GAME_GAMEEND
    }

    /// <summary>
    /// Compared with mWhirlMgScp.GetCurScenceStatus() to choose the vertical data-page layout and
    /// to decide the screen orientation when leaving the room.
    /// </summary>
    public enum enSceneStatus
    {
        VerticalScreen,
        HorizontalScreen
    }
    /// <summary>
    /// Scene-wide controller that the sibling UI scripts reach through Instance. It owns the bet
    /// bookkeeping and the round state, and it routes every server reply for this table.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null before this object wakes and after
        /// it is destroyed.
        /// </summary>
        public static UIGame7Root Instance
        {
            get
            {
                return _instance;
            }
        }

        [SerializeField] private UIGame7TextInfo mTextInfoScp;
        [SerializeField] private UIGame7DataBase mDataBaseScp;
        [SerializeField] private UIGame7WhirlManager mWhirlMgScp;
        [SerializeField] private UIGame7TableChips mTableChipsScp;
        [SerializeField] private UIGame7TableButtons mTableButtonsScp;
        [SerializeField] private UIGame7Prompt mTableTipsScp;
        [SerializeField] private UIGame7Box mBoxInfoScp;
        [SerializeField] private UIGame7Resulet mResultScp;
        [SerializeField] private UILotteryLiveStream m_LiveStream;

        /// <summary>
        /// Defaults to T50 until the first UpdateRoom replaces it from the room type.
        /// </summary>
        public enTableType CurTableType = enTableType.T50;
        /// <summary>
        /// Starts at 1000 (10 * 100) and is overwritten with the room's blindMin in UpdateRoom.
        /// </summary>
        private long BaseOneChip = 10 * 100;
        /// <summary>
        /// Makes UpdateRoom set the title, wheel and chip table only once per MyStart. MyStart sets
        /// it back to true before calling UpdateRoom.
        /// </summary>
        private bool IsFirst = true;
        /// <summary>
        /// Running sum of this round's unconfirmed bet counts. It grows in ProcessBet and the
        /// replay handlers, is clamped at zero when unconfirmed bets are cleared, and is set to
        /// zero when a confirmation arrives.
        /// </summary>
        public long CurTotalChips { get; private set; }
        /// <summary>
        /// Balance shown to the player. It is taken from the server, then reduced by unconfirmed
        /// chips in UpdateRoom and by confirmed chips in ProcessConfirmBet, and increased by
        /// winnings in ProcessGameRes.
        /// </summary>
        public long CurTotalJotten { get; private set; }
        public long CurUnConfirmChips { get; private set; }
        public long CurConfirmBetChips { get; private set; }
        public long CurWinLose { get; private set; }
        /// <summary>
        /// -1 means every slot touched so far is inside its limits. Otherwise it holds the bet-type
        /// index of the last slot found outside them. SendConfirmBet refuses to send while it is
        /// not -1.
        /// </summary>
        public int CurErrorOddsIndex { get; private set; }
        public long CurMinBlind { get; private set; }
        public long CurMaxBlind { get; private set; }
        /// <summary>
        /// Size of one click's chip. SetOneChips accepts only positive values, so the value stays
        /// at its previous setting (0 at start) until a positive one arrives.
        /// </summary>
        public long CurOneChips { get; private set; }
        /// <summary>
        /// Per-bet-type limit arrays, indexed by (int)BetType. UpdateRoom assigns them before any
        /// saved bet is replayed, because SaveBetDicFormOneBet reads them.
        /// </summary>
        public long[] CurAllMinBlind { get; private set; }
        public long[] CurAllMaxBlind { get; private set; }
        public long[] CurAllBlind { get; private set; }
        /// <summary>
        /// Odds per bet type, indexed by (int)BetType. It may be null before the first UpdateRoom,
        /// which is why the floating box checks it before use.
        /// </summary>
        public float[] CurODDS { get; private set; }
        /// <summary>
        /// Last server logic sequence that was accepted. ProcessNeedRevertGame sets it to -1 when a
        /// revert is requested.
        /// </summary>
        public int LogicSeq { get; private set; }
        public string CurRoomId { get; private set; }
        public string CurGameId { get; private set; }
        public string CurUniqueId { get; private set; }
        public long CurMinBlindForChips { get; private set; }
        public RouletteProto.historyBallLists BigballList { get; private set; }
        /// <summary>
        /// Server record of this player. Its jetton field is the baseline balance that
        /// ClearUnConfirmBet restores CurTotalJotten to, so the handlers keep it current.
        /// </summary>
        private RouletteProto.ChairStatus CurPlayerInfo;
        /// <summary>
        /// Handle of the running win-highlight coroutine. It is stopped before a new one starts and
        /// before bets are wiped, and the coroutine clears it itself when it finishes.
        /// </summary>
        private Coroutine ShanshuoCor ;

        /// <summary>
        /// This player's unconfirmed amount per slot index.
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// This player's confirmed amount per slot index.
        /// </summary>
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// Confirmed amount per slot index summed over all players, including other players'
        /// confirmations.
        /// </summary>
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        /// <summary>
        /// Bet types whose odds are 10 or more. A winning bet of one of these types plays the
        /// lucky-win sound instead of the normal win sound.
        /// </summary>
        private List<BetType> CurTenWinType = new List<BetType>();
        /// <summary>
        /// Slot indices lit by the last result highlight. ClearAllBetEvent empties it.
        /// </summary>
        private List<int> mWinGameBetDIc = new List<int>();

        [SerializeField] private UIGame12DataHistroyItem mHistoryDetail;

        [SerializeField] private Sprite mArtFontBetConfirmSpt;
        [SerializeField] private Sprite mArtFontChipsBugouSpt;
        [SerializeField] private Sprite mArtFontPlaceBetsSpt;
        [SerializeField] private Sprite mArtFontStartdealingSpt;

        [SerializeField] private UIGame7FloatingBox m_FloatingBox;

        /// <summary>
        /// When true, Start calls MyStart itself; otherwise something else must call MyStart.
        /// </summary>
        [SerializeField] private bool m_NeedLocalStart;

        private int TotalCount = 80000;
        private int CurCount = 80000;
        int tempBall = 1;


        private static UIGame7Root _instance = null;

        #region 场景事件

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// The listeners are removed only if the event hub still exists. GetInstanceWithoutCreate
        /// avoids creating a new hub during teardown. After that, the singleton and the cached
        /// references are dropped.
        /// </summary>
        private void OnDestroy()
        {
            if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, HandleGameMessageEvent);
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_ENTER, HandleRoomRevertEvent);
            }

            _instance = null;

            mTextInfoScp = null;
            mDataBaseScp = null;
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
            mWinGameBetDIc = null;
            mHistoryDetail = null;
            ShanshuoCor = null;
            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_LiveStream = null;
        }

        /// <summary>
        /// Shows mArtFontChipsBugouSpt for 2 seconds and plays the ROULETTE_NOMOREBET effect.
        /// </summary>
        public void ShowTipsWithTime0()
        {
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2f);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_NOMOREBET));
        }

        /// <summary>
        /// 打开浮窗
        /// </summary>
        internal void OpenFLoatBoxWillChipsPressDown(int ball, bool isOutLine, bool isBlue, Vector3 pos)
        {
            // Shows the limits and odds of the slot under the pressed chip. It does nothing when
            // no floating box is assigned.
            if (m_FloatingBox)
            {
                long min = 0;
                long max = 0;
                // The odds stay -1 when CurODDS has not been loaded yet.
                float odd = -1;
                if (isOutLine)
                {
                    // Outside slots arrive as an offset from 60, so this maps them into the 60 to
                    // 80 range. For example, ball 4 becomes slot 64, which
                    // TransformTypeFromIndexType resolves to enOdds_evenOdd, and those limits are
                    // shown.
                    ball += 60;
                    BetType betType = BetType.enOdds_straightSingle;
                    int index = TransformTypeFromIndexType(out betType, ball);
                    min = CurAllMinBlind[((int)betType)];
                    max = CurAllMaxBlind[((int)betType)];
                    if (CurODDS!=null)
                    {
                        odd = CurODDS[((int)betType)];
                    }                    
                }
                else
                {
                    // Any inside number uses the limits and odds at index 0, the straightSingle
                    // entry.
                    min = CurAllMinBlind[0];
                    max = CurAllMaxBlind[0];
                    if (CurODDS != null)
                    {
                        odd = CurODDS[0];
                    }
                }

                m_FloatingBox.Show(pos, min, max, odd, isBlue);
            }
        }
        /// <summary>
        /// 关闭浮窗
        /// </summary>
        internal void CloseFLoatBoxWillChipsPressUp()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        #endregion

        /// <summary>
        /// Coroutine that lights the winning slots one after another and records each in
        /// mWinGameBetDIc. The order is: the number itself, its colour (not on T50), small/big,
        /// even/odd, head (T50) or the 2-to-1 column (other tables), the dozen (T36 only), and
        /// big/small even-odd (T24 and T50). For example, T50 ball 27 lights slots 27, 62 or 63,
        /// 65, and 73 + 27 / 10 = 75, then 69/70 or 71/72 depending on the midpoint.
        /// </summary>
        IEnumerator SetHightLight(int ball)
        {
            int index;
            // A ball above the layout's largest index lights nothing; the coroutine yields once
            // and finishes.
            if (ball > UIGame7Config.GetMaxIndex(CurTableType))
            {
                yield return null;
            }
            else
            {
                // On T50, ball 50 is stored in slot 0. From here on it counts as even (0 % 2) and
                // falls in head slot 73.
                if (CurTableType == enTableType.T50 && ball == 50)
                {
                    ball = 0;
                }
                mTableChipsScp.SetValueHighLight((CurTableType == enTableType.T50) ? ball : (ball - 1));
                yield return new WaitForSeconds(0.1f);
                mWinGameBetDIc.Add((CurTableType == enTableType.T50) ? ball : (ball - 1));
                index = 0;
                if (CurTableType != enTableType.T50)
                {
                    Color col = UIGame7Config.GetNumberColor(CurTableType, ball);
                    // Black maps to slot 61 and any other colour to 60.
                    index = col == Color.black ? 61 : 60;
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0);
                }
                // The midpoint from UIGame7Config splits small (62) from big (63); a ball equal to
                // the midpoint counts as small.
                index = (ball <= UIGame7Config.GetTableMidNum(CurTableType)) ? 62 : 63;
                mTableChipsScp.SetValueHighLight(index);
                mWinGameBetDIc.Add(index);
                yield return new WaitForSeconds(0.1f);
                index = (ball % 2 == 0) ? 64 : 65;
                mTableChipsScp.SetValueHighLight(index);
                mWinGameBetDIc.Add(index);
                yield return new WaitForSeconds(0);
                if (CurTableType == enTableType.T50)
                {
                    int temp = ball == 50 ? 0 : ball;
                    // Heads group by tens. For example, ball 38 gives 73 + 3 = 76, and ball 50,
                    // after mapping to 0, gives 73.
                    index = 73 + temp / 10;
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0);
                }
                else
                {
                    // Get2To1Index returns the column offset added to 66. TransformBetTypeIndex
                    // treats -1 from it as no match.
                    index = 66 + UIGame7Config.Get2To1Index(CurTableType, ball);
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0);
                }
                if (CurTableType == enTableType.T36)
                {
                    index = 78 + UIGame7Config.GetDozenOrHeadIndex(CurTableType, ball);
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0.1f);
                }
                // The big/small split picks the pair 69/70 or the pair 71/72, and parity picks the
                // slot within that pair.
                if (CurTableType != enTableType.T36)
                {
                    if (ball > UIGame7Config.GetTableMidNum(CurTableType))
                    {
                        index = (ball % 2 == 0) ? 69 : 70;
                        mTableChipsScp.SetValueHighLight(index);
                        mWinGameBetDIc.Add(index);
                        yield return new WaitForSeconds(0);
                    }
                    else
                    {

                        index = (ball % 2 == 0) ? 71 : 72;
                        mTableChipsScp.SetValueHighLight(index);
                        mWinGameBetDIc.Add(index);
                        yield return new WaitForSeconds(0);
                    }
                }
            }
            // The handle is cleared on normal completion so that later callers do not stop a
            // coroutine that has already finished.
            ShanshuoCor = null;
        }

        #region Logic

        /// <summary>
        /// 显示游戏状态选择
        /// </summary>
        /// <param name="st"></param>
        private void SetGameStatus(GameState st, int all = 0, int remain = 0, bool needAni = true)
        {
            // The floating box is closed on every phase change so it cannot stay open over a table
            // that no longer accepts bets.
            CloseFLoatBoxWillChipsPressUp();
            switch (st)
            {
                case GameState.enGameState_noStart:
                    mTableChipsScp.TableTo3D(false, needAni);
                    mTableButtonsScp.ShowButtons(false);
                    // all and remain arrive in milliseconds and are turned into whole seconds by
                    // integer division. For example, 15500 gives 15.
                    mTextInfoScp.CountForWaite(all / 1000, remain / 1000);
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.ShowTableMask();
                    break;
                // This is the only phase that enables betting; every other branch passes false to
                // SetTableBetStatus.
                case GameState.enGameState_bet:
                    mTableChipsScp.TableTo3D(false, needAni);
                    mTableButtonsScp.ShowButtons(needAni);
                    mTextInfoScp.CountForStart(all / 1000, remain / 1000);
                    SetTableBetStatus(true);
                    mResultScp.Hide();
                    mTableChipsScp.ShowTableMask();
                    break;
                case GameState.enGameState_waitDealing:
                    mTableChipsScp.TableTo3D(true, needAni);
                    mTableButtonsScp.HideButtons(needAni);
                    mTextInfoScp.StopCount();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.HideTableMask();
                    break;
                // Dealing ignores needAni and always switches without animation. It also shows the
                // start-dealing art and plays its sound.
                case GameState.enGameState_dealing:
                    mTableChipsScp.TableTo3D(true, false);
                    mTableButtonsScp.HideButtons(false);
                    mTextInfoScp.StartDealing();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.HideTableMask();
                    ShowTips(mArtFontStartdealingSpt, 2f);
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_STARTDEALING));
                    break;
                // The result branch leaves the result panel as it is, because ProcessGameRes fills
                // and shows that panel right after calling this.
                case GameState.enGameState_result:
                    mTableChipsScp.TableTo3D(true, needAni);
                    mTableButtonsScp.HideButtons(needAni);
                    mTextInfoScp.HideForResult();
                    SetTableBetStatus(false);
                    mTableChipsScp.HideTableMask();
                    break;
                // Unknown states only log; the table stays in whatever state it was in.
                default:
                    Debug.LogError("Error game status.");
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 从BetType index转为自身记录的数据index
        /// </summary>
        /// <param name="type"></param>
        /// <param name="ball"></param>
        /// <returns></returns>
        private int TransformBetTypeIndex(BetType type, int ball)
        {
            // Turns a server bet (type plus starting ball) into this table's slot index, or -1
            // when nothing matches. Straight bets map to ball - 1, except on T50, where ball 50
            // maps to 0; for example, T24 ball 5 gives slot 4. Outside types add an offset from
            // UIGame7Config to their base slot.
            int index = -1;
            int ballTemp = -1;
            switch (type)
            {
                case BetType.enOdds_straightSingle:
                    index = ball;
                    if (CurTableType == enTableType.T50)
                    {
                        index = ball == 50 ? 0 : ball;
                    }
                    else
                    {
                        index = ball - 1;
                    }
                    break;
                case BetType.enOdds_redBlack:
                    // A colour other than red or black, for example for a ball with no colour,
                    // leaves the result at -1.
                    Color col = UIGame7Config.GetNumberColor(CurTableType, ball);
                    if (col == Color.red)
                    {
                        index = 60;
                    }
                    else if (col == Color.black)
                    {
                        index = 61;
                    }
                    break;
                case BetType.enOdds_smallBig:
                    int temp = UIGame7Config.GetTableMidNum(CurTableType);
                    // A midpoint of zero or less leaves the result at -1.
                    if (temp > 0)
                    {
                        if (ball <= temp)
                        {
                            index = 62;
                        }
                        else
                        {
                            index = 63;
                        }
                    }
                    break;
                case BetType.enOdds_evenOdd:
                    if (ball % 2 == 0)
                    {
                        index = 64;
                    }
                    else
                    {
                        index = 65;
                    }
                    break;
                case BetType.enOdds_dozen:
                    ballTemp = UIGame7Config.GetDozenOrHeadIndex(CurTableType, ball);
                    if (ballTemp == -1)
                    {
                        break;
                    }
                    index = 78 + ballTemp;
                    break;
                case BetType.enOdds_2to1:
                    ballTemp = UIGame7Config.Get2To1Index(CurTableType, ball);
                    if (ballTemp == -1)
                    {
                        break;
                    }
                    index = 66 + ballTemp;
                    break;
                case BetType.enOdds_head:
                    ballTemp = UIGame7Config.GetDozenOrHeadIndex(CurTableType, ball);
                    if (ballTemp == -1)
                    {
                        break;
                    }
                    index = 73 + ballTemp;
                    break;
                // The two big/small even-odd types pick their slot by parity alone; the bet type
                // itself already says big or small.
                case BetType.enOdds_bigEvenOdd:
                    if (ball % 2 == 0)
                    {
                        index = 69;
                    }
                    else
                    {
                        index = 70;
                    }
                    break;
                case BetType.enOdds_smallEvenOdd:
                    if (ball % 2 == 0)
                    {
                        index = 71;
                    }
                    else
                    {
                        index = 72;
                    }
                    break;
            }
            return index;
        }

        /// <summary>
        /// 从BetType data转为自身记录的index
        /// </summary>
        /// <param name="betType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int TransformTypeFromIndexType(out BetType betType, int index)
        {
            // Reverse of TransformBetTypeIndex for outside slots: it returns the betStart value
            // the server expects and the BetType through the out parameter. Any index not listed,
            // including all single-number slots below 60, returns 0 with straightSingle.
            int ballFormat = 0;
            betType = BetType.enOdds_straightSingle;
            switch (index)
            {
                case 60:
                    ballFormat = UIGame7Config.BET_START_RED;
                    betType = BetType.enOdds_redBlack;
                    break;
                case 61:
                    ballFormat = UIGame7Config.BET_START_BLACK;
                    betType = BetType.enOdds_redBlack;
                    break;
                case 62:
                    ballFormat = UIGame7Config.BET_START_SMALL;
                    betType = BetType.enOdds_smallBig;
                    break;
                case 63:
                    // The big start value depends on the layout: T50 has its own constant, and T24
                    // and T36 share one.
                    ballFormat = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIG_50 : UIGame7Config.BET_START_BIG_2436;
                    betType = BetType.enOdds_smallBig;
                    break;
                case 64:
                    ballFormat = UIGame7Config.BET_START_EVEN;
                    betType = BetType.enOdds_evenOdd;
                    break;
                case 65:
                    ballFormat = UIGame7Config.BET_START_ODD;
                    betType = BetType.enOdds_evenOdd;
                    break;
                case 66:
                    ballFormat = UIGame7Config.BET_START_TWOTOONE1;
                    betType = BetType.enOdds_2to1;
                    break;
                case 67:
                    ballFormat = UIGame7Config.BET_START_TWOTOONE2;
                    betType = BetType.enOdds_2to1;
                    break;
                case 68:
                    ballFormat = UIGame7Config.BET_START_TWOTOONE3;
                    betType = BetType.enOdds_2to1;
                    break;
                case 69:
                    ballFormat = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGEVEN_50 : UIGame7Config.BET_START_BIGEVEN_2436;
                    betType = BetType.enOdds_bigEvenOdd;
                    break;
                case 70:
                    ballFormat = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGODD_50 : UIGame7Config.BET_START_BIGODD_2436;
                    betType = BetType.enOdds_bigEvenOdd;
                    break;
                case 71:
                    ballFormat = UIGame7Config.BET_START_SMALLEVEN;
                    betType = BetType.enOdds_smallEvenOdd;
                    break;
                case 72:
                    ballFormat = UIGame7Config.BET_START_SMALLODD;
                    betType = BetType.enOdds_smallEvenOdd;
                    break;
                case 73:
                    ballFormat = UIGame7Config.BET_START_HEAD0;
                    betType = BetType.enOdds_head;
                    break;
                case 74:
                    ballFormat = UIGame7Config.BET_START_HEAD1;
                    betType = BetType.enOdds_head;
                    break;
                case 75:
                    ballFormat = UIGame7Config.BET_START_HEAD2;
                    betType = BetType.enOdds_head;
                    break;
                case 76:
                    ballFormat = UIGame7Config.BET_START_HEAD3;
                    betType = BetType.enOdds_head;
                    break;
                case 77:
                    ballFormat = UIGame7Config.BET_START_HEAD4;
                    betType = BetType.enOdds_head;
                    break;
                case 78:
                    ballFormat = UIGame7Config.BET_START_FIRSTTWELVE;
                    betType = BetType.enOdds_dozen;
                    break;
                case 79:
                    ballFormat = UIGame7Config.BET_START_SECONDTWELVE;
                    betType = BetType.enOdds_dozen;
                    break;
                case 80:
                    ballFormat = UIGame7Config.BET_START_THIRDTWELVE;
                    betType = BetType.enOdds_dozen;
                    break;
            }
            return ballFormat;
        }

        /// <summary>
        /// Gives the localized table title for a room type, or an empty string for any other type.
        /// </summary>
        private string TransformRoomType(enRoomType type)
        {
            string str = string.Empty;
            switch (type)
            {
                case enRoomType.enRoomType_24ball:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                    break;
                case enRoomType.enRoomType_36ball:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                    break;
                case enRoomType.enRoomType_50ball:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                    break;
                default:
                    break;
            }
            return str;
        }



        /// <summary>
        /// Adds one server bet to the unconfirmed or confirmed dictionary, re-checks that slot
        /// against its limits, and redraws it. Confirmed bets are also added to the all-players
        /// totals.
        /// </summary>
        private void SaveBetDicFormOneBet(bool isUnconfirm, RouletteProto.oneBet one)
        {
            Dictionary<int, long> temp = (isUnconfirm) ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            int index = TransformBetTypeIndex((BetType)one.betType, one.betStart);
            if (index != -1)
            {
                if (temp.ContainsKey(index))
                {
                    temp[index] += one.betCount;
                }
                else
                {
                    temp.Add(index, one.betCount);
                }
            }
            if (isUnconfirm == false)
            {
                SaveTotalConfmFromOneBet(one);
            }
            // The limit check uses the slot's unconfirmed plus confirmed sum. For example, with
            // min 100 and max 5000, 200 confirmed plus 50 new gives 250, which is in range and
            // sets CurErrorOddsIndex back to -1. A lone 50 stays below 100, so the slot is flagged
            // and CurErrorOddsIndex keeps the bet type.
            bool isCanntBet = true;
            CurErrorOddsIndex = one.betType;
            long total = 0;
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                total += mUnConfirmNumberDic[index];
            }

            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                total += mConfirmBeNumberDic[index];
            }

            if (CurAllMinBlind[one.betType] <= total && total <= CurAllMaxBlind[one.betType])
            {
                isCanntBet = false;
                CurErrorOddsIndex = -1;
            }
            // The unconfirmed redraw passes the slot's unconfirmed sum and the out-of-range flag.
            // The confirmed redraw passes the all-players total and this player's confirmed sum.
            if (isUnconfirm)
            {
                mTableChipsScp.SetOneBet(index, -1, mUnConfirmNumberDic[index], -1, isCanntBet);
            }
            else
            {
                mTableChipsScp.SetOneBet(index, mTotalCofmNumberDIc[index], -1, mConfirmBeNumberDic[index]);
            }
        }

        /// <summary>
        /// Removes only the unconfirmed layer. Slots that also hold confirmed chips are redrawn
        /// with the confirmed amount; the others are zeroed. The balance returns to
        /// CurPlayerInfo.jetton, so callers must keep that field current.
        /// </summary>
        private void ClearUnConfirmBet()
        {
            foreach (var child in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(child.Key))
                {
                    mTableChipsScp.SetOneBet(child.Key, -1, 0, mConfirmBeNumberDic[child.Key]);
                }
                else
                {
                    mTableChipsScp.SetOneBet(child.Key, 0, 0, 0);
                }

            }
            CurTotalChips -= CurUnConfirmChips;
            // Clamped at zero so that a total already reset by a confirmation does not go
            // negative.
            CurTotalChips = CurTotalChips < 0 ? 0 : CurTotalChips;
            mUnConfirmNumberDic.Clear();

            CurUnConfirmChips = 0;
            CurTotalJotten = CurPlayerInfo.jetton;

            CurErrorOddsIndex = -1;
        }

        /// <summary>
        /// Wipes every bet layer at the start of a round or room rebuild. It stops any running
        /// highlight, zeroes every slot in all three dictionaries and resets the chip counters. The
        /// balance is left unchanged.
        /// </summary>
        private void ClearAllBetEvent()
        {
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }

            mTableChipsScp.RemoveHighLight();
            foreach (var child in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetOneBet(child.Key, 0, 0, 0);
                // Slots already zeroed here are removed from the confirmed map, so the next loop
                // does not redraw them a second time.
                mConfirmBeNumberDic.Remove(child.Key);
            }

            foreach (var child in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetOneBet(child.Key, 0, 0, 0);
            }

            foreach (var child in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetOneBet(child.Key, 0, 0, 0);
            }

            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetDIc.Clear();
            CurUnConfirmChips = 0;
            CurConfirmBetChips = 0;
            CurTotalChips = 0;
            CurErrorOddsIndex = -1;
        }

        private void ResetConfirmBet()
        {
            ClearUnConfirmBet();
        }

        private void HideResult()
        {
            mResultScp.Hide();
        }

        /// <summary>
        /// Refreshes every text field from the current counters. StopTween runs first, and time is
        /// passed through to each animated setter.
        /// </summary>
        private void ResetPlayerInfoText(bool needAni = true, float time = 0)
        {
            Debug.Log("<color=#FF0D0DFF>开始动画</color>");
            mTextInfoScp.StopTween();
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, needAni, time);
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, needAni, time);
            mTextInfoScp.SetConfirmBetText(CurConfirmBetChips, needAni, time);
            mTextInfoScp.SetLimitText(CurMinBlind, CurMaxBlind);
            mTextInfoScp.SetWinLose(CurWinLose);
        }

        /// <summary>
        /// Opens the data page that the tab string selects, using the vertical layout when the
        /// wheel is in vertical mode. Any other string closes all pages. The tab highlight shows
        /// the string only when a page actually opened.
        /// </summary>
        void HandleDataPageShow(string data)
        {
            bool showRes = false;
            bool isCheck = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
            switch (data)
            {
                case "历史":
                    Debug.Log("send data request about history");              
                    showRes = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.History, isCheck);
                    break;
                case "统计":
                    Debug.Log("send data request about statistic");                 
                    showRes = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, isCheck);
                    break;
                case "赔率":
                    Debug.Log("send data request about payout");                 
                    showRes = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, isCheck);
                    break;
                case "限制":
                    Debug.Log("send data request about payout");                
                    showRes = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, isCheck);
                    break;
                default:
                    mDataBaseScp.CloseAllPage();
                    break;
            }
            mTableButtonsScp.ShowDataClickImg(showRes ? data : string.Empty);
        }

        /// <summary>
        /// Only the history tab sends a request (message 14 with an empty row-history body); the
        /// reply comes back as command 14 and reaches ProcessRowHistory. With isShowResPage false
        /// the page is left as it is, which lets refreshes update an open history page without
        /// toggling it.
        /// </summary>
        public void SendDataRequest(string data, bool isShowResPage = true)
        {
            if (data == "统计")
            {
            }
            else if (data == "历史")
            {
                RouletteProto.SC_SUBS_QUERY_ROW_HISTORY res = new RouletteProto.SC_SUBS_QUERY_ROW_HISTORY();
                string resSend = JsonUtility.ToJson(res);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 14, resSend);
            }
            if (isShowResPage)
            {
                HandleDataPageShow(data);
            }
        }


        /// <summary>
        /// 赔付点击事件
        /// </summary>
        public void HandlePayoutClick()
        {
            bool showRes = false;
            Debug.Log("send data request about payout");
            // Opens the payout page directly, without a server request, and highlights its tab
            // only if the page opened.
            showRes = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(showRes ? "赔率" : string.Empty);
        }

        /// <summary>
        /// 限红点击事件
        /// </summary>
        public void HandleLimitClick()
        {
            bool showRes = false;
            Debug.Log("send data request about limit");
            // Same as the payout click, but for the limits page.
            showRes = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(showRes ? "限制" : string.Empty);
        }

        /// <summary>
        /// Chip sizes of zero or less are ignored, so CurOneChips keeps its last positive value.
        /// </summary>
        public void SetOneChips(long chips)
        {
            if (chips > 0)
            {
                Debug.LogError("setOneChipS:" + chips);
                CurOneChips = chips;
            }
        }

        public Color GetNumberColor(int ball)
        {
            switch (CurTableType)
            {
                case enTableType.T24:
                    return UIGame7Config.GetNumberColor(enTableType.T24, ball);
                case enTableType.T36:
                    return UIGame7Config.GetNumberColor(enTableType.T36, ball);
                case enTableType.T50:
                    return UIGame7Config.GetNumberColor(enTableType.T50, ball);
                default:
                    // Blue is returned only when CurTableType is NONE.
                    return Color.blue;
            }
        }

        /// <summary>
        /// 直接下注
        /// </summary>
        /// <param name="index"></param>
        public void SendExternClickBet(int index)
        {
            // Rejects the click when the chip would push unconfirmed chips past the balance. For
            // example, jetton 1000 with 900 unconfirmed and a 200 chip gives -100, so a tip is
            // shown and nothing is sent.
            if (CurPlayerInfo.jetton - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2f);
                return;
            }
            BetType type = BetType.enOdds_straightSingle;
            // The outside slot index becomes the server's betType and betStart.
            int data = TransformTypeFromIndexType(out type, index);
            long chipsUnconfirm = 0;
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                chipsUnconfirm += mUnConfirmNumberDic[index];
            }
            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                chipsUnconfirm += mConfirmBeNumberDic[index];
            }
            // Projected slot total: unconfirmed plus confirmed plus this chip. It must lie within
            // the bet type's min and max, or an out-of-range tip is shown instead.
            chipsUnconfirm = CurOneChips + chipsUnconfirm;
            if (CurAllMinBlind[((int)type)] > chipsUnconfirm || chipsUnconfirm > CurAllMaxBlind[((int)type)])
            {
                ShowTipsOutOfRange(index);
                return;
            }
            // Local dictionaries change only when the server echoes the bet back as command 1 and
            // ProcessBet handles it.
            RouletteProto.CS_SUBS_SEND_BET req = new RouletteProto.CS_SUBS_SEND_BET
            {
                betType = type,
                betStart = data,
                betCount = CurOneChips
            };
            string jsonInfo = JsonUtility.ToJson(req);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 1, jsonInfo);
        }

        /// <summary>
        /// 发送筹码下注
        /// </summary>
        /// <param name="index"></param>
        public void SendNumberClickBet(int index)
        {
            Debug.LogError("CurOneChipsNow:" + CurOneChips);
            if (CurPlayerInfo.jetton - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2f);
                return;
            }
            // The number-button index is shifted so that it lines up with the slot layout. On T50,
            // button 1 becomes slot 0, which holds ball 50, and button 28 becomes slot 27. On the
            // other layouts the button stays the ball and the slot is ball - 1; for example, T36
            // button 5 is slot 4.
            if (CurTableType == enTableType.T50)
            {
                index--;
            }
            int indesUnconfirm = (CurTableType == enTableType.T50) ? (index) : (index - 1);

            long chipsUnconfirm = 0;
            if (mUnConfirmNumberDic.ContainsKey(indesUnconfirm))
            {
                chipsUnconfirm += mUnConfirmNumberDic[indesUnconfirm];
            }
            if (mConfirmBeNumberDic.ContainsKey(indesUnconfirm))
            {

                chipsUnconfirm += mConfirmBeNumberDic[indesUnconfirm];
            }
            chipsUnconfirm = CurOneChips + chipsUnconfirm;

            // Single numbers always use the straightSingle limits at index 0.
            if (CurAllMinBlind[0] > chipsUnconfirm || chipsUnconfirm > CurAllMaxBlind[0])
            {
                ShowTipsOutOfRange(indesUnconfirm);
                return;
            }
            // T50 slot 0 is sent as ball 50, matching how TransformBetTypeIndex maps ball 50 back
            // to 0.
            if (index == 0 && CurTableType == enTableType.T50) { index = 50; }
            RouletteProto.CS_SUBS_SEND_BET req = new RouletteProto.CS_SUBS_SEND_BET
            {
                betType = BetType.enOdds_straightSingle,
                betStart = index,
                betCount = CurOneChips
            };
            string jsonInfo = JsonUtility.ToJson(req);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 1, jsonInfo);
        }

        /// <summary>
        /// 发送清除下注请求
        /// </summary>
        public void SendClearBet()
        {
            RouletteProto.SC_SUBS_SEND_BET_CLEAR req = new RouletteProto.SC_SUBS_SEND_BET_CLEAR();
            string jsonInfo = JsonUtility.ToJson(req);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 4, jsonInfo);
        }

        /// <summary>
        /// 同上
        /// </summary>
        public void SendSameBet()
        {
            RouletteProto.SC_SUBS_SEND_SAME_GAME req = new RouletteProto.SC_SUBS_SEND_SAME_GAME();
            string jsonInfo = JsonUtility.ToJson(req);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 5, jsonInfo);
        }

        /// <summary>
        /// 双倍下注
        /// </summary>
        public void Send2XBet()
        {
            // Checks every unconfirmed slot at double its amount against its limits; the first
            // failure shows a tip and cancels the request. With no unconfirmed bets the loop is
            // empty and the request goes out anyway.
            foreach (var child in mUnConfirmNumberDic)
            {
                BetType type2;
                TransformTypeFromIndexType(out type2, child.Key);
                if (CurAllMinBlind[((int)type2)] > child.Value * 2 || child.Value * 2 > CurAllMaxBlind[((int)type2)])
                {
                    ShowTipsOutOfRange(child.Key);
                    return;
                }
            }
            RouletteProto.SC_SUBS_SEND_BET_2X req = new RouletteProto.SC_SUBS_SEND_BET_2X();
            string jsonInfo = JsonUtility.ToJson(req);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 6, jsonInfo);
        }

        /// <summary>
        /// 发送下注确认请求
        /// </summary>
        public void SendConfirmBet()
        {
            // Confirmation is blocked while any slot is flagged out of range. The tip shows that
            // bet type's min and max, formatted through GetKg.
            if (CurErrorOddsIndex == -1)
            {
                RouletteProto.SC_SUBS_SEND_BET_CONFIRM req = new RouletteProto.SC_SUBS_SEND_BET_CONFIRM();
                string jsonInfo = JsonUtility.ToJson(req);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 2, jsonInfo);
            }
            else
            {
                string str = MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_CONFIRM_ERROR);
                str = string.Format(str, UIGame7Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(str, 2f);
            }
        }

        /// <summary>
        /// 发送撤销下注请求
        /// </summary>
        public void SendUndoBet()
        {
            RouletteProto.SC_SUBS_SEND_BET_UNDO req = new RouletteProto.SC_SUBS_SEND_BET_UNDO();
            string jsonInfo = JsonUtility.ToJson(req);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 3, jsonInfo);
        }

        /// <summary>
        /// 发送退出请求
        /// </summary>
        public void SendLeaveRequest()
        {
            // HandleLeaveRequest runs only if the player accepts the box.
            mBoxInfoScp.OpenBox(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_BOX_TITLE_LEAVE),
                MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_BOX_CONTENT_LEAVE),
                HandleLeaveRequest
                );

        }

        /// <summary>
        /// 实际发送退出请求
        /// </summary>
        private void HandleLeaveRequest()
        {
            // Records the lobby page and this server id for the return trip and shows the wait
            // page, then sends the back-lobby request through LMNetManager rather than as a game
            // message. The server's answer reaches ProcessLeaveGame as command 12.
            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_NumbergamePage);
            MonoSingleton<GameManager>.GetInstance().SetLastGameServerId(CurGameId);
            UIManager.OpenPage(UIManager.WaitTipsPage, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY req = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            req.cmd = 32;
            string jsonInfo = JsonUtility.ToJson(req);
            LMNetManager.SendRequest(jsonInfo, false);
        }

        #region NetWorkResonse

        /// <summary>
        /// Resets win/loss before refreshing the texts so that they show 0. It wipes the previous
        /// round's bets and highlight, then enters the bet phase. waitTime is used as both the
        /// total and the remaining countdown.
        /// </summary>
        private void ProcessGameStart(RouletteProto.SC_SUBS_GAME_START a)
        {
            CurWinLose = 0;
            ClearAllBetEvent();
            ResetPlayerInfoText(false);
            mResultScp.Hide();
            CurUniqueId = a.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
            Debug.Log("cur waite time is " + a.waitTime);
            SetGameStatus(GameState.enGameState_bet, a.waitTime, a.waitTime);
            ShowTips(mArtFontPlaceBetsSpt, 2f);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_PLACEYOURBETS));
            m_LiveStream.SetUrlParams(a.vedioAddress, true);
        }

        /// <summary>
        /// Unconfirmed bets are dropped when betting closes, and the phase comes from the payload.
        /// </summary>
        private void ProcessGameStopBet(RouletteProto.SC_SUBS_GAME_STOP_BET a)
        {
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(a.gameStatus);
            CurUniqueId = a.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        /// <summary>
        /// Same as stop-bet, but the phase switch is forced to run without animation.
        /// </summary>
        private void ProcessGameDealing(RouletteProto.SC_SUBS_GAME_DEALING a)
        {
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(a.gameStatus, 0, 0, false);
            CurUniqueId = a.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        private void ProcessGameRes(RouletteProto.SC_SUBS_GAME_RESULET a)
        {
            // Results for other players are ignored; only this account's result updates the table.
            if (a.nowPlayer.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            Debug.Log("----------> process result");
            // A ball of 0 means no result is ready yet: a tip is shown and no state changes.
            if (a.ball == 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_RESULT_LATER), 2f);
                return;
            }
            CurPlayerInfo.playerNickName = a.nowPlayer.nickName;
            CurPlayerInfo.playerid = a.nowPlayer.playerid;
            CurConfirmBetChips = a.nowPlayer.confirmBet;
            CurTotalChips = a.nowPlayer.bet;
            CurTotalJotten = a.nowPlayer.totalJetton;
            CurWinLose = a.nowPlayer.winLose;
            BigballList = a.bigBallList;
            SetGameStatus(GameState.enGameState_result, 0, 0, false);
            mResultScp.SetResult(a.nowPlayer.winLose >= 0, a.ball, a.nowPlayer.winLose, a.nowPlayer.confirmBet != 0);
            mResultScp.Show(a.nowPlayer.confirmBet != 0 && a.winBet != null && a.winBet.Length > 0);
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);
            // Result sounds follow the SFXManager values in ball order starting at 11. For
            // example, ball 7 gives 11 + 7 - 1 = 17, which is cast to SFXManager.
            int soundIndex = 11 + (a.ball == 0 ? 50 : a.ball) - 1;
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName((SFXManager)soundIndex));
            if (a.nowPlayer.confirmBet != 0)
            {
                if (a.winBet != null)
                {
                    for (int i = 0; i < a.winBet.Length; i++)
                    {
                        // Each winning bet's winJetton is added on top of the totalJetton that the
                        // server sent, and the sum becomes the new baseline in
                        // CurPlayerInfo.jetton.
                        CurTotalJotten += a.winBet[i].winJetton;
                    }
                }
                CurPlayerInfo.jetton = CurTotalJotten;
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 1);
                mTextInfoScp.SetWinLose(CurWinLose);
                if (a.winBet != null && a.winBet.Length > 0)
                {
                    bool flag = false;
                    for (int i = 0; i < a.winBet.Length; i++)
                    {
                        // The first winning bet whose type is in CurTenWinType plays the lucky-win
                        // sound and ends the search; without one, the normal win sound plays.
                        if (CurTenWinType.Contains(a.winBet[i].betType))
                        {
                            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_LUCKYWIN));
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_BETWIN));
                    }
                }
            }
            else
            {
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, false);
            }
            // Any earlier highlight is stopped before a new one starts, so two coroutines never
            // light slots at the same time.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(SetHightLight(a.ball));

            // An open history page is refreshed without toggling its visibility.
            if (mDataBaseScp.CurIsHistoryPageOpen())
            {
                SendDataRequest("历史", false);
            }
        }




        /// <summary>
        /// 当玩家自己下注时的反馈
        /// </summary>
        /// <param name="a"></param>
        private void ProcessBet(RouletteProto.SC_SUBS_SEND_BET a)
        {
            // Handles the server's echo of this player's single bet. The bet goes into the
            // unconfirmed layer, the balance is taken from the server, and a range warning is
            // shown when SaveBetDicFormOneBet flagged the slot.
            if (a.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            SaveBetDicFormOneBet(true, a.bet);
            CurPlayerInfo.jetton = a.totalJetton;
            CurTotalChips += a.bet.betCount;
            CurUnConfirmChips += a.bet.betCount;
            CurTotalJotten = a.totalJetton;
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten);
            mTableButtonsScp.SetMidBetButtonShow();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_CHIPADDON));

            if (CurErrorOddsIndex != -1)
            {
                string res = MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_CONFIRM_ERROR);
                res = string.Format(res, UIGame7Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(res, 2f);
            }
        }

        /// <summary>
        /// On success the server's new list replaces the unconfirmed layer. ClearUnConfirmBet runs
        /// first so the old amounts are not counted twice. The chip sound plays in every branch,
        /// including on error.
        /// </summary>
        private void Process2xBet(RouletteProto.SC_SUBS_SEND_BET_2X a)
        {
            if (a.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(a.errorMsg))
            {
                ShowTips(a.errorMsg, 2f);
            }
            else if (a.newBetLists == null || a.newBetLists.Length == 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_PROMPT_BET_2XBET), 2f);
            }
            else
            {
                ClearUnConfirmBet();
                foreach (var child in a.newBetLists)
                {
                    SaveBetDicFormOneBet(true, child);
                    CurTotalChips += child.betCount;
                    CurUnConfirmChips += child.betCount;
                }
                mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            }
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_CHIPADDON));
        }

        private void ProcessConfirmBet(RouletteProto.SC_SUBS_SEND_BET_CONFIRM a)
        {
            // Another player's confirmation only raises the all-players totals on the table; none
            // of this player's state changes.
            if (a.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (var child in a.betConfirm)
                {
                    int index = TransformBetTypeIndex((BetType)child.betType, child.betStart);
                    SaveTotalConfmFromOneBet(child);
                }
                return;
            }
            // This player's unconfirmed layer is cleared first. Each confirmed bet then adds to
            // the confirmed total, comes off the balance and goes into the confirmed layer. For
            // example, a baseline of 1000 with confirmations of 200 and 100 leaves 700, which
            // becomes the new jetton.
            ClearUnConfirmBet();
            //更新可下注数据
            foreach (var child in a.betConfirm)
            {
                CurConfirmBetChips += child.betCount;
                CurTotalJotten -= child.betCount;
                SaveBetDicFormOneBet(false, child);
            }
            mTableButtonsScp.SetEndBetButtonShow();
            CurTotalChips = 0;
            CurPlayerInfo.jetton = CurTotalJotten;
            ResetPlayerInfoText();
            ShowTips(mArtFontBetConfirmSpt, 2f);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_BETCONFIRM));
            if (mDataBaseScp.CurPageIsHistory)
            {
                SendDataRequest("历史");
            }
        }

        /// <summary>
        /// Overloads pass either an art sprite or a text string to the prompt panel for the given
        /// number of seconds.
        /// </summary>
        public void ShowTips(Sprite a, float tims = 2f)
        {
            mTableTipsScp.Show(a, tims);
        }

        public void ShowTips(string a, float time = 2f)
        {
            mTableTipsScp.Show(a, time);
        }

        /// <summary>
        /// Shows the min/max tip for a slot's bet type. Single-number slots resolve to
        /// straightSingle, so they show the straight limits.
        /// </summary>
        private void ShowTipsOutOfRange(int index)
        {
            BetType type;
            TransformTypeFromIndexType(out type, index);
            string str = MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_CONFIRM_ERROR);
            str = string.Format(str, UIGame7Config.GetKg(CurAllMinBlind[(int)type]), UIGame7Config.GetKg(CurAllMaxBlind[(int)type]));
            ShowTips(str, 2f);
        }

        private void ProcessUndoBet(RouletteProto.SC_SUBS_SEND_BET_UNDO a)
        {
            if (a.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // With nothing unconfirmed, undo only shows a tip and leaves the table untouched.
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_PROMPT_BET_UNDO), 2f);
                return;
            }
            // The server's remaining list replaces the unconfirmed layer. The buttons then return
            // to the start set when no bets remain, or to the end set when only confirmed bets
            // remain. Finally, the first remaining slot outside its limits produces a tip.
            ClearUnConfirmBet();
            foreach (var child in a.newBetLists)
            {
                CurTotalChips += child.betCount;
                CurUnConfirmChips += child.betCount;
                SaveBetDicFormOneBet(true, child);
            }
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_CHIPADDON));
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else if (mUnConfirmNumberDic.Count == 0)
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }
            foreach (var child in mUnConfirmNumberDic)
            {
                BetType type;
                TransformTypeFromIndexType(out type, child.Key);
                if (CurAllMinBlind[((int)type)] > child.Value || child.Value > CurAllMaxBlind[((int)type)])
                {
                    ShowTipsOutOfRange(child.Key);
                    return;
                }
            }
        }

        private void ProcessClearBet(RouletteProto.SC_SUBS_SEND_BET_CLEAR a)
        {
            if (a.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // As with undo, clearing with nothing unconfirmed only shows a tip.
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_PROMPT_BET_CLEAR), 2f);
                return;
            }
            ClearUnConfirmBet();
            ResetPlayerInfoText();
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }
        }

        private void ProcessSameBet(RouletteProto.SC_SUBS_SEND_SAME_GAME a)
        {
            if (a.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // The error text goes straight to the prompt panel; this has the same effect as
            // ShowTips. The total-bet text is refreshed after every branch.
            if (!string.IsNullOrEmpty(a.errorMsg))
            {
                mTableTipsScp.Show(a.errorMsg, 2f);
            }
            else if (a.newBetLists == null || a.newBetLists.Length == 0)
            {
                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_PROMPT_BET_SAME), 2f);
            }
            else
            {
                ClearUnConfirmBet();
                for (int i = 0; i < a.newBetLists.Length; i++)
                {
                    CurTotalChips += a.newBetLists[i].betCount;
                    CurUnConfirmChips += a.newBetLists[i].betCount;
                    SaveBetDicFormOneBet(true, a.newBetLists[i]);
                }
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_CHIPADDON));
                mTableButtonsScp.SetMidBetButtonShow();
            }
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
        }

        /// <summary>
        /// 历史更新
        /// </summary>
        /// <param name="a"></param>
        private void ProcessHistory(RouletteProto.SC_SUBS_QUERY_HISTORY a)
        {
            if (CurRoomId != CurRoomId)
            {
                return;
            }
            // Builds the statistics page data. The even and big lists are copied only when
            // present, so missing ones keep StatisticData's own defaults.
            StatisticData temp = new StatisticData();
            if (a.bigBallList.evenLists != null) { temp.evenLst = a.bigBallList.evenLists; }
            if (a.bigBallList.bigLists != null) { temp.bigLst = a.bigBallList.bigLists; }
            temp.historys = a.bigBallList.balls;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, temp);
        }

        /// <summary>
        /// 处理断线重连或者同步消息
        /// </summary>
        /// <param name="msgCode"></param>
        /// <param name="content"></param>
        void HandleRoomRevertEvent(int msgCode, object content)
        {
            // On a reconnect whose non-zero logic sequence equals the one already held, the
            // rebuild is skipped because the table is already current. Every other room-enter
            // event rebuilds the room.
            ClientProto.SC_CMD_ROOM_ENTER_body a = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (a == null)
            {
                return;
            }
            if (a.isReconnect)
            {
                ClientProto.FixRoomInfo roomInfo = a.roomInfo;
                // The sequence is read by parsing fixRoomPrivate as Poker7Proto.PveRoomPoker7Info
                // and using only its gameStatus.logicSeq.
                Poker7Proto.PveRoomPoker7Info roomInfoDetail = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
                if (roomInfoDetail.gameStatus.logicSeq != 0 && roomInfoDetail.gameStatus.logicSeq == LogicSeq)
                {
                    return;
                }
            }

            UpdateRoom();
        }

        /// <summary>
        /// Rebuilds the whole table from the cached room-enter body. It sets limits, odds and
        /// player state, replays the confirmed and unconfirmed bets, restores the all-players
        /// totals, and finally sets the phase or replays the last result. It returns at once when
        /// no body is cached.
        /// </summary>
        private void UpdateRoom()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body a = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (a == null)
            {
                return;
            }
            ClientProto.FixRoomInfo roomInfo = a.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string data = roomInfo.fixRoomPrivate;
            if (data == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            RouletteProto.PveRoomRouletteInfo roomInfoDetail = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(data);
            // Room type 2, 3 or 4 selects T24, T36 or T50 and sets up the title, wheel and chip
            // table. Other values leave CurTableType unchanged.
            if (IsFirst)
            {
                IsFirst = false;
                enSceneStatus state = MonoSingleton<GameManager>.GetInstance().IsVertical() ? enSceneStatus.VerticalScreen : enSceneStatus.HorizontalScreen;
                switch (roomInfo.roomtype)
                {
                    case 2:
                        mTextInfoScp.SetTitle(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_LOBBY_TABLE_TITLE_24));
                        mWhirlMgScp.InitWhirl(enTableType.T24, state);
                        mTableChipsScp.Init(enTableType.T24);
                        CurTableType = enTableType.T24;
                        break;
                    case 3:
                        mTextInfoScp.SetTitle(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_LOBBY_TABLE_TITLE_36));
                        mWhirlMgScp.InitWhirl(enTableType.T36, state);
                        mTableChipsScp.Init(enTableType.T36);
                        CurTableType = enTableType.T36;
                        break;
                    case 4:
                        mTextInfoScp.SetTitle(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_LOBBY_TABLE_TITLE_50));
                        mWhirlMgScp.InitWhirl(enTableType.T50, state);
                        mTableChipsScp.Init(enTableType.T50);
                        CurTableType = enTableType.T50;
                        break;
                    default:
                        break;
                }
            }

            if (roomInfoDetail.gameStatus.gameStatus == GameState.enGameState_noStart)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }

            CurMinBlind = roomInfoDetail.blindMin;
            CurMaxBlind = roomInfoDetail.blindMax;
            BaseOneChip = roomInfoDetail.blindMin;
            CurAllBlind = roomInfoDetail.blindShow;
            LogicSeq = roomInfoDetail.gameStatus.logicSeq;
            CurPlayerInfo = roomInfoDetail.gameStatus.nowPlayer;
            CurTotalJotten = roomInfoDetail.gameStatus.nowPlayer.jetton;
            CurGameId = a.gameid;
            CurRoomId = a.roomInfo.roomId;

            CurConfirmBetChips = 0;
            CurUnConfirmChips = 0;

            CurWinLose = 0;

            BigballList = roomInfoDetail.gameStatus.bigBallList;

            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);

            // Null bet lists are replaced with empty arrays so that the replay loops below simply
            // run zero times.
            if (CurPlayerInfo.notSureBetList == null)
            {
                CurPlayerInfo.notSureBetList = new RouletteProto.oneBet[] { };
            }
            if (CurPlayerInfo.confirmBetLists == null)
            {
                CurPlayerInfo.confirmBetLists = new RouletteProto.oneBet[] { };
            }
            CurMinBlindForChips = -1;

            // The table is wiped before replaying, so that a repeated rebuild does not add the
            // same bets twice.
            ClearAllBetEvent();

            mTableChipsScp.RemoveAllBlueImg();
            mTableButtonsScp.Init(roomInfoDetail.blindShow);

            mTextInfoScp.SetPeriodeText(roomInfoDetail.gameStatus.gameUniqueId);

            // The odds array is indexed by BetType. For example, odds[0] of 35 adds
            // enOdds_straightSingle to the lucky-win types.
            for (int i = 0; i < roomInfoDetail.odds.Length; i++)
            {
                if (roomInfoDetail.odds[i] >= 10)
                {
                    CurTenWinType.Add((BetType)i);
                }
            }
            // Each payout entry is the pair {1, odds}. Bet types that the layout lacks get 0. T50
            // has no red/black or dozen but has head and big/small even-odd. T24 has red/black,
            // dozen and big/small even-odd. T36 has only red/black and dozen.
            PayoutData temp = new PayoutData
            {
                straight = new float[] { 1, roomInfoDetail.odds[0] },
                smallbig = new float[] { 1, roomInfoDetail.odds[2] },
                evenodd = new float[] { 1, roomInfoDetail.odds[3] }
            };
            if (CurTableType == enTableType.T50)
            {
                temp.redblack = new float[] { 1,0 };
                temp.dozen = new float[] { 1,0 };
                temp.head = new float[] { 1, roomInfoDetail.odds[6] };
                temp.evenoddbig = new float[] { 1, roomInfoDetail.odds[7] };
                temp.evenoddsmall = new float[] { 1, roomInfoDetail.odds[8] };
            }
            else
            {
                temp.redblack = new float[] { 1, roomInfoDetail.odds[1] };
                temp.dozen = new float[] { 1, roomInfoDetail.odds[4] };
                temp.head = new float[] { 1, 0 };
                if (CurTableType == enTableType.T24)
                {
                    temp.evenoddbig = new float[] { 1, roomInfoDetail.odds[7] };
                    temp.evenoddsmall = new float[] { 1, roomInfoDetail.odds[8] };
                }
                else
                {
                    temp.evenoddbig = new float[] { 1, 0 };
                    temp.evenoddsmall = new float[] { 1, 0 };
                }
            }

            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Payout, temp);


            CurODDS = roomInfoDetail.odds;


            // The limits page is filled only when the server sent both the min and max lists, with
            // the same per-layout rules as the payout pairs.
            if (roomInfoDetail.blindMinLists != null && roomInfoDetail.blindMaxLists != null)
            {
                PayoutData temp1 = new PayoutData
                {
                    straight = new float[] { roomInfoDetail.blindMinLists[0], roomInfoDetail.blindMaxLists[0] },
                    smallbig = new float[] { roomInfoDetail.blindMinLists[2], roomInfoDetail.blindMaxLists[2] },
                    evenodd = new float[] { roomInfoDetail.blindMinLists[3], roomInfoDetail.blindMaxLists[3] }
                };
                if (CurTableType == enTableType.T50)
                {
                    temp1.redblack = new float[]{0,0 };
                    temp1.dozen = new float[] { 0,0 };
                    temp1.head = new float[] { roomInfoDetail.blindMinLists[6], roomInfoDetail.blindMaxLists[6] };
                    temp1.evenoddbig = new float[] { roomInfoDetail.blindMinLists[7], roomInfoDetail.blindMaxLists[7] };
                    temp1.evenoddsmall = new float[] { roomInfoDetail.blindMinLists[8], roomInfoDetail.blindMaxLists[8] };
                }
                else
                {
                    temp1.redblack = new float[] { roomInfoDetail.blindMinLists[1], roomInfoDetail.blindMaxLists[1] };
                    temp1.dozen = new float[] { roomInfoDetail.blindMinLists[4], roomInfoDetail.blindMaxLists[4] };
                    temp1.head = new float[] { 0, 0 };
                    if (CurTableType == enTableType.T24)
                    {
                        temp1.evenoddbig = new float[] { roomInfoDetail.blindMinLists[7], roomInfoDetail.blindMaxLists[7] };
                        temp1.evenoddsmall = new float[] { roomInfoDetail.blindMinLists[8], roomInfoDetail.blindMaxLists[8] };
                    }
                    else
                    {
                        temp1.evenoddbig = new float[] { 0, 0 };
                        temp1.evenoddsmall = new float[] { 0, 0 };
                    }
                }


                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Limit, temp1);
            }

            mDataBaseScp.OpenDefaultPage();

            // These are assigned before the replay loops, because SaveBetDicFormOneBet indexes
            // them for its range check.
            CurAllMaxBlind = roomInfoDetail.blindMaxLists;
            CurAllMinBlind = roomInfoDetail.blindMinLists;

            foreach (var child in CurPlayerInfo.confirmBetLists)
            {
                CurConfirmBetChips += child.betCount;
                SaveBetDicFormOneBet(false, child);
            }

            // This clear discards the own-bet amounts that the loop above added, so the totals
            // come only from allConfirmBetLists.
            mTotalCofmNumberDIc.Clear();
            foreach (var child in roomInfoDetail.gameStatus.allConfirmBetLists)
            {
                SaveTotalConfmFromOneBet(child);
            }
            // Unconfirmed bets are restored only during the bet phase; in any other phase they are
            // not shown.
            if (roomInfoDetail.gameStatus.gameStatus == GameState.enGameState_bet)
            {
                foreach (var child in CurPlayerInfo.notSureBetList)
                {
                    CurUnConfirmChips += child.betCount;
                    SaveBetDicFormOneBet(true, child);
                }
            }

            // The balance shown excludes chips still on the table unconfirmed. For example, jetton
            // 5000 with 300 unconfirmed shows 4700.
            CurTotalChips = CurUnConfirmChips;
            CurTotalJotten -= CurUnConfirmChips;
            ResetPlayerInfoText(false);

            GameState gameState = roomInfoDetail.gameStatus.gameStatus;
            bool needSetStatus = true;
            // In the result phase, a saved last result is replayed through ProcessGameRes, which
            // sets the phase itself. Without one, the table shows dealing.
            if (roomInfoDetail.gameStatus.gameStatus == GameState.enGameState_result)
            {
                if (roomInfoDetail.gameStatus.lastResult == null || roomInfoDetail.gameStatus.lastResult.nowPlayer == null)
                {
                    gameState = GameState.enGameState_dealing;
                }
                else
                {
                    ProcessGameRes(roomInfoDetail.gameStatus.lastResult);
                    needSetStatus = false;
                }
            }

            if (needSetStatus)
            {
                SetGameStatus(gameState, roomInfoDetail.gameStatus.curOpAllSce, roomInfoDetail.gameStatus.curOpRemainSec, false);
            }

            m_LiveStream.SetUrlParams(roomInfoDetail.gameStatus.vedioAddress, true);
        }

        /// <summary>
        /// 游戏开始恢复
        /// </summary>
        /// <param name="logicSeq"></param>
        private bool ProcessNeedRevertGame(int logicSeq)
        {
            Debug.LogError("ISEQ:" + logicSeq + ":" + LogicSeq);
            // Accepts a message whose sequence equals the held one or is one or two ahead. For
            // example, with LogicSeq 10, sequences 10, 11 and 12 are accepted, while 13 or 9 sets
            // LogicSeq to -1, schedules a revert 2 seconds later and returns true so that the
            // message is dropped.
            if (LogicSeq != logicSeq && LogicSeq != logicSeq - 1 && LogicSeq != logicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + LogicSeq);
                LogicSeq = -1;
                LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2f);
                LMNetManager.UpdateRevert();
                return true;
            }
            LogicSeq = logicSeq;
            return false;
        }

        /// <summary>
        /// 游戏确认恢复
        /// </summary>
        /// <param name="logicSeq"></param>
        /// <param name="playId"></param>
        private bool ProcessNeedRevertGameForConfirm(int logicSeq, string playId)
        {
            Debug.LogError("ISEQ:" + logicSeq + ":" + LogicSeq);
            // Same window as ProcessNeedRevertGame, but a gap triggers a revert only for this
            // player's own confirmation. Another player's confirmation is always accepted and its
            // sequence is adopted.
            if (MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playId) == 0 && LogicSeq != logicSeq && LogicSeq != logicSeq - 1 && LogicSeq != logicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + LogicSeq);
                LogicSeq = -1;
                LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2f);
                LMNetManager.UpdateRevert();
                return true;
            }
            LogicSeq = logicSeq;

            return false;
        }

        private void ProcessHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail a)
        {
            // Replies without bet lists are ignored.
            if (a.betLists == null)
            {
                return;
            }
            mHistoryDetail.AddNewCard(a.betLists, a.ball, a.gameId);
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }


        /// <summary>
        /// 发送历史记录详情请求
        /// </summary>
        /// <param name="index"></param>
        /// <param name="period"></param>
        /// <param name="historyRoomID"></param>
        public void SendHistoryDetail(int index, string period, int historyRoomID)
        {
            // The detail panel starts animating before the request (message 15) goes out; the
            // reply fills it through ProcessHistoryDetail.
            mHistoryDetail.ShowAnimation(index, period);
            RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL res = new RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL
            {
                historyUniqueId = historyRoomID
            };

            string jsonData = JsonUtility.ToJson(res);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, 15, jsonData);
        }



        /// <summary>
        /// Adds one confirmed bet to the all-players totals and redraws that slot with the new sum
        /// and no out-of-range flag.
        /// </summary>
        private void SaveTotalConfmFromOneBet(RouletteProto.oneBet a)
        {
            int index = TransformBetTypeIndex((BetType)a.betType, a.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(index))
            {
                mTotalCofmNumberDIc[index] += a.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(index, a.betCount);
            }
            mTableChipsScp.SetOneBet(index, mTotalCofmNumberDIc[index], -1, -1, false);
        }

        private void ProcessLeaveGame(RouletteProto.SC_SUBS_ROOM_BACKLOBBY a)
        {
            // Only this account's leave reply is handled.
            if (a.levelPlayerId.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            if (a.result)
            {
                // The account coin is updated only when jetton is above -999999999.
                if (a.jetton > -999999999)
                {
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(a.jetton);
                }
                if (StateMachineManager.GetStateName() == "CStateGame")
                {
                    StateMachineManager.ChangeState("CStateHome", false);
                    MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                    // An empty reason or "0" leaves the back reason empty. A numeric reason is
                    // turned into localized server-error text, and any other text is used as it
                    // is.
                    if (!string.IsNullOrEmpty(a.reason) && a.reason != "0")
                    {
                        int res = 0;
                        if (int.TryParse(a.reason, out res))
                        {
                            MonoSingleton<LobbyManager>.GetInstance().SetBackReason(MonoSingleton<LocManager>.GetInstance().GetText((ServerErrorCode)res));
                        }
                        else
                        {
                            MonoSingleton<LobbyManager>.GetInstance().SetBackReason(a.reason);
                        }
                    }
                    Debug.LogError("backReason444:" + MonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                    // In vertical mode the device orientation is switched when leaving. From the
                    // vertical table layout, ChangedByUser is set to true and the screen goes to
                    // LandscapeLeft; otherwise ChangedByUser is set to false and the screen goes
                    // to Portrait.
                    if (LoginManager.IsVerticalMode)
                    {
                        if (mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen)
                        {
                            MonoSingleton<GameManager>.GetInstance().ChangedByUser = true;
                            if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                            {
                                Screen.orientation = ScreenOrientation.LandscapeLeft;
                            }
                        }
                        else
                        {
                            MonoSingleton<GameManager>.GetInstance().ChangedByUser = false;
                            Screen.orientation = ScreenOrientation.Portrait;
                        }

                    }
                }
            }
            else
            {
                // A refused leave only shows the server's reason, and the player stays in the
                // room.
                ShowTips(a.reason);
            }
        }

        /// <summary>
        /// 处理下注错误，复原
        /// </summary>
        /// <param name="a"></param>
        private void ProcessBetError(RouletteProto.SC_SUBS_BET_ERROR a)
        {
            // Bet errors without text are ignored; the table state is not changed here.
            if (string.IsNullOrEmpty(a.errorMsg))
            {
                return;
            }
            ShowTips(a.errorMsg);
        }
        #endregion

        /// <summary>
        /// When betting is open, the button set follows what is on the table: the mid set if
        /// unconfirmed chips exist, else the end set if confirmed chips exist, else the start set.
        /// When betting is closed, the end set is always shown and the chip table stops accepting
        /// bets.
        /// </summary>
        private void SetTableBetStatus(bool isCanBet)
        {
            if (isCanBet)
            {
                if (CurUnConfirmChips != 0)
                {
                    mTableButtonsScp.SetMidBetButtonShow();
                }
                else if (CurConfirmBetChips != 0)
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                mTableChipsScp.StartBet();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
                mTableChipsScp.StopBet();
            }
        }

        /// <summary>
        /// Fits a text into its rect width by lowering the font size one step at a time. It then
        /// sizes the "image_underline" child to the final text width at 1 unit high. A missing
        /// child makes the cast null, so the size assignment throws; that exception is caught and
        /// logged.
        /// </summary>
        public void AddXiahuaxian(Text a)
        {
            try
            {
                a.resizeTextForBestFit = false;
                float max_width = a.rectTransform.sizeDelta.x;
                float now_width = a.preferredWidth;
                while (max_width < now_width)
                {
                    a.fontSize--;
                    now_width = a.preferredWidth;
                }

                RectTransform temp = a.transform.Find("image_underline") as RectTransform;
                temp.sizeDelta = new Vector2(now_width, 1);
            }
            catch (System.Exception e)
            {
                Debug.LogError("add underline error.\n" + e.Message);
            }
        }
        #region Event
        /// <summary>
        /// 处理服务器消息响应
        /// </summary>
        /// <param name="msgCode"></param>
        /// <param name="content"></param>
        void HandleGameMessageEvent(int msgCode, object content)
        {
            // Payloads other than NetWorkData are ignored.
            if (content.GetType() != typeof(NetWorkData))
            {
                return;
            }

            NetWorkData netData = (NetWorkData)content;

            bool needRevert = false;
            // First pass: sequenced commands go through the logic-sequence check. Commands 12 to
            // 15 are not checked. Command 2 uses the confirm variant, which tolerates gaps caused
            // by other players.
            switch (netData.Command)
            {
                case 1:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_SEND_BET.logicSeq);
                    break;
                case 6:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_SEND_BET_2X.logicSeq);
                    break;
                case 8:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_GAME_START.logicSeq);
                    break;
                case 5:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_SEND_SAME_GAME.logicSeq);
                    break;
                case 3:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_SEND_BET_UNDO.logicSeq);
                    break;
                case 7:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_GAME_RESULET.logicSeq);
                    break;
                case 4:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_SEND_BET_CLEAR.logicSeq);
                    break;
                case 9:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_GAME_STOP_BET.logicSeq);
                    break;
                case 10:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_GAME_DEALING.logicSeq);
                    break;
                case 2:
                    needRevert = ProcessNeedRevertGameForConfirm(netData.SC_SUBS_SEND_BET_CONFIRM.logicSeq, netData.SC_SUBS_SEND_BET_CONFIRM.playerid);
                    break;
                case 16:
                    needRevert = ProcessNeedRevertGame(netData.SC_SUBS_BET_ERROR.logicSeq);
                    break;
                default:
                    break;
            }
            // A requested revert drops this message; the revert rebuilds the table instead.
            if (needRevert)
            {
                return;
            }
            // Second pass: each command number routes to the handler for the payload field of the
            // same type.
            switch (netData.Command)
            {
                case 1:
                    ProcessBet(netData.SC_SUBS_SEND_BET);
                    break;
                case 6:
                    Process2xBet(netData.SC_SUBS_SEND_BET_2X);
                    break;
                case 3:
                    ProcessUndoBet(netData.SC_SUBS_SEND_BET_UNDO);
                    break;
                case 4:
                    ProcessClearBet(netData.SC_SUBS_SEND_BET_CLEAR);
                    break;
                case 5:
                    ProcessSameBet(netData.SC_SUBS_SEND_SAME_GAME);
                    break;
                case 8:
                    ProcessGameStart(netData.SC_SUBS_GAME_START);
                    break;
                case 9:
                    ProcessGameStopBet(netData.SC_SUBS_GAME_STOP_BET);
                    break;
                case 10:
                    ProcessGameDealing(netData.SC_SUBS_GAME_DEALING);
                    break;
                case 2:
                    ProcessConfirmBet(netData.SC_SUBS_SEND_BET_CONFIRM);
                    break;
                case 7:
                    ProcessGameRes(netData.SC_SUBS_GAME_RESULET);
                    break;
                case 13:
                    ProcessHistory(netData.SC_SUBS_QUERY_HISTORY);
                    break;
                case 12:
                    ProcessLeaveGame(netData.SC_SUBS_ROOM_BACKLOBBY);
                    break;
                case 14:
                    ProcessRowHistory(netData.SC_SUBS_QUERY_ROW_HISTORY);
                    break;
                case 15:
                    ProcessHistoryDetail(netData.SC_SUBS_QUERY_HISTORY_Detail);
                    break;
                case 16:
                    ProcessBetError(netData.SC_SUBS_BET_ERROR);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces the history page contents. Entries are added in reverse array order, last
        /// element first. The game title comes from gameId "7" (via the room type), "12" or "13";
        /// any other id leaves the title unset.
        /// </summary>
        private void ProcessRowHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY a)
        {
            mDataBaseScp.ClearData();

            if (a.his != null && a.his.Length > 0)
            {
                int index = a.his.Length - 1;
                HistoryData temp;
                temp = new HistoryData
                {
                    periode = a.his[index].periode + string.Empty,
                    type = a.his[index].type,
                    amount = a.his[index].amount,
                    balance = a.his[index].finalJetton,
                    roomId = a.his[index].historyUniqueId,
                    isAdd = true
                };
                if (a.his[index].gameId.Equals("7"))
                {
                    temp.game = TransformRoomType((enRoomType)a.his[index].roomType);
                }
                else if (a.his[index].gameId.Equals("12"))
                {
                    temp.game = MonoSingleton<LocManager>.GetInstance().GetText(LocInfoGame12.KEY_GAME12_TITLE);
                }
                else if (a.his[index].gameId.Equals("13"))
                {
                    temp.game = MonoSingleton<LocManager>.GetInstance().GetText(LocInfoGame13.KEY_GAME13_TITLE);
                }
                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, temp);
                // The loop continues from the second-to-last entry down to index 0, building each
                // entry the same way as the first.
                for (index = a.his.Length - 2; index >= 0; index--)
                {
                    temp = new HistoryData
                    {
                        periode = a.his[index].periode + string.Empty,
                        type = a.his[index].type,
                        amount = a.his[index].amount,
                        balance = a.his[index].finalJetton,
                        roomId = a.his[index].historyUniqueId,
                        isAdd = true
                    };
                    if (a.his[index].gameId.Equals("7"))
                    {
                        temp.game = TransformRoomType((enRoomType)a.his[index].roomType);
                    }
                    else if (a.his[index].gameId.Equals("12"))
                    {
                        temp.game = MonoSingleton<LocManager>.GetInstance().GetText(LocInfoGame12.KEY_GAME12_TITLE);
                    }
                    else if (a.his[index].gameId.Equals("13"))
                    {
                        temp.game = MonoSingleton<LocManager>.GetInstance().GetText(LocInfoGame13.KEY_GAME13_TITLE);
                    }
                    mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, temp);
                }

            }
        }

        /// <summary>
        /// Closes the floating box if one is assigned.
        /// </summary>
        internal void BaoChip()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        /// <summary>
        /// The payout tab is highlighted only when SpecialOpen reports that it opened the page.
        /// </summary>
        private void HandleSpecialOpen()
        {
            if (mDataBaseScp.SpecialOpen(UIGame7DataBase.enDataPageType.Payout))
            {
                mTableButtonsScp.ShowDataClickImg("赔率");
            }
        }
        #endregion

        /// <summary>
        /// UI根脚本开始处
        /// </summary>
        public void MyStart()
        {
            // Order matters here. The child scripts start first, then the looping background sound
            // plays. The listeners are registered before UpdateRoom so that no room or game
            // message is missed. The error index and the first-time flag are reset before the
            // rebuild, and the lobby's cached messages are cleared after it.
            mDataBaseScp.MyStart();
            mTableButtonsScp.MyStart();
            m_LiveStream.MyStart();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFXManager.ROULETTE_BG), true);
            if (MonoSingleton<GameManager>.GetInstance().IsVertical())
            {
                HandleSpecialOpen();
            }
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, HandleGameMessageEvent);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_ENTER, HandleRoomRevertEvent);
            CurErrorOddsIndex = -1;
            IsFirst = true;
            UpdateRoom();
            MonoSingleton<LobbyManager>.GetInstance().GetCacheMsgList().Clear();
            mHistoryDetail.ForceAllClose();
        }

        /// <summary>
        /// Scenes that enable m_NeedLocalStart start themselves; other scenes depend on an outside
        /// call to MyStart.
        /// </summary>
        private void Start()
        {
            if (m_NeedLocalStart)
            {
                MyStart();
            }
        }

        void Update()
        {
            // Escape closes the leave box if it is open; otherwise it opens it.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    mBoxInfoScp.OpenBox(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_BOX_TITLE_LEAVE),
                    MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_BOX_CONTENT_LEAVE),
                    HandleLeaveRequest
                    );
                }
            }
            // On devices, tilt switches the layout. An x acceleration of at least 0.8 in magnitude
            // (for example -0.9) requests vertical, and a y acceleration of that size requests
            // horizontal. Both checks run in the same frame, with y checked after x. The Windows
            // player and editor use the Q and W keys instead.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    // The follow-up steps run only when ChangeWhirl reports an actual switch.
                    // Vertical closes the floating box and every data page and clears
                    // ChangedByUser.
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {

                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        MonoSingleton<GameManager>.GetInstance().ChangedByUser = false;
                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }
                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    // Switching to horizontal sets ChangedByUser and may reopen the payout page
                    // through HandleSpecialOpen.
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {

                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        MonoSingleton<GameManager>.GetInstance().ChangedByUser = true;
                        HandleSpecialOpen();
                    }
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {

                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }

                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.W))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {

                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        HandleSpecialOpen();
                    }
                }
            }
        }
    }

}
