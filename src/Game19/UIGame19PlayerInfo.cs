using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// Super Dragon's player panel: head, name, coins held and the round's win. A bet is checked
	/// against the coins held before a spin is asked.
	/// </summary>
	internal class UIGame19PlayerInfo : MonoBehaviour
	{
		[SerializeField]
		private Image m_HeadImg;

		[SerializeField]
		private Text m_NameText;

		[SerializeField]
		private Text m_JettonText;

		[SerializeField]
		private Text m_WinText;

		[SerializeField]
		private GameObject m_WinTypeGo;

		private long _curHoldJetton;

		private long _curWinCoin;

		private long _totalWin;

		private bool _isMyPlayNow;

		private string _icon;

		internal long CurHoldJetton
		{
			get { return _curHoldJetton; }
		}

		internal void updateAccountData(string icon, long jetton, string name)
		{
			_icon = icon;
			if (m_NameText != null)
			{
				m_NameText.text = name;
			}
			setCurHoldJetton(jetton);
			updateAccountLogo(true);
		}

		/// <summary>Shows the head of the player (or none).</summary>
		internal void updateAccountLogo(bool show)
		{
			int headId;
			if (m_HeadImg == null)
			{
				return;
			}
			m_HeadImg.gameObject.SetActive(show);
			if (show && int.TryParse(_icon, out headId))
			{
				m_HeadImg.sprite = UIManager.LoadHeadSprite(headId);
			}
		}

		internal void clearAccountDataAndAccountLogo()
		{
			_icon = null;
			if (m_NameText != null)
			{
				m_NameText.text = string.Empty;
			}
			setCurHoldJetton(0L);
			updateAccountLogo(false);
		}

		internal bool isJettonEnough(long bet)
		{
			return _curHoldJetton >= bet;
		}

		internal void setCurHoldJetton(long jetton)
		{
			_curHoldJetton = jetton;
			if (m_JettonText != null)
			{
				m_JettonText.text = MoneyFormat.Format(jetton);
			}
		}

		internal void setCurWinCoin(long win)
		{
			_curWinCoin = win;
		}

		/// <summary>Shows the round's total win; the server's score (iTotalWinScore) is in hundredths of a coin.</summary>
		internal void setMineCurTotalWinJetton(long win)
		{
			_totalWin = win;
			if (m_WinText != null)
			{
				m_WinText.text = MoneyFormat.Format(win / 100);
			}
		}

		internal void setIsMyPlayNow(bool isMine)
		{
			_isMyPlayNow = isMine;
		}

		internal void setisPlayerWinTypeShowFormCall(bool show)
		{
			if (m_WinTypeGo != null)
			{
				m_WinTypeGo.SetActive(show);
			}
		}
	}
}
