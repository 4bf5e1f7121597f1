/*
 * Runs the root screen of a slot game that has free games, a card gamble round, jackpot displays
 * and auto-spin. SetupGame has to run first. It registers the logic-sequence getter, the
 * localization table, the sound table and the reel-scroller event handlers, and onDestroy removes
 * the same registrations. Server notifications come in through GameMessageNotify and pass the
 * sequence check in ProcessReceivedData, which can force a revert and close the socket; otherwise
 * they go on to GameMessageProcess, and DispatchGameMessage maps numeric action codes to handlers.
 * Player clicks are sent back as JSON game messages, gated by shared flags such as _bIsMyPlayNow,
 * _bIsWhirlingNow, the auto-spin counters and the current game status.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dragons5Proto;
using Random = UnityEngine.Random;

using swp = UIWhirlScp;

namespace Game17New
{
    sealed partial class UIGame17NewRoot : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake and SetInstance and cleared by onDestroy, so Instance returns null before
        /// Awake and after teardown.
        /// </summary>
        static UIGame17NewRoot _instance = null;

        /// <summary>
        /// Reverses the registrations made in SetupGame so that singletons and scrollers stop
        /// calling into this object. Each singleton is looked up only if it already exists, so
        /// teardown does not create a manager just to unregister from it.
        /// </summary>
        void onDestroy()
        {
            LMNetManager.RemoveLogicSeqGetter(GetLogicSeq);
            if (MonoSingleton<LocManager>.HasInstance())
            {
                MonoSingleton<LocManager>.GetInstance().RemoveManager<Game17NewLocTable>();
            }
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveOrientationChangeListener(OnWhirlEnventForSound);
            }
            if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, GameMessageNotify);
                MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, OnRoomEnter);

            }
            // Dropping these references means a later screen does not see a leftover exit box or
            // kick reason.
            _gTuichuBox = null;
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                // The unsubscriptions match the subscriptions in SetupGame one for one, and they
                // are skipped when the scroller reference is null.
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= ControlBtnWhenScrollStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent -= Event_WinEvent;
                m_ScrollWhirlScp.onRedBagFlyEvent -= Event_RedBagFly;
                m_ScrollWhirlScp.onPlayRechargedEvent -= OnPlayRechargedEvent;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayFrameAni;
                m_ScrollWhirlScp.onPlaySound -= OnPlaySound;
                m_ScrollWhirlScp.onPlayLianhuaEvent -= OnPlayLianhuaEvent;
                m_ScrollWhirlScp.onSetLianhuaValueEvent -= ShowGainLianhuaMessage;
                m_ScrollWhirlScp.onStopFrameAniEvent -= Event_StopFrameAni;
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent -= OnPlayScrollAniEventV;
            }
            _sKnickReason = null;
        }
        void Awake()
        {
            _instance = this;
        }

        #region Button Send Packet
        /// <summary>
        /// Sends action 14 with a default-valued CS_SUBS_GAMBLE_SELECT, but only while it is this
        /// player's turn; otherwise the click is ignored.
        /// </summary>
        internal void OnClickGambleStartBtn()
        {
            if (_bIsMyPlayNow)
            {
                CS_SUBS_GAMBLE_SELECT tSend = new CS_SUBS_GAMBLE_SELECT();
                string tValueSend = JsonUtility.ToJson(tSend);
                int tActionSend = 14;
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), tActionSend, tValueSend);
            }
        }

        void ShowTotalJackpot(long llJackpot, long llMini, long llMinor, long llMajor, bool justUpdatePool = false)
        {
            // Sets the next jackpot refresh to IntervalForUpdateJackPot seconds after the current
            // Time.time.
            _fUpdateJackpotPoolTime = Time.time + Const17New.IntervalForUpdateJackPot;
            m_GameTextScp.UpdateLnTotalJackpot(llJackpot, llMini, llMinor, llMajor, false);
            m_GameTextScp.UpdateResultTotalJackpot(llJackpot, llMini, llMinor, llMajor, false);
        }
        #endregion
        /// <summary>
        /// bMute set to true stops the given sound and false plays it as an effect; OnPlaySound
        /// behaves the same way.
        /// </summary>
        internal void PlaySoundMute(Game17NewSound tSoundId, bool bMute)
        {
            if (bMute)
            {
                MonoSingleton<SoundManager>.GetInstance().StopSound(tSoundId);
            }
            else
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(tSoundId);
            }
        }

        /// <summary>
        /// Turns off auto-spin by sending action 12 with a default CS_SUBS_SET_AUTO_TIMES payload.
        /// When it is not this player's turn, the method does nothing.
        /// </summary>
        internal void onAutoStop()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }

            CS_SUBS_SET_AUTO_TIMES tData = new CS_SUBS_SET_AUTO_TIMES();
            string tValueSend = JsonUtility.ToJson(tData);
            int tActionSend = 12;
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), tActionSend, tValueSend);
            RefreshCoinColor();
        }

        /// <summary>
        /// Sets _fAutoNextTime, the realtime moment of the next automatic spin, or -1 when no
        /// automatic spin should be scheduled. The checks run in order. The small game always
        /// schedules one, even while paused. A paused auto-spin or zero remaining auto times
        /// cancels it. Any non-zero _iAutoTimes schedules one.
        /// </summary>
        void ControlAutoNextTime(bool isStart)
        {
            bool showAuto = false;
            if (_curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                showAuto = true;
            }
            else if (_bIsAutoPasume)
            {
                showAuto = false;
            }
            else if (_iAutoTimes != 0)
            {
                showAuto = true;
            }
            else
            {
                showAuto = false;
            }
            if (showAuto)
            {
                // isStart fires at once, while otherwise the spin waits AutoStartTimeInterval; for
                // example, an interval of 1 at a realtime of 20 gives 21.
                if (isStart)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + Const17New.AutoStartTimeInterval;
                }
            }
            else
            {
                _fAutoNextTime = -1;
            }
        }

        /// <summary>
        /// Only Idle clears the whirling flag; Scrolling, ScrollEnd and Settlement all set it. A
        /// status outside these four leaves the flag as it was, and the buttons are then redrawn
        /// from the current flags.
        /// </summary>
        void ControlBtnWhenScrollStatusChange(UIGame17NewScrollWhirlScp.enScrollStatsu tNowStatus)
        {
            if (tNowStatus == UIGame17NewScrollWhirlScp.enScrollStatsu.Idle)
            {
                _bIsWhirlingNow = false;
            }
            else if (tNowStatus == UIGame17NewScrollWhirlScp.enScrollStatsu.Scrolling)
            {
                _bIsWhirlingNow = true;
            }
            else if (tNowStatus == UIGame17NewScrollWhirlScp.enScrollStatsu.ScrollEnd)
            {
                _bIsWhirlingNow = true;
            }
            else if (tNowStatus == UIGame17NewScrollWhirlScp.enScrollStatsu.Settlement)
            {
                _bIsWhirlingNow = true;
            }
            // Turbo can be pressed only while the reels are idle and it is this player's turn.
            if (_bIsWhirlingNow || !_bIsMyPlayNow)
            {
                m_GameButtonScp.DisableTurbo();
            }
            else
            {
                m_GameButtonScp.EnableTurbo();
            }
            m_GameButtonScp.ChangeSpinButton(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);

        }

        /// <summary>
        /// Parses the free-game scene JSON and copies its total win, free-spin counts and remaining
        /// dragon choices into local state and the text displays.
        /// </summary>
        void OnCurrentFreeTimeUpdate(string vGameMessage)
        {
            Dragons5Proto.FreeGame_Scene baseMsg = JsonUtility.FromJson<Dragons5Proto.FreeGame_Scene>(vGameMessage);
            _lCurTotalWin = baseMsg.totalWin;
            _lFreeGameTotalWin = baseMsg.totalWin;
            m_GameTextScp.UpdateLnFreeTime(baseMsg.curFreeTimes, baseMsg.TotalFreeTimes);
            m_GameTextScp.UpdateLnChooseFreeTime(baseMsg.rmaindSelectDragonTimes);

            // This is the number of free spins left; for example, TotalFreeTimes 10 and
            // curFreeTimes 3 leave 7.
            _iFreeTimes = baseMsg.TotalFreeTimes - baseMsg.curFreeTimes;
            _iFreeGameAllowTimes = baseMsg.rmaindSelectDragonTimes;
            SetSelectDragonName(baseMsg.selectDragonName);
            // The check passes only when curFreeTimes has reached TotalFreeTimes, that is when
            // the free games are used up. Only then does the scene update switch back to the
            // common game.
            if (baseMsg.curFreeTimes - baseMsg.TotalFreeTimes >= 0)
            {
                SetGameStatus(enGameState.enGameState_In_CommonGame);
            }
        }

        /// <summary>
        /// Resets the coin timing and moves back to the common game once the free-game animation
        /// for recharged spins has finished.
        /// </summary>
        internal void OnFreeGameRechargedEnds()
        {
            ControlCoinTime();
            SetGameStatus(enGameState.enGameState_In_CommonGame);
        }

        /// <summary>
        /// Lights one line on the V frame animator and returns its result. It returns false when
        /// that animator is missing.
        /// </summary>
        internal bool OnPlayScrollAniEventV(int index, UIGame17NewFrameAnimation.enReactType type)
        {
            bool rVal = false;
            if (m_FrameAniScpV != null)
            {
                rVal = m_FrameAniScpV.TurnOnOneLine(index, type);
            }
            return rVal;
        }

        /// <summary>
        /// Leaving is refused during the small game while it is this player's turn. Otherwise a
        /// second press closes the open confirmation box instead of opening another one.
        /// </summary>
        internal void OnClickeBackBtn()
        {
            if (IsMyPlayNow && CurGameStatus == enGameState.enGameState_In_SmallGame)
            {
                OpenWarningBox(MonoSingleton<LocManager>.GetInstance().GetText(Game17NewLangKey.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }
            if (_gTuichuBox != null)
            {
                UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                _gTuichuBox = null;
                return;
            }
            // The OK/Cancel result goes to OnExitBoxResult; _gTuichuBox records that the box is
            // open.
            _gTuichuBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            UIMessageBoxPage boxPage = _gTuichuBox.GetComponent<UIMessageBoxPage>();
            if (boxPage != null)
            {
                boxPage.Init(enMessageBoxType.enMessageBoxType_OK_CANCEL, MonoSingleton<LocManager>.GetInstance().GetText(UIData_LangKey.KEY_NOTICE_TITLE),
                    MonoSingleton<LocManager>.GetInstance().GetText(UIData_LangKey.KEY_BACKPAGE_BACK_MAKESURE), OnExitBoxResult);
            }
        }
        /// <summary>
        /// Shows the dragon-choice page, which is extra page 0. The first time, it loads the page
        /// and passes the remaining choice count. It returns true when the page is shown. On a
        /// reopen it only reactivates the page without refreshing the count. It returns false when
        /// loading fails or the page has no UIGame17NewChoiceDragonPage component.
        /// </summary>
        internal bool OnClickeSelectDragonBtn()
        {
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonRoot.SetActive(true);
                return true;
            }
            else
            {
                m_SelectDragonRoot = UIManager.OpenGamePage(SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.ExtraPage, 0);
                if (m_SelectDragonRoot != null)
                {
                    m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17NewChoiceDragonPage>();
                    if (m_SelectDragonPage != null)
                    {
                        m_SelectDragonPage.ShowFreeGameCount(_iFreeGameAllowTimes);
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Handler for the scroller's lotus event, with the same logic as ShowLianhua. forceShow
        /// activates the lotus, multiplier and auto-animation elements on both layouts. Otherwise
        /// it starts HideLianhuaElements, first stopping any earlier hide coroutine so that only
        /// one runs at a time.
        /// </summary>
        internal void OnPlayLianhuaEvent(bool forceShow)
        {
            Debug.Log("---------------SHow lian hua --------------------");
            if (m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
            {
                Debug.Log("App error");
                return;
            }
            // Nothing is done when both lotus roots are already visible.
            if (m_FreeLianhuaRoot.activeSelf && m_FreeLianhuaRootV.activeSelf)
            {
                return;
            }
            if (forceShow)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(true);
                }
                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(true);
                }
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.SetAutoActive(true);
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.SetAutoActive(true);
                }
                if (m_FreeMuliteRoot != null)
                {
                    m_FreeMuliteRoot.SetActive(true);
                }
                if (m_FreeMuliteRootV != null)
                {
                    m_FreeMuliteRootV.SetActive(true);
                }
            }
            else
            {
                if (_freeGameShowLianhuaCor != null)
                {
                    StopCoroutine(_freeGameShowLianhuaCor);
                }
                _freeGameShowLianhuaCor = StartCoroutine(HideLianhuaElements());
            }
        }

        /// <summary>
        /// Plays the gamble win sound only when result parses as an integer from 0 to 4. For
        /// example, "3" plays it, while "5", "-1" or "abc" stay silent.
        /// </summary>
        internal void OnGambleAnimFinish(string result)
        {
            int number = -1;
            if (int.TryParse(result, out number) && 0 <= number && number <= 4)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game17NewSound.FIVEDRAGON_GAMBLE_WIN);
            }
        }
        /// <summary>
        /// A manual spin is allowed only when it is this player's turn, auto-spin is off, the game
        /// is in Init or the common game, and the main reels are Idle.
        /// </summary>
        internal bool CanScrollGame()
        {
            bool rVal = false;
            if (!IsMyPlayNow)
            {
                return false;
            }
            if (_bIsAuto)
            {
                return false;
            }
            if (CurGameStatus == enGameState.enGameState_Init
                || CurGameStatus == enGameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.GetScrollStatus() == UIGame17NewScrollWhirlScp.enScrollStatsu.Idle)
                {
                    rVal = true;
                }
            }
            return rVal;
        }

        /// <summary>
        /// Closes gamble page 1 and drops both references, so the next OnOpenGambleBtn loads it
        /// again.
        /// </summary>
        internal void OnCloseGambleBtn()
        {
            if (m_GambleRoot != null)
            {
                UIManager.CloseGamePage(SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.ExtraPage, 1);
                m_GambleRoot = null;
                m_GambleScp = null;
            }
        }

        /// <summary>
        /// Reuses the gamble page if it is loaded. On first load it resets its text and enables the
        /// higher/lower buttons only if it is this player's turn.
        /// </summary>
        internal void OnOpenGambleBtn()
        {
            if (m_GambleRoot != null)
            {
                m_GambleRoot.SetActive(true);
            }
            else
            {
                m_GambleRoot = UIManager.OpenGamePage(SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.ExtraPage, 1);
                if (m_GambleRoot != null)
                {
                    m_GambleScp = m_GambleRoot.GetComponent<UIGame17NewGamble>();
                    m_GambleScp.SetDefaultText();
                    m_GambleScp.SetHiLowBtnInteractable(_bIsMyPlayNow);
                }
            }
        }

        /// <summary>
        /// When a spin ends, auto mode continues if it is not paused and times remain, and the
        /// buttons are refreshed. Otherwise the button script leaves its auto state.
        /// </summary>
        internal void OnWhirlEndCb()
        {
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                RefreshAutoState();
                m_GameButtonScp.ChangeSpinButton(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            }
            else
            {
                m_GameButtonScp.StopAutoStatus(false);
            }

        }

        /// <summary>
        /// Clearing the pause lets ControlAutoNextTime schedule automatic spins again after the win
        /// tip closes.
        /// </summary>
        void OnWinTipHide(bool smallToBig)
        {
            _bIsAutoPasume = false;
            UpdateCoinColor(smallToBig);
        }

        void OnWhirlEnventForSound(swp.WindowsMode tWhirlStatus)
        {

        }

        /// <summary>
        /// Reactivates the rule page if it is loaded; otherwise it opens rule page 0.
        /// </summary>
        internal void OnClickeRuleBtn()
        {
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
            }
            else
            {
                m_RuleRoot = UIManager.OpenGamePage(SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.RulePage, 0);
            }
        }

        /// <summary>
        /// Turns off every frame animation on both animators.
        /// </summary>
        void CMDTurnOnFree()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.TurnOffAll();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.TurnOffAll();
            }
        }

        /// <summary>
        /// Returns the same flag as IsOpenGamble.
        /// </summary>
        internal bool IsGambleOpen
        {
            get
            {
                return _bOpenGamble;
            }
        }

        /// <summary>
        /// Closes dragon-choice page 0 and clears both references so the next open reloads it.
        /// </summary>
        internal void OnCloseSelectDragonBtn()
        {
            if (m_SelectDragonRoot != null)
            {
                UIManager.CloseGamePage(SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.ExtraPage, 0);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
        }

        /// <summary>
        /// Checks the logic sequence of each message type that carries one, and returns true when a
        /// revert was started so that the caller drops the message. Actions 18 and any code not
        /// listed here are not checked and return false.
        /// </summary>
        bool ProcessReceivedData(GameNtfBean msg)
        {
            bool rValue = false;
            switch (msg.action)
            {
                case 1:
                    rValue = ProcessNeedRevertGame(msg.rollOverMsg.logicSeq);
                    break;
                case 2:
                    rValue = ProcessNeedRevertGame(msg.gameBeginMsg.logicSeq);
                    break;
                case 4:
                    rValue = ProcessNeedRevertGame(msg.turnOverMsg.logicSeq);
                    break;
                case 5:
                    rValue = ProcessNeedRevertGame(msg.jackpotMsg.logicSeq);
                    break;
                case 6:
                    rValue = ProcessNeedRevertGame(msg.changePlayerMsg.logicSeq);
                    break;
                case 10:
                    rValue = ProcessNeedRevertGame(msg.gambleStartMsg.logicSeq);
                    break;
                case 15:
                    rValue = ProcessNeedRevertGame(msg.gambleWinMsg.logicSeq);
                    break;
                case 12:
                    rValue = ProcessNeedRevertGame(msg.autoTimesMsg.logicSeq);
                    break;
                case 13:
                    rValue = ProcessNeedRevertGame(msg.gambleSelectMsg.logicSeq);
                    break;
                case 3:
                    rValue = ProcessNeedRevertGame(msg.freeGameMsg.logicSeq);
                    break;
                case 18:
                    break;
            }
            return rValue;
        }

        /// <summary>
        /// Handles a leave notice. When another player leaves, only the seat and its win displays
        /// are reset.
        /// </summary>
        void ProcAction_SC_SUBS_LEAVE(Dragons5Proto.SC_SUBS_LEAVE msg)
        {
            if (msg.levelPlayerId.CompareTo(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                SetPlayerStatus(enPlayerState.enPlayerState_Init, string.Empty);
                m_GameTextScp.UpdateLnCurWin(0);
                m_GameTextScp.UpdateLnFree(0);
                SetDefaultGameObj(true);
                return;
            }
            // For this player, pending message and wait boxes are closed before acting on the
            // result.
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
            _gTuichuBox = null;
            UIManager.ClosePage(UIManager.WaitTipsPage);
            if (msg.result)
            {
                // The account coin is updated only when jetton is above -999999999.
                if (msg.jetton > -999999999)
                {
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(msg.jetton);
                }
                _sKnickReason = msg.reason;
                // While the reels are still moving in the common or small game, the exit is
                // postponed by setting the flag, so the round can finish first.
                if (m_ScrollWhirlScp.GetScrollStatus() != UIGame17NewScrollWhirlScp.enScrollStatsu.Idle
                    && (CurGameStatus == enGameState.enGameState_In_CommonGame || CurGameStatus == enGameState.enGameState_In_SmallGame))
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
                else
                {
                    // With the reels idle there is no round to wait for: the player returns to the
                    // lobby straight away.
                    if (msg.bMustOut || m_ScrollWhirlScp.GetScrollStatus() == UIGame17NewScrollWhirlScp.enScrollStatsu.Idle)
                    {
                        AcceptToLobby();
                    }
                    else
                    {
                        _bKnickFromServerForGetoutAfterScroll = true;
                    }
                }
            }
            else
            {
                // A failed leave shows the reason and keeps the player in the game.
                GameManager.ShowNotice(msg.reason, GameManager.BOXTIPTYPE.enType_Tip, string.Empty);
                return;
            }
        }
        internal long CurServerTime
        {
            get
            {
                return _lLastServerTimestamp;
            }
        }

        /// <summary>
        /// Restarts the free-game trigger coroutine, so only the latest call runs.
        /// </summary>
        void TriggerTurnOver(bool enter)
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = StartCoroutine(FreeGameTriggerCoroutine(enter));
        }
        /// <summary>
        /// Initializes the game once this object is live. It sets the scene and page ids,
        /// localization, the sequence getter and sounds, starts the child scripts, and only then
        /// subscribes to scroller events. It also registers for notifications and lays out for the
        /// device before reconnecting to the common game.
        /// </summary>
        internal void SetupGame()
        {
            SetSceneID(17.ToString());
            MonoSingleton<LocManager>.GetInstance().Init<Game17NewLocTable>();
            LMNetManager.AddLogicSeqGetter(GetLogicSeq);

            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_FiveDragonNew);
            MonoSingleton<GameManager>.GetInstance().SetCurGameIDPage(1017.ToString());
            MonoSingleton<SoundManager>.GetInstance().InitSoundTable(SharedKeys.GameName.FiveDragonNew, typeof(Game17NewSound));
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game17NewSound.FIVEDRAGON_BG_DRAGON, true);

            // Clears any deferred exit left from an earlier kick.
            _bKnickFromServerForGetoutAfterScroll = false;

            m_GameButtonScp.MyStart();
            // The button script calls back into this root for auto-spin checks, turbo and
            // auto-count selection.
            m_GameButtonScp.onAutoClickCheck = CheckWhenAutoClick;
            m_GameButtonScp.onTurboClick = OnTurboStart;
            m_GameButtonScp.onAutoSelectClick = onAutoClickHandler;
            m_ScrollWhirlScp.MyStart();
            m_ScrollWhirlScpV.MyStart();
            m_JackpotScp.MyStart();
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent += ControlBtnWhenScrollStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += Event_WinEvent;
                m_ScrollWhirlScp.onRedBagFlyEvent += Event_RedBagFly;
                m_ScrollWhirlScp.onPlayRechargedEvent += OnPlayRechargedEvent;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayFrameAni;
                m_ScrollWhirlScp.onPlaySound += OnPlaySound;
                m_ScrollWhirlScp.onPlayLianhuaEvent += OnPlayLianhuaEvent;
                m_ScrollWhirlScp.onSetLianhuaValueEvent += ShowGainLianhuaMessage;
                m_ScrollWhirlScp.onStopFrameAniEvent += Event_StopFrameAni;
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent += OnPlayScrollAniEventV;
            }

            MonoSingleton<LobbyManager>.GetInstance().GetSymbolImageCache().Clear();

            // Event 9 carries game notifications into GameMessageNotify; event 14 goes to
            // DeviceTypeChange.
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, GameMessageNotify);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, DeviceTypeChange);
            UpdateDeviceLayout();
            ReConnectToCommonGame();

            m_GameTextScp.UpdateLnCurWinText(string.Empty);
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddOrientationChangeListener(OnWhirlEnventForSound);
            }
        }
        /// <summary>
        /// Starts a free spin by sending action 2. It does this only on this player's turn, while
        /// the reels are idle and with at least one free spin left.
        /// </summary>
        internal void OnClickeMoneyIcon()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            UnityEngine.Debug.Log("send free game + " + _bIsWhirlingNow + " " + _iFreeTimes);
            if (_bIsWhirlingNow)
            {
                return;
            }
            if (_iFreeTimes <= 0)
            {
                return;
            }
            CS_SUBS_GAME_START tSend = new CS_SUBS_GAME_START();
            string tValueSend = JsonUtility.ToJson(tSend);
            int tActionSend = 2;
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), tActionSend, tValueSend);
            RefreshCoinColor();
            // Shows the spin button as busy before the server replies. A resend or reset time is
            // set IntervalTimeForReceiveScrollup seconds ahead in realtime.
            m_GameButtonScp.ChangeSpinButton(false, true, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Const17New.IntervalTimeForReceiveScrollup;
        }
        /// <summary>
        /// Returns the per-line bet as a float.
        /// </summary>
        internal float CurGameBetCount
        {
            get
            {
                return _iBetCount;
            }
        }

        void FreeDataInit()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.TurnOffAll();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.TurnOffAll();
            }
        }

        /// <summary>
        /// Updates the gamble history, the drawn card and the three payout options. For example, a
        /// GambleAmount of 500 with a bet of 10 gives GetAlignNum a quotient of 50, and its result
        /// d is shown together with 2d and 4d. The amount is stored even when the gamble page is
        /// closed.
        /// </summary>
        void SetGambleValue(Dragons5Proto.SC_SUBS_GAMBLE_SELECT msg)
        {
            if (m_GambleScp != null)
            {
                m_GambleScp.UpdateCardHistory(msg.cardHistory);
                m_GambleScp.UpdateCardValue((enCardSuit)msg.selectNextCardSuit, msg.cardValue);
                long dealTime = Const17New.GetAlignNum(msg.GambleAmount / GetCurBetCount());
                m_GambleScp.UpdateDealOnceCoinNumAni(dealTime);
                m_GambleScp.UpdateDealTwiceCoinNumAni(dealTime * 2);
                m_GambleScp.UpdateDealFourTimesCoinNumAni(dealTime * 4);
            }
            _lGambleAmount = msg.GambleAmount;
        }

        /// <summary>
        /// Parses the turn-over scene, stores its total win and resets the current-win display to
        /// 0. It then adds each turned position to the jackpot display along with the count of
        /// turned positions.
        /// </summary>
        void OnTurnOverDragonUpdate(string curModel)
        {

            Dragons5Proto.TurnOverDragon_Scene baseMsg = JsonUtility.FromJson<Dragons5Proto.TurnOverDragon_Scene>(curModel);
            _lCurTotalWin = baseMsg.totalWin;
            m_GameTextScp.UpdateLnCurWinAni(0);
            if (baseMsg.haveTurnOver != null)
            {
                for (int i = 0; i < baseMsg.haveTurnOver.Length; i++)
                {
                    m_JackpotScp.AddTurnOverJackpotNumber(baseMsg.haveTurnOver[i].posX, baseMsg.haveTurnOver.Length, baseMsg.haveTurnOver[i].Dragon);
                }
            }

        }

        /// <summary>
        /// Payloads whose exact type is not GameNtfBean are ignored. Messages that fail the
        /// sequence check are dropped before processing.
        /// </summary>
        void GameMessageNotify(int vType, object vGameMessage)
        {
            if (vGameMessage.GetType() != typeof(GameNtfBean))
            {
                return;
            }
            GameNtfBean tNtfBean = (GameNtfBean)vGameMessage;
            if (ProcessReceivedData(tNtfBean))
            {
                return;
            }
            GameMessageProcess(tNtfBean, false);
        }

        /// <summary>
        /// Plays the recharged animation at the given index on both frame animators.
        /// </summary>
        internal void OnPlayRechargedEvent(int index, int value)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRechargedAni(index, value);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayRechargedAni(index, value);
            }

        }

        /// <summary>
        /// Plays the given win line on both animators, like PlayWinLineBoth.
        /// </summary>
        internal void WildOut(int value)
        {

            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayWinLine(value);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayWinLine(value);
            }
        }

        /// <summary>
        /// A message is accepted when its sequence is the local one or up to two ahead, and the
        /// local value then jumps to it. For example, local 7 accepts 7, 8 or 9. A value such as 6
        /// or 10 sets the local sequence to -1, sends a revert request, closes the socket and
        /// returns true.
        /// </summary>
        bool ProcessNeedRevertGame(int iSeq)
        {
            UnityEngine.Debug.LogError("ISEQ:" + iSeq + ":" + GetLogicSeq());
            if (GetLogicSeq() != iSeq && GetLogicSeq() != iSeq - 1 && GetLogicSeq() != iSeq - 2)
            {
                UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + iSeq + ":" + GetLogicSeq());
                SetLogicSeq(-1);
                LMNetManager.SendRevertGame();
                LMNetManager.CloseWebSocket();
                return true;
            }
            else
            {
                SetLogicSeq(iSeq);
            }
            return false;
        }

        /// <summary>
        /// Enters the gamble state from a start message. It shows the gamble coins, sets the status
        /// and refreshes auto. When the page is open, it shows the single, double and quadruple
        /// payouts from the aligned amount per bet, plus the card history.
        /// </summary>
        void ControlGambleButtonAndState(Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START startMsg)
        {
            ControlCoinTime();
            m_PlayerInfoScp.UpdateGambleCoins(startMsg.GambleAmount);
            SetGameStatus(enGameState.enGameState_In_GAMBLE);

            RefreshAutoState();
            if (m_GambleScp != null)
            {
                long dealOnce = Const17New.GetAlignNum(startMsg.GambleAmount / GetCurBetCount());
                m_GambleScp.UpdateDealOnceCoinNum(dealOnce);
                m_GambleScp.UpdateDealTwiceCoinNum(dealOnce * 2);
                m_GambleScp.UpdateDealFourTimesCoinNum(dealOnce * 4);
                m_GambleScp.UpdateCardHistory(startMsg.cardHistory);
            }
            _lGambleAmount = startMsg.GambleAmount;
        }

        /// <summary>
        /// A round-over notice advances the local sequence by one, so the next message is checked
        /// against the new value.
        /// </summary>
        void OnRoundOverRecv()
        {
            SetLogicSeq(GetLogicSeq() + 1);
        }

        /// <summary>
        /// Shows the coin gain at pos, updates the coin colour and redraws the spin button from the
        /// current flags.
        /// </summary>
        void ShowRollOver(int pos)
        {
            ShowGainWinCoin(pos);
            UpdateCoinColor(true);
            m_GameButtonScp.ChangeSpinButton(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        }

        /// <summary>
        /// This property can only be written; it stores the text in _sPendingText.
        /// </summary>
        string PendingText
        {
            set
            {
                _sPendingText = value;
            }
        }

        /// <summary>
        /// Same behaviour as OnPlayLianhuaEvent, for calls from outside the scroller event.
        /// </summary>
        internal void ShowLianhua(bool forceShow)
        {
            Debug.Log("---------------SHow lian hua --------------------");
            if (m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
            {
                Debug.Log("App error");
                return;
            }
            if (m_FreeLianhuaRoot.activeSelf && m_FreeLianhuaRootV.activeSelf)
            {
                return;
            }
            if (forceShow)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(true);
                }
                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(true);
                }
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.SetAutoActive(true);
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.SetAutoActive(true);
                }
                if (m_FreeMuliteRoot != null)
                {
                    m_FreeMuliteRoot.SetActive(true);
                }
                if (m_FreeMuliteRootV != null)
                {
                    m_FreeMuliteRootV.SetActive(true);
                }
            }
            else
            {
                if (_freeGameShowLianhuaCor != null)
                {
                    StopCoroutine(_freeGameShowLianhuaCor);
                }
                _freeGameShowLianhuaCor = StartCoroutine(HideLianhuaElements());
            }
        }

        /// <summary>
        /// Total bet is the per-line bet times the number of lines; for example, 10 × 25 gives 250.
        /// </summary>
        internal float CurTotalBet
        {
            get
            {
                return _iBetCount * _iLineCount;
            }
        }

        /// <summary>
        /// Same as OnPlayScrollAniEventV: it returns false when the V animator is missing.
        /// </summary>
        internal bool TurnOnOneLineV(int index, UIGame17NewFrameAnimation.enReactType type)
        {
            bool rVal = false;
            if (m_FrameAniScpV != null)
            {
                rVal = m_FrameAniScpV.TurnOnOneLine(index, type);
            }
            return rVal;
        }

        /// <summary>
        /// Plays the given win line on each frame animator that exists.
        /// </summary>
        internal void PlayWinLineBoth(int value)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayWinLine(value);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayWinLine(value);
            }
        }

        internal static UIGame17NewRoot Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// '+' shows the plus sprite and 'x' or 'X' shows the multiply sprite. Any other character
        /// hides the sign on both layouts. The lotus value text is updated in every case.
        /// </summary>
        internal void ShowGainLianhuaMessage(int iValue, char charToShow)
        {
            Sprite charSprite = null;
            if (charToShow == '+')
            {
                charSprite = m_PlusSpt;
            }
            else if (charToShow == 'x' || charToShow == 'X')
            {
                charSprite = m_MultSpt;
            }
            if (charSprite != null)
            {
                if (m_LianhuaChar != null)
                {
                    m_LianhuaChar.gameObject.SetActive(true);
                    m_LianhuaChar.sprite = charSprite;
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(true);
                    m_LianhuaCharV.sprite = charSprite;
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
            m_GameTextScp.UpdateLnLianhuaValue(iValue);
        }

        void OnClickeQuickGetCoin()
        {
        }

        internal bool IsOpenGamble
        {
            get
            {
                return _bOpenGamble;
            }
        }

        internal void OnPlaySound(Game17NewSound tSoundId, bool bMute)
        {
            if (bMute)
            {
                MonoSingleton<SoundManager>.GetInstance().StopSound(tSoundId);
            }
            else
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(tSoundId);
            }
        }

        /// <summary>
        /// Opens the tips page and shows text with a duration argument of 1; nothing is shown if
        /// the page or its UITipsPage component is missing.
        /// </summary>
        internal void ShowTipsText(string text)
        {
            GameObject tipsBox = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (tipsBox != null)
            {
                UITipsPage tipsPage = tipsBox.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(text, 1f);
                }
            }
        }

        /// <summary>
        /// Routes each action code to its handler. Only roll-over and game-begin receive bRevert,
        /// and codes not listed are ignored. Codes 8, 14 and 19 are dispatched here but are not
        /// sequence-checked in ProcessReceivedData.
        /// </summary>
        void DispatchGameMessage(GameNtfBean msg, bool bRevert)
        {
            switch (msg.action)
            {
                case 1:
                    ProcAction_SC_SUBS_ROLL_OVER(msg.rollOverMsg, bRevert);
                    break;
                case 2:
                    ProcAction_SC_SUBS_GAME_BEGIN(msg.gameBeginMsg, bRevert);
                    break;
                case 3:
                    ProcAction_SC_SUBS_FREE_GAME(msg.freeGameMsg);
                    break;
                case 4:
                    ProcAction_SC_SUBS_TURN_OVER(msg.turnOverMsg);
                    break;
                case 5:
                    ProcAction_SC_SUBS_JACKPOT(msg.jackpotMsg);
                    break;
                case 6:
                    ProcAction_SC_SUBS_CHANGE_PLAYER(msg.changePlayerMsg);
                    break;
                case 8:
                    ProcAction_SC_SUBS_LEAVE(msg.leaveMsg);
                    break;
                case 10:
                    ProcAction_SC_SUBS_GAMBLE_START(msg.gambleStartMsg);
                    break;
                case 12:
                    ProcAction_SC_SUBS_SET_AUTO_TIMES(msg.autoTimesMsg);
                    break;
                case 13:
                    ProcAction_SC_SUBS_GAMBLE_SELECT(msg.gambleSelectMsg);
                    break;
                case 14:
                    ProcAction_SC_SUBS_ROUND_OVER();
                    break;
                case 15:
                    ProcAction_SC_SUBS_GAMBLE_WIN(msg.gambleWinMsg);
                    break;
                case 18:
                    ProcAction_SC_SUBS_GAME_OVER(msg.gameOverMsg);
                    break;
                case 19:
                    ProcAction_SC_SUBS_SERVER_CLOSE();
                    break;
            }
        }

        internal string DisplayText
        {
            get
            {
                return _sDisplayText;
            }
        }

        /// <summary>
        /// Sets the shared Instance to this object, like Awake does.
        /// </summary>
        void SetInstance()
        {
            _instance = this;
        }

        /// <summary>
        /// Same check as OnGambleAnimFinish: only a result from 0 to 4 plays the win sound.
        /// </summary>
        internal void PlayGambleWinSound(string result)
        {
            int number = -1;
            if (int.TryParse(result, out number) && 0 <= number && number <= 4)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game17NewSound.FIVEDRAGON_GAMBLE_WIN);
            }
        }

        /// <summary>
        /// Sends the chosen suit as action 13 on this player's turn. When no gamble amount is left,
        /// a coin-shortage warning is shown and nothing is sent.
        /// </summary>
        internal void OnClickGambleSelect(enCardSuit type)
        {
            if (_bIsMyPlayNow)
            {
                if (_lGambleAmount <= 0)
                {
                    OpenWarningBox(MonoSingleton<LocManager>.GetInstance().GetText(Game17NewLangKey.KEY_GAME17_TIPS_COIN_SHORTAGE));
                    return;
                }
                CS_SUBS_GAMBLE_SELECT tSend = new CS_SUBS_GAMBLE_SELECT();
                tSend.selectNextCardSuit = (int)type;
                string tValueSend = JsonUtility.ToJson(tSend);
                int tActionSend = 13;
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), tActionSend, tValueSend);
                RefreshCoinColor();
            }
        }
    }
}
