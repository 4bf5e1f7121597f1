/*
 * Renders one entry of a game-record history page: a 3x5 symbol grid with win lines drawn over it
 * for base and free-game spins, a single icon for gamble records, or a row of highlighted icons
 * for jackpot records, each with lines of localized info text. The base and free-game methods set
 * _betCnt and then call showScrollResult, which parses the row and payline strings, assigns
 * sprites and has showAdditionInfo draw each payline across the UIGame17WinLineItem cells. Info
 * text goes through showInfoText, which fills m_WinInfoText slots in order using the shared
 * _curWillShowTextIndex counter, so ClearInfoTexts or bgfy must run before a new record is filled.
 * Several short-named members forward to, or duplicate, the named Show methods.
 */
using Dragons5Proto;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    internal sealed class UIGame17RecordPageItem : MonoBehaviour
    {
        #region Game Object
        /// <summary>
        /// showScrollResult indexes these as row * 5 + column, so scroll records need at least 15
        /// images. ShowJackpot uses one image per icon, and ShowGamble uses only the first.
        /// </summary>
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
        [SerializeField]
        private Image[] m_ScrollIconImgs;

        /// <summary>
        /// showAdditionInfo indexes these cells column-major, as column * 3 + row offset, with the
        /// last column at 12 + offset. The line cells therefore need 15 entries, laid out
        /// differently from the row-major icon images.
        /// </summary>
        [SerializeField]
        private UIGame17WinLineItem[] m_WinLineItem;

        [SerializeField]
        private Text m_TitleText;

        /// <summary>
        /// Slots are filled front to back by showInfoText. Any slot left unused by the current
        /// record stays hidden.
        /// </summary>
        [SerializeField]
        private Text[] m_WinInfoText;

        /// <summary>
        /// ShowJackpot toggles one entry per icon from lightAry, so this array needs at least as
        /// many entries as the icons passed in.
        /// </summary>
        [Header("Special")]
        [SerializeField]
        private GameObject[] m_SpecialSelectGoAry;
        #endregion

        /// <summary>
        /// Holds the next free info-text slot. ClearInfoTexts and bgfy reset it to 0, and OnEnable
        /// hides the slots only while it is 0.
        /// </summary>
        private int _curWillShowTextIndex;

        /// <summary>
        /// Multiplier applied to every parsed payline score. It must be assigned before
        /// showScrollResult runs, because parsePayLine reads it during parsing.
        /// </summary>
        private float _betCnt;

        /// <summary>
        /// Deactivates the item, with the same effect as Hide.
        /// </summary>
        internal void bgfx()
        {
            gameObject.SetActive(false);
        }

        private PayLineData parsePayLine(string payLineStr)
        {
            PayLineData paydata = new PayLineData();

            string[] resArray = payLineStr.Split('-');

            if (resArray.Length > 0)
            {
                int.TryParse(resArray[0], out paydata.iLineNum);
            }

            if (resArray.Length > 1)
            {
                paydata.WinSymbol = resArray[1];
            }

            if (resArray.Length > 2)
            {
                long.TryParse(resArray[2], out paydata.winScore);
            }

            if (resArray.Length > 3)
            {
                int.TryParse(resArray[3], out paydata.WildCnt);
            }

            if (resArray.Length > 4)
            {
                int.TryParse(resArray[4], out paydata.SelectMultiplier);
            }

            // The long-by-float product is a float, and Convert.ToInt64 rounds it to the nearest
            // value with ties to even. So a score of 15 at 0.5 becomes 8, while 5 at 0.5 becomes
            // 2.
            paydata.winScore = Convert.ToInt64(paydata.winScore * _betCnt);
            return paydata;

        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Does not clear the info texts, so the caller must reset the slots first. The single text
        /// line lists the win followed by ", " and each payline number taken from lineValue.
        /// </summary>
        internal void ShowBaseGame(float betCnt, BaseGameRecord res, Dictionary<string, Sprite> dicSymbolres)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }

            // Without grid images, the item is hidden and no text is written.
            if (m_ScrollIconImgs != null)
            {
                Show();
                // Must come before showScrollResult, which scales the payline scores with this
                // value.
                _betCnt = betCnt;
                int[] lineValue = null;
                long winAmount = showScrollResult(res.lb, res.wo, dicSymbolres, out lineValue);
                var str = new StringBuilder();
                str.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_WIN), res.te));
                for (int index = 0; index < lineValue.Length; index++)
                {
                    str.Append(", ");
                    str.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), lineValue[index]));
                }
                showInfoText(str.ToString());
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Clears the earlier text, puts gambleIcon in the first grid image and writes one win
        /// line. Any other grid images keep their previous sprites.
        /// </summary>
        internal void ShowGamble(GambolRecord data, Sprite gambleIcon)
        {
            ClearInfoTexts();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_TITLE);
            }

            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                Show();
                m_ScrollIconImgs[0].sprite = gambleIcon;
                showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyFormat.Format(data.w)));
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Appends to the current slots without clearing them, so it adds a line to whatever record
        /// is being built.
        /// </summary>
        internal void ShowJackpotWin(long jackPotCoin)
        {
            showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN), MoneyFormat.Format(jackPotCoin)));
        }

        /// <summary>
        /// Takes two consecutive slots, one for each value, in the order given.
        /// </summary>
        internal void ShowFreeSpinBonus(long freespin, long freegameCount)
        {
            showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_FREESPIN_BONUS), MoneyFormat.Format(freespin)));
            showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_FREEGAMECOUNT), MoneyFormat.Format(freegameCount)));
        }

        /// <summary>
        /// Clears the texts, then copies each icon and its highlight flag by index. The guard
        /// checks only that the icon and flag arrays have equal lengths. The image and highlight
        /// arrays must each hold at least that many entries.
        /// </summary>
        internal void ShowJackpot(JackPotWinRecord data, Sprite[] iconsAry, bool[] lightAry)
        {
            ClearInfoTexts();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_TITLE);
            }

            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 && iconsAry != null && lightAry != null && iconsAry.Length == lightAry.Length)
            {
                Show();
                for (int index = 0; index < iconsAry.Length; index++)
                {
                    m_ScrollIconImgs[index].sprite = iconsAry[index];
                    m_SpecialSelectGoAry[index].SetActive(lightAry[index]);
                }
                // The type text id is computed as 34 + data.e - 1, so an e of 1 selects id 34 and
                // each higher value selects the next id.
                showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WINTYPE), MonoSingleton<LocManager>.GetInstance().GetText((FiveDragonTextId)(34 + data.e - 1))));
                showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN_AMOUNT), MoneyFormat.Format(data.w)));
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Writes the same jackpot-win line as ShowJackpotWin, also without clearing.
        /// </summary>
        internal void bggb(long winCoin)
        {
            showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN), MoneyFormat.Format(winCoin)));
        }

        /// <summary>
        /// Same as ShowBaseGame, with quickValue used as the bet scale.
        /// </summary>
        internal void bgfz(float quickValue, BaseGameRecord res, Dictionary<string, Sprite> dicSymbolres)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            }

            if (m_ScrollIconImgs != null)
            {
                Show();
                _betCnt = quickValue;
                int[] lineValue = null;
                long winAmount = showScrollResult(res.lb, res.wo, dicSymbolres, out lineValue);
                var str = new StringBuilder();
                str.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_BASEGAME_WIN), res.te));
                for (int index = 0; index < lineValue.Length; index++)
                {
                    str.Append(", ");
                    str.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), lineValue[index]));
                }
                showInfoText(str.ToString());
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Splits one grid row on '-'. showScrollResult reads the first five entries, so a shorter
        /// row throws there and is handled by its catch.
        /// </summary>
        private SymbolList parseSymbolList(int row, string symbolStr)
        {
            var list = new SymbolList();
            list.row = row;
            list.Symbol = symbolStr.Split('-');

            return list;
        }

        /// <summary>
        /// Info texts fill their slots in order. Once every slot is used, further messages are
        /// dropped without an error. Callers must reset the index with ClearInfoTexts or bgfy before filling a
        /// new record.
        /// </summary>
        private void showInfoText(string str)
        {
            if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex && m_WinInfoText[_curWillShowTextIndex] != null)
            {
                m_WinInfoText[_curWillShowTextIndex].text = str;
                m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
                _curWillShowTextIndex++;
            }
        }

        /// <summary>
        /// Does the same work as ShowJackpot, step for step.
        /// </summary>
        internal void imy(JackPotWinRecord data, Sprite[] iconsAry, bool[] lightAry)
        {
            ClearInfoTexts();
            if (m_TitleText != null)
            {
                m_TitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_TITLE);
            }

            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 && iconsAry != null && lightAry != null && iconsAry.Length == lightAry.Length)
            {
                Show();
                for (int index = 0; index < iconsAry.Length; index++)
                {
                    m_ScrollIconImgs[index].sprite = iconsAry[index];
                    m_SpecialSelectGoAry[index].SetActive(lightAry[index]);
                }
                showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WINTYPE), MonoSingleton<LocManager>.GetInstance().GetText((FiveDragonTextId)(34 + data.e - 1))));
                showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_JACKPOT_WIN_AMOUNT), MoneyFormat.Format(data.w)));
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Clears the texts and fills them in this order: round, win with payline numbers, then up
        /// to two optional lines. It returns a total taken from the record rather than the summed
        /// payline scores, and returns 0 when the item is hidden.
        /// </summary>
        internal long ShowFreeGame(float quickValue, FreeGameRecord res, Dictionary<string, Sprite> dicSymbolres)
        {
            ClearInfoTexts();
            if (m_TitleText != null)
            {
                m_TitleText.text = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_TITLE), res.cfs, res.tcfs);
            }
            long totalCoin = 0;
            if (m_ScrollIconImgs != null)
            {
                // Set before parsing so that the payline scores are scaled by quickValue.
                _betCnt = quickValue;
                Show();
                int[] lineValue = null;
                long rewindPrifitCount = showScrollResult(res.lb, res.wo, dicSymbolres, out lineValue);
                showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_ROUND), res.cfs));

                //一次性显示出来
                totalCoin = res.tw;
                var str = new StringBuilder();
                str.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_WIN), res.tw));
                for (int index = 0; index < lineValue.Length; index++)
                {
                    str.Append(", ");
                    str.Append(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_WIN_APPEND_LINE), lineValue[index]));
                }
                showInfoText(str.ToString());
                // Only a record value above 1 adds this line, so 0 or 1 uses no slot.
                if (res.rt > 1)
                {
                    showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_REDENVELOPETIMES), res.rt));
                }
                if (res.bsg)
                {
                    showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                Hide();
            }

            return totalCoin;
        }

        internal void ShowGambleWin(long winCoin)
        {
            showInfoText(string.Format(MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_RECORDS_GAMBLE_WIN), MoneyFormat.Format(winCoin)));
        }

        /// <summary>
        /// Draws one payline on the cell grid. linecord holds a row offset for each of the five
        /// columns, and column 0 is drawn without a symbol check. Each later column is matched
        /// against the win symbol or the wild symbol. The first mismatch closes the line on the
        /// previous cell and returns. For linecord {1,1,0,1,2}, j=1 links cell 1 to cell 4 with
        /// anchor 3, and j=2 links cell 4 to cell 6 with anchor 2.
        /// </summary>
        private void showAdditionInfo(PayLineData payline, Color color, SymbolList[] symbolData)
        {
            int[] linecord = Game17NewSpinData.LineIndexAry[payline.iLineNum];
            // Once any column fails to match, flag stays false, so later columns are treated as
            // mismatches as well.
            bool flag = true;
            m_WinLineItem[linecord[0]].DrawSegment(color, UIGame17WinLineItem.SegmentType.LongLine, UIGame17WinLineItem.SegmentAnchor.LeftMid);
            UIGame17WinLineItem.SegmentAnchor showpos = UIGame17WinLineItem.SegmentAnchor.None;
            UIGame17WinLineItem.SegmentType showType = UIGame17WinLineItem.SegmentType.None;
            UIGame17WinLineItem.SegmentType showPreType = UIGame17WinLineItem.SegmentType.None;
            for (int j = 1; j < linecord.Length; j++)
            {
                // Anchors come from the row change between columns. A change of -1, 0 or +1 gives
                // anchor 2, 3 or 4 on the current cell and 9, 8 or 7 on the previous cell.
                int curIndex = j * 3 + linecord[j];
                int preIndex = (j - 1) * 3 + linecord[j - 1];
                int temp = linecord[j] - linecord[j - 1];
                showpos = (UIGame17WinLineItem.SegmentAnchor)(3 + temp);
                bool isMatch = false;
                if (flag)
                {
                    // The symbol rows are read in reverse, so an offset of 0 reads row 2 and an
                    // offset of 2 reads row 0.
                    isMatch = symbolData[2 - linecord[j]].Symbol[j].Equals(payline.WinSymbol);
                    string wildcardSymbol = MonoSingleton<LocManager>.GetInstance().GetDragonSymbolInfo(DragonSymbol.KEY_Wild)[0];
                    if (symbolData[2 - linecord[j]].Symbol[j].Equals(wildcardSymbol))
                    {
                        isMatch = true;
                    }
                    flag = isMatch;
                }
                else
                {
                    isMatch = false;
                }
                if (isMatch)
                {
                    showType = UIGame17WinLineItem.SegmentType.LongLine;
                    m_WinLineItem[curIndex].DrawSegment(color, showType, showpos);
                    // The previous cell keeps its existing segment type and gets a second anchor
                    // pointing toward the current cell.
                    showPreType = m_WinLineItem[preIndex].GetSegmentType();
                    m_WinLineItem[preIndex].DrawSegment(color, showPreType, (UIGame17WinLineItem.SegmentAnchor)(8 - temp));
                    m_WinLineItem[preIndex].Show();
                }
                else
                {
                    // If column 1 is the first mismatch, showType is still None, so the closing
                    // segment carries type None.
                    m_WinLineItem[preIndex].DrawSegment(color, showType, UIGame17WinLineItem.SegmentAnchor.RightMid, payline.iLineNum);
                    return;
                }
            }
            // This is reached only when all five columns match. It ends the line on the last
            // column's cell, at 4 * 3 + offset.
            m_WinLineItem[linecord[4] + 12].DrawSegment(color, showType, UIGame17WinLineItem.SegmentAnchor.RightMid, payline.iLineNum);
        }

        /// <summary>
        /// Hides every slot and resets the counter, with the same effect as ClearInfoTexts.
        /// </summary>
        internal void bgfy()
        {
            for (int index = 0; index < m_WinInfoText.Length; index++)
            {
                m_WinInfoText[index].gameObject.SetActive(false);
            }

            _curWillShowTextIndex = 0;
        }

        internal void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Activates the item, with the same effect as Show.
        /// </summary>
        internal void bgfw()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the text slots only when none has been written since the last reset. Texts written
        /// before a later re-enable therefore stay visible, and the Show methods that call Show()
        /// before writing text are unaffected.
        /// </summary>
        private void OnEnable()
        {
            if (m_WinInfoText != null)
            {
                if (_curWillShowTextIndex == 0)
                {
                    for (int index = 0; index < m_WinInfoText.Length; index++)
                    {
                        m_WinInfoText[index].gameObject.SetActive(false);
                    }

                    _curWillShowTextIndex = 0;
                }
            }
        }

        /// <summary>
        /// Parses three rows and every payline, assigns the 15 grid sprites and clears the old line
        /// segments. It then draws each payline, records its number in lineValue and returns the
        /// sum of the scaled scores. Any exception, such as a missing sprite key or a short row, is
        /// logged and hides the item. In that case lineValue is empty and the return value is 0,
        /// though sprites set before the failure remain.
        /// </summary>
        private long showScrollResult(string[] symbolStrAry, string[] paylineStrAry, Dictionary<string, Sprite> dicSymbolres, out int[] lineValue)
        {
            try
            {
                SymbolList[] listArray = new SymbolList[3];
                for (int i = 0; i < 3; i++)
                {
                    listArray[i] = parseSymbolList(i, symbolStrAry[i]);
                }


                PayLineData[] paylineDataAry = new PayLineData[paylineStrAry.Length];
                for (int index = 0; index < paylineStrAry.Length; index++)
                {
                    paylineDataAry[index] = parsePayLine(paylineStrAry[index]);
                }

                long totlewinAmount = 0;
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        // The dictionary indexer throws for an unknown symbol, and that failure is
                        // handled by the catch below.
                        m_ScrollIconImgs[j * 5 + k].sprite = dicSymbolres[listArray[j].Symbol[k]];
                        m_ScrollIconImgs[j * 5 + k].SetNativeSize();
                    }
                }

                int colorIndex = 0;
                int j2 = 0;
                if (m_WinLineItem != null)
                {
                    // Clearing first stops the lines of the previously shown record from staying
                    // on screen.
                    for (int index = 0; index < m_WinLineItem.Length; index++)
                    {
                        m_WinLineItem[index].ClearSegments();
                    }
                }
                // Has one slot per payline, in the same order as the payline strings.
                lineValue = new int[paylineDataAry.Length];

                if (paylineStrAry != null && paylineStrAry.Length > 0)
                {
                    for (int i = 0; i < paylineDataAry.Length; i++)
                    {
                        colorIndex = 0;
                        int[] linecord = Game17NewSpinData.LineIndexAry[paylineDataAry[i].iLineNum];
                        Color color = Game17NewSpinData.LineBoxImgColorAry[colorIndex];
                        if (paylineDataAry[i] != null)
                        {
                            showAdditionInfo(paylineDataAry[i], color, listArray);
                            lineValue[i] = paylineDataAry[i].iLineNum;
                        }
                        colorIndex++;
                        if (colorIndex >= Game17NewSpinData.LineBoxImgColorAry.Length)
                        {
                            colorIndex = 0;
                        }
                        j2++;
                        // Adds the score already scaled by _betCnt in parsePayLine. For example,
                        // two lines of 10 and 8 return 18.
                        totlewinAmount += paylineDataAry[i].winScore;
                    }
                }
                return totlewinAmount;
            }
            catch (Exception ex)
            {
                Debug.LogError("error at scroll show " + ex.Message);
                Hide();
                lineValue = new int[0];
                return 0;
            }
        }

        internal void bggc(long winCoin)
        {
            // Forwards to ShowGambleWin.
            ShowGambleWin(winCoin);
        }

        internal long bggd(float quickValue, FreeGameRecord res, Dictionary<string, Sprite> dicSymbolres)
        {
            // Forwards to ShowFreeGame and returns its total.
            return ShowFreeGame(quickValue, res, dicSymbolres);
        }

        internal void imz(GambolRecord data, Sprite gambleIcon)
        {
            // Forwards to ShowGamble.
            ShowGamble(data, gambleIcon);
        }

        /// <summary>
        /// Unlike showInfoText, this method does not check m_WinInfoText or its entries for null,
        /// so every slot must be assigned.
        /// </summary>
        internal void ClearInfoTexts()
        {
            for (int index = 0; index < m_WinInfoText.Length; index++)
            {
                m_WinInfoText[index].gameObject.SetActive(false);
            }

            _curWillShowTextIndex = 0;
        }

        internal void bgga(long freespin, long freegameCount)
        {
            // Forwards to ShowFreeSpinBonus, which uses two slots.
            ShowFreeSpinBonus(freespin, freegameCount);
        }
    }
}
