using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// The fields both halves of the Five Dragon New root use (UIGame17NewRoot.cs and UIGame17NewRoot.Rounds.cs are two
	/// renderings of one class): the view's parts, wired in its view, and the round's state.
	/// </summary>
	internal sealed partial class UIGame17NewRoot
	{
		[SerializeField]
		private UIWhirlScp m_WhrilScp;

		[SerializeField]
		private UIGame17NewScrollWhirlScp m_ScrollWhirlScp;

		[SerializeField]
		private UIGame17NewScrollWhirlScp m_ScrollWhirlScpV;

		[SerializeField]
		private UIGame17NewGameText m_GameTextScp;

		[SerializeField]
		private UIGame17NewGamble m_GambleScp;

		[SerializeField]
		private UIGame17NewButton m_GameButtonScp;

		[SerializeField]
		private UIGame17NewFrameAnimation m_FrameAniScp;

		[SerializeField]
		private UIGame17NewFrameAnimation m_FrameAniScpV;

		[SerializeField]
		private UIGame17NewPlayerInfo m_PlayerInfoScp;

		[SerializeField]
		private UIGame17NewJackpot m_JackpotScp;

		[SerializeField]
		private UIGame17NewChoiceDragonPage m_SelectDragonPage;

		[SerializeField]
		private GameObject m_SelectDragonRoot;

		[SerializeField]
		private GameObject m_GambleRoot;

		[SerializeField]
		private GameObject m_RuleRoot;

		[SerializeField]
		private GameObject m_FreeLianhuaRoot;

		[SerializeField]
		private GameObject m_FreeLianhuaRootV;

		[SerializeField]
		private GameObject m_FreeMuliteRoot;

		[SerializeField]
		private GameObject m_FreeMuliteRootV;

		[SerializeField]
		private GameObject m_PlayerHaveFreeGameRoot;

		[SerializeField]
		private GameObject m_PlayerHaveFreeGameRootV;

		[SerializeField]
		private GameObject m_PlayerHaveMainGameBetRoot;

		[SerializeField]
		private GameObject m_PlayerHaveMainGameBetRootV;

		[SerializeField]
		private GameObject m_ViewRootGo;

		[SerializeField]
		private GameObject m_ViewRootGoV;

		[SerializeField]
		private Image m_LianhuaChar;

		[SerializeField]
		private Image m_LianhuaCharV;

		/// <summary>The lotus marks of the free game: plus (more spins) and multiply.</summary>
		[SerializeField]
		private Sprite m_PlusSpt;

		[SerializeField]
		private Sprite m_MultSpt;

		/// <summary>The table's logic sequence (_logicSeq) and its game (scene) id, the game id its
		/// messages are sent under (_sceneId).</summary>
		private int _logicSeq;

		private string _sceneId;

		private float _iBetCount;

		private int _iAutoTimes;

		private int _iFreeTimes;

		private int _iFreeGameAllowTimes;

		private long _lCurTotalWin;

		private long _lFreeGameTotalWin;

		private long _lGambleAmount;

		private long _lLastServerTimestamp;

		private bool _bIsAuto;

		private bool _bIsAutoPasume;

		private bool _bIsTurbo;

		private bool _bIsMyPlayNow;

		private bool _bIsWhirlingNow;

		private bool _bIsFreeGameAdd;

		private bool _bIsFreeGameWill;

		private bool _bIsJackpotWIll;

		private bool _bKnickFromServerForGetoutAfterScroll;

		private float _fAutoNextTime = -1f;

		private float _fUpdateJackpotPoolTime;

		private string _sKnickReason;

		private string _sDisplayText;

		private string _sPendingText;

		private GameObject _gTuichuBox;

		private Coroutine _freeGameShowLianhuaCor;

		private Coroutine _freeGameTriggerCor;

		private Coroutine _freeGameWinCor;

		private Coroutine _gambleLeaveCor;
			/// <summary>The reels' settlement shows the round's win (and a jackpot's, through the same
		/// path): the win text shows the total.</summary>
		private void Event_WinEvent(long totalWin, long curWin)
		{
			_lCurTotalWin = totalWin;
			if (m_GameTextScp != null)
			{
				m_GameTextScp.UpdateLnCurWin(Const17New.GetAlignNum(totalWin / GetCoinRatio()));
			}
			// the round is shown: the coins are the server's
			m_PlayerInfoScp.ApplyServerChips(true);
		}

		/// <summary>A red envelope flies into the lotus counter, which shows.</summary>
		private void Event_RedBagFly()
		{
			OnPlayLianhuaEvent(true);
		}

		/// <summary>The settlement ends: the win lines' effects stop.</summary>
		private void Event_StopFrameAni()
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

		internal int GetLogicSeq()
		{
			return _logicSeq;
		}

		internal string GetSceneID()
		{
			return _sceneId;
		}

		/// <summary>The room's rate: amounts from the server are divided by it to be shown.</summary>
		internal long GetCoinRatio()
		{
			return (long)_roomType;
		}

		/// <summary>The other half's name for the coin ratio: gamble amounts are divided by it to be shown.</summary>
		internal long GetCurBetCount()
		{
			return GetCoinRatio();
		}

			/// <summary>The player chose the dragon of the free games (sub-command 3).</summary>
		internal void SelectDragon(string dragon)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_SELECT_DRAGON req = new Dragons5Proto.CS_SUBS_SELECT_DRAGON();
			req.dragon = dragon;
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), 3, JsonUtility.ToJson(req));
		}
			/// <summary>The table moves to another state (common game, free game, gamble, ...).</summary>
		private void SetGameStatus(enGameState status)
		{
			_curGameStatus = status;
		}
			/// <summary>The server's jackpot pool (grand, major, minor, mini) on the jackpot texts.</summary>
		private void UpdateJackpotPool(long grand, long major, long minor, long mini, bool justUpdatePool)
		{
			ShowTotalJackpot(grand, mini, minor, major, justUpdatePool);
		}
			/// <summary>The pause of the free game's trigger and end shows, and of the gamble's leave.</summary>
		[SerializeField]
		private float m_ShowDelayTime = 1f;

		private static void SetActive(GameObject go, bool active)
		{
			if (go != null)
			{
				go.SetActive(active);
			}
		}

		/// <summary>Shows the free game's panel (false) or the main game's (true).</summary>
		private void ShowFreeGamePanel(bool mainGame)
		{
			SetActive(m_PlayerHaveFreeGameRoot, !mainGame);
			SetActive(m_PlayerHaveFreeGameRootV, !mainGame);
			SetActive(m_PlayerHaveMainGameBetRoot, mainGame);
			SetActive(m_PlayerHaveMainGameBetRootV, mainGame);
		}

		/// <summary>The lotus of the free game fades out after its show.</summary>
		private IEnumerator HideLianhuaElements()
		{
			yield return new WaitForSeconds(m_ShowDelayTime);
			SetActive(m_FreeLianhuaRoot, false);
			SetActive(m_FreeLianhuaRootV, false);
			SetActive(m_FreeMuliteRoot, false);
			SetActive(m_FreeMuliteRootV, false);
			if (m_LianhuaChar != null)
			{
				m_LianhuaChar.gameObject.SetActive(false);
			}
			if (m_LianhuaCharV != null)
			{
				m_LianhuaCharV.gameObject.SetActive(false);
			}
			_freeGameShowLianhuaCor = null;
		}

		/// <summary>Free games are won (or more are added): the free game's panel shows after the
		/// trigger's show.</summary>
		private IEnumerator FreeGameTriggerCoroutine(bool isAdd)
		{
			_bIsFreeGameAdd = isAdd;
			yield return new WaitForSeconds(m_ShowDelayTime);
			ShowFreeGamePanel(false);
			_freeGameTriggerCor = null;
		}

		/// <summary>The free games end: their total win shows, then the main game is back.</summary>
		private IEnumerator FreeGameWinCoroutine()
		{
			if (m_GameTextScp != null)
			{
				m_GameTextScp.UpdateLnCurWin(Const17New.GetAlignNum(_lFreeGameTotalWin / GetCoinRatio()));
			}
			yield return new WaitForSeconds(m_ShowDelayTime);
			ShowFreeGamePanel(true);
			SetGameStatus(enGameState.enGameState_In_CommonGame);
			_freeGameWinCor = null;
		}

		/// <summary>The gamble ends: its panel closes and the main game is back.</summary>
		private IEnumerator GambleLeaveCoroutine()
		{
			yield return new WaitForSeconds(m_ShowDelayTime);
			SetActive(m_GambleRoot, false);
			SetGameStatus(enGameState.enGameState_In_CommonGame);
			m_PlayerInfoScp.ApplyServerChips(true);
			_gambleLeaveCor = null;
		}
			/// <summary>The reels' result as rows x reels: each row list names its row.</summary>
		private static string[,] ConvertLineBlock(Dragons5Proto.SymbolList[] lines)
		{
			int rows = 0;
			int reels = 0;
			for (int i = 0; lines != null && i < lines.Length; i++)
			{
				rows = Mathf.Max(rows, lines[i].row + 1);
				reels = Mathf.Max(reels, lines[i].Symbol == null ? 0 : lines[i].Symbol.Length);
			}
			string[,] block = new string[rows, reels];
			for (int i = 0; lines != null && i < lines.Length; i++)
			{
				for (int r = 0; lines[i].Symbol != null && r < lines[i].Symbol.Length; r++)
				{
					block[lines[i].row, r] = lines[i].Symbol[r];
				}
			}
			return block;
		}

		/// <summary>The table goes (the game state left): what the start registered is undone
		/// (onDestroy), and a dragon page left open, a page of its own, closes with it.</summary>
		private void OnDestroy()
		{
			CloseSelectDragonPage();
			onDestroy();
		}

		/// <summary>A request was sent: its answer is awaited until the resend time.</summary>
		private void StartWaitResponse()
		{
			_fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Const17New.IntervalTimeForReceiveScrollup;
		}

		private void ResetWaitStatus()
		{
			_fLocalResendOrRecetStartTime = -1f;
		}

		private bool IsWaitingServer()
		{
			return _fLocalResendOrRecetStartTime != -1f;
		}

		/// <summary>The player stays: the exit box closes.</summary>
		private void OnCancelExit()
		{
			UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
			_gTuichuBox = null;
		}
			/// <summary>The spin button: spins the reels when they are idle (sub-command 1), or moves
		/// the turning reels on to their next step.</summary>
		internal void Spin()
		{
			if (m_ScrollWhirlScp != null && m_ScrollWhirlScp.GetScrollStatus() != UIGame17NewScrollWhirlScp.enScrollStatsu.Idle)
			{
				SkipScroll();
				return;
			}
			if (!_bIsMyPlayNow || IsWaitingServer())
			{
				return;
			}
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), 1, JsonUtility.ToJson(new Dragons5Proto.CS_SUBS_GAME_START()));
			StartWaitResponse();
		}
	}
}
