using System;
using UnityEngine;
using ClientProto;
using Dragons5Proto;

namespace Game17New
{
	/// <summary>
	/// The rest of the 1017 root: the handlers of the game's messages (GameNtfBean actions), the
	/// table restored from the room it entered, and what the buttons ask of the root (bet, turbo,
	/// auto, refresh).
	/// </summary>
	internal sealed partial class UIGame17NewRoot
	{
		/// <summary>The bets a line can take, in tenths as the server sends them.</summary>
		private static readonly int[] BetList = { 10, 20, 50, 100, 200 };

		private const int SubChangeBet = 11;
		private const int SubJackpotPool = 16;

		void Update()
		{
			OnUpdate();
		}

		#region Messages
		/// <summary>
		/// Runs one message: the dragon choice, the jackpot pool and the bet change first (no revert
		/// check), then the actions of DispatchGameMessage.
		/// </summary>
		void GameMessageProcess(GameNtfBean msg, bool bRevert)
		{
			if (msg.selectDragonMsg != null)
			{
				Event_SelectDragon(msg.selectDragonMsg);
			}
			if (msg.jackpotPoolMsg != null)
			{
				Event_UpdateJackpotPool(msg.jackpotPoolMsg);
			}
			if (msg.changeBetMsg != null)
			{
				Event_ChangeBet(msg.changeBetMsg);
			}
			DispatchGameMessage(msg, bRevert);
		}

		void ProcAction_SC_SUBS_ROLL_OVER(SC_SUBS_ROLL_OVER msg, bool bRevert)
		{
			m_PlayerInfoScp.SetServerChips(msg.curJetton);
			ShowRollOver(msg.pos);
		}

		void ProcAction_SC_SUBS_GAME_BEGIN(SC_SUBS_GAME_START msg, bool bRevert)
		{
			Event_GameStart(msg, bRevert);
		}

		void ProcAction_SC_SUBS_FREE_GAME(SC_SUBS_GAME_SMALLGAME_START msg)
		{
			Event_FreeGameStart(msg, false);
		}

		void ProcAction_SC_SUBS_TURN_OVER(SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON msg)
		{
			ResetWaitStatus();
			OnJackpotTurnOverDragon(msg);
		}

		void ProcAction_SC_SUBS_JACKPOT(SC_SUBS_GAME_START_JACKPOT msg)
		{
			Event_GameStartJackpot(msg);
		}

		void ProcAction_SC_SUBS_CHANGE_PLAYER(SC_SUBS_CHANGE_PLAYER msg)
		{
			SetMyPlayNow(msg.playerId == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
			SetPlayerStatus((enPlayerState)msg.playerState, msg.sceneInfo);
			if (_bIsMyPlayNow)
			{
				m_PlayerInfoScp.SetServerChips(msg.curJetton);
			}
		}

		void ProcAction_SC_SUBS_GAMBLE_START(SC_SUBS_GAMBLE_SELECT_START msg)
		{
			ResetWaitStatus();
			OnOpenGambleBtn();
			ControlGambleButtonAndState(msg);
		}

		void ProcAction_SC_SUBS_SET_AUTO_TIMES(SC_SUBS_SET_AUTO_TIMES msg)
		{
			_iAutoTimes = msg.autoTimes;
			_bIsAuto = msg.autoTimes != 0;
			ControlAutoNextTime(true);
			m_GameButtonScp.ChangeSpinButton(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}

		void ProcAction_SC_SUBS_GAMBLE_SELECT(SC_SUBS_GAMBLE_SELECT msg)
		{
			m_PlayerInfoScp.SetServerChips(msg.curJetton);
			SetGambleValue(msg);
			if (msg.GambleAmount <= 0)
			{
				StartGambleLeave();
			}
		}

		void ProcAction_SC_SUBS_ROUND_OVER()
		{
			OnRoundOverRecv();
			CheckNextStep();
		}

		void ProcAction_SC_SUBS_GAMBLE_WIN(SC_SUBS_GAMBLE_WIN msg)
		{
			m_PlayerInfoScp.SetServerChips(msg.curJetton);
			m_GameTextScp.UpdateLnCurWin(msg.winScore);
			_lGambleAmount = 0;
			StartGambleLeave();
		}

		void ProcAction_SC_SUBS_GAME_OVER(SC_SUBS_GAME_OVER msg)
		{
			m_PlayerInfoScp.SetServerChips(msg.curJetton);
			_lFreeGameTotalWin = msg.totalWin;
			if (_curGameStatus == enGameState.enGameState_In_SmallGame)
			{
				Event_FreeGameWin();
			}
			BackToCommonGame();
		}

		/// <summary>The server closes the table: back to the lobby.</summary>
		void ProcAction_SC_SUBS_SERVER_CLOSE()
		{
			AcceptToLobby();
		}
		#endregion

		#region Table
		/// <summary>The table as the room it entered holds it: seq, seat, state and scene.</summary>
		void ReConnectToCommonGame()
		{
			SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
			m_GameButtonScp.SetBetList(BetList);
			m_GameButtonScp.CloseBetMenu();
			// a table taken starts at the lowest bet, as the server's does: its texts show it
			if (_iBetCount == 0f)
			{
				_iBetCount = BetList[0] / 10f;
			}
			m_GameTextScp.SetBetInfo(_iBetCount, _iLineCount);
			m_GameTextScp.SetTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
			if (room == null || room.roomInfo == null)
			{
				SetMyPlayNow(true);
				SetGameStatus(enGameState.enGameState_In_CommonGame);
				return;
			}
			_roomType = Mathf.Max(1, room.roomInfo.roomtype);
			string me = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
			RoomMember mine = room.memberlist == null ? null : Array.Find(room.memberlist, m => m.id == me);
			SetMyPlayNow(mine != null);
			if (mine != null)
			{
				m_PlayerInfoScp.SetServerChips(mine.jetton);
				m_PlayerInfoScp.SetupPlayerInfo(mine.icon, mine.jetton, mine.name);
			}
			TableInfo table = string.IsNullOrEmpty(room.roomInfo.fixRoomPrivate) ? null : JsonUtility.FromJson<TableInfo>(room.roomInfo.fixRoomPrivate);
			if (table == null)
			{
				SetGameStatus(enGameState.enGameState_In_CommonGame);
				return;
			}
			SetLogicSeq(table.logicSeq);
			SetPlayerStatus((enPlayerState)table.playerState, table.sceneInfo);
		}

		void UpdateDeviceLayout()
		{
			if (m_WhrilScp != null)
			{
				OnWhirlEnventForSound(m_WhrilScp.CurMode);
			}
		}

		void DeviceTypeChange(int eventId, object data)
		{
			UpdateDeviceLayout();
		}

		void ShowCommonGame(bool isFree)
		{
			ShowFreeGamePanel(!isFree);
			SetGameStatus(isFree ? enGameState.enGameState_In_SmallGame : enGameState.enGameState_In_CommonGame);
		}

		private string _sSelectDragonName;

		/// <summary>The dragon of the free game (empty in the common game).</summary>
		void SetSelectDragonName(string dragon)
		{
			_sSelectDragonName = dragon;
		}

		/// <summary>A free game or the jackpot board is coming: auto stops for it.</summary>
		void OnSpecialGameComing()
		{
			_bIsAutoPasume = true;
			ControlAutoNextTime(false);
		}

		/// <summary>After a round: the free spins go on, the jackpot board or the gamble open, or auto spins again.</summary>
		void DoNextStep()
		{
			// won free games are announced: the free game's panel (its dragon button) shows; more won in them, after the show
			if (_bIsFreeGameWill && _curGameStatus == enGameState.enGameState_In_CommonGame)
			{
				Event_FreeGameTrigger();
				return;
			}
			if (_curGameStatus == enGameState.enGameState_In_SmallGame && _bIsFreeGameAdd)
			{
				StartFreeGameTrigger(true);
			}
			if (_curGameStatus == enGameState.enGameState_In_SmallGame && _iFreeTimes > 0)
			{
				ControlAutoNextTime(true);
				return;
			}
			_bIsAutoPasume = false;
			ControlAutoNextTime(false);
		}

		void SetDefaultGameObj(bool mainGame)
		{
			ShowFreeGamePanel(mainGame);
			SetActive(m_GambleRoot, false);
			SetActive(m_SelectDragonRoot, false);
		}

		void AcceptToLobby()
		{
			StateMachineManager.ChangeState("CStateHome", false);
		}

		void OpenWarningBox(string text)
		{
			ShowTipsText(text);
		}

		void RequestJackpotPool()
		{
			if (!string.IsNullOrEmpty(GetSceneID()))
			{
				UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), SubJackpotPool, "{}");
			}
		}
		#endregion

		#region Coins
		void ShowGainWinCoin(int pos)
		{
			m_GameTextScp.UpdateLnCurWin(_lCurTotalWin);
		}

		void UpdateCoinColor(bool smallToBig)
		{
			m_PlayerInfoScp.RefreshChips(smallToBig);
		}

		void RefreshCoinColor()
		{
			m_PlayerInfoScp.RefreshChips(false);
		}

		void ControlCoinTime()
		{
			m_PlayerInfoScp.ApplyServerChips(false);
		}
		#endregion

		#region Buttons
		void RefreshAutoState()
		{
			_bIsAuto = _iAutoTimes != 0 && _curGameStatus != enGameState.enGameState_In_GAMBLE;
			ControlAutoNextTime(false);
		}

		/// <summary>Auto button: true when auto is running (the button then stops it).</summary>
		bool CheckWhenAutoClick()
		{
			return _bIsAuto;
		}

		void OnTurboStart()
		{
			_bIsTurbo = !_bIsTurbo;
			m_GameButtonScp.ChangeSpinButton(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}

		/// <summary>An auto count was picked (999/500/...): the server is told the count.</summary>
		void onAutoClickHandler(int times)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			CS_SUBS_SET_AUTO_TIMES req = new CS_SUBS_SET_AUTO_TIMES();
			req.autoTimes = times;
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), 12, JsonUtility.ToJson(req));
		}

		internal bool CanOpenBetMenu()
		{
			return CanScrollGame();
		}

		internal bool GetCanChangeTurbo()
		{
			return _bIsMyPlayNow && !_bIsWhirlingNow;
		}

		internal bool GetCanChangeAuto()
		{
			return _bIsMyPlayNow && (_bIsAuto || CanScrollGame());
		}

		/// <summary>The bet menu's item index of BetList.</summary>
		internal void ChangeCol(int index)
		{
			m_GameButtonScp.CloseBetMenu();
			if (index >= 0 && index < BetList.Length)
			{
				RequestChangeBet(BetList[index]);
			}
		}

		/// <summary>Bet + (1) or - (-1): the next bet of BetList, kept at its ends.</summary>
		internal void SetBet(int opcode)
		{
			int index = Array.IndexOf(BetList, Mathf.RoundToInt(_iBetCount * 10f));
			index = Mathf.Clamp(index < 0 ? 0 : index + opcode, 0, BetList.Length - 1);
			RequestChangeBet(BetList[index]);
		}

		void RequestChangeBet(int bet)
		{
			if (!CanScrollGame())
			{
				return;
			}
			SC_SUBS_BROAD_CHANGE_BET req = new SC_SUBS_BROAD_CHANGE_BET();
			req.bet = bet;
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), SubChangeBet, JsonUtility.ToJson(req));
		}

		/// <summary>Refresh: the table is asked again (room enter), its answer restores it.</summary>
		internal void RefreshPage()
		{
			ReConnectToCommonGame();
		}
		#endregion
	}
}
