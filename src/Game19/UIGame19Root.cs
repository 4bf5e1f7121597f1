/*
 * Runs the client screen of a three-reel game. It ties inspector-assigned UI parts (reels,
 * buttons, texts, player info and frame animations) to server game messages; most parts come in a
 * horizontal copy and an optional vertical copy that is mirrored. Player actions become JSON
 * requests sent with UIManager.SendGameMessage, and the requests that start a spin or change bet
 * or auto count increment a local LogicSeq. Replies come back through the GlobalEventNotify
 * listener, are checked against LogicSeq, and are then dispatched to handlers that update bet,
 * balance, auto play and reel state. ProcessTableInfoFromRoom rebuilds everything from the lobby's
 * room body on entry and refresh, then replays the last cached sub-message. MyStart must run after
 * Awake to wire listeners and load the table, and Update fires auto and long-press spins from
 * _fAutoNextTime, where -1 means nothing is scheduled.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using SuperDragonProto;

namespace Game19
{
    /// <summary>
    /// Scene component reached through the static Instance, which Awake sets and OnDestroy clears.
    /// If two copies wake, the one that wakes last is the one stored.
    /// </summary>
    internal sealed class UIGame19Root : MonoBehaviour
    {
        private static UIGame19Root _instance = null;

        #region _Inspector Assignment

        /// <summary>
        /// Only used to register and unregister LocalAction_ChangeOrientation, so leaving it
        /// unassigned just disables orientation handling.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhrilScp;

        /// <summary>
        /// Used without null checks in the start, table-load and bet paths, so it must be assigned.
        /// LocalFunction_ProcessCurGameStatus does nothing at all when it is missing.
        /// </summary>
        [Space(10f)]
        [SerializeField]
        private UIGame19PlayerInfo m_PlayerInfoScp;

        /// <summary>
        /// Horizontal button set. MyStart, the auto handlers and ChangeRootGameStatus call it
        /// without a null check, so it has to be assigned, unlike its vertical counterpart.
        /// </summary>
        [SerializeField]
        private UIGame19Button m_GameButtonScp;

        /// <summary>
        /// Reel controller whose CurrentStatus (None, Scrolling, ScrollEnd, Settlement) decides
        /// what spin clicks, reel clicks and stop requests do. Its events are wired in MyStart.
        /// </summary>
        [SerializeField]
        private UIGame19ScrollWhirlScp m_ScrollWhirlScp;

        [SerializeField]
        private UIGame19Text m_GameTextScp;

        /// <summary>
        /// Update, OnSpinButtonClick and ChangeRootGameStatus read this without a null check, so
        /// the horizontal spin button must exist. Its press status is the only one consulted for
        /// long-press repeats.
        /// </summary>
        [SerializeField]
        private UIGame19SpinButton m_SpinButton;

        /// <summary>
        /// Vertical-layout copies. Every call on them is guarded by a null check, so a scene may
        /// leave them empty.
        /// </summary>
        [Space(5f)]
        [SerializeField]
        private UIGame19Button m_GameButtonScpV;

        [SerializeField]
        private UIGame19SpinButton m_SpinButtonV;

        /// <summary>
        /// ChangeRootGameStatus hides this root and its parent, then shows both again for the Init
        /// and common game states. In that branch it is not null-checked.
        /// </summary>
        [Space(10f)]
        [Header("Main Game")]
        [SerializeField]
        private GameObject m_MainGameRoot;

        [SerializeField]
        private GameObject m_MainGameRootV;

        /// <summary>
        /// Shown only while this client owns the seat. The m_ViewRoot objects below get the
        /// opposite visibility, as set by ChangeRootIsMineStatus.
        /// </summary>
        [Space(10f)]
        [Header("Audience not have")]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRoot;

        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRoot;

        [SerializeField]
        private GameObject m_ViewRootGo;

        [Space(5f)]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRootV;

        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRootV;

        [SerializeField]
        private GameObject m_ViewRootGoV;

        /// <summary>
        /// Every animation call goes to both copies. Only the horizontal copy's return value is
        /// reported back to the reels.
        /// </summary>
        [Space(10f)]
        [Header("Animation")]
        [SerializeField]
        private UIGame19FrameAnimation m_FrameAniScp;

        [SerializeField]
        private UIGame19FrameAnimation m_FrameAniScpV;

        #endregion

        #region _State 

        /// <summary>
        /// True only when the first room member is the logged-in account. Every request method that
        /// changes game state returns early while it is false.
        /// </summary>
        private bool _bIsMyPlayNow = false;

        /// <summary>
        /// Reset to 1 on every table load and spin start. It multiplies the bet in every cost and
        /// bet-text calculation.
        /// </summary>
        private int _iLineCount = 1;

        /// <summary>
        /// Room multiplier taken from the table. A zero from the server is replaced by 1, so the
        /// win displays, which divide by RoomType, never divide by zero.
        /// </summary>
        private float _roomType = 1f;

        /// <summary>
        /// Server timestamp from the table or from a live spin start. Background replays do not
        /// update it.
        /// </summary>
        private long _lLastServerTimestamp;

        /// <summary>
        /// Bet in display units. The server sends tenths, so betCnt 25 becomes 2.5, and requests
        /// multiply by 10 to send 25 back.
        /// </summary>
        private float _iBetCount = 0;

        // Start Auto status
        private int _iAutoTimes = 0;

        /// <summary>
        /// Not changed anywhere in this class, so it stays at its initial value.
        /// </summary>
        private int _iFreeTimes = 0;

        private bool _bIsAuto = false;

        /// <summary>
        /// Spin win taken from iTotalWinScore divided by 100 with integer division, then passed to
        /// the reels and the result text.
        /// </summary>
        private long _lCurTotalWin = 0;

        /// <summary>
        /// Allowed bet steps in tenths, as sent by the server. Data_RequestChangeBet finds the
        /// current position by comparing each step with _iBetCount * 10.
        /// </summary>
        private int[] _iBetAray;

        /// <summary>
        /// Realtime second at which Update may send the next auto or long-press spin, or -1 for
        /// none. The field starts at 0, which already counts as due, so Update checks auto and long
        /// press from the first frame.
        /// </summary>
        [Header("Auto time")]
        private float _fAutoNextTime;

        /// <summary>
        /// Set when the player stops auto play from the auto bar. The remaining count is kept, but
        /// LocalFunction_ScheduleNextAuto stops scheduling spins unless the spin button is
        /// long-pressed.
        /// </summary>
        private bool _bIsAutoPasume = false;

        [Header("free game")]
        private bool _bIsFreeGameAdd = false;

        /// <summary>
        /// Each of these coroutine handles is stopped and cleared by LocalFunction_StopAction.
        /// </summary>
        private Coroutine _freeGameTriggerCor;

        private Coroutine _freeGameWinCor;

        private long _lFreeGameTotalWin;

        private int _iFreeGameAllowTimes;

        private Coroutine _freeGameShowLianhuaCor;

        /// <summary>
        /// Changed only through ChangeRootGameStatus, so the main-game roots and buttons stay in
        /// step with it.
        /// </summary>
        private EnGameState _curGameStatus = EnGameState.enGameState_Init;

        private EnPlayerState _curPlayerStatus = EnPlayerState.enPlayerState_Init;

        /// <summary>
        /// Realtime deadline set after a start request is sent, and reset to -1 when a start reply
        /// arrives or the table reloads. While it is not -1, Update sends no further spins.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;

        /// <summary>
        /// The open rule page, or null when it is closed. LocalAction_ShowOrExitRuleView uses it as
        /// a toggle.
        /// </summary>
        [Header("Rule")]
        private GameObject m_RuleRoot = null;

        /// <summary>
        /// Odds list from the table. The result text reads it at index winType - 1, and the rule
        /// page receives it when opened.
        /// </summary>
        private GameOddsUnit[] _oddsCache = null;

        #region MsgBox Ctrl Property

        /// <summary>
        /// The open exit message box, or null. LocalAction_ShowExitBox closes it when it is set and
        /// opens it otherwise.
        /// </summary>
        private GameObject _gTuichuBox = null;
        #endregion

        /// <summary>
        /// Set when a successful leave for this account arrives while the reels are busy.
        /// LocalAction_ScrollWin then returns home once the spin has paid out.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll = false;

        /// <summary>
        /// Reason from the last leave message, handed to the lobby by LocalFunction_BackToHome.
        /// </summary>
        private string _sKnickReason;

        private float tempScrollVal;

        private int tempIndex;

        private int colIndex;

        private int tempWinType = 1;

        private int lineNume = 1;

        #endregion

        #region Property

        internal static UIGame19Root Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Local request counter. Local_CheckOrConfirmLogicSeq compares it with server replies and
        /// sets it to -1 on a mismatch before forcing a reconnect.
        /// </summary>
        internal int LogicSeq { get; private set; }

        internal string GameType { get; private set; }

        /// <summary>
        /// Set true by the Scrolling and Settlement reel states and false by None and by
        /// LocalAction_ScrollWin. Start requests refuse to send while it is true.
        /// </summary>
        internal bool IsSpinning { get; set; }

        internal bool IsMyPlayNow
        {
            get { return _bIsMyPlayNow; }
        }

        internal EnGameState CurGameStatus
        {
            get { return _curGameStatus; }
        }

        internal EnPlayerState CurPlayerStatus
        {
            get { return _curPlayerStatus; }
        }

        internal float BetCount
        {
            get { return _iBetCount; }
        }

        internal int LineCount
        {
            get { return _iLineCount; }
        }

        /// <summary>
        /// Exposes the float multiplier as a double, so win and coin expressions that use it are
        /// computed in double.
        /// </summary>
        internal double RoomType
        {
            get { return _roomType; }
        }

        internal long LastServerTimestamp
        {
            get { return _lLastServerTimestamp; }
        }

        #endregion

        #region Excutie in Root

        /// <summary>
        /// Only publishes Instance. All wiring waits for MyStart.
        /// </summary>
        void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Runs three independent checks each frame: the scheduled spin, the resend deadline, and
        /// the Escape key.
        /// </summary>
        void Update()
        {
            // A spin fires only when the schedule is due, no spin is running and no start request
            // is waiting for its reply.
            if (_fAutoNextTime != -1f &&
                _fAutoNextTime < Time.realtimeSinceStartup &&
                !IsSpinning &&
                _fLocalResendOrRecetStartTime == -1f)
            {
                // Scheduled spins are only sent while the root is in the common game or Init
                // state.
                if (_curGameStatus == EnGameState.enGameState_In_CommonGame || _curGameStatus == EnGameState.enGameState_Init)
                {
                    // The schedule is cleared before sending, so each scheduled time sends one
                    // request. The next time is set by LocalAction_ScrollWin after the spin pays
                    // out.
                    if (_bIsAuto)
                    {
                        _fAutoNextTime = -1f;
                        LocalFunction_SetAutoStatus(_iAutoTimes);
                        Data_RequestStartCommond();
                    }
                    else if (m_SpinButton != null && m_SpinButton.GetPressStatus() == UIGame19SpinButton.EnPressStatus.LongStatus)
                    {
                        _fAutoNextTime = -1f;
                        Data_RequestStartCommond();
                    }
                }
            }

            // Once the resend deadline has passed, any pending auto schedule is cancelled. The
            // deadline itself is not reset here, so the first check stays blocked until a start
            // reply or a table reload sets it back to -1.
            if (_fLocalResendOrRecetStartTime != -1f &&
            _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == EnGameState.enGameState_In_CommonGame || _curGameStatus == EnGameState.enGameState_Init)
                {
                    _fAutoNextTime = -1f;
                }
            }

            // Escape toggles the exit confirmation box rather than leaving at once.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                LocalAction_ShowExitBox();
            }
        }

        /// <summary>
        /// Must be called once, after Awake and before game messages arrive. It starts the child
        /// scripts, wires the reel events and notifier listeners, then loads the table state.
        /// </summary>
        internal void MyStart()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(EnSoundType.SUPERDRAGON_BGINGAME), true);
            // Clears any leave deferred by a previous session, so a new session does not return
            // home after its first spin.
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.MyStart();

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.MyStart();
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.MyStart();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.Init(this);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.Init(this);
            }
            // OnDestroy removes exactly these handlers, so any handler added here needs a matching
            // removal there.
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent +=
                    LocalAction_changeScrollStatus;

                m_ScrollWhirlScp.onScrollWinEvent +=
                    LocalAction_ScrollWin;

                m_ScrollWhirlScp.onPlayScrollAniEvent +=
                    LocalAction_PlayFrameAni;

                m_ScrollWhirlScp.onPlaySound +=
                    LocalAction_PlaySound;

                m_ScrollWhirlScp.onStopSound +=
                    LocalAction_StopSound;

                m_ScrollWhirlScp.onStopFrameAniEvent +=
                    LocalAction_StopFrameAni;

                m_ScrollWhirlScp.onBigWinAniPlay +=
                    LocalAction_PlayBigWin;

                m_ScrollWhirlScp.onBigWinAniStop +=
                    LocalAction_StopBigWin;
            }

            // Game id sent with every game message. LocalFunction_ProcessMsgService ignores cached
            // messages whose gameid differs from it.
            GameType = "19";
            // The lobby's cached message list is emptied before this screen begins listening for
            // game messages.
            MonoSingleton<LobbyManager>.GetInstance().GetCacheMsgList().Clear();
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(
                9,
                OnGameMessage);

            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(
                14,
                OnRoomInfoRefresh);

            // Closes a rule page that may still be open before the table is loaded.
            LocalAction_CloseRuleView();

            // Runs after the buttons and spin buttons are started, because it calls into them to
            // set auto, bet and hold-reel state.
            ProcessTableInfoFromRoom();

            m_GameTextScp.setBonusGameStatus(string.Empty);

            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddOrientationChangeListener(
                    LocalAction_ChangeOrientation);
            }
        }

        void OnEnable()
        {
        }

        /// <summary>
        /// Undoes MyStart in reverse spirit: orientation listener, notifier listeners, then reel
        /// events.
        /// </summary>
        void OnDestroy()
        {
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveOrientationChangeListener(
                    LocalAction_ChangeOrientation);
            }

            // The notifier is looked up without creating it, and listeners are only removed when
            // one exists.
            if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(
                    9,
                    OnGameMessage);

                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(
                    14,
                    OnRoomInfoRefresh);
            }

            _gTuichuBox = null;
            // Instance is cleared so other code stops reaching a destroyed screen.
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -=
                    LocalAction_changeScrollStatus;

                m_ScrollWhirlScp.onScrollWinEvent -=
                    LocalAction_ScrollWin;

                m_ScrollWhirlScp.onPlayScrollAniEvent -=
                    LocalAction_PlayFrameAni;

                m_ScrollWhirlScp.onPlaySound -=
                    LocalAction_PlaySound;

                m_ScrollWhirlScp.onStopSound -=
                    LocalAction_StopSound;

                m_ScrollWhirlScp.onStopFrameAniEvent -=
                    LocalAction_StopFrameAni;

                m_ScrollWhirlScp.onBigWinAniPlay -=
                    LocalAction_PlayBigWin;

                m_ScrollWhirlScp.onBigWinAniStop -=
                    LocalAction_StopBigWin;
            }

            _sKnickReason = null;
        }
        #endregion

        #region Play Ani
        /// <summary>
        /// Fire uses PlayFire and every other action uses PlayAnimation. The result comes from the
        /// horizontal copy only, so when m_FrameAniScp is missing the method returns false and the
        /// vertical copy is not played either.
        /// </summary>
        internal bool LocalAction_PlayFrameAni(int index, UIGame19FrameAnimation.enFeedType action)
        {
            bool result = false;
            if (m_FrameAniScp != null)
            {
                if (action != UIGame19FrameAnimation.enFeedType.Fire)
                {
                    result = m_FrameAniScp.PlayAnimation(index, action);
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.PlayAnimation(index, action);
                    }
                }
                else
                {
                    result = m_FrameAniScp.PlayFire(index);
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.PlayFire(index);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Plays the big-win sound only when the text parses to a number from 0 to 4. For example,
        /// "3" plays it, while "5" or "x" does nothing.
        /// </summary>
        internal void LocalAction_PlayScrollAni(string winIndex)
        {
            int tempV = -1;
            if (int.TryParse(winIndex, out tempV) && tempV >= 0 && tempV <= 4)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(EnSoundType.SUPERDRAGON_WINBIG));
            }
        }

        internal void LocalAction_PlayBigWin()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayBigWin();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayBigWin();
            }
        }

        internal void LocalAction_StopBigWin()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopBigWin();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopBigWin();
            }
        }

        internal void LocalAction_StopFrameAni()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopAll();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopAll();
            }
        }

        internal void LocalAction_PlayCoinFly()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayCoinFly();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayCoinFly();
            }
        }

        internal void LocalAction_StopCoinFly()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopCoinFly();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopCoinFly();
            }
        }

        /// <summary>
        /// isLoop decides whether the effect is played with the looping flag. The sound name comes
        /// from the localisation manager.
        /// </summary>
        internal void LocalAction_PlaySound(EnSoundType sound, bool isLoop)
        {
            if (isLoop)
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(sound), true);
            else
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(sound));
        }

        /// <summary>
        /// Stops by sound name only. isLoop is accepted for event compatibility but not used.
        /// </summary>
        internal void LocalAction_StopSound(EnSoundType sound, bool isLoop)
        {
            MonoSingleton<SoundManager>.GetInstance().StopSound(MonoSingleton<LocManager>.GetInstance().GetSoundName(sound));
        }
        #endregion

        #region Local Function Method

        /// <summary>
        /// 游戏配置状态
        /// </summary>
        private void LocalFunction_SetAutoStatus(int autoTimes)
        {
            if (autoTimes <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = autoTimes;
                Debug.Log(SharedKeys.FormatLog(4, "change auto bool to true" + _iAutoTimes.ToString()));
            }
        }

        /// <summary>
        /// Called after each sent request whose reply carries a sequence, keeping local and server
        /// counters close.
        /// </summary>
        private void LocalFunction_IncreaseLogicSeq()
        {
            LogicSeq = LogicSeq + 1;
        }

        /// <summary>
        /// Returns true when the message must be dropped. The server value may equal LogicSeq or be
        /// up to two ahead; with a local value of 7, replies 7, 8 and 9 are accepted and adopted,
        /// while 6 or 10 sets LogicSeq to -1 and schedules a reconnect two seconds later.
        /// </summary>
        private bool Local_CheckOrConfirmLogicSeq(int logicSeq)
        {
            Debug.LogError("ISEQ:" + logicSeq + ":" + LogicSeq);
            if (LogicSeq != logicSeq && LogicSeq != logicSeq - 1 && LogicSeq != logicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + LogicSeq);
                LogicSeq = -1;
                LMNetManager.SetReconnectTime(Time.realtimeSinceStartup + 2f);
                LMNetManager.StartReconnect(false);
                return true;
            }
            LogicSeq = logicSeq;
            return false;
        }
        #endregion

        #region Send Message

        /// <summary>
        /// 设置Auto。0 exit; other times
        /// </summary>
        internal void Data_RequestSetAutoTimes(int autoTimes)
        {
            if (!_bIsMyPlayNow) return;
            CS_SUBS_SET_AUTO_TIMES tempR = new CS_SUBS_SET_AUTO_TIMES()
            {
                autoTimes = autoTimes
            };
            string tempS = JsonUtility.ToJson(tempR);

            int tempCommandId = (int)en_SuperDragon_protocol_Command.SUBS_SET_AUTO_TIMES;

            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameType, tempCommandId, tempS);

            LocalFunction_IncreaseLogicSeq();
        }

        /// <summary>
        /// 发送游戏开始指令
        /// </summary>
        internal bool Data_RequestStartCommond()
        {
            if (!_bIsMyPlayNow) return false;
            Debug.Log("send game start + " + IsSpinning);
            if (IsSpinning) return false;
            if (!m_PlayerInfoScp.isJettonEnough(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType)))
            {
                // With too few coins, auto mode is shut down, which also tells the server the auto
                // count is 0. A manual spin shows a shortage tip instead.
                if (_bIsAuto)
                {
                    LocalFunction_ResetAuto();
                }
                else
                {
                    LocalAction_showTipsText(
                          MonoSingleton<LocManager>.GetInstance().GetText(
                        EnGameTextKey.KEY_GAME17_TIPS_COIN_SHORTAGE
                        ));
                }

                return false;
            }

            // The bet goes back to the server in tenths, so a display bet of 2.5 is sent as 25.
            CS_SUBS_GAME_START tempBetData = new CS_SUBS_GAME_START()
            {
                iBet = System.Convert.ToInt32(_iBetCount * 10),
                bIsAuto = _bIsAuto
            };

            string tempS = JsonUtility.ToJson(tempBetData);

            int tempCommandId = (int)en_SuperDragon_protocol_Command.SUBS_GAME_START;

            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameType, tempCommandId, tempS);

            // After sending, the resend deadline below is set. It keeps Update from firing another
            // spin until the start reply clears it.
            LocalFunction_IncreaseLogicSeq();

            // In auto mode the buttons are not switched into spin state for each spin.
            if (!_bIsAuto)
            {
                m_GameButtonScp.OnStartSpin();

                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.OnStartSpin();
            }
            //开始转动转盘
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + GameConfig.ResendWaitTime;
            return true;
        }

        /// <summary>
        /// 1 bet+, -1 bet-
        /// </summary>
        internal bool Data_RequestChangeBet(int difChange)
        {
            bool result = false;
            if (!_bIsMyPlayNow) return result;
            // Bets cannot change while a spin is running or for a spectator.
            if (!IsCanOperate()) return result;
            int i = 0;
            for (i = 0; i < _iBetAray.Length; i++)
            {
                if (System.Convert.ToInt64(_iBetCount * 10) == _iBetAray[i])
                {
                    i += difChange;
                    break;
                }
            }
            // If the current bet is not in the array, the loop ends with i equal to the length,
            // and this wrap sends the first step whichever way the player pressed.
            if (i < 0)
            {
                i = _iBetAray.Length - 1;
            }
            if (i >= _iBetAray.Length)
            {
                i = 0;
            }
            CS_SUBS_BROAD_CHANGE_BET tempR = new CS_SUBS_BROAD_CHANGE_BET()
            {
                bet = _iBetAray[i],
            };
            string tempS = JsonUtility.ToJson(tempR);

            int tempCommandId = (int)en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET;

            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameType, tempCommandId, tempS);

            LocalFunction_IncreaseLogicSeq();
            result = true;
            return result;
        }

        /// <summary>
        /// Sends the step at betIndex directly. There is no range check, so callers must pass an
        /// index inside _iBetAray.
        /// </summary>
        internal void Data_RequestChangeBetIndex(int betIndex)
        {
            if (!_bIsMyPlayNow) return;
            if (_iBetAray == null) return;

            CS_SUBS_BROAD_CHANGE_BET tempR = new CS_SUBS_BROAD_CHANGE_BET()
            {
                bet = _iBetAray[betIndex]
            };
            string tempS = JsonUtility.ToJson(tempR);

            int tempCommandId = (int)en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET;

            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameType, tempCommandId, tempS);

            LocalFunction_IncreaseLogicSeq();
        }

        internal void Data_RequestSendFreeGame()
        {
            if (!_bIsMyPlayNow) return;
            Debug.Log("send free game + " + IsSpinning + " " + _iFreeTimes);
            if (IsSpinning) return;
            if (_iFreeTimes <= 0)
            {
                return;
            }
        }

        /// <summary>
        /// Blocked for spectators in every case. For the seat owner, it is blocked only when reels
        /// are idle and isForce is false. Unlike the other requests, it does not increment
        /// LogicSeq.
        /// </summary>
        internal bool Data_RequestHoldReel(int col, bool isForce = false)
        {
            bool tempR = false;
            if (!IsSpinning && !isForce || !IsMyPlayNow) return tempR;
            CS_SUBS_HOLD_REEL temp = new CS_SUBS_HOLD_REEL()
            {
                reel = col
            };
            string tempStr = JsonUtility.ToJson(temp);
            int tempCommandId = (int)en_SuperDragon_protocol_Command.SUBS_HOLD_REEL;
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameType, tempCommandId, tempStr);
            tempR = true;
            return tempR;
        }

        /// <summary>
        /// Allowed only while the reels are idle. It sends an empty body under the refresh command,
        /// and the reply updates the held jetton.
        /// </summary>
        internal void Data_RequestRefreshBalance()
        {
            if (m_ScrollWhirlScp.CurrentStatus != UIGame19ScrollWhirlScp.enWhirlStatus.None)
                return;
            SC_SUBS_REFRESH_BALANCE tempR = new SC_SUBS_REFRESH_BALANCE();
            string tempS = JsonUtility.ToJson(tempR);
            int tempCommandId = (int)en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE;
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameType, tempCommandId, tempS);
        }

        /// <summary>
        /// Picks the lobby function according to whether a Game20 root exists, shows the wait page,
        /// and sends the room back-lobby command straight through LMNetManager instead of the game
        /// channel. OnPlayerLeave closes the wait page when a leave for this account arrives.
        /// </summary>
        internal void Data_RequestClickReturnToLobby()
        {
            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(Game20.UIGame20Root.GetInstance() != null ? LobbyFunction.enFunc_SDDeluxe : LobbyFunction.enFunc_SuperDragon);
            UIManager.OpenPage(UIManager.WaitTipsPage, false);
            string tempS = JsonUtility.ToJson(
                    new ClientProto.CS_CMD_ROOM_BACKLOBBY
                    {
                        cmd = 32
                    }
                    );
            LMNetManager.SendRequest(tempS, false);
        }
        #endregion

        #region Event Command

        /// <summary>
        /// 重置游戏。清除所有状态
        /// </summary>
        internal void LocalFunction_ResetAuto()
        {
            LocalFunction_SetAutoStatus(0);
            m_GameButtonScp.SetAutoState(true);

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetAutoState(true);

            Data_RequestSetAutoTimes(0);
        }

        /// <summary>
        /// 状态右转UI面板改变
        /// </summary>
        private void LocalAction_ChangeOrientation(UIWhirlScp.WindowsMode orientation)
        {
            if (orientation == UIWhirlScp.WindowsMode.Horizontal)
            {
                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.SetBottomVisible(!GameConfig.IsHideButtons());
                }
            }
            else if (orientation == UIWhirlScp.WindowsMode.Vertical)
            {
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetBottomVisible(!GameConfig.IsHideButtons());
                }
            }
        }

        /// <summary>
        /// The action depends on the reel state. When idle in the common game, it starts a spin and
        /// locks both spin buttons. While scrolling, it asks the server to hold all three reels. In
        /// settlement, it stops animations and skips the win display. ScrollEnd does nothing.
        /// </summary>
        internal void OnSpinButtonClick()
        {
            if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.None &&
                CurGameStatus == EnGameState.enGameState_In_CommonGame &&
                m_SpinButton.GetSpinState() != UIGame19SpinButton.EnSpinState.CanNotClick)
            {
                if (Data_RequestStartCommond())
                {
                    m_SpinButton.SetSpinState(UIGame19SpinButton.EnSpinState.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetSpinState(UIGame19SpinButton.EnSpinState.CanNotClick);
                    }
                }
            }
            else if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.Scrolling)
            {
                Data_RequestHoldReel(0, false);
                Data_RequestHoldReel(1, false);
                Data_RequestHoldReel(2, false);
            }
            else if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopAll();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopAll();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipWin();
                }
            }
        }

        /// <summary>
        /// When the reels are idle, clicking a reel starts a spin like the spin button. Otherwise
        /// it asks to hold that column. Returns true when a request went out.
        /// </summary>
        internal bool LocalAction_ClickReel(int col)
        {
            bool result = false;
            if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.None)
            {
                if (Data_RequestStartCommond())
                {
                    result = true;
                    if (m_SpinButton != null)
                    {
                        m_SpinButton.SetSpinState(UIGame19SpinButton.EnSpinState.CanNotClick);
                    }
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetSpinState(UIGame19SpinButton.EnSpinState.CanNotClick);
                    }
                }
            }
            else
            {
                result = Data_RequestHoldReel(col, false);
            }
            return result;
        }

        /// <summary>
        /// Both spin buttons mirror the press status. A long press sends one start at once, and
        /// Update keeps repeating spins while the horizontal button stays in long status.
        /// </summary>
        internal void LocalAction_StartButtonPressCall(UIGame19SpinButton.EnPressStatus status)
        {
            if (_curGameStatus == EnGameState.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetPressStatus(status);
                }

                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetPressStatus(status);
                }

                if (status == UIGame19SpinButton.EnPressStatus.LongStatus)
                {
                    Data_RequestStartCommond();
                }
            }
        }

        /// <summary>
        /// While auto is running and not paused, this pauses it, keeping the count, and shows auto
        /// as inactive. Otherwise it only sets the buttons' auto state to false.
        /// </summary>
        internal void Data_UI_SpecialCall_AutoBarCall()
        {
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                LocalFunction_ExitAutoInfo();
                m_GameButtonScp.SetAutoInfo(false, _iAutoTimes, false);

                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.SetAutoInfo(false, _iAutoTimes, false);
            }
            else
            {
                m_GameButtonScp.SetAutoState(false);

                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.SetAutoState(false);
            }
        }

        internal void LocalAction_CloseAutoBar()
        {
            m_GameButtonScp.SetAutoState(false);

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetAutoState(false);
        }

        /// <summary>
        /// Puts both button sets back into auto state and resumes a remaining auto count with the
        /// normal delay. A held long press also gets its next spin scheduled.
        /// </summary>
        internal void LocalAction_RestoreButtonStatus()
        {
            m_GameButtonScp.SetAutoState(true);
            m_GameButtonScp.SetAutoInfo(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoState(true);
                m_GameButtonScpV.SetAutoInfo(_bIsAuto, _iAutoTimes, false);
            }
            if (_iAutoTimes > 0)
            {
                LocalFunction_StartAuto(false);
            }
            if (m_SpinButton != null && m_SpinButton.GetPressStatus() == UIGame19SpinButton.EnPressStatus.LongStatus)
            {
                LocalFunction_ScheduleNextAuto(false);
            }
        }

        /// <summary>
        /// Stops all running reel and animation work before switching the root back to the common
        /// game.
        /// </summary>
        internal void LocalAction_BackToCommonGame()
        {
            LocalFunction_StopAction();
            ChangeRootGameStatus(EnGameState.enGameState_In_CommonGame);
        }
        #endregion

        #region Command Action
        /// <summary>
        /// Works as a toggle, and Escape and the exit button share it. OK on the box leads to
        /// Data_RequestClickReturnToLobby.
        /// </summary>
        internal void LocalAction_ShowExitBox()
        {
            if (_gTuichuBox != null)
            {
                UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
                UIMessageBoxPage tempPage = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (tempPage != null)
                {
                    //调用公共对话框 显示对话框
                    tempPage.Init(
                    MessageBoxType.enMessageBoxType_OK_CANCEL,
                    MonoSingleton<LocManager>.GetInstance().GetText(EnCommonTextKey.KEY_NOTICE_TITLE),
                    MonoSingleton<LocManager>.GetInstance().GetText(EnCommonTextKey.KEY_BACKPAGE_BACK_MAKESURE),
                    LocalAction_OnMsgBoxBtnClick
                    );
                }
            }
        }

        #region MsgBox Event Hook

        /// <summary>
        /// Whatever button is pressed, the box is closed and the handle cleared. Only OK requests
        /// the return to the lobby.
        /// </summary>
        private void LocalAction_OnMsgBoxBtnClick(MessageBoxResult result)
        {
            //确认退出
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
            _gTuichuBox = null;
            if (MessageBoxResult.OK == result)
            {
                Data_RequestClickReturnToLobby();
            }
        }
        #endregion

        /// <summary>
        /// Shows a one-second tip, and does nothing if the tips page or its component is missing.
        /// </summary>
        internal void LocalAction_showTipsText(string msg)
        {
            GameObject tempObj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (tempObj != null)
            {
                UITipsPage tempUI;
                tempUI = tempObj.GetComponent<UITipsPage>();
                if (tempUI != null)
                {
                    tempUI.OpenTipsPage(
                        msg,
                        1f
                        );
                }
            }
        }
        #endregion

        #region Answer Logical Statement

        /// <summary>
        /// True only for the seat owner, in the Init or common game state, with the reels idle. Bet
        /// changes use it as their gate.
        /// </summary>
        internal bool IsCanOperate()
        {
            bool tempR = false;
            if (!IsMyPlayNow) return false;
            if (CurGameStatus == EnGameState.enGameState_Init || CurGameStatus == EnGameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.None)
                {
                    tempR = true;
                }
            }
            return tempR;
        }
        #endregion

        #region Rule
        /// <summary>
        /// Closes the rule page only if this screen opened it, then clears the handle.
        /// </summary>
        internal void LocalAction_CloseRuleView()
        {
            if (m_RuleRoot != null)
            {
                UIManager.ClosePage(UIManager.UIGame19RulePagePath);
                m_RuleRoot = null;
            }
        }

        internal void LocalAction_ShowOrExitRuleView()
        {
            // An already open rule page is closed: the rule button shows or exits it.
            if (null != m_RuleRoot)
            {
                LocalAction_CloseRuleView();
                return;
            }
            // The rule page receives the cached odds, which are null until a table has been
            // loaded.
            m_RuleRoot = UIManager.OpenPage(UIManager.UIGame19RulePagePath);

            if (m_RuleRoot != null)
            {
                UIGame19RulePage tempPage = m_RuleRoot.GetComponent<UIGame19RulePage>();
                if (tempPage != null)
                {
                    tempPage.SetGameOdd(_oddsCache);
                }
            }
        }
        #endregion

        #region Extract Message

        /// <summary>
        /// 根据服务器返回的排布列表。
        /// </summary>
        private int[][] process_bouns_number(SuperDragonProto.SymbolList[] symbolLists)
        {
            if (symbolLists == null)
            {
                return null;
            }

            // Rows arrive one list a row but are stored reel first: symbolLists[i].Symbol[j]
            // lands at tempResult[j][i]. Three rows of three are assumed, and more than three
            // lists or symbols would index past the arrays.
            int[][] tempResult = new int[][]
            {
                new int[3] ,
                new int[3] ,
                new int[3] ,
            };

            // Example: if symbolLists[0].Symbol is [2, 0, 3], the result gets tempResult[0][0] =
            // 2, tempResult[1][0] = a random 1 to 3, and tempResult[2][0] = 3.
            for (int i = 0; i < symbolLists.Length; i++)
            {
                for (int j = 0; j < symbolLists[i].Symbol.Length; j++)
                {
                    // A zero outside the middle row (the pay line) is swapped for a random filler symbol from 1
                    // to 3, since Random.Range with int bounds excludes the upper bound. Zeros on
                    // the middle row stay as they are.
                    if (i != 1 && symbolLists[i].Symbol[j] == 0)
                    {
                        tempResult[j][i] = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        tempResult[j][i] = symbolLists[i].Symbol[j];
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Only GameMessageCache payloads are handled. The sequence check runs first, and a failed
        /// check drops the message instead of applying it as live (non-background) play.
        /// </summary>
        private void OnGameMessage(int packetHandle, object sourceMsg)
        {
            if (sourceMsg.GetType() != typeof(GameMessageCache))
                return;
            GameMessageCache tempMsg = (GameMessageCache)sourceMsg;
            if (processMainMessageBroken(tempMsg)) return;
            otherPlayerMessageProcess(tempMsg, false);
        }

        /// <summary>
        /// On a reconnect where the table's nonzero logicSeq equals the local one, nothing has
        /// changed and the reload is skipped. Every other refresh rebuilds the whole table state.
        /// </summary>
        private void OnRoomInfoRefresh(int packetHandle, object sourceMsg)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (roomInfo == null)
                return;
            if (roomInfo.isReconnect)
            {
                ClientProto.FixRoomInfo room = roomInfo.roomInfo;

                SuperDragonProto.TableInfo jinhuaTableBackUpForDebug = JsonUtility.FromJson<SuperDragonProto.TableInfo>(
                        room.fixRoomPrivate);

                if (jinhuaTableBackUpForDebug.logicSeq != 0 &&
                jinhuaTableBackUpForDebug.logicSeq == LogicSeq)
                {
                    return;
                }
            }

            ProcessTableInfoFromRoom();
        }

        //处理游戏信息包，同时缓存上一条消息，用作程序自动复原上一条（最后一条）消息
        private void LocalFunction_ProcessMsgService(string lastSubMessage)
        {
            // The JSON here is parsed before the try block, so only errors in the sub-message
            // bodies are caught and logged.
            if (string.IsNullOrEmpty(lastSubMessage)) return;

            ClientProto.SC_CMD_GAME_MESSAGE tempGameMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(lastSubMessage);

            // Cached messages for another game id are ignored.
            if (tempGameMsg.gameid.CompareTo(GameType) != 0)
                return;

            try
            {
                GameMessageCache tempMsg = new GameMessageCache();
                tempMsg.subType = tempGameMsg.subcmd;
                bool bCache = true;
                switch ((en_SuperDragon_protocol_Command)tempGameMsg.subcmd)
                {
                    case en_SuperDragon_protocol_Command.SUBS_GAME_START:
                        {
                            tempMsg.startMsg = JsonUtility.FromJson<SC_SUBS_GAME_START>(tempGameMsg.body.privatedata);
                            // Pay line info is cleared so the replayed start does not rebuild the
                            // result text. processCommonGameStart only writes that text when
                            // winPayLineInfo is not null.
                            tempMsg.startMsg.winPayLineInfo = null;
                            // Bet cost, total win and held jetton are shown from the cached start
                            // before the replay restarts the reels.
                            m_PlayerInfoScp.setCurWinCoin(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
                            m_PlayerInfoScp.setMineCurTotalWinJetton(tempMsg.startMsg.iTotalWinScore);
                            m_PlayerInfoScp.setCurHoldJetton(tempMsg.startMsg.curJetton);
                        }
                        break;
                    case en_SuperDragon_protocol_Command.SUBS_LEAVE:
                        {
                            tempMsg.leaveMsg = JsonUtility.FromJson<SC_SUBS_LEAVE>(tempGameMsg.body.privatedata);
                        }
                        break;
                    case en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET:
                        {
                            tempMsg.changeBetMsg = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(tempGameMsg.body.privatedata);
                        }
                        break;
                    case en_SuperDragon_protocol_Command.SUBS_SET_AUTO_TIMES:
                        {
                            tempMsg.setAutoMsg = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(tempGameMsg.body.privatedata);
                        }
                        break;
                    // Other sub-commands, including refresh and hold-reel, are not replayed.
                    default:
                        bCache = false;
                        break;
                }
                // Replays go through the normal dispatcher with isBackground set, and skip the
                // sequence check that live messages pass through.
                if (bCache)
                    otherPlayerMessageProcess(tempMsg, true);
            }
            catch (Exception ex)
            {
                Debug.LogError("reverce last command error! " + ex.Message + " " + tempGameMsg.subcmd);
            }
        }

        /// <summary>
        /// Only start, bet-change and hold-reel replies are checked against LogicSeq. Refresh and
        /// every other sub-command pass through unchecked.
        /// </summary>
        private bool processMainMessageBroken(GameMessageCache msg)
        {
            bool result = false;
            switch (msg.subType)
            {
                case (int)en_SuperDragon_protocol_Command.SUBS_GAME_START:
                    result = Local_CheckOrConfirmLogicSeq(msg.startMsg.logicSeq);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET:
                    result = Local_CheckOrConfirmLogicSeq(msg.changeBetMsg.logicSeq);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE:
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_HOLD_REEL:
                    result = Local_CheckOrConfirmLogicSeq(msg.holdReelMsg.logicSeq);
                    break;
            }
            return result;
        }

        /// <summary>
        /// message process 
        /// </summary>
        private void otherPlayerMessageProcess(GameMessageCache msg, bool isBackground)
        {
            switch (msg.subType)
            {
                case (int)en_SuperDragon_protocol_Command.SUBS_GAME_START:
                    processCommonGameStart(msg.startMsg, isBackground);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_LEAVE:
                    OnPlayerLeave(msg.leaveMsg);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET:
                    processCommonGameBet(msg.changeBetMsg);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_SET_AUTO_TIMES:
                    processSubCommandSetAutoCount(msg.setAutoMsg);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE:
                    processSubCommandVoucherRefreshMachine(msg.refreshMsg);
                    break;
                case (int)en_SuperDragon_protocol_Command.SUBS_HOLD_REEL:
                    processSubCommandSetHoldReel(msg.holdReelMsg);
                    break;
            }
        }
        #endregion

        #region process logic
        /// <summary>
        /// Rebuilds all client state from the room's fixRoomPrivate JSON. It stops running work,
        /// resets counters, decides seat ownership, refreshes texts and buttons, applies the player
        /// state scene, then replays the last sub-message and shows the room tip.
        /// </summary>
        private void ProcessTableInfoFromRoom()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (roomInfo == null)
                return;
            // Running reels and animations are stopped before the room checks, so they stop even
            // when the room data turns out to be missing.
            LocalFunction_StopAction();

            ClientProto.FixRoomInfo room = roomInfo.roomInfo;
            if (room == null)
            {
                UnityEngine.Debug.LogError("RoomInfo is null !!");
                return;
            }
            string StrTableInfo = room.fixRoomPrivate;
            if (StrTableInfo == null)
            {
                UnityEngine.Debug.LogError("fixRoomPrivate is null!!");
                return;
            }
            SuperDragonProto.TableInfo jinhuaTable = JsonUtility.FromJson<SuperDragonProto.TableInfo>(StrTableInfo);
            // Ownership is assumed first and revoked below if the first member is another account.
            _bIsMyPlayNow = true;
            LogicSeq = jinhuaTable.logicSeq;
            // A room type of 0 is read as 1, keeping the multiplier usable in cost checks and win
            // divisions.
            _roomType = jinhuaTable.roomType == 0f ? 1f : jinhuaTable.roomType;
            _iLineCount = 1;
            _iBetCount = jinhuaTable.betCnt / 10f;
            IsSpinning = false;
            _bIsAutoPasume = false;
            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1f;
            _iBetAray = jinhuaTable.betArry;

            _lLastServerTimestamp = jinhuaTable.curTimestamp;
            //玩家信息
            if (roomInfo.memberlist.Length > 0)
            {
                // The first member's icon, jetton and name are shown. If that member is not the
                // logged-in account, this client becomes a spectator.
                m_PlayerInfoScp.updateAccountData(
                    roomInfo.memberlist[0].icon,
                    roomInfo.memberlist[0].jetton,
                    roomInfo.memberlist[0].name
                    );

                if (roomInfo.memberlist[0].id.CompareTo(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                {
                    _bIsMyPlayNow = false;
                }
            }
            ChangeRootIsMineStatus(_bIsMyPlayNow);

            m_GameTextScp.changeCommonGameSerialNumber(jinhuaTable.gameUniqueId.ToString());
            m_GameTextScp.changeRoomNumber(room.roomId);

            // Convert.ToInt64 rounds the float to the nearest whole number with ties to even, so a
            // bet of 2.5 shows 2 and 3.5 shows 4.
            m_GameTextScp.changeBetedTextDistance(
                System.Convert.ToInt64(_iBetCount * _iLineCount)
                );

            m_GameTextScp.changeWinTextDataValue(0);
            _oddsCache = jinhuaTable.gameOddsList;
            m_GameTextScp.setOddArray(jinhuaTable.gameOddsList);
            ///按钮赋值
            m_GameButtonScp.SetAutoState(true);
            m_GameButtonScp.SetAutoInfo(false, 0, false);
            m_GameButtonScp.RefreshBetInfo();
            m_GameButtonScp.SetBetArray(jinhuaTable.betArry);
            m_GameButtonScp.SetHoldReels(jinhuaTable.haveHoldReelList);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoState(true);
                m_GameButtonScpV.SetAutoInfo(false, 0, false);
                m_GameButtonScpV.RefreshBetInfo();
                m_GameButtonScpV.SetBetArray(jinhuaTable.betArry);
                m_GameButtonScpV.SetHoldReels(jinhuaTable.haveHoldReelList);
            }

            // Auto is cleared here so that only the player state scene below, or a replayed auto
            // message, can turn it back on.
            LocalFunction_SetAutoStatus(0);
            m_GameTextScp.setIsAutoGameAnimate(1);
            m_GameTextScp.Local_ChangeBetInfo(_iBetCount, _iLineCount);

            // Runs before the replay, so a replayed start or auto message sees the restored auto
            // state and can override it.
            LocalFunction_ProcessCurGameStatus((EnPlayerState)jinhuaTable.playerState, jinhuaTable.sceneInfo);

            LocalFunction_ProcessMsgService(jinhuaTable.lastSubMessage);

            // Shows a two-second room tip, formatted with 1 and the room type.
            GameObject tempObj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (tempObj != null)
            {
                UITipsPage tempUI;
                tempUI = tempObj.GetComponent<UITipsPage>();
                if (tempUI != null)
                {
                    string sConnectStatus = string.Format(
                    MonoSingleton<LocManager>.GetInstance().GetText(EnGameTextKey.KEY_GAME17_OPEN_ROOM_TIPS),
                    1,
                    RoomType
                    );
                    tempUI.OpenTipsPage(
                        sConnectStatus,
                        2f
                        );
                }
            }
        }

        /// <summary>
        /// Applies a spin start. It updates the balance, clears the resend deadline, resets the
        /// reels, takes bet and win from the message, gives symbols and pay info to the reels,
        /// starts scrolling from the server timestamp, clears holds, adopts the server's auto count
        /// and writes the result text.
        /// </summary>
        private void processCommonGameStart(SC_SUBS_GAME_START startMsg, bool isBackground)
        {
            //当前个人金币
            m_PlayerInfoScp.setCurHoldJetton(startMsg.curJetton);

            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1f;
            if (!isBackground)
            {
                _lLastServerTimestamp = startMsg.timestamp;
            }

            // The previous spin's reels and animations are reset before the new symbols are
            // loaded.
            LocalFunction_StopAction();

            _iBetCount = startMsg.iBet / 10f;
            _iLineCount = 1;
            // Integer division: iTotalWinScore 12345 becomes 123.
            _lCurTotalWin = startMsg.iTotalWinScore / 100;

            m_GameTextScp.changeWinTextDataValue(0);
            ChangeRootGameStatus(EnGameState.enGameState_In_CommonGame);

            m_GameTextScp.changeBetedTextDistance(
                System.Convert.ToInt64(_iBetCount * _iLineCount)
                );

            m_PlayerInfoScp.setCurWinCoin(
                 System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType)
                );
            m_PlayerInfoScp.setMineCurTotalWinJetton(startMsg.iTotalWinScore);

            // The reels receive the rows re-laid out reel first, with filler symbols in the empty
            // slots above and below the middle row.
            int[][] tempBetIconIndexArray = process_bouns_number(startMsg.iLineBolck);

            m_ScrollWhirlScp.SetWinSymbols(tempBetIconIndexArray);
            m_ScrollWhirlScp.SetWinPayInfo(startMsg.winPayLineInfo, _lCurTotalWin, startMsg.winType);
            m_ScrollWhirlScp.StartScroll(startMsg.timestamp);

            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.SetHoldReels(null);
            }

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetHoldReels(null);
            }

            LocalFunction_SetAutoStatus(startMsg.autoTimes);
            // Auto is shown as active only when the server's count is positive and the player has
            // not paused it.
            m_GameButtonScp.SetAutoInfo(_bIsAuto && !_bIsAutoPasume, startMsg.autoTimes, true);

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetAutoInfo(_bIsAuto && !_bIsAutoPasume, startMsg.autoTimes, true);

            m_GameTextScp.changeCommonGameSerialNumber(startMsg.periode.ToString());

            // With pay info present, winType 0 writes an empty bonus text. A positive winType
            // writes a block whose odds come from _oddsCache[winType - 1], so winType 1 reads the
            // first entry, and whose total is the win divided by RoomType.
            if (startMsg.winPayLineInfo != null)
            {
                System.Text.StringBuilder tempResulString = new System.Text.StringBuilder();
                if (startMsg.winType > 0)
                {
                    tempResulString.AppendFormat("Periode : {0} \n", startMsg.periode);
                    tempResulString.Append(LocalFunction_openResultType(startMsg.winPayLineInfo, startMsg.winType) + "\n");
                    tempResulString.AppendFormat("Bet amount: {0} \n", _iBetCount);
                    tempResulString.AppendFormat("Odds : {0} \n", _oddsCache[startMsg.winType - 1].odds);
                    tempResulString.AppendFormat("Win total {0} \n", GameConfig.FormatCoin(_lCurTotalWin / RoomType));
                    tempResulString.Append("......................................\n");
                }
                m_GameTextScp.setBonusGameStatus(tempResulString.ToString());
            }
        }

        /// <summary>
        /// Bet changes arrive as broadcasts in tenths, so bet 50 becomes 5.0. Texts and both button
        /// sets are refreshed from the new value.
        /// </summary>
        private void processCommonGameBet(SC_SUBS_BROAD_CHANGE_BET changeBetMsg)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(EnSoundType.SUPERDRAGON_BETCHANGE));

            _iBetCount = changeBetMsg.bet / 10f;

            m_GameTextScp.Local_ChangeBetInfo(_iBetCount, _iLineCount);
            m_GameTextScp.changeBetedTextDistance(
                System.Convert.ToInt64(_iBetCount * _iLineCount)
                );

            m_GameButtonScp.RefreshBetInfo();

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.RefreshBetInfo();
        }

        /// <summary>
        /// Response player leave
        /// </summary>
        private void OnPlayerLeave(SC_SUBS_LEAVE leaveMsg)
        {
            if (leaveMsg.levelPlayerId.CompareTo(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                LocalFunction_ProcessCurGameStatus(EnPlayerState.enPlayerState_Init, string.Empty);
                m_GameTextScp.changeWinTextDataValue(0);
                m_GameTextScp.changeBetedTextDistance(0);
                ChangeRootIsMineStatus(true);
                return;
            }
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
            _gTuichuBox = null;
            UIManager.ClosePage(UIManager.WaitTipsPage);
            if (leaveMsg.result)
            {
                if (leaveMsg.jetton > -999999999)
                {
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(leaveMsg.jetton);
                }

                _sKnickReason = leaveMsg.reason;

                // A spectator returns home immediately. The seat owner waits if the reels are busy
                // in the common game, so the spin can finish and pay out first.
                if (!IsMyPlayNow)
                {
                    LocalFunction_BackToHome();
                }
                else if (m_ScrollWhirlScp.CurrentStatus != UIGame19ScrollWhirlScp.enWhirlStatus.None && CurGameStatus == EnGameState.enGameState_In_CommonGame)
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
                else if (leaveMsg.bMustOut || m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.None)
                {
                    LocalFunction_BackToHome();
                }
                else
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
            }
            else
            {
                // A failed leave only shows the reason as a notice, and the client stays in the
                // room.
                GameManager.ShowNotice(leaveMsg.reason, GameManager.BOXTIPTYPE.enType_Tip, string.Empty);
            }
        }

        /// <summary>
        /// Applies the server's auto count to both button sets and schedules the next spin for now.
        /// Update only sends it if the count is positive.
        /// </summary>
        private void processSubCommandSetAutoCount(SC_SUBS_SET_AUTO_TIMES setAutoMsg)
        {
            LocalFunction_SetAutoStatus(setAutoMsg.autoTimes);
            m_GameButtonScp.SetAutoInfo(_bIsAuto, setAutoMsg.autoTimes, false);
            m_GameButtonScp.SetAutoState(true);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoInfo(_bIsAuto, setAutoMsg.autoTimes, false);
                m_GameButtonScpV.SetAutoState(true);
            }

            LocalFunction_StartAuto(true);
        }

        /// <summary>
        /// Shows the refreshed jetton and turns off the player win display.
        /// </summary>
        private void processSubCommandVoucherRefreshMachine(SC_SUBS_REFRESH_BALANCE refreshMsg)
        {
            m_PlayerInfoScp.setCurHoldJetton(refreshMsg.allPacketJetton);
            m_PlayerInfoScp.setisPlayerWinTypeShowFormCall(false);
        }

        /// <summary>
        /// Ignored when no spin is running. Otherwise it stops the reels listed in the reply and
        /// marks them as held on both button sets.
        /// </summary>
        private void processSubCommandSetHoldReel(SC_SUBS_HOLD_REEL holdReelMsg)
        {
            if (!IsSpinning)
            {
                return;
            }

            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.StopScroll(
                    holdReelMsg.haveHoldReel
                    );
            }

            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.SetHoldReels(holdReelMsg.haveHoldReel);
            }
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetHoldReels(holdReelMsg.haveHoldReel);
        }

        /// <summary>
        /// Restores the remaining auto count from a saved show scene and schedules the next spin
        /// after the normal delay.
        /// </summary>
        private void LocalFunction_ProcessCommonGame_ShowScene(string source)
        {
            SuperDragonProto.CommonGame_Show_Scene tempShow =
            JsonUtility.FromJson<CommonGame_Show_Scene>(source);

            LocalFunction_SetAutoStatus(tempShow.remaindAutoTimes);
            LocalFunction_StartAuto(false);
            m_GameButtonScp.SetAutoInfo(_bIsAuto, tempShow.remaindAutoTimes, false);

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetAutoInfo(_bIsAuto, tempShow.remaindAutoTimes, false);
        }
        #endregion

        #region Adjust Reserve Logical Methods

        /// <summary>
        /// Stores the player state and maps it to a game state. None and Init clear the account
        /// display, Sit and the show scene update the logo, and OffLine clears the display without
        /// changing game state.
        /// </summary>
        private void LocalFunction_ProcessCurGameStatus(EnPlayerState state, string otherPlayerMessage)
        {
            if (!m_PlayerInfoScp)
                return;
            _curPlayerStatus = state;
            switch (state)
            {
                case EnPlayerState.enPlayerState_None:
                case EnPlayerState.enPlayerState_Init:
                    {
                        m_PlayerInfoScp.clearAccountDataAndAccountLogo();
                        ChangeRootGameStatus(EnGameState.enGameState_In_CommonGame);
                        break;
                    }
                case EnPlayerState.enPlayerState_Sit:
                    {
                        m_PlayerInfoScp.updateAccountLogo(false);
                        ChangeRootGameStatus(EnGameState.enGameState_In_CommonGame);
                        break;
                    }
                case EnPlayerState.enPlayerState_Playing_CommonGame_Show:
                    {
                        m_PlayerInfoScp.updateAccountLogo(false);
                        ChangeRootGameStatus(EnGameState.enGameState_In_CommonGame);
                        LocalFunction_ProcessCommonGame_ShowScene(otherPlayerMessage);
                        break;
                    }
                case EnPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.clearAccountDataAndAccountLogo();
                    break;
            }
        }

        /// <summary>
        /// 游戏状态改变
        /// </summary>
        private void ChangeRootGameStatus(EnGameState state)
        {
            if (m_MainGameRoot != null)
            {
                m_MainGameRoot.SetActive(false);
                m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            }
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }

            _curGameStatus = state;
            switch (state)
            {
                case EnGameState.enGameState_Init:
                case EnGameState.enGameState_In_CommonGame:
                    {
                        m_MainGameRoot.SetActive(true);
                        m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                        if (m_MainGameRootV != null)
                        {
                            m_MainGameRootV.SetActive(true);
                            m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                        }
                        m_GameButtonScp.SetGameButtonActive(true);

                        if (m_GameButtonScpV != null)
                            m_GameButtonScpV.SetGameButtonActive(true);

                        m_SpinButton.ResetStatus();

                        if (m_SpinButtonV != null)
                            m_SpinButtonV.ResetStatus();
                    }
                    break;
            }
        }

        /// <summary>
        /// Player-only roots follow isMine and the view roots take the opposite. Both button sets
        /// switch between player and audience buttons.
        /// </summary>
        internal void ChangeRootIsMineStatus(bool isMine)
        {
            _bIsMyPlayNow = isMine;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.setIsMyPlayNow(_bIsMyPlayNow);
            }
            if (m_PlayerHaveMainGameBetRoot != null)
            {
                m_PlayerHaveMainGameBetRoot.SetActive(_bIsMyPlayNow);
            }
            if (m_PlayerHaveMainGameBetRootV != null)
            {
                m_PlayerHaveMainGameBetRootV.SetActive(_bIsMyPlayNow);
            }
            if (m_PlayerHaveFreeGameRoot != null)
            {
                m_PlayerHaveFreeGameRoot.SetActive(_bIsMyPlayNow);
            }
            if (m_PlayerHaveFreeGameRootV != null)
            {
                m_PlayerHaveFreeGameRootV.SetActive(_bIsMyPlayNow);
            }
            if (m_ViewRootGo != null)
            {
                m_ViewRootGo.SetActive(!_bIsMyPlayNow);
            }
            if (m_ViewRootGoV != null)
            {
                m_ViewRootGoV.SetActive(!_bIsMyPlayNow);
            }
            if (m_GameButtonScp != null)
            {
                if (isMine)
                {
                    m_GameButtonScp.ShowPlayerButtons();
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.ShowPlayerButtons();
                    }
                }
                else
                {
                    m_GameButtonScp.ShowAudienceButtons();
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.ShowAudienceButtons();
                    }
                }
                m_GameButtonScp.SetIsMine(isMine);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetIsMine(isMine);
            }
        }
        #endregion

        #region Stop The Whirl

        /// <summary>
        /// Works only on the client side. Scrolling stops all three reels locally without sending a
        /// hold request, while ScrollEnd and Settlement skip the win display; settlement also stops
        /// the frame animations.
        /// </summary>
        internal void LocalAction_StopTheWhirl()
        {
            if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScroll(
                        new int[] { 0, 1, 2 }
                        );
                }
            }
            else if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipWin();
                }
            }
            else if (m_ScrollWhirlScp.CurrentStatus == UIGame19ScrollWhirlScp.enWhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopAll();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopAll();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipWin();
                }
            }
        }

        /// <summary>
        /// Called by the reels when a spin pays out. It force-holds all reels, clears the hold
        /// marks, shows the win divided by RoomType, ends the spin, schedules the next auto or
        /// long-press spin, and finally carries out a deferred leave.
        /// </summary>
        internal void LocalAction_ScrollWin(long winCoin, long winCoinCordelly)
        {
            m_GameTextScp.Local_ResetWinDataValue();

            // isForce lets these go out whatever IsSpinning says, though spectators still send
            // nothing.
            Data_RequestHoldReel(0, true);
            Data_RequestHoldReel(1, true);
            Data_RequestHoldReel(2, true);

            long tempWinCoin = winCoin;

            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.SetHoldReels(null);
            }

            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetHoldReels(null);

            if (winCoin > 0)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(EnSoundType.SUPERDRAGON_WINCHANGE));
            }
            m_GameTextScp.playWinTextDataValue(
                    GameConfig.FormatCoin(tempWinCoin / RoomType), 0f, false
                );

            // IsSpinning is cleared before scheduling, because Update will not fire a spin while
            // it is true.
            IsSpinning = false;
            if (_curGameStatus == EnGameState.enGameState_In_CommonGame)
            {
                LocalFunction_ScheduleNextAuto(false);
                m_GameButtonScp.SetAutoInfo(_bIsAuto, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.SetAutoInfo(_bIsAuto, _iAutoTimes, false);
                if (m_PlayerInfoScp != null && tempWinCoin > 0)
                {
                    m_PlayerInfoScp.setisPlayerWinTypeShowFormCall(true);
                }
                // A leave deferred during the spin takes effect here, after the win has been
                // shown.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LocalFunction_BackToHome();
                }
            }
            else if (_bKnickFromServerForGetoutAfterScroll)
            {
                LocalFunction_BackToHome();
            }
        }

        /// <summary>
        /// Maps reel states to spin flags and button looks. None frees the button, Scrolling offers
        /// a stop, and Settlement offers a skip. ScrollEnd changes neither.
        /// </summary>
        private void LocalAction_changeScrollStatus(UIGame19ScrollWhirlScp.enWhirlStatus status)
        {
            if (status == UIGame19ScrollWhirlScp.enWhirlStatus.None)
            {
                IsSpinning = false;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetSpinState(UIGame19SpinButton.EnSpinState.Defalut);
                }

                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetSpinState(UIGame19SpinButton.EnSpinState.Defalut);
                }
            }
            else if (status == UIGame19ScrollWhirlScp.enWhirlStatus.Scrolling)
            {
                IsSpinning = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetSpinState(UIGame19SpinButton.EnSpinState.StopScroll);
                }

                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetSpinState(UIGame19SpinButton.EnSpinState.StopScroll);
                }
            }
            else if (status == UIGame19ScrollWhirlScp.enWhirlStatus.Settlement)
            {
                IsSpinning = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetSpinState(UIGame19SpinButton.EnSpinState.StopSettlement);
                }

                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetSpinState(UIGame19SpinButton.EnSpinState.StopSettlement);
                }
            }
        }
        #endregion

        #region About Auto Ctrl

        /// <summary>
        /// Pauses auto and cancels any pending spin, but keeps the remaining count so
        /// LocalAction_RestoreButtonStatus can resume.
        /// </summary>
        private void LocalFunction_ExitAutoInfo()
        {
            _bIsAutoPasume = true;
            _fAutoNextTime = -1f;
        }

        private void LocalFunction_StartAuto(bool immediatelyLoop = false)
        {
            _bIsAutoPasume = false;
            LocalFunction_ScheduleNextAuto(immediatelyLoop);
        }

        /// <summary>
        /// A long-pressed spin button overrides the pause. When a spin is due, it is set for now or
        /// after GameConfig.AutoNextDelay; otherwise the schedule is -1. Update still checks auto
        /// mode or the press before sending.
        /// </summary>
        private void LocalFunction_ScheduleNextAuto(bool immediatelyLoop)
        {
            bool tempNeedNext = !_bIsAutoPasume;
            if (m_SpinButton != null && m_SpinButton.GetPressStatus() == UIGame19SpinButton.EnPressStatus.LongStatus)
            {
                tempNeedNext = true;
            }
            if (tempNeedNext)
            {
                if (immediatelyLoop)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + GameConfig.AutoNextDelay;
                }
            }
            else
            {
                _fAutoNextTime = -1f;
            }
        }
        #endregion

        #region About Action

        /// <summary>
        /// Stops the coroutines that are set, resets win text, reels and frame animations. Table
        /// loads and spin starts call it before applying new state.
        /// </summary>
        private void LocalFunction_StopAction()
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = null;
            if (_freeGameShowLianhuaCor != null)
            {
                StopCoroutine(_freeGameShowLianhuaCor);
            }
            _freeGameShowLianhuaCor = null;
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = null;
            if (m_GameTextScp != null)
            {
                m_GameTextScp.Local_ResetWinDataValue();
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.StopAndReset();
            }
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopAll();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopAll();
            }
        }

        /// <summary>
        /// Acts only while the state machine is in "CStateGame". It switches to the home state and
        /// hands the stored leave reason to the lobby.
        /// </summary>
        private void LocalFunction_BackToHome()
        {
            if (StateMachineManager.GetStateName() == "CStateGame")
            {
                StateMachineManager.ChangeState("CStateHome", false);
                MonoSingleton<LobbyManager>.GetInstance().SetBackReason(
                _sKnickReason
                );
            }
        }
        #endregion

        #region Result Text

        /// <summary>
        /// log
        /// </summary>
        private string LocalFunction_openResultType(int[] payLineInfo, int winType)
        {
            System.Text.StringBuilder tempStringBuilder = new System.Text.StringBuilder();

            if (payLineInfo != null)
            {
                for (int i = 0; i < payLineInfo.Length; i++)
                {
                    tempStringBuilder.Append(getTypeMsgFromINT(payLineInfo[i]));
                }
            }

            tempStringBuilder.Append("\nWinType: ");

            tempStringBuilder.Append(getTypeMsgFromType(winType));

            return tempStringBuilder.ToString();
        }

        /// <summary>
        /// Values outside the listed win types give an empty string.
        /// </summary>
        private string getTypeMsgFromType(int winType)
        {
            string tempStr = string.Empty;
            switch ((en_SuperDragonWinType)winType)
            {
                case en_SuperDragonWinType._NONE:
                    {
                        tempStr = "None ";
                    }
                    break;
                case en_SuperDragonWinType._BLUE:
                    {
                        tempStr = "Blue ";
                    }
                    break;
                case en_SuperDragonWinType._BLACK:
                    {
                        tempStr = "Black ";
                    }
                    break;
                case en_SuperDragonWinType._RED:
                    {
                        tempStr = "Red ";
                    }
                    break;
                case en_SuperDragonWinType._ANY:
                    {
                        tempStr = "Any ";
                    }
                    break;
                default:
                    break;
            }
            return tempStr;
        }

        /// <summary>
        /// Values outside the listed symbols give an empty string, and so add nothing to the pay
        /// line text.
        /// </summary>
        private string getTypeMsgFromINT(int symbol)
        {
            string tempStr = string.Empty;
            switch ((en_SuperDragonType)symbol)
            {
                case en_SuperDragonType.enDragon_EMPTY:
                    tempStr = "None ";
                    break;
                case en_SuperDragonType.enDragon_BLUE:
                    {
                        tempStr = "Blue ";
                    }
                    break;
                case en_SuperDragonType.enDragon_BLACK:
                    {
                        tempStr = "Black ";
                    }
                    break;
                case en_SuperDragonType.enDragon_RED:
                    {
                        tempStr = "Red ";
                    }
                    break;
                default:
                    break;
            }
            return tempStr;
        }
        #endregion
    }
}
