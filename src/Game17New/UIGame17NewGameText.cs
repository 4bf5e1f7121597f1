using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// Five Dragon New's texts: bet and total bet, the lines paid, the round (periode), the win
	/// and its log line, the free spins (used / total) and dragon choices left, the lotus value,
	/// and the four jackpots (grand, mini, minor, major) in the game's line and on its result.
	/// </summary>
	internal class UIGame17NewGameText : MonoBehaviour
	{
		[SerializeField]
		private Text m_BetText;

		[SerializeField]
		private Text m_TotalBetText;

		[SerializeField]
		private Text m_PayLineText;

		[SerializeField]
		private Text m_PeriodeText;

		[SerializeField]
		private Text m_PeriodeTextV;

		[SerializeField]
		private Text m_WinText;

		[SerializeField]
		private Text m_WinLogText;

		[SerializeField]
		private Text m_FreeText;

		[SerializeField]
		private Text m_FreeTimeText;

		[SerializeField]
		private Text m_ChooseFreeTimeText;

		[SerializeField]
		private Text m_LianhuaText;

		/// <summary>The jackpots in the line: grand, mini, minor, major.</summary>
		[SerializeField]
		private Text[] m_LnJackpotTexts;

		/// <summary>The jackpots on the result: grand, mini, minor, major.</summary>
		[SerializeField]
		private Text[] m_ResultJackpotTexts;

		private static void SetText(Text text, string value)
		{
			if (text != null)
			{
				text.text = value;
			}
		}

		internal void SetBetInfo(float bet, int lines)
		{
			SetText(m_BetText, bet.ToString());
		}

		internal void SetTotalBetText(long totalBet)
		{
			SetText(m_TotalBetText, MoneyFormat.Format(totalBet));
		}

		internal void SetPayLineNum(int lines)
		{
			SetText(m_PayLineText, lines.ToString());
		}

		internal void SetPeriode(string periode)
		{
			SetText(m_PeriodeText, periode);
		}

		internal void SetPeriodeV(string periode)
		{
			SetText(m_PeriodeTextV, periode);
		}

		internal void UpdateLnCurWin(long win)
		{
			SetText(m_WinText, MoneyFormat.Format(win));
		}

		internal void UpdateLnCurWinAni(long win)
		{
			UpdateLnCurWin(win);
		}

		internal void UpdateLnCurWinText(string log)
		{
			SetText(m_WinLogText, log);
		}

		internal void UpdateLnFree(int free)
		{
			SetText(m_FreeText, free.ToString());
		}

		internal void UpdateLnFreeTime(int used, int total)
		{
			SetText(m_FreeTimeText, used.ToString() + "/" + total.ToString());
		}

		internal void UpdateLnChooseFreeTime(int times)
		{
			SetText(m_ChooseFreeTimeText, times.ToString());
		}

		internal void UpdateLnLianhuaValue(int value)
		{
			SetText(m_LianhuaText, value.ToString());
		}

		internal void UpdateLnTotalJackpot(long grand, long mini, long minor, long major, bool justUpdatePool)
		{
			SetJackpots(m_LnJackpotTexts, grand, mini, minor, major);
		}

		internal void UpdateResultTotalJackpot(long grand, long mini, long minor, long major, bool justUpdatePool)
		{
			SetJackpots(m_ResultJackpotTexts, grand, mini, minor, major);
		}

		private static void SetJackpots(Text[] texts, long grand, long mini, long minor, long major)
		{
			long[] values = { grand, mini, minor, major };
			for (int i = 0; texts != null && i < texts.Length && i < values.Length; i++)
			{
				SetText(texts[i], MoneyFormat.Format(values[i]));
			}
		}
	}
}
