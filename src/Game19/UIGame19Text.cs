using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// Super Dragon's texts: bet, total bet, round (serial) number, room number, win, the bonus
	/// line, the auto-game mark and the odds of each win type.
	/// </summary>
	internal class UIGame19Text : MonoBehaviour
	{
		[SerializeField]
		private Text m_BetText;

		[SerializeField]
		private Text m_TotalBetText;

		[SerializeField]
		private Text m_SerialText;

		[SerializeField]
		private Text m_RoomText;

		[SerializeField]
		private Text m_WinText;

		[SerializeField]
		private Text m_BonusText;

		[SerializeField]
		private GameObject m_AutoGo;

		[SerializeField]
		private Text[] m_OddTexts;

		private string _winText = string.Empty;

		internal string WinText
		{
			get { return _winText; }
		}

		internal void Local_ChangeBetInfo(float bet, int lines)
		{
			SetText(m_BetText, bet.ToString());
			changeBetedTextDistance((long)(bet * lines));
		}

		internal void changeBetedTextDistance(long totalBet)
		{
			SetText(m_TotalBetText, MoneyFormat.Format(totalBet));
		}

		internal void changeCommonGameSerialNumber(string serial)
		{
			SetText(m_SerialText, serial);
		}

		internal void changeRoomNumber(string roomId)
		{
			SetText(m_RoomText, roomId);
		}

		internal void changeWinTextDataValue(long win)
		{
			_winText = MoneyFormat.Format(win);
			SetText(m_WinText, _winText);
		}

		/// <summary>Shows the win text (already formatted); the delay and big flag only time its show.</summary>
		internal void playWinTextDataValue(string win, float delay, bool isBig)
		{
			_winText = win;
			SetText(m_WinText, win);
		}

		internal void Local_ResetWinDataValue()
		{
			changeWinTextDataValue(0L);
		}

		internal void setBonusGameStatus(string text)
		{
			SetText(m_BonusText, text);
		}

		/// <summary>1 shows the auto-game mark, 0 hides it.</summary>
		internal void setIsAutoGameAnimate(int on)
		{
			if (m_AutoGo != null)
			{
				m_AutoGo.SetActive(on != 0);
			}
		}

		internal void setOddArray(GameOddsUnit[] odds)
		{
			for (int i = 0; m_OddTexts != null && i < m_OddTexts.Length; i++)
			{
				SetText(m_OddTexts[i], odds != null && i < odds.Length ? "x" + odds[i].odds.ToString() : string.Empty);
			}
		}

		private static void SetText(Text text, string value)
		{
			if (text != null)
			{
				text.text = value;
			}
		}
	}
}
