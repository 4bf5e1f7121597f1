/*
 * Fills one entry of a game-record list for a five-reel, three-row slot. Base-game, free-game,
 * jackpot and gamble records each get a title, a picture area and a stack of localized win-info
 * lines. Base and free-game records pass their '-'-separated reel rows and pay-line strings
 * through ShowReels, which parses them, sets the 3x5 symbol sprites, outlines each paying line in
 * a cycling color and returns the bet-scaled line total. Every info line goes through
 * ShowNextWinInfo into the next m_WinInfoText slot, using _curWillShowTextIndex as a shared
 * cursor, so ResetWinInfo or ClearWinInfo must run before a fresh record and the Append and
 * Show...Win calls made afterwards stack further lines below it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dragons5Proto;
using UnityEngine;
using UI;

namespace Game17New
{
    internal sealed class UIGame17NewRecordPageItem : MonoBehaviour
    {

        /// <summary>
        /// Symbol images laid out row by row at index row * 5 + reel, so the reel view needs 15
        /// entries; jackpot and gamble records touch only the leading entries.
        /// </summary>
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
        [SerializeField] private UnityEngine.UI.Image[] m_ScrollIconImgs;

        /// <summary>
        /// Highlight boxes laid out reel by reel at index reel * 3 + row, the opposite order to the
        /// icon array; ShowReels disables them all before drawing lines, and the jackpot view only
        /// recolors the first entries.
        /// </summary>
        [SerializeField] private UnityEngine.UI.Image[] m_ScrollBoxImgs;

        [SerializeField] private UnityEngine.UI.Text m_TitleText;

        /// <summary>
        /// Info-line slots filled from index 0 upward; lines past the last slot are dropped without
        /// error.
        /// </summary>
        [SerializeField] private UnityEngine.UI.Text[] m_WinInfoText;

        [Header("Special")]
        [SerializeField] private GameObject[] m_SpecialSelectGoAry;

        /// <summary>
        /// Next free slot in m_WinInfoText; only ShowNextWinInfo advances it, and ResetWinInfo and
        /// ClearWinInfo put it back to 0.
        /// </summary>
        private int _curWillShowTextIndex;

        /// <summary>
        /// Bet multiplier that ParsePayLine applies to each line score; the base and free-game
        /// methods set it before calling ShowReels.
        /// </summary>
        private float _betCnt;

        /// <summary>
        /// Adds one jackpot-win line in the next free slot without clearing earlier lines.
        /// </summary>
        internal void ShowJackpotWin(long win)
        {
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN), MoneyFormat.Format(win)));
        }

        /// <summary>
        /// When the array is null, already full, or the current slot is null, the text is discarded
        /// and the cursor does not move, so a null slot also blocks every later line.
        /// </summary>
        private void ShowNextWinInfo(string info)
        {
            if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex && m_WinInfoText[_curWillShowTextIndex] != null)
            {
                m_WinInfoText[_curWillShowTextIndex].text = info;
                m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
                _curWillShowTextIndex++;
            }
        }

        /// <summary>
        /// Outlines the cells of one paying line, walking reels left to right and stopping at the
        /// first reel whose cell is neither the line's win symbol nor the wild symbol, so only the
        /// leading matching run is boxed.
        /// </summary>
        private void HighlightPayLine(Dragons5Proto.PayLineData payLine, Color color, Dragons5Proto.SymbolList[] symbols)
        {
            // One entry per reel giving that reel's row offset for this line number; an unknown
            // line number throws here and is caught in ShowReels.
            int[] array = Game17NewSpinData.LineIndexAry[payLine.iLineNum];
            for (int i = 0; i < array.Length; i++)
            {
                // The wild symbol name is looked up again on every reel; a cell matching it counts
                // as part of the line whatever the win symbol is.
                string value = MonoSingleton<LocManager>.GetInstance().GetManager<LMDataGameNew5Dragon>().GetSymbolInfo(Dragons5RuleKeys.KEY_Wild)[0];
                // The offset is turned into a row as 2 - offset, so offset 0 reads the last parsed
                // row and offset 2 reads the first.
                if (symbols[2 - array[i]].Symbol[i] == payLine.WinSymbol || symbols[2 - array[i]].Symbol[i] == value)
                {
                    // Boxes are indexed reel-major: on reel 3 with row 1 the box is 3 * 3 + 1 =
                    // 10.
                    int num = i * 3 + (2 - array[i]);
                    m_ScrollBoxImgs[num].enabled = true;
                    m_ScrollBoxImgs[num].color = color;
                }
                else
                {
                    // The first non-matching reel ends the run, so later matching cells on the
                    // same line stay unboxed.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the record's own tw, not the total that ShowReels computes; returns 0 and hides
        /// the item when no icon array is set.
        /// </summary>
        internal long ShowFreeGameRecord(float betCount, FreeGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            ResetWinInfo();
            if (m_TitleText != null)
            {
                // The title is formatted with the current free-spin count cfs and the total tcfs.
                m_TitleText.text = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_TITLE), record.cfs, record.tcfs);
            }
            long result = 0L;
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCount;
                Show();
                int[] array;
                // If parsing or sprite lookup fails, ShowReels hides the item and yields an empty
                // array, yet the lines below are still written into the hidden item.
                result = ShowReels(record.lb, record.wo, symbolSprites, out array);
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_ROUND), record.cfs));
                result = record.tw;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_WIN), record.tw));
                for (int i = 0; i < array.Length; i++)
                {
                    stringBuilder.Append(", ");
                    stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), array[i]));
                }
                ShowNextWinInfo(stringBuilder.ToString());
                // The multiplier line appears only when rt is above 1; a value of 0 or 1 adds no
                // line.
                if (record.rt > 1)
                {
                    ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_REDENVELOPETIMES), record.rt));
                }
                // When bsg is set, one more line is added, with the value 1 filled into its text.
                if (record.bsg)
                {
                    ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                Hide();
            }
            return result;
        }

        private Dragons5Proto.PayLineData ParsePayLine(string text)
        {
            Dragons5Proto.PayLineData payLineData = new Dragons5Proto.PayLineData();
            string[] array = text.Split(new char[]
            {
                '-'
            });
            if (array.Length > 0)
            {
                // Missing or unparsable fields keep their default, so a bad number quietly becomes
                // 0 instead of throwing.
                int.TryParse(array[0], out payLineData.iLineNum);
            }
            if (array.Length > 1)
            {
                payLineData.WinSymbol = array[1];
            }
            if (array.Length > 2)
            {
                long.TryParse(array[2], out payLineData.winScore);
            }
            if (array.Length > 3)
            {
                int.TryParse(array[3], out payLineData.WildCnt);
            }
            if (array.Length > 4)
            {
                int.TryParse(array[4], out payLineData.SelectMultiplier);
            }
            // The product is a float that Convert.ToInt64 rounds to the nearest whole number, with
            // halves going to the even neighbor: a score of 3 at bet 0.5 gives 1.5, which becomes
            // 2.
            payLineData.winScore = Convert.ToInt64(payLineData.winScore * _betCnt);
            return payLineData;
        }

        /// <summary>
        /// Needs sprites and specialSelected of equal length, with colors, m_ScrollBoxImgs,
        /// m_ScrollIconImgs and m_SpecialSelectGoAry each at least that long; otherwise the loop
        /// below throws, since nothing here catches it.
        /// </summary>
        internal void ShowJackpotRecord(Dragons5Proto.JackPotWinRecord record, Sprite[] sprites, Color[] colors, bool[] specialSelected)
        {
            ResetWinInfo();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 && sprites != null && specialSelected != null && sprites.Length == specialSelected.Length)
            {
                Show();
                for (int i = 0; i < sprites.Length; i++)
                {
                    m_ScrollIconImgs[i].sprite = sprites[i];
                    m_ScrollBoxImgs[i].color = colors[i];
                    m_SpecialSelectGoAry[i].SetActive(specialSelected[i]);
                }
                // The win-type text id is offset from record.e, so e of 1 reads id 34 and e of 2
                // reads id 35.
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WINTYPE), MonoSingleton<LocManager>.GetInstance().GetText((FiveDragonTextId)(34 + record.e - 1))));
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN_AMOUNT), MoneyFormat.Format(record.w)));
                return;
            }
            Hide();
        }

        internal void ShowGambleWin(long win)
        {
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyFormat.Format(win)));
        }

        /// <summary>
        /// Same body as ShowGambleWin: adds a gamble-win line below the existing ones.
        /// </summary>
        internal void AppendGambleWin(long win)
        {
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyFormat.Format(win)));
        }

        /// <summary>
        /// Splits one reel row on '-' into symbol names; ShowReels reads the first five names of
        /// each row.
        /// </summary>
        private Dragons5Proto.SymbolList ParseSymbolRow(int row, string text)
        {
            return new Dragons5Proto.SymbolList
            {
                row = row,
                Symbol = text.Split(new char[]
                {
                    '-'
                })
            };
        }

        /// <summary>
        /// Uses two info slots, one for the bonus amount and one for the free-game count, both
        /// passed through MoneyFormat.
        /// </summary>
        internal void AppendFreeSpinBonus(long bonus, long freeGameCount)
        {
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyFormat.Format(bonus)));
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT), MoneyFormat.Format(freeGameCount)));
        }

        internal void ShowFreeSpinBonus(long bonus, long freeGameCount)
        {
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyFormat.Format(bonus)));
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT), MoneyFormat.Format(freeGameCount)));
        }

        internal void Hide()
        {
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides every slot and rewinds the cursor; it expects a non-null array with no null
        /// entries.
        /// </summary>
        internal void ResetWinInfo()
        {
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }
            _curWillShowTextIndex = 0;
        }


        internal void Activate()
        {
            base.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same body as ShowFreeGameRecord.
        /// </summary>
        internal long SetFreeGameRecord(float betCount, FreeGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            ResetWinInfo();
            if (m_TitleText != null)
            {
                m_TitleText.text = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_TITLE), record.cfs, record.tcfs);
            }
            long result = 0L;
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCount;
                Show();
                int[] array;
                result = ShowReels(record.lb, record.wo, symbolSprites, out array);
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_ROUND), record.cfs));
                result = record.tw;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_WIN), record.tw));
                for (int i = 0; i < array.Length; i++)
                {
                    stringBuilder.Append(", ");
                    stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), array[i]));
                }
                ShowNextWinInfo(stringBuilder.ToString());
                if (record.rt > 1)
                {
                    ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_REDENVELOPETIMES), record.rt));
                }
                if (record.bsg)
                {
                    ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                Hide();
            }
            return result;
        }

        internal void Deactivate()
        {
            base.gameObject.SetActive(false);
        }

        internal void Show()
        {
            base.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same body as ShowJackpotRecord.
        /// </summary>
        internal void SetJackpotRecord(Dragons5Proto.JackPotWinRecord record, Sprite[] sprites, Color[] colors, bool[] specialSelected)
        {
            ResetWinInfo();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 && sprites != null && specialSelected != null && sprites.Length == specialSelected.Length)
            {
                Show();
                for (int i = 0; i < sprites.Length; i++)
                {
                    m_ScrollIconImgs[i].sprite = sprites[i];
                    m_ScrollBoxImgs[i].color = colors[i];
                    m_SpecialSelectGoAry[i].SetActive(specialSelected[i]);
                }
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WINTYPE), MonoSingleton<LocManager>.GetInstance().GetText((FiveDragonTextId)(34 + record.e - 1))));
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN_AMOUNT), MoneyFormat.Format(record.w)));
                return;
            }
            Hide();
        }

        /// <summary>
        /// Unlike the free-game and jackpot paths, this does not reset the win info, so its line
        /// goes into the next free slot after whatever is already shown; call ResetWinInfo first
        /// when reusing the item.
        /// </summary>
        internal void ShowBaseGameRecord(float betCount, Dragons5Proto.BaseGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }
            if (m_ScrollIconImgs != null)
            {
                Show();
                _betCnt = betCount;
                int[] array = null;
                long num = ShowReels(record.lb, record.wo, symbolSprites, out array);
                StringBuilder stringBuilder = new StringBuilder();
                // The displayed win is the record's te value; the total returned by ShowReels is
                // not shown.
                stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_WIN), record.te));
                for (int i = 0; i < array.Length; i++)
                {
                    stringBuilder.Append(", ");
                    stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), array[i]));
                }
                ShowNextWinInfo(stringBuilder.ToString());
                return;
            }
            Hide();
        }

        /// <summary>
        /// On enable, all slots are hidden only when nothing has been written yet (cursor 0), so a
        /// filled item keeps its lines when it is switched back on.
        /// </summary>
        private void OnEnable()
        {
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
        /// Parses three reel rows and every pay line, sets the 15 symbol sprites, boxes each paying
        /// line, and returns the sum of the bet-scaled line scores with the line numbers in
        /// matching order; on any exception it hides the item and returns 0 with an empty array.
        /// </summary>
        private long ShowReels(string[] rows, string[] payLines, Dictionary<string, Sprite> symbolSprites, out int[] lineNumbers)
        {
            try
            {
                // Exactly three rows are read, so rows needs at least three entries or the catch
                // path runs.
                var symbols = new SymbolList[3];

                for (int i = 0; i < 3; ++i)
                {
                    var symbolList = ParseSymbolRow(i, rows[i]);
                    symbols[i] = symbolList;
                }

                var payLinesData = new Dragons5Proto.PayLineData[payLines.Length];
                for (int i = 0; i < payLines.Length; ++i)
                {
                    var payLine = ParsePayLine(payLines[i]);
                    payLinesData[i] = payLine;
                }

                long orgWinScore = 0;
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        // The sprite is looked up by symbol name, and a name missing from
                        // symbolSprites throws, which sends the whole call to the catch.
                        m_ScrollIconImgs[i * 5 + j].sprite = symbolSprites[symbols[i].Symbol[j]];
                        m_ScrollIconImgs[i * 5 + j].SetNativeSize();
                    }
                }
                //calc winline
                int curlineColorIdx = 0;
                int lineShowCnt = 0;
                // All boxes are switched off first, so boxes left from a previous record never
                // show; HighlightPayLine re-enables only the matching cells.
                for (int i = 0; i < m_ScrollBoxImgs.Length; i++)
                {
                    m_ScrollBoxImgs[i].enabled = false;
                }
                lineNumbers = new int[payLinesData.Length];
                if (payLines != null && payLines.Length > 0)
                {
                    for (int i = 0; i < payLinesData.Length; i++)
                    {
                        var ai = Game17NewSpinData.LineIndexAry[payLinesData[i].iLineNum];
                        // Colors cycle by the line's position in the list, so with four colors the
                        // fifth line reuses the first color.
                        Color? color = Game17NewSpinData.LineBoxImgColorAry[i % Game17NewSpinData.LineBoxImgColorAry.Length];
                        if (payLinesData[i] != null)
                        {
                            HighlightPayLine(payLinesData[i], color.Value, symbols);
                            lineNumbers[i] = payLinesData[i].iLineNum;
                        }
                        curlineColorIdx = ((++curlineColorIdx < Game17NewSpinData.LineBoxImgColorAry.Length) ? curlineColorIdx : 0);
                        lineShowCnt++;
                        // The total adds every parsed line's scaled score, including the cells
                        // that HighlightPayLine did not box.
                        orgWinScore += payLinesData[i].winScore;
                    }
                }
                return orgWinScore;

            }
            catch (Exception e)
            {
                // Logs the message and hides the item, then sets lineNumbers to an empty array so
                // callers can still loop over it.
                Debug.LogError("error at scroll show " + e.Message);
                Hide();
                lineNumbers = new int[0];
                return 0;
            }

        }

        internal void AppendJackpotWin(long win)
        {
            ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN), MoneyFormat.Format(win)));
        }

        /// <summary>
        /// Same body as ShowGambleRecord.
        /// </summary>
        internal void SetGambleRecord(Dragons5Proto.GambolRecord record, Sprite sprite)
        {
            ResetWinInfo();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                Show();
                // Gamble records show a single sprite in the first icon slot and one win line for
                // record.w.
                m_ScrollIconImgs[0].sprite = sprite;
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyFormat.Format(record.w)));
                return;
            }
            Hide();
        }

        /// <summary>
        /// Same body as ShowBaseGameRecord, including leaving the win-info cursor where it was.
        /// </summary>
        internal void SetBaseGameRecord(float betCount, Dragons5Proto.BaseGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }
            if (m_ScrollIconImgs != null)
            {
                Show();
                _betCnt = betCount;
                int[] array = null;
                long num = ShowReels(record.lb, record.wo, symbolSprites, out array);
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_WIN), record.te));
                for (int i = 0; i < array.Length; i++)
                {
                    stringBuilder.Append(", ");
                    stringBuilder.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), array[i]));
                }
                ShowNextWinInfo(stringBuilder.ToString());
                return;
            }
            Hide();
        }

        /// <summary>
        /// Same body as ResetWinInfo.
        /// </summary>
        internal void ClearWinInfo()
        {
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }
            _curWillShowTextIndex = 0;
        }

        /// <summary>
        /// Clears the info lines, sets the gamble title, then either fills the first icon and win
        /// line or hides the item when no icon images are set.
        /// </summary>
        internal void ShowGambleRecord(Dragons5Proto.GambolRecord record, Sprite sprite)
        {
            ResetWinInfo();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                Show();
                m_ScrollIconImgs[0].sprite = sprite;
                ShowNextWinInfo(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyFormat.Format(record.w)));
                return;
            }
            Hide();
        }

   
    }

}
