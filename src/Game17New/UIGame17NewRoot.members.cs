using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// The fields both halves of the Five Dragon New root use (UIGame17NewRoot.cs and .2.cs are two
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

		/// <summary>The table's logic sequence (asn) and its game (scene) id, the game id its
		/// messages are sent under (aso).</summary>
		private int asn;

		private string aso;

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
				m_GameTextScp.UpdateLnCurWin(totalWin);
			}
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
			return asn;
		}

		internal string GetSceneID()
		{
			return aso;
		}

		/// <summary>The room's rate: amounts from the server are divided by it to be shown.</summary>
		internal long GetCoinRatio()
		{
			return (long)_roomType;
		}

		/// <summary>The total bet of a spin (bet x lines).</summary>
		internal long GetCurBetCount()
		{
			return (long)CurTotalBet;
		}

		internal float GetBetAmount()
		{
			return CurTotalBet;
		}

		internal bool HasGamble()
		{
			return _bOpenGamble;
		}

		internal float GetBet()
		{
			return _iBetCount;
		}
			/// <summary>The player chose the dragon of the free games (sub-command 3).</summary>
		internal void jad(string dragon)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_SELECT_DRAGON req = new Dragons5Proto.CS_SUBS_SELECT_DRAGON();
			req.dragon = dragon;
			mn.bbb(enMSGID.CMD_GAME_MESSAGE, GetSceneID(), 3, JsonUtility.ToJson(req));
		}
	}
}
