using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// Super Dragon's button bar: bet - / +, the bet menu (one button a bet of the table), auto
	/// (one button a count), refresh balance, rules and exit, and one button a reel to hold it. The
	/// player's buttons show only to the player of the table; a watcher sees the watcher's bar.
	/// </summary>
	internal class UIGame19Button : MonoBehaviour
	{
		[SerializeField]
		private Button m_BetAddBtn;

		[SerializeField]
		private Button m_BetSubBtn;

		[SerializeField]
		private Button[] m_BetMenuBtns;

		/// <summary>The auto buttons and the count each starts, in the same order.</summary>
		[SerializeField]
		private Button[] m_AutoBtns;

		[SerializeField]
		private int[] m_AutoTimes = new int[] { 999, 500, 200, 100, 50 };

		[SerializeField]
		private Button m_RefreshBtn;

		[SerializeField]
		private Button m_RuleBtn;

		[SerializeField]
		private Button m_ExitBtn;

		[SerializeField]
		private Button[] m_HoldReelBtns;

		[SerializeField]
		private GameObject[] m_HoldReelMarks;

		[SerializeField]
		private GameObject m_PlayerRoot;

		[SerializeField]
		private GameObject m_AudienceRoot;

		[SerializeField]
		private GameObject m_BottomRoot;

		[SerializeField]
		private GameObject m_AutoStateGo;

		/// <summary>Stands in the auto state while a counted auto runs: a tap ends it.</summary>
		[SerializeField]
		private Button m_AutoStopBtn;

		[SerializeField]
		private Text m_AutoTimesText;

		[SerializeField]
		private Text m_BetText;

		private int[] _betArray;

		private bool _isMine;

		internal void MyStart()
		{
			AddClick(m_BetAddBtn, () => UIGame19Root.Instance.Data_RequestChangeBet(1));
			AddClick(m_BetSubBtn, () => UIGame19Root.Instance.Data_RequestChangeBet(-1));
			AddClick(m_RefreshBtn, () => UIGame19Root.Instance.Data_RequestRefreshBalance());
			AddClick(m_RuleBtn, () => UIGame19Root.Instance.LocalAction_ShowOrExitRuleView());
			AddClick(m_ExitBtn, () => UIGame19Root.Instance.LocalAction_ShowExitBox());
			AddClick(m_AutoStopBtn, () => UIGame19Root.Instance.LocalFunction_ResetAuto());
			for (int i = 0; m_AutoBtns != null && i < m_AutoBtns.Length && i < m_AutoTimes.Length; i++)
			{
				int times = m_AutoTimes[i];
				AddClick(m_AutoBtns[i], () => UIGame19Root.Instance.Data_RequestSetAutoTimes(times));
			}
			for (int i = 0; m_HoldReelBtns != null && i < m_HoldReelBtns.Length; i++)
			{
				int col = i;
				AddClick(m_HoldReelBtns[i], () => UIGame19Root.Instance.LocalAction_ClickReel(col));
			}
			SetHoldReels(null);
		}

		private static void AddClick(Button button, UnityEngine.Events.UnityAction action)
		{
			if (button != null)
			{
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(action);
			}
		}

		/// <summary>A spin starts: the bet can't change until it ends.</summary>
		internal void OnStartSpin()
		{
			SetGameButtonActive(false);
		}

		internal void RefreshBetInfo()
		{
			if (m_BetText != null && UIGame19Root.Instance != null)
			{
				m_BetText.text = UIGame19Root.Instance.BetCount.ToString();
			}
		}

		/// <summary>Shows the auto count and its stop while auto spins run (the flag says whether they do).</summary>
		internal void SetAutoInfo(bool isAuto, int times, bool isSpinning)
		{
			if (m_AutoTimesText != null)
			{
				m_AutoTimesText.text = isAuto ? times.ToString() : string.Empty;
			}
			if (m_AutoStateGo != null)
			{
				m_AutoStateGo.SetActive(isAuto);
			}
		}

		/// <summary>Opens (true) or collapses (false) the auto bar: its buttons, one a count.</summary>
		internal void SetAutoState(bool isOpen)
		{
			for (int i = 0; m_AutoBtns != null && i < m_AutoBtns.Length; i++)
			{
				if (m_AutoBtns[i] != null)
				{
					m_AutoBtns[i].gameObject.SetActive(isOpen);
				}
			}
		}

		/// <summary>One bet menu button a bet of the table; a tap picks that bet.</summary>
		internal void SetBetArray(int[] bets)
		{
			_betArray = bets;
			for (int i = 0; m_BetMenuBtns != null && i < m_BetMenuBtns.Length; i++)
			{
				bool show = bets != null && i < bets.Length;
				m_BetMenuBtns[i].gameObject.SetActive(show);
				if (show)
				{
					int index = i;
					AddClick(m_BetMenuBtns[i], () => UIGame19Root.Instance.Data_RequestChangeBetIndex(index));
					Text text = m_BetMenuBtns[i].GetComponentInChildren<Text>();
					if (text != null)
					{
						text.text = bets[i].ToString();
					}
				}
			}
		}

		internal void SetBottomVisible(bool visible)
		{
			if (m_BottomRoot != null)
			{
				m_BottomRoot.SetActive(visible);
			}
		}

		internal void SetGameButtonActive(bool active)
		{
			SetInteractable(m_BetAddBtn, active);
			SetInteractable(m_BetSubBtn, active);
			for (int i = 0; m_BetMenuBtns != null && i < m_BetMenuBtns.Length; i++)
			{
				SetInteractable(m_BetMenuBtns[i], active);
			}
		}

		private static void SetInteractable(Button button, bool on)
		{
			if (button != null)
			{
				button.interactable = on;
			}
		}

		/// <summary>Marks the reels held (their indexes); null clears every mark.</summary>
		internal void SetHoldReels(int[] reels)
		{
			for (int i = 0; m_HoldReelMarks != null && i < m_HoldReelMarks.Length; i++)
			{
				if (m_HoldReelMarks[i] != null)
				{
					m_HoldReelMarks[i].SetActive(reels != null && System.Array.IndexOf(reels, i) >= 0);
				}
			}
		}

		internal void SetIsMine(bool isMine)
		{
			_isMine = isMine;
			if (isMine)
			{
				ShowPlayerButtons();
			}
			else
			{
				ShowAudienceButtons();
			}
		}

		internal void ShowPlayerButtons()
		{
			if (m_PlayerRoot != null)
			{
				m_PlayerRoot.SetActive(true);
			}
			if (m_AudienceRoot != null)
			{
				m_AudienceRoot.SetActive(false);
			}
		}

		internal void ShowAudienceButtons()
		{
			if (m_PlayerRoot != null)
			{
				m_PlayerRoot.SetActive(false);
			}
			if (m_AudienceRoot != null)
			{
				m_AudienceRoot.SetActive(true);
			}
		}
	}
}
