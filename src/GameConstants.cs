/*
 * Holds static read-only data for the games: number sets, combination codes, layout offsets and
 * scales, timings, numeric limits and status strings. It also has helpers that shorten large
 * amounts with a "k" suffix and that shrink a Text's font until it fits its width. The helpers
 * change no class state; only the two font helpers change the Text passed in, so they can be
 * called in any order.
 */
using UnityEngine;
using UnityEngine.UI;

internal class GameConstants {
        /// <summary>
        /// The 24-number lists are the first twelve entries of the matching 36-number lists below,
        /// in the same order.
        /// </summary>
        internal static readonly int[] BlackNumbers24 = { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24 };

        internal static readonly int[] RedNumbers24 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23 };

        internal static readonly int[] BlackNumbers36 = { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 };

        internal static readonly int[] RedNumbers36 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        /// <summary>
        /// This list and SecondColorNumbers49 each hold 25 values; together they cover 0 through 49
        /// once each, with no value in both.
        /// </summary>
        internal static readonly int[] FirstColorNumbers49 = new int[25]
        {
            0, 2, 4, 6, 8, 11, 13, 15, 17, 19,
            20, 22, 24, 26, 28, 31, 33, 35, 37, 39,
            40, 42, 44, 46, 48
        };

        internal static readonly int[] SecondColorNumbers49 = new int[25]
        {
            1, 3, 5, 7, 9, 10, 12, 14, 16, 18,
            21, 23, 25, 27, 29, 30, 32, 34, 36, 38,
            41, 43, 45, 47, 49
        };

        internal static readonly int[] FirstComboGroup = { 123, 1345, 2345, 3124 };

        internal static readonly int[] SecondComboGroup = { 1234, 2456, 3456, 4235 };

        /// <summary>
        /// Holds the digits 1 to 5, then every two-digit code of two different digits from 1 to 5,
        /// with the smaller digit first.
        /// </summary>
        internal static readonly int[] PairsOfFive =
        {
            1, 2, 3, 4, 5, 12, 13, 14, 15, 23,
            24, 25, 34, 35, 45
        };

        /// <summary>
        /// Holds all 15 two-digit codes of two different digits from 1 to 6, with the smaller digit
        /// first.
        /// </summary>
        internal static readonly int[] PairsOfSix =
        {
            12, 13, 14, 15, 16, 23, 24, 25, 26, 34,
            35, 36, 45, 46, 56
        };

        internal static readonly float PositionOffset1 = -100f;

        internal static readonly float PositionOffset2 = -100f;

        internal static readonly float PositionOffset3 = -100f;

        internal static readonly float PositionOffset4 = 150f;

        internal static readonly float PositionOffset5 = -100f;

        internal static readonly Vector2 FirstOffset = new Vector2(0f, 17f);

        internal static readonly Vector2 SecondOffset = new Vector2(34f, -117f);

        internal static readonly Vector2 ThirdOffset = new Vector2(16f, 0f);

        internal static readonly Vector3 PressedScale = new Vector3(0.95f, 0.95f, 1f);

        internal static readonly Vector3 SmallScale = new Vector3(0.8f, 0.8f, 1f);

        internal static readonly float FirstDuration = 0.5f;

        internal static readonly float SecondDuration = 0.5f;

        internal static readonly int MinMultiple = 1;

        internal static readonly int MaxMultiple = 2;

        internal static readonly int RangeMin = 1;

        internal static readonly int RangeMax = 20;

        internal static readonly int NumberMax = 49;

        internal static readonly int EvenType = 2;

        internal static readonly int OddType = 1;

        internal static readonly int KindOne = 1;

        internal static readonly int KindTwo = 2;

        internal static readonly int KindThree = 3;

        internal static readonly int LowEnd = 20;

        internal static readonly int HighEnd = 48;

        internal static readonly int LowLimit = 19;

        internal static readonly int HighLimit = 49;

        internal static readonly int SecondChoice = 2;

        internal static readonly int FirstChoice = 1;

        internal static readonly int DecadeStart1 = 1;

        internal static readonly int DecadeStart2 = 11;

        internal static readonly int DecadeStart3 = 21;

        internal static readonly int DecadeStart4 = 31;

        internal static readonly int DecadeStart5 = 41;

        internal static readonly int RangeStart1 = 1;

        internal static readonly int RangeStart2 = 13;

        internal static readonly int RangeStart3 = 31;

        internal static readonly string StatusBet = "BET";

        internal static readonly string StatusWin = "WIN";

        internal static readonly string StatusVoid = "VOID";

        internal static readonly string StatusPending = "PENDING";

        internal static readonly float AnimationDelay = 0.5f;

        internal static readonly float AnimationDuration = 0.5f;

        /// <summary>
        /// Below 1000 the value is returned as is; otherwise it is divided by 1000 with integer
        /// division before MoneyFormat.Format formats it, so 1999 becomes the formatted value of 1 plus "k".
        /// Negative values always take the first branch.
        /// </summary>
        internal static string ToShortAmount(long amount)
        {
            string result = string.Empty;
            if (amount < 1000)
            {
                result = amount.ToString();
            }
            else
            {
                amount /= 1000;
                result = MoneyFormat.Format(amount) + "k";
            }
            return result;
        }

        /// <summary>
        /// Gives the same result as ToShortAmount: 2500 becomes 2 by integer division, and then
        /// MoneyFormat.Format(2) plus "k". 999 returns "999".
        /// </summary>
        internal static string FormatAmount(long a)
        {
            string result = string.Empty;
            if (a < 1000)
            {
                result = a.ToString();
            }
            else
            {
                a /= 1000;
                result = MoneyFormat.Format(a) + "k";
            }
            return result;
        }

        /// <summary>
        /// Sets the font to the requested size, then lowers it by 2 while the preferred width
        /// exceeds the rect's width. preferredWidth is read again after each change. Shrinking
        /// stops once the text fits or the size is no longer above 10. A start of 24 can end at 10,
        /// a start of 25 can end at 9, and a start of 10 or less is never shrunk. ShrinkFontToFit
        /// follows the same steps.
        /// </summary>
        internal static void FitFontSize(Text a, int b)
        {
            a.fontSize = b;
            int num = b;
            while (num > 10)
            {
                if (a.preferredWidth > a.rectTransform.sizeDelta.x)
                {
                    a.fontSize -= 2;
                    num = a.fontSize;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// GetSlotCount and GetPocketCount both return the fixed value 37, whatever the arrays
        /// above hold.
        /// </summary>
        internal static int GetSlotCount()
        {
            return 37;
        }

        internal static void ShrinkFontToFit(Text text, int fontSize)
        {
            text.fontSize = fontSize;
            int num = fontSize;
            while (num > 10)
            {
                if (text.preferredWidth > text.rectTransform.sizeDelta.x)
                {
                    text.fontSize -= 2;
                    num = text.fontSize;
                }
                else
                {
                    break;
                }
            }
        }

        internal static int GetPocketCount()
        {
            return 37;
        }
}
