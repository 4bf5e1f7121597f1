/*
 * Runs each round of the five-dragon slot table on the client. Server round messages (common spin,
 * free-game spin, dragon selection, jackpot turnover, gamble) update shared round state such as
 * _curGameStatus, _iFreeTimes, _lCurTotalWin, _iBetCount and _bOpenGamble. Each message then
 * drives the horizontal reel script and, when present, its vertical "V" twin, together with the
 * frame animations, text and player-info widgets. MyStart must run first because it sets the scene
 * ID, wires the child-script callbacks and global event listeners, and then asks for the current
 * game to be restored. OnUpdate polls timers for auto-spin, jackpot-pool refresh and the resend
 * deadline.
 */
using System;
using DG.Tweening;
using GameOptimize.LowerMemory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ClientProto;
using Dragons5Proto;

namespace Game17New
{
    internal sealed partial class UIGame17NewRoot : MonoBehaviour
    {
        #region GameData
        /// <summary>
        /// Stored as a float but exposed through RoomType as a double.
        /// </summary>
        private float _roomType = 1;
        /// <summary>
        /// Defaults to 30 until Event_GameStart overwrites it with the server's line count. Total
        /// bet is always this times _iBetCount.
        /// </summary>
        private int _iLineCount = 30;

        #region DataControl
        /// <summary>
        /// Changed only through SetGameStatus elsewhere in the class. OnUpdate reads it to decide
        /// whether an expired auto timer spins or starts the next free spin.
        /// </summary>
        private enGameState _curGameStatus = enGameState.enGameState_Init;     //当前游戏状态
        private enPlayerState _curPlayerStatus = enPlayerState.enPlayerState_Init;   //当前玩家状态
        /// <summary>
        /// -1 means no deadline is armed. While it holds a time, OnUpdate will not auto-start. Only
        /// Event_GameStart and Event_FreeGameStart set it back to -1.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1;
        #endregion
        #region Time control
        private int lineNume = 1;
        #endregion
        #region >Gamble
        /// <summary>
        /// Overwritten from the server's bOpenGamble flag by every round, select-dragon and
        /// jackpot-turnover message handled here.
        /// </summary>
        private bool _bOpenGamble = true;
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Read-only view. SetPlayerStatus writes _curPlayerStatus, and the game state is written
        /// through SetGameStatus.
        /// </summary>
        internal enGameState CurGameStatus
        {
            get { return _curGameStatus; }
        }

        internal enPlayerState CurPlayerStatus
        {
            get { return _curPlayerStatus; }
        }

        internal int LineCount
        {
            get { return _iLineCount; }
        }

        /// <summary>
        /// Widens the stored float to double.
        /// </summary>
        internal double RoomType
        {
            get { return _roomType; }
        }

        internal bool IsMyPlayNow
        {
            get { return _bIsMyPlayNow; }
        }

        /// <summary>
        /// Stores the sequence that GetLogicSeq reports. MyStart registers GetLogicSeq with
        /// LMNetManager, and OnRoomEnter compares a reconnecting table's sequence against it.
        /// </summary>
        private void SetLogicSeq(int value)
        {
            _logicSeq = value;
        }

        private void SetSceneID(string value)
        {
            _sceneId = value;
        }

        /// <summary>
        /// Plain forward to GetLogicSeq, kept as a separate accessor.
        /// </summary>
        private int GetRoomLogicSeq()
        {
            return GetLogicSeq();
        }
        #endregion

        #region time control
        /// <summary>
        /// Polled logic that does three checks each call. First, an armed _fAutoNextTime that has
        /// passed starts the next step, but only when the reels are not whirling and no resend
        /// deadline is pending. Second, the jackpot pool is refreshed on its own interval. Third, a
        /// passed resend deadline cancels the armed auto timer. The auto and resend timers use
        /// Time.realtimeSinceStartup, so they keep running when time scale changes. The jackpot
        /// timer uses scaled Time.time.
        /// </summary>
        private void OnUpdate()
        {
            #region Operation
            //自动开始
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.realtimeSinceStartup && (!_bIsWhirlingNow && _fLocalResendOrRecetStartTime == -1))
            {
                // In common or init state an expired timer spins only in auto mode. Resetting
                // _fAutoNextTime to -1 before Spin makes it fire once per arming; if auto is off
                // the timer stays armed and is rechecked every call.
                if (_curGameStatus == enGameState.enGameState_In_CommonGame 
                    || _curGameStatus == enGameState.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        _fAutoNextTime = -1;
                        Spin();
                    }
                }
                else if (_curGameStatus == enGameState.enGameState_In_SmallGame)
                {
                    // In the free game the next free spin starts through OnClickeMoneyIcon while
                    // spins remain. With _iFreeTimes at 0 the timer is left armed.
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1;
                        OnClickeMoneyIcon();
                    }
                }
            }

            //刷新奖池数
            if (_fUpdateJackpotPoolTime<Time.time)
            {
                RequestJackpotPool();
                _fUpdateJackpotPoolTime = Time.time+Const17New.IntervalForUpdateJackPot;
            }
            //超时后停止自动开始
            if (_fLocalResendOrRecetStartTime != -1 && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == enGameState.enGameState_In_CommonGame || _curGameStatus == enGameState.enGameState_Init)
                {
                    _fAutoNextTime = -1;
                }
                else if (_curGameStatus == enGameState.enGameState_In_SmallGame)
                {
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1;
                    }
                }
            }
            #endregion
            // Escape goes through the same handler as the on-screen back button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickeBackBtn();
            }
        }
        #endregion

        #region GameControl Stuff
        /// <summary>
        /// Setup order matters. The scene ID is set first because outgoing game messages use
        /// GetSceneID. The localization and sound tables are initialised before the background
        /// effect plays. Each child script's MyStart runs before its callbacks are attached.
        /// Listeners are registered before ReConnectToCommonGame so later room and game events are
        /// received.
        /// </summary>
        internal void MyStart()
        {
            SetSceneID(17.ToString());
            
            MonoSingleton<LocManager>.GetInstance().Init<Dragons5LocText>();
            LMNetManager.AddLogicSeqGetter(GetLogicSeq);
            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_FiveDragonNew);
            MonoSingleton<GameManager>.GetInstance().SetCurGameIDPage(1017.ToString());
            MonoSingleton<SoundManager>.GetInstance().InitSoundTable(SharedKeys.GameName.FiveDragonNew,typeof(Dragons5SoundName));
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(Dragons5SoundName.FIVEDRAGON_BG_DRAGON, true); //播放背景声音

            // Cleared on every start so a state from a previous session does not carry into this
            // one.
            _bKnickFromServerForGetoutAfterScroll = false;

            // Button callbacks are assigned with '=', so they replace any earlier handler. Reel
            // events below use '+=', so each MyStart call adds another subscription.
            m_GameButtonScp.MyStart();
            m_GameButtonScp.onAutoClickCheck = CheckWhenAutoClick;
            m_GameButtonScp.onTurboClick = OnTurboStart;
            m_GameButtonScp.onAutoSelectClick = onAutoClickHandler;

            m_ScrollWhirlScp.MyStart();
            m_ScrollWhirlScpV.MyStart();
            m_JackpotScp.MyStart();

            // The horizontal reel script is the one that reports scroll status, wins, red-bag
            // flights, recharge, sounds and lianhua values back to this class.
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent += ControlBtnWhenScrollStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += Event_WinEvent;
                m_ScrollWhirlScp.onRedBagFlyEvent += Event_RedBagFly;
                m_ScrollWhirlScp.onPlayRechargedEvent += OnPlayRechargedEvent;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayFrameAni;
                m_ScrollWhirlScp.onPlaySound += OnPlaySound;
                m_ScrollWhirlScp.onPlayLianhuaEvent += ShowLianhua;
                m_ScrollWhirlScp.onSetLianhuaValueEvent += SetLianhuaValue;
                m_ScrollWhirlScp.onStopFrameAniEvent += Event_StopFrameAni;
            }

            // The vertical reel forwards only its frame-animation event, and sends it to
            // TurnOnOneLineV.
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent += TurnOnOneLineV;
            }

            // Clears logic data held by the lobby before the game listeners go live and reconnect
            // asks for new data.
            MonoSingleton<LobbyManager>.GetInstance().GetLogicDataDictionary().Clear();
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventTypeEnum.GAME_MESSAGE, GameMessageNotify);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventTypeEnum.ROOM_ENTER, OnRoomEnter);
            // Layout is chosen before reconnecting, so restored scene data is drawn in the right
            // orientation.
            UpdateDeviceLayout();
            ReConnectToCommonGame();
            
            // Empties the win-line log that Event_GameStart and Event_FreeGameStart fill.
            m_GameTextScp.UpdateLnCurWinText(string.Empty);
            
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddOrientationChangeListener(OnWhirlEnventForSound);
            }
        }

        /// <summary>
        /// Asks the server to restore the game on room entry. The one exception is a reconnect
        /// whose table sequence is non-zero and equals the current one. For example, a current
        /// sequence of 12 and a table sequence of 12 returns early. A table sequence of 0 or 13
        /// reconnects. Without an enter-room body nothing happens.
        /// </summary>
        private void OnRoomEnter(int eventId, object data)
        {
            var roomEnterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (roomEnterBody == null)
            {
                return;
            }
            if (roomEnterBody.isReconnect)
            {
                var room = roomEnterBody.roomInfo;
                // The table's private field carries a JSON TableInfo whose logicSeq identifies the
                // running round.
                var scene = JsonUtility.FromJson<TableInfo>(room.fixRoomPrivate);
                if (scene.logicSeq != 0 && scene.logicSeq == GetLogicSeq())
                {
                    return;
                }
            }
            ReConnectToCommonGame();
        }

        /// <summary>
        /// Applies the same reconnect rule as OnRoomEnter: it skips only when a reconnecting
        /// table's non-zero sequence matches the current one.
        /// </summary>
        private void OnRoomEnterNotify(int eventId, object data)
        {
            var roomEnterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            if (roomEnterBody == null)
            {
                return;
            }
            if (roomEnterBody.isReconnect)
            {
                var room = roomEnterBody.roomInfo;
                var scene = JsonUtility.FromJson<TableInfo>(room.fixRoomPrivate);
                if (scene.logicSeq != 0 && scene.logicSeq == GetLogicSeq())
                {
                    return;
                }
            }
            ReConnectToCommonGame();
        }

        /// <summary>
        /// Accepts only data whose runtime type is exactly GameNtfBean; a derived type is also
        /// rejected. ProcessReceivedData returning true means the message was consumed. Otherwise
        /// it goes through GameMessageProcess with the flag false.
        /// </summary>
        private void Event_SubsGame(int eventId, object data)
        {
            if (data.GetType() != typeof(GameNtfBean))
            {
                return;
            }
            GameNtfBean msg = (GameNtfBean)data;
            if (ProcessReceivedData(msg))
            {
                return;
            }
            GameMessageProcess(msg, false);
        }

        /// <summary>
        /// Pushes all four pool values at once, passing true as the final argument like the
        /// round-start handlers do.
        /// </summary>
        private void Event_UpdateJackpotPool(Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL updatePackage)
        {
            UpdateJackpotPool(updatePackage.GrandScore,
                     updatePackage.MajorScore,
                     updatePackage.MinorScore,
                     updatePackage.MiniScore, true);
        }

        /// <summary>
        /// Switches between player and audience views. Player-only bet and free-game roots are
        /// shown when isMyPlay is true. The view roots take the opposite value. The buttons switch
        /// sets and become interactable only for the player. Every target is null-checked, so a
        /// missing widget is skipped.
        /// </summary>
        internal void SetMyPlayNow(bool isMyPlay)
        {
            _bIsMyPlayNow = isMyPlay;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetMyPlay(_bIsMyPlayNow);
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
            if (m_GambleScp != null)
            {
                m_GambleScp.SetMyPlay(_bIsMyPlayNow);
            }
            if (m_GameButtonScp != null)
            {
                if (isMyPlay)
                {
                    m_GameButtonScp.ShowPlayerButtons();
                }
                else
                {
                    m_GameButtonScp.ShowAudienceButtons();
                }
                m_GameButtonScp.SetInteractable(isMyPlay);
            }
        }

        /// <summary>
        /// Maps a server player state to a game state and, for play states, parses that state's
        /// scene JSON. If m_PlayerInfoScp is missing (Unity's bool check also treats a destroyed
        /// object as missing), it returns before recording the status. OffLine hides the player but
        /// leaves the game state unchanged. Unknown values are recorded with no further effect.
        /// </summary>
        private void SetPlayerStatus(enPlayerState status, string sceneData)
        {
            if (!m_PlayerInfoScp)
            {
                return;
            }
            _curPlayerStatus = status;
            switch (status)
            {
                case enPlayerState.enPlayerState_None:
                case enPlayerState.enPlayerState_Init:
                    m_PlayerInfoScp.HidePlayer();
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.ShowSitInfo(false);
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.ShowSitInfo(false);
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    OnCommonGameShowScene(sceneData);
                    break;
                case enPlayerState.enPlayerState_Playing_Small_Game_Show:
                    m_PlayerInfoScp.ShowSitInfo(false);
                    SetGameStatus(enGameState.enGameState_In_SmallGame);
                    ParseFreeGameScene(sceneData);
                    break;
                case enPlayerState.enPlayerState_TurnOver_Dragon:
                    m_PlayerInfoScp.ShowSitInfo(false);
                    SetGameStatus(enGameState.enGameState_In_TURNOVER_DRAGON);
                    OnTurnOverDragonUpdate(sceneData);
                    break;
                case enPlayerState.enPlayerState_Gamble:
                    m_PlayerInfoScp.ShowSitInfo(false);
                    SetGameStatus(enGameState.enGameState_In_GAMBLE);
                    ParseGambleScene(sceneData);
                    break;
                case enPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.HidePlayer();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Parses the common-game scene JSON and redraws the common game with
        /// ShowCommonGame(false).
        /// </summary>
        private void OnCommonGameShowScene(string sceneData)
        {
            CommonGame_Show_Scene scene = JsonUtility.FromJson<CommonGame_Show_Scene>(sceneData);
            ShowCommonGame(false);
        }

        /// <summary>
        /// Remaining free spins are total minus used. For example, TotalFreeTimes 10 and
        /// curFreeTimes 4 leave 6. A scene of 10 used out of 10 leaves 0 and drops back to the
        /// common game. Both running win totals are restored from the scene's totalWin.
        /// </summary>
        private void ParseFreeGameScene(string sceneData)
        {
            FreeGame_Scene scene = JsonUtility.FromJson<FreeGame_Scene>(sceneData);
            _lCurTotalWin = scene.totalWin;
            _lFreeGameTotalWin = scene.totalWin;
            m_GameTextScp.UpdateLnFreeTime(scene.curFreeTimes, scene.TotalFreeTimes);
            m_GameTextScp.UpdateLnChooseFreeTime(scene.rmaindSelectDragonTimes);
            _iFreeTimes = scene.TotalFreeTimes - scene.curFreeTimes;
            _iFreeGameAllowTimes = scene.rmaindSelectDragonTimes;
            SetSelectDragonName(scene.selectDragonName);
            if (scene.TotalFreeTimes - scene.curFreeTimes <= 0)
            {
                SetGameStatus(enGameState.enGameState_In_CommonGame);
            }
        }

        /// <summary>
        /// The displayed stake is the server amount divided by GetCoinRatio and passed through
        /// GetAlignNum. If that gives A, a suit guess pays 4A and a colour guess pays 2A. Player
        /// info and _lGambleAmount keep the raw server amount.
        /// </summary>
        private void ParseGambleScene(string sceneData)
        {
            Gamble_Scene scene = JsonUtility.FromJson<Gamble_Scene>(sceneData);
            if (m_GambleScp != null)
            {
                m_GambleScp.SetCardHistory(scene.cardColorHistory);
                m_GambleScp.ShowHaveCards(scene.haveShowCard);
                long amount = Const17New.GetAlignNum(scene.GambleAmount / GetCoinRatio());
                m_GambleScp.InitGambleAmount(amount);
                m_GambleScp.InitSuitWinAmount(amount * 4L);
                m_GambleScp.InitColorWinAmount(amount * 2L);
            }
            m_PlayerInfoScp.SetBetAmount(scene.GambleAmount);
            _lGambleAmount = scene.GambleAmount;
        }
        #endregion

        #region Common Game
        /// <summary>
        /// Handles a common spin. For a reconnect the stored server timestamp is left unchanged,
        /// while the scroll still uses the message's timestamp. The result and win info are set on
        /// each reel before StartScroll. The free-game flag triggers OnSpecialGameComing before the
        /// spin button is refreshed.
        /// </summary>
        private void Event_GameStart(Dragons5Proto.SC_SUBS_GAME_START msg, bool bIsReconnect)
        {
            m_GameButtonScp.UpdateBetButtons();
            m_PlayerInfoScp.SetServerChips(msg.curJetton);
            _lFreeGameTotalWin = 0L;
            SetSelectDragonName(string.Empty);
            // Clears the resend deadline so OnUpdate may auto-start again after this round.
            _fLocalResendOrRecetStartTime = -1;
            if (!bIsReconnect)
            {
                _lLastServerTimestamp = msg.timestamp;
            }
            ResetWaitStatus();
            // The server sends the bet scaled by 10. For example, iBet 50 becomes 5.0, and with 30
            // lines the total-bet text shows 150.
            _iBetCount = msg.iBet / 10f;
            _iLineCount = msg.iLineCnt;
            _lCurTotalWin = msg.iTotalWinScore;
            m_GameTextScp.UpdateLnCurWin(0L);
            SetGameStatus(enGameState.enGameState_In_CommonGame);
            UpdateJackpotPool(msg.GrandScore, msg.MajorScore, msg.MinorScore, msg.MiniScore, true);
            // Convert.ToInt64 rounds the float product to the nearest integer, with halves going
            // to the even value. The player-info amount is then scaled back up by the coin ratio.
            m_GameTextScp.SetTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
            m_PlayerInfoScp.SetBetAmount(Convert.ToInt64(_iBetCount * _iLineCount * GetCoinRatio()));
            // The grid is converted once and shared by both reels.
            string[,] lineBlock = ConvertLineBlock(msg.iLineBolck);
            m_ScrollWhirlScp.SetResult(lineBlock, false);
            // In a common spin the running total and this round's win are both _lCurTotalWin.
            m_ScrollWhirlScp.SetWinInfo(msg.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
            m_ScrollWhirlScp.StartScroll(msg.timestamp, _bIsTurbo);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetResult(lineBlock, false);
                m_ScrollWhirlScpV.SetWinInfo(msg.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
                m_ScrollWhirlScpV.StartScroll(msg.timestamp, _bIsTurbo);
            }
            _bIsJackpotWIll = msg.bHaveJackPot;
            _bIsFreeGameWill = msg.bHaveSmallGame;
            if (_bIsFreeGameWill)
            {
                OnSpecialGameComing();
            }
            m_GameButtonScp.ChangeSpinButton(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
            m_GameTextScp.SetPeriode(msg.periode.ToString());
            m_GameTextScp.SetPeriodeV(msg.periode.ToString());
            _bOpenGamble = msg.bOpenGamble;
            // Builds a per-line log. Odds are winScore times SelectMultiplier, and the line total
            // is odds times CurTotalBet. For example, winScore 2, multiplier 3 and bet 150 give
            // odds 6 and total 900. A null line list leaves the previous log text in place.
            if (msg.winPayLineInfo != null)
            {
                string log = string.Empty;
                for (int i = 0; i < msg.winPayLineInfo.Length; i++)
                {
                    log = log + "Periode : " + msg.periode.ToString() + "\n";
                    log = log + "Line : " + msg.winPayLineInfo[i].iLineNum.ToString() + "\n";
                    log = log + "combination : " + msg.winPayLineInfo[i].WinSymbol.ToString() + "\n";
                    log = log + "Bet amount : " + CurTotalBet.ToString() + "\n";
                    log = log + "Odds : " + (msg.winPayLineInfo[i].winScore * msg.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    log = log + "Win total : " + (msg.winPayLineInfo[i].winScore * msg.winPayLineInfo[i].SelectMultiplier * CurTotalBet).ToString() + "\n";
                    log += "......................................\n";
                }
                m_GameTextScp.UpdateLnCurWinText(log);
            }
        }

        /// <summary>
        /// Recomputes the bet with the current line count. For example, bet 20 becomes 2.0, and
        /// with 30 lines the total shown is 60.
        /// </summary>
        private void Event_ChangeBet(Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET msg)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(Dragons5SoundName.FIVEDRAGON_CREDIT_CHANGE);
            _iBetCount = msg.bet / 10f;
            m_GameTextScp.SetBetInfo(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameButtonScp.UpdateBetButtons();
        }

        /// <summary>
        /// Clears any pending server wait before returning the state to the common game.
        /// </summary>
        internal void BackToCommonGame()
        {
            ResetWaitStatus();
            SetGameStatus(enGameState.enGameState_In_CommonGame);
        }

        /// <summary>
        /// Acts on the horizontal reel's status and applies the same skip to the vertical reel.
        /// Scrolling stops the reels. ScrollEnd skips the end phase. Settlement first stops every
        /// frame animation and then skips settlement. Any other status does nothing.
        /// </summary>
        internal void SkipScroll()
        {
            if (m_ScrollWhirlScp.GetScrollStatus() == UIGame17NewScrollWhirlScp.enScrollStatsu.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScroll();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.StopScroll();
                }
            }
            else if (m_ScrollWhirlScp.GetScrollStatus() == UIGame17NewScrollWhirlScp.enScrollStatsu.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollEnd();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollEnd();
                }
            }
            else if (m_ScrollWhirlScp.GetScrollStatus() == UIGame17NewScrollWhirlScp.enScrollStatsu.Settlement)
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
                    m_ScrollWhirlScp.SkipSettlement();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipSettlement();
                }
            }
        }

        /// <summary>
        /// Moves on only when no server response is pending. Otherwise the next step waits until a
        /// later check.
        /// </summary>
        private void CheckNextStep()
        {
            if (IsWaitingServer())
            {
                return;
            }
            DoNextStep();
        }

        /// <summary>
        /// Cancel keeps the player in the game. Any other result closes the message box, asks the
        /// lobby to return, and drops the stored box reference.
        /// </summary>
        private void OnExitBoxResult(MessageBoxResult result)
        {
            if (result == MessageBoxResult.CANCEL)
            {
                OnCancelExit();
            }
            else
            {
                UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                MonoSingleton<LobbyManager>.GetInstance().SendBackLobby();
                _gTuichuBox = null;
            }
        }
        #endregion

        #region Animation
        /// <summary>
        /// Plays the same line animation on both orientations, skipping whichever is absent.
        /// </summary>
        internal void PlayLineFrameAni(int lineIndex, int aniIndex)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayLineAni(lineIndex, aniIndex);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayLineAni(lineIndex, aniIndex);
            }
        }

        /// <summary>
        /// Wired as the horizontal reel's animation callback. It returns false when there is no
        /// horizontal frame-animation script, and otherwise returns that script's TurnOnOneLine
        /// result.
        /// </summary>
        internal bool PlayFrameAni(int index, UIGame17NewFrameAnimation.enReactType aniType)
        {
            bool result = false;
            if (m_FrameAniScp != null)
            {
                result = m_FrameAniScp.TurnOnOneLine(index, aniType);
            }
            return result;
        }

        /// <summary>
        /// '+' selects the plus sprite and 'x' or 'X' selects the multiply sprite; any other
        /// character hides both sign images. The number text is updated in every case.
        /// </summary>
        internal void SetLianhuaValue(int value, char op)
        {
            Sprite sprite = null;
            if (op == '+')
            {
                sprite = m_PlusSpt;
            }
            else if (op == 'x' || op == 'X')
            {
                sprite = m_MultSpt;
            }
            if (sprite != null)
            {
                if (m_LianhuaChar != null)
                {
                    m_LianhuaChar.gameObject.SetActive(true);
                    m_LianhuaChar.sprite = sprite;
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(true);
                    m_LianhuaCharV.sprite = sprite;
                }
            }
            else
            {
                if (m_LianhuaChar != null)
                {
                    m_LianhuaChar.gameObject.SetActive(false);
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(false);
                }
            }
            m_GameTextScp.UpdateLnLianhuaValue(value);
        }
        #endregion

        #region Free Game
        /// <summary>
        /// Handles one free-game spin. The round win is the new cumulative total minus the previous
        /// one, so it is computed before _lCurTotalWin is overwritten. For example, 500 becoming
        /// 800 passes 300 as this spin's win. For a reconnect the stored server timestamp is kept
        /// unchanged.
        /// </summary>
        private void Event_FreeGameStart(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START msg, bool bIsReconnect)
        {
            m_GameButtonScp.UpdateBetButtons();
            m_PlayerInfoScp.SetServerChips(msg.curJetton);
            ResetWaitStatus();
            _fLocalResendOrRecetStartTime = -1;
            if (!bIsReconnect)
            {
                _lLastServerTimestamp = msg.timestamp;
            }
            // Remaining free spins are total minus used. For example, 10 and 3 leave 7 for
            // OnUpdate's auto-continue.
            _iFreeTimes = msg.curTotalFreeTimes - msg.curUseFreeTimes;
            long curWin = msg.iTotalWinScore - _lCurTotalWin;
            _lCurTotalWin = msg.iTotalWinScore;
            SetGameStatus(enGameState.enGameState_In_SmallGame);
            UpdateJackpotPool(msg.GrandScore, msg.MajorScore, msg.MinorScore, msg.MiniScore, true);
            m_GameTextScp.SetTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameTextScp.SetPayLineNum(msg.PayLineNum);
            m_GameTextScp.UpdateLnFreeTime(msg.curUseFreeTimes, msg.curTotalFreeTimes);
            _iFreeGameAllowTimes = msg.rmaindSelectDragonTimes;
            // A red-envelope count above 1 is shown as a '+' value and also flags the reel result.
            // A count of 1 or less leaves the sign untouched.
            if (msg.RedEnvelopeTimes > 1)
            {
                SetLianhuaValue(msg.RedEnvelopeTimes, '+');
            }
            if (m_FreeLianhuaRoot != null)
            {
                m_FreeLianhuaRoot.SetActive(false);
            }
            if (m_FreeLianhuaRootV != null)
            {
                m_FreeLianhuaRootV.SetActive(false);
            }
            // Each reel gets its own converted copy of the grid.
            m_ScrollWhirlScp.SetResult(ConvertLineBlock(msg.iLineBolck), msg.RedEnvelopeTimes > 1);
            m_ScrollWhirlScp.SetWinInfo(msg.winPayLineInfo, _lCurTotalWin, curWin);
            m_ScrollWhirlScp.StartScroll(msg.timestamp, _bIsTurbo);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetResult(ConvertLineBlock(msg.iLineBolck), msg.RedEnvelopeTimes > 1);
                m_ScrollWhirlScpV.SetWinInfo(msg.winPayLineInfo, _lCurTotalWin, curWin);
                m_ScrollWhirlScpV.StartScroll(msg.timestamp, _bIsTurbo);
            }
            _bIsFreeGameAdd = msg.bAddSmallGame;
            if (msg.bHaveJackPot == 0)
            {
                Debug.Log("do nothing at jackpot ");
            }
            // Keeps the cumulative free-game win that Event_SelectDragon later shows in coin
            // units.
            _lFreeGameTotalWin = msg.iTotalWinScore;
            _bOpenGamble = msg.bOpenGamble;
            // Same log as the common spin, but with no period number.
            if (msg.winPayLineInfo != null)
            {
                string log = string.Empty;
                for (int i = 0; i < msg.winPayLineInfo.Length; i++)
                {
                    log += "Periode : - \n";
                    log = log + "Line : " + msg.winPayLineInfo[i].iLineNum + "\n";
                    log = log + "combination : " + msg.winPayLineInfo[i].WinSymbol + "\n";
                    log = log + "Bet amount : " + CurTotalBet.ToString() + "\n";
                    log = log + "Odds : " + (msg.winPayLineInfo[i].winScore * msg.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    log = log + "Win total : " + (msg.winPayLineInfo[i].winScore * msg.winPayLineInfo[i].SelectMultiplier * CurTotalBet).ToString() + "\n";
                    log += "......................................\n";
                }
                m_GameTextScp.UpdateLnCurWinText(log);
            }
        }

        /// <summary>
        /// Enters the free-game state before showing the panel.
        /// </summary>
        private void Event_FreeGameTrigger()
        {
            SetGameStatus(enGameState.enGameState_In_SmallGame);
            ShowFreeGamePanel(false);
        }

        /// <summary>
        /// Stops any running win coroutine before starting a new one, so only one win sequence runs
        /// at a time.
        /// </summary>
        private void Event_FreeGameWin()
        {
            Debug.Log("Free game win now");
            _bIsFreeGameWill = false;
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = StartCoroutine(FreeGameWinCoroutine());
        }

        /// <summary>
        /// Restarts the trigger sequence in the same way, so repeated calls never leave two trigger
        /// coroutines running.
        /// </summary>
        private void StartFreeGameTrigger(bool isAdd)
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = StartCoroutine(FreeGameTriggerCoroutine(isAdd));
        }
        #endregion

        #region Select Dragon
        /// <summary>
        /// Plays the chosen dragon animation and closes the page from its completion callback. The
        /// bet text uses msg.iBet / 10 without changing _iBetCount. The current win shown is the
        /// cumulative free-game win divided by the coin ratio.
        /// </summary>
        private void Event_SelectDragon(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON msg)
        {
            ResetWaitStatus();
            SetGameStatus(enGameState.enGameState_In_Select_Dragons);
            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.PlayChoiceAnimation(msg.SelectWildName, CloseSelectDragonPage);
            }
            m_GameTextScp.SetPayLineNum(msg.PayLineNum);
            m_GameTextScp.UpdateLnChooseFreeTime(msg.rmaindSelectDragonTimes);
            m_GameTextScp.SetBetInfo(msg.iBet / 10f, _iLineCount);
            UpdateJackpotPool(msg.GrandScore, msg.MajorScore, msg.MinorScore, msg.MiniScore, false);
            m_GameTextScp.UpdateLnFreeTime(msg.curFreeTimes, msg.curTotalFreeTimes);
            m_GameTextScp.UpdateLnCurWin(Const17New.GetAlignNum(_lFreeGameTotalWin / GetCoinRatio()));
            SetSelectDragonName(msg.SelectWildName);
            _iFreeGameAllowTimes = msg.rmaindSelectDragonTimes;
            _bOpenGamble = msg.bOpenGamble;
        }

        /// <summary>
        /// Does nothing unless the root is set. Clearing both references afterwards makes a second
        /// call a no-op.
        /// </summary>
        internal void CloseSelectDragonPage()
        {
            if (m_SelectDragonRoot != null)
            {
                UIManager.CloseGamePage(SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.ExtraPage, 0);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
        }
        #endregion

        #region Jackpot
        /// <summary>
        /// A message without a dragon sequence is ignored entirely, including the server-wait
        /// reset.
        /// </summary>
        private void Event_GameStartJackpot(Dragons5Proto.SC_SUBS_GAME_START_JACKPOT msg)
        {
            if (msg.showDragonSeq == null)
            {
                return;
            }
            ResetWaitStatus();
            OnSpecialGameComing();
            SetGameStatus(enGameState.enGameState_In_TURNOVER_DRAGON);
            m_JackpotScp.ShowDragonSeq(msg.showDragonSeq);
        }

        /// <summary>
        /// Only the seated player can send. Audience calls return false and send nothing. The
        /// request always sends posY 0, and StartWaitResponse blocks further steps until the reply
        /// arrives. A true return means the request was sent, not that it succeeded.
        /// </summary>
        internal bool SendTurnOverDragon(int dragonSeqIndex, int posX)
        {
            if (!_bIsMyPlayNow)
            {
                return false;
            }
            var req = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON() { dragonSeqIndex = dragonSeqIndex, posX = posX, posY = 0 };
            string json = JsonUtility.ToJson(req);
            int subCmd = 5;
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), subCmd, json);
            StartWaitResponse();
            return true;
        }

        /// <summary>
        /// Reveals the turned dragon and syncs chips. An award shows the jackpot dragon and raises
        /// the win event with the total and jackpot score; a miss clears the win flag.
        /// </summary>
        private void OnJackpotTurnOverDragon(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON msg)
        {
            m_JackpotScp.ShowTurnOver(msg.posX, msg.dragonSeqIndex, msg.dragon);
            m_PlayerInfoScp.SetServerChips(msg.curJetton);
            if (msg.bAward)
            {
                m_JackpotScp.ShowJackpotDragon(msg.JackPotDragon);
                Event_WinEvent(msg.totalWin, msg.jackPotScore);
            }
            else
            {
                m_PlayerInfoScp.ShowWinFlag(false);
            }
            _bOpenGamble = msg.bOpenGamble;
        }

        /// <summary>
        /// Applies the same reveal, chip sync, award handling and gamble flag as
        /// OnJackpotTurnOverDragon.
        /// </summary>
        private void Event_JackpotTurnOverDragon(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON msg)
        {
            m_JackpotScp.ShowTurnOver(msg.posX, msg.dragonSeqIndex, msg.dragon);
            m_PlayerInfoScp.SetServerChips(msg.curJetton);
            if (msg.bAward)
            {
                m_JackpotScp.ShowJackpotDragon(msg.JackPotDragon);
                Event_WinEvent(msg.totalWin, msg.jackPotScore);
            }
            else
            {
                m_PlayerInfoScp.ShowWinFlag(false);
            }
            _bOpenGamble = msg.bOpenGamble;
        }
        #endregion

        #region Gamble
        /// <summary>
        /// Updates an open gamble with the same scaling as ParseGambleScene: aligned stake A,
        /// colour 2A, suit 4A. It uses the Set methods rather than Init, and stores the raw server
        /// amount.
        /// </summary>
        private void OnGambleSelect(Dragons5Proto.SC_SUBS_GAMBLE_SELECT msg)
        {
            if (m_GambleScp != null)
            {
                m_GambleScp.SetCardHistory(msg.cardHistory);
                m_GambleScp.UpdateCardValue((enCardSuit)msg.selectNextCardSuit, msg.cardValue);
                long amount = Const17New.GetAlignNum(msg.GambleAmount / GetCoinRatio());
                m_GambleScp.SetGambleAmount(amount);
                m_GambleScp.SetColorWinAmount(amount * 2L);
                m_GambleScp.SetSuitWinAmount(amount * 4L);
            }
            _lGambleAmount = msg.GambleAmount;
        }

        /// <summary>
        /// Stops any leave coroutine still running, so only one leave sequence is active.
        /// </summary>
        private void StartGambleLeave()
        {
            if (_gambleLeaveCor != null)
            {
                StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = StartCoroutine(GambleLeaveCoroutine());
        }

        /// <summary>
        /// Applies the same restart rule as StartGambleLeave for a server-driven leave.
        /// </summary>
        private void Event_GambleLeave()
        {
            if (_gambleLeaveCor != null)
            {
                StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = StartCoroutine(GambleLeaveCoroutine());
        }
        #endregion
    }
}
