/*
 * Fills one entry of a game record page: a three-row, five-column grid of symbol images, overlays
 * that mark winning cells, a title, and a stack of info text lines. Each Show...Record method sets
 * the title, then calls ShowScroll. ShowScroll splits the three '-'-joined row strings into sprite
 * names, parses each JSON win line into a winPayLine, lights the cells it lists and sums their
 * scores. The caller then formats win or loss text from the record totals. Text lines are handed
 * out in order through _curWillShowTextIndex, so ResetWinInfoTextStatus or TextAllocReset must run
 * before a fresh record, or new lines land after the old ones.
 */
using TelriVexProto;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
namespace Game18
{
	public class UIGame18RecordPageItem : MonoBehaviour
	{
		/// <summary>
		/// ShowScroll writes indices 0 to 14, row by row (k * 5 + l), so a grid that reaches it
		/// needs at least fifteen images in row-major order.
		/// </summary>
		[Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
		[SerializeField]
		private Image[] m_ScrollIconImgs;

		/// <summary>
		/// Highlight overlays laid out in the same row-major order as m_ScrollIconImgs; ShowScroll
		/// disables them all, then enables the cells named by each win line.
		/// </summary>
		[SerializeField]
		private Image[] m_ScrollWinImgs;

		[SerializeField]
		private Text m_TitleText;

		[SerializeField]
		private Text[] m_WinInfoText;

		[SerializeField]
		private UIGame18TextForMultiplier m_MultiplierScp;

		/// <summary>
		/// Next free slot in m_WinInfoText. AllocShowStr advances it, and ResetWinInfoTextStatus or
		/// TextAllocReset sets it back to 0.
		/// </summary>
		private int _curWillShowTextIndex;

		private float _betCnt;

		internal void ShowBaseGameRecord(float betCnts, BaseGameRecord baseGameRecord, Dictionary<string, Sprite> iconSprites)
		{
			if (m_TitleText != null)
			{
				m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
			}
			if (m_ScrollIconImgs != null)
			{
				SetDataRootActive();
				_betCnt = betCnts;
				StringBuilder stringBuilder = new StringBuilder();
				string[] winWordLines = null;
				// On failure ShowScroll hides the item and leaves winWordLines null.
				long num = ShowScroll(baseGameRecord.lb, baseGameRecord.wo, iconSprites, out winWordLines);
				if (baseGameRecord.te > 0)
				{
					// The bet is turned into a whole unit count by truncation; for example, if
					// betCnts / _betMultiple is 10.8, num2 is 10, and a te of 500 gives num3 = 50.
					int num2 = (int)(betCnts / UIGame18Root._betMultiple);
					long num3 = baseGameRecord.te / num2;
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_BASEGAME_WIN), num3, num2, baseGameRecord.te));
					// Each parsed win line adds the name of its first symbol, so two lines give
					// text ending in ", A, B".
					for (int i = 0; i < winWordLines.Length; i++)
					{
						stringBuilder.Append(", ");
						stringBuilder.Append(winWordLines[i]);
					}
				}
				else
				{
					// A losing spin always shows 0, whatever te holds.
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0));
				}
				// Best fit is turned on because the appended symbol names can make this line long.
				AllocShowStr(stringBuilder.ToString(), true);
			}
			else
			{
				SetOnlyTextShow();
			}
		}

		private string[] ShowWinWords(int index, string lineStr)
		{
			// Splits the string on '-' only; ShowWinWords is never called by any method shown
			// here.
			string[] array = lineStr.Split('-');
			return array;
		}

		internal void ResetTextIndex()
		{
			// Only deactivates the item; _curWillShowTextIndex keeps its value.
			base.gameObject.SetActive(false);
		}

		internal void ShowAfterShow()
		{
			base.gameObject.SetActive(true);
		}

		private string[] GetIconName(int index, string lineStr)
		{
			// Splits a row such as "a-b-c-d-e" into five names; ShowScroll reads entries 0 to 4,
			// so a shorter row throws inside its try block.
			string[] array = lineStr.Split('-');
			return array;
		}

		internal void TextAllocReset()
		{
			// Same effect as ResetWinInfoTextStatus: hides every slot and starts allocation again
			// at slot 0.
			for (int i = 0; i < m_WinInfoText.Length; i++)
			{
				m_WinInfoText[i].gameObject.SetActive(false);
			}
			_curWillShowTextIndex = 0;
		}

		internal long ShowFreeGameRecord(float betCnt, FreeGameRecord freeGameRecord, Dictionary<string, Sprite> iconSprites)
		{
			// The reset comes first so the round line takes slot 0, the win or loss line slot 1,
			// and the extra-spins line slot 2.
			ResetWinInfoTextStatus();
			if (m_TitleText != null)
			{
				m_TitleText.text = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_FREEGAME_TITLE), freeGameRecord.cfs, freeGameRecord.tcfs);
			}
			long result = 0L;
			if (m_ScrollIconImgs != null)
			{
				_betCnt = betCnt;
				SetDataRootActive();
				string[] winWordLines;
				ShowScroll(freeGameRecord.lb, freeGameRecord.wo, iconSprites, out winWordLines);
				AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_FREEGAME_ROUND), freeGameRecord.cfs));
				StringBuilder stringBuilder = new StringBuilder();
				if (freeGameRecord.tw > 0)
				{
					// rts acts as the round multiplier; for example, tw 600 with rts 3 shows 200
					// per unit, times 3, for 600.
					long num = freeGameRecord.tw / freeGameRecord.rts;
					// Only a winning round reports its total to the caller; otherwise 0 is
					// returned.
					result = freeGameRecord.tw;
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_FREEGAME_WIN), num, freeGameRecord.rts, freeGameRecord.tw));
					for (int i = 0; i < winWordLines.Length; i++)
					{
						stringBuilder.Append(", ");
						stringBuilder.Append(winWordLines[i]);
					}
				}
				else
				{
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_FREEGAME_LOSS), freeGameRecord.tw));
				}
				AllocShowStr(stringBuilder.ToString(), true);
				if (freeGameRecord.bsg)
				{
					AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
				}
				if (m_MultiplierScp != null)
				{
					// The multiplier widget is given rts minus one; for example, rts 3 passes 2.
					m_MultiplierScp.ShowMultiplierValue(freeGameRecord.rts - 1);
				}
			}
			else
			{
				SetOnlyTextShow();
			}
			return result;
		}

		private void ShowAScrollWin(winPayLine scrollWinInfo)
		{
			if (m_ScrollWinImgs != null && scrollWinInfo.symbolList != null)
			{
				int num = 0;
				for (int i = 0; i < scrollWinInfo.symbolList.Length; i++)
				{
					// Cells are numbered row by row with five per row, so posX 2, posY 1 maps to
					// index 7.
					num = scrollWinInfo.symbolList[i].posX + scrollWinInfo.symbolList[i].posY * 5;
					m_ScrollWinImgs[num].enabled = true;
				}
			}
		}

		private void AllocShowStr(string str, bool resizieTextOrNot = false)
		{
			// When every slot is already used, the string is dropped and the index does not move.
			if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex && m_WinInfoText[_curWillShowTextIndex] != null)
			{
				m_WinInfoText[_curWillShowTextIndex].text = str;
				m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
				if (resizieTextOrNot)
				{
					int fontSize = m_WinInfoText[_curWillShowTextIndex].fontSize;
					m_WinInfoText[_curWillShowTextIndex].resizeTextForBestFit = true;
					// Best fit lets the text shrink from its current font size down to 10.
					m_WinInfoText[_curWillShowTextIndex].resizeTextMinSize = 10;
					m_WinInfoText[_curWillShowTextIndex].resizeTextMaxSize = fontSize;
				}
				else
				{
					m_WinInfoText[_curWillShowTextIndex].resizeTextForBestFit = false;
				}
				_curWillShowTextIndex++;
			}
		}

		private void ResetIfIndexIsZero()
		{
			// Slots are cleared only while nothing has been allocated yet.
			if (m_WinInfoText != null && _curWillShowTextIndex == 0)
			{
				for (int i = 0; i < m_WinInfoText.Length; i++)
				{
					m_WinInfoText[i].gameObject.SetActive(false);
				}
				_curWillShowTextIndex = 0;
			}
		}

		/// <summary>
		/// Runs the same steps as ShowBaseGameRecord, including the base game title.
		/// </summary>
		internal void ShowJackPotGameRecord(float betCnt, BaseGameRecord baseGameRecord, Dictionary<string, Sprite> iconSprites)
		{
			if (m_TitleText != null)
			{
				m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
			}
			if (m_ScrollIconImgs != null)
			{
				SetDataRootActive();
				_betCnt = betCnt;
				StringBuilder stringBuilder = new StringBuilder();
				string[] winWordLines = null;
				long num = ShowScroll(baseGameRecord.lb, baseGameRecord.wo, iconSprites, out winWordLines);
				if (baseGameRecord.te > 0)
				{
					int num2 = (int)(betCnt / UIGame18Root._betMultiple);
					long num3 = baseGameRecord.te / num2;
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_BASEGAME_WIN), num3, num2, baseGameRecord.te));
					for (int i = 0; i < winWordLines.Length; i++)
					{
						stringBuilder.Append(", ");
						stringBuilder.Append(winWordLines[i]);
					}
				}
				else
				{
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0));
				}
				AllocShowStr(stringBuilder.ToString(), true);
			}
			else
			{
				SetOnlyTextShow();
			}
		}

		private void AllocShowStrToNextText(string str, bool resizeTextOrNot = false)
		{
			// Same steps as AllocShowStr, written with early returns.
			if (m_WinInfoText == null || m_WinInfoText.Length <= _curWillShowTextIndex)
			{
				return;
			}
			Text text = m_WinInfoText[_curWillShowTextIndex];
			if (text == null)
			{
				return;
			}
			text.text = str;
			text.gameObject.SetActive(true);
			if (resizeTextOrNot)
			{
				int maxSize = text.fontSize;
				text.resizeTextForBestFit = true;
				text.resizeTextMinSize = 10;
				text.resizeTextMaxSize = maxSize;
			}
			else
			{
				text.resizeTextForBestFit = false;
			}
			_curWillShowTextIndex++;
		}

		internal void ShowCollectionGetNumMsg(long nextFreeGameNeedNum, long freeGameTotalNum)
		{
			// Uses the next two text slots: first the amount still needed for a free game, then
			// the free game total, both passed through MoneyFormat.Format.
			AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyFormat.Format(nextFreeGameNeedNum)));
			AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT), MoneyFormat.Format(freeGameTotalNum)));
		}

		internal void SetDataRootActive()
		{
			base.gameObject.SetActive(true);
		}

		private void OnEnable()
		{
			// When SetDataRootActive re-enables the item before any line has been allocated,
			// leftover slots are hidden; lines that are already allocated stay visible.
			if (m_WinInfoText != null && _curWillShowTextIndex == 0)
			{
				for (int i = 0; i < m_WinInfoText.Length; i++)
				{
					m_WinInfoText[i].gameObject.SetActive(false);
				}
				_curWillShowTextIndex = 0;
			}
		}

		/// <summary>
		/// Same steps and failure handling as ShowScroll.
		/// </summary>
		private long ShowScrollIcons(string[] lines, string[] winWordLines, Dictionary<string, Sprite> iconSprites, out string[] outWinWordLines)
		{
			try
			{
				// The record always supplies exactly three rows of five symbols.
				string[][] array = new string[3][];
				for (int i = 0; i < 3; i++)
				{
					array[i] = GetIconName(i, lines[i]);
				}
				winPayLine[] array2 = new winPayLine[winWordLines.Length];
				for (int j = 0; j < winWordLines.Length; j++)
				{
					array2[j] = JsonUtility.FromJson<winPayLine>(winWordLines[j]);
				}
				long num = 0L;
				for (int k = 0; k < 3; k++)
				{
					for (int l = 0; l < 5; l++)
					{
						// A name missing from iconSprites makes the dictionary throw, which the
						// catch block turns into a hidden item.
						m_ScrollIconImgs[k * 5 + l].sprite = iconSprites[array[k][l]];
						m_ScrollIconImgs[k * 5 + l].SetNativeSize();
					}
				}
				if (m_ScrollWinImgs != null)
				{
					for (int m = 0; m < m_ScrollWinImgs.Length; m++)
					{
						// Clears highlights left over from the previously shown record before the
						// new wins are lit.
						m_ScrollWinImgs[m].enabled = false;
					}
				}
				outWinWordLines = new string[array2.Length];
				if (winWordLines != null && winWordLines.Length > 0)
				{
					for (int n = 0; n < array2.Length; n++)
					{
						if (array2[n] != null)
						{
							ShowAScrollWin(array2[n]);
							// Only the first symbol of each line is reported back; lines that
							// parse to null leave a null entry.
							outWinWordLines[n] = array2[n].symbolList[0].Symbol;
							num += array2[n].winScore;
						}
					}
				}
				return num;
			}
			catch (Exception ex)
			{
				// Any failure (short row, unknown sprite, bad JSON, cell index out of range) hides
				// the item, nulls the output and returns 0.
				Debug.LogError("error at scroll show " + ex.Message);
				SetOnlyTextShow();
				outWinWordLines = null;
				return 0L;
			}
		}

		internal long ShowOnlyCollectionFreeGameRecord(float betCnts, FreeGameRecord freeGameRecord, Dictionary<string, Sprite> iconSprites)
		{
			// Same steps as ShowFreeGameRecord, including the slot order and the return value.
			ResetWinInfoTextStatus();
			if (m_TitleText != null)
			{
				m_TitleText.text = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_FREEGAME_TITLE), freeGameRecord.cfs, freeGameRecord.tcfs);
			}
			long result = 0L;
			if (m_ScrollIconImgs != null)
			{
				_betCnt = betCnts;
				SetDataRootActive();
				string[] winWordLines;
				ShowScroll(freeGameRecord.lb, freeGameRecord.wo, iconSprites, out winWordLines);
				AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_FREEGAME_ROUND), freeGameRecord.cfs));
				StringBuilder stringBuilder = new StringBuilder();
				if (freeGameRecord.tw > 0)
				{
					long num = freeGameRecord.tw / freeGameRecord.rts;
					result = freeGameRecord.tw;
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_FREEGAME_WIN), num, freeGameRecord.rts, freeGameRecord.tw));
					for (int i = 0; i < winWordLines.Length; i++)
					{
						stringBuilder.Append(", ");
						stringBuilder.Append(winWordLines[i]);
					}
				}
				else
				{
					stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME18.KEY_GAME18_RECORDS_FREEGAME_LOSS), freeGameRecord.tw));
				}
				AllocShowStr(stringBuilder.ToString(), true);
				if (freeGameRecord.bsg)
				{
					AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
				}
				if (m_MultiplierScp != null)
				{
					m_MultiplierScp.ShowMultiplierValue(freeGameRecord.rts - 1);
				}
			}
			else
			{
				SetOnlyTextShow();
			}
			return result;
		}

		/// <summary>
		/// Returns the sum of winScore over all parsed win lines; the callers shown here do not
		/// read that sum.
		/// </summary>
		private long ShowScroll(string[] lines, string[] winWordLines, Dictionary<string, Sprite> iconSprites, out string[] outWinWordLines)
		{
			try
			{
				string[][] array = new string[3][];
				for (int i = 0; i < 3; i++)
				{
					array[i] = GetIconName(i, lines[i]);
				}
				// Each entry of winWordLines is a JSON object that JsonUtility maps onto
				// winPayLine.
				winPayLine[] array2 = new winPayLine[winWordLines.Length];
				for (int j = 0; j < winWordLines.Length; j++)
				{
					array2[j] = JsonUtility.FromJson<winPayLine>(winWordLines[j]);
				}
				long num = 0L;
				for (int k = 0; k < 3; k++)
				{
					for (int l = 0; l < 5; l++)
					{
						m_ScrollIconImgs[k * 5 + l].sprite = iconSprites[array[k][l]];
						m_ScrollIconImgs[k * 5 + l].SetNativeSize();
					}
				}
				if (m_ScrollWinImgs != null)
				{
					for (int m = 0; m < m_ScrollWinImgs.Length; m++)
					{
						m_ScrollWinImgs[m].enabled = false;
					}
				}
				// Has one entry per win line, in the order received.
				outWinWordLines = new string[array2.Length];
				if (winWordLines != null && winWordLines.Length > 0)
				{
					for (int n = 0; n < array2.Length; n++)
					{
						if (array2[n] != null)
						{
							ShowAScrollWin(array2[n]);
							outWinWordLines[n] = array2[n].symbolList[0].Symbol;
							num += array2[n].winScore;
						}
					}
				}
				return num;
			}
			catch (Exception ex)
			{
				Debug.LogError("error at scroll show " + ex.Message);
				SetOnlyTextShow();
				outWinWordLines = null;
				return 0L;
			}
		}

		internal void AllocShowCollectionGetNumMsg(long nextFreeGameNeedNum, long freeGameTotalNum)
		{
			// Same two lines as ShowCollectionGetNumMsg.
			AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyFormat.Format(nextFreeGameNeedNum)));
			AllocShowStr(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(KEY_GAME17.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT), MoneyFormat.Format(freeGameTotalNum)));
		}

		internal void ResetWinInfoTextStatus()
		{
			// Runs without the null check done in ResetIfIndexIsZero, so m_WinInfoText must be
			// assigned.
			for (int i = 0; i < m_WinInfoText.Length; i++)
			{
				m_WinInfoText[i].gameObject.SetActive(false);
			}
			_curWillShowTextIndex = 0;
		}

		internal void SetOnlyTextShow()
		{
			// Deactivates the whole item, including the grid, the title and the text slots under
			// it.
			base.gameObject.SetActive(false);
		}

		private void ShowAScrollImg(winPayLine scrollWinInfo)
		{
			// Same cell mapping as ShowAScrollWin.
			if (m_ScrollWinImgs != null && scrollWinInfo.symbolList != null)
			{
				int num = 0;
				for (int i = 0; i < scrollWinInfo.symbolList.Length; i++)
				{
					num = scrollWinInfo.symbolList[i].posX + scrollWinInfo.symbolList[i].posY * 5;
					m_ScrollWinImgs[num].enabled = true;
				}
			}
		}
	}
}
