using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
	/// <summary>
	/// The Birds Party player panel: head, name and balance. A round's bet leaves the balance when
	/// it starts; its win is held until the round's show ends (OnStartWinGoldCadd(true)) and is then
	/// added, or dropped when the server's balance replaces it (OnStartWinGoldCadd(false)).
	/// </summary>
	internal class UIGame21PlayerInfo : MonoBehaviour
	{
		[SerializeField]
		private Image m_HeadImg;

		[SerializeField]
		private Text m_NameText;

		[SerializeField]
		private Text m_GoldText;

		[SerializeField]
		private GameObject m_ClockGo;

		private long _curGold;

		private long _pendingWin;

		internal long CurGold
		{
			get { return _curGold; }
		}

		internal void ChangeData(string icon, long jetton, string name)
		{
			int headId;
			if (m_HeadImg != null && int.TryParse(icon, out headId))
			{
				m_HeadImg.sprite = UIManager.LoadHeadSprite(headId);
			}
			if (m_NameText != null)
			{
				m_NameText.text = name;
			}
			_pendingWin = 0L;
			ChangeCurGoldCount(jetton);
		}

		internal void ChangeCurGoldCount(long gold)
		{
			_curGold = gold;
			if (m_GoldText != null)
			{
				m_GoldText.text = MoneyFormat.Format(_curGold);
			}
		}

		internal void BeforeGameStart(long bet)
		{
			ChangeCurGoldCount(_curGold - bet);
		}

		internal void OnStartWinGoldCadd(long win)
		{
			_pendingWin += win;
		}

		internal void OnStartWinGoldCadd(bool apply)
		{
			long win = _pendingWin;
			_pendingWin = 0L;
			if (apply)
			{
				ChangeCurGoldCount(_curGold + win);
			}
		}

		internal void ChangeClockShowStatus(bool show)
		{
			if (m_ClockGo != null)
			{
				m_ClockGo.SetActive(show);
			}
		}

		internal void QuitDesk()
		{
			_pendingWin = 0L;
			if (m_NameText != null)
			{
				m_NameText.text = string.Empty;
			}
			ChangeCurGoldCount(0L);
		}
	}
}
