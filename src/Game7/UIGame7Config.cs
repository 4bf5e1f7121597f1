/*
 * Static rules and tuning values for tables of 24, 36 and 50 numbers. Sorted number tables decide
 * each number's color, and helpers map a number to its dozen or head group and to its column, or
 * give a table's highest and middle number. For an unknown table type the color and maximum
 * helpers fall back to the 24 tables, the group and middle helpers return -1, and the column
 * helpers use their formula. Layout offsets, tween times, bet-start numbers and text and money
 * helpers sit beside these.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7Config
	{
		/// <summary>
		/// Every color table must stay in ascending order, because FindNumInArray finds numbers by
		/// binary search.
		/// </summary>
		public static readonly int[] NUM_TABLE_24_BLACK = new int[12]
		{
			2,
			4,
			6,
			8,
			10,
			11,
			13,
			15,
			17,
			20,
			22,
			24
		};

		public static readonly int[] NUM_TABLE_24_RED = new int[12]
		{
			1,
			3,
			5,
			7,
			9,
			12,
			14,
			16,
			18,
			19,
			21,
			23
		};

		public static readonly int[] NUM_TABLE_36_BLACK = new int[18]
		{
			2,
			4,
			6,
			8,
			10,
			11,
			13,
			15,
			17,
			20,
			22,
			24,
			26,
			28,
			29,
			31,
			33,
			35
		};

		public static readonly int[] NUM_TABLE_36_RED = new int[18]
		{
			1,
			3,
			5,
			7,
			9,
			12,
			14,
			16,
			18,
			19,
			21,
			23,
			25,
			27,
			30,
			32,
			34,
			36
		};

		/// <summary>
		/// On the 50 table this set is reported as blue rather than black and contains 0, so 0 is
		/// blue there but yellow on the 24 and 36 tables, where neither set holds it.
		/// </summary>
		public static readonly int[] NUM_TABLE_50_BLUE = new int[25]
		{
			0,
			2,
			4,
			6,
			8,
			11,
			13,
			15,
			17,
			19,
			20,
			22,
			24,
			26,
			28,
			31,
			33,
			35,
			37,
			39,
			40,
			42,
			44,
			46,
			48
		};

		public static readonly int[] NUM_TABLE_50_RED = new int[25]
		{
			1,
			3,
			5,
			7,
			9,
			10,
			12,
			14,
			16,
			18,
			21,
			23,
			25,
			27,
			29,
			30,
			32,
			34,
			36,
			38,
			41,
			43,
			45,
			47,
			49
		};

		public static readonly float MoveBgYH = -100f;

		public static readonly float MoveBGYV = -100f;

		public static readonly float MoveBtnBetYH = -100f;

		public static readonly float MoveBtnBetXV = 150f;

		public static readonly float MoveBtnChips = -100f;

		public static readonly Vector2 Table3DPositionH = new Vector2(0f, -25f);

		public static readonly Vector2 Table3DPositionV = new Vector2(34f, -146f);

		public static readonly Vector2 Table3DRotationH = new Vector2(16f, 0f);

		public static readonly Vector3 Table3DScaleH = new Vector3(0.93f, 0.93f, 1f);

		public static readonly Vector3 Table3DScaleV = new Vector3(0.8f, 0.8f, 1f);

		public static readonly float TWEEN_TIME_TEXTJUMP = 0.5f;

		public static readonly float TWEEN_CHIP_FLYTIME = 0.5f;

		/// <summary>
		/// Entries ending in _2436 serve both the 24 and 36 tables, and entries ending in _50 serve
		/// the 50 table.
		/// </summary>
		public static readonly int BET_START_RED = 1;

		public static readonly int BET_START_BLACK = 2;

		public static readonly int BET_START_SMALL = 1;

		public static readonly int BET_START_BIG_2436 = 20;

		public static readonly int BET_START_BIG_50 = 49;

		public static readonly int BET_START_EVEN = 2;

		public static readonly int BET_START_ODD = 1;

		public static readonly int BET_START_TWOTOONE1 = 1;

		public static readonly int BET_START_TWOTOONE2 = 2;

		public static readonly int BET_START_TWOTOONE3 = 3;

		public static readonly int BET_START_BIGEVEN_2436 = 20;

		public static readonly int BET_START_BIGEVEN_50 = 48;

		public static readonly int BET_START_BIGODD_2436 = 19;

		public static readonly int BET_START_BIGODD_50 = 49;

		public static readonly int BET_START_SMALLEVEN = 2;

		public static readonly int BET_START_SMALLODD = 1;

		public static readonly int BET_START_HEAD0 = 1;

		public static readonly int BET_START_HEAD1 = 11;

		public static readonly int BET_START_HEAD2 = 21;

		public static readonly int BET_START_HEAD3 = 31;

		public static readonly int BET_START_HEAD4 = 41;

		public static readonly int BET_START_FIRSTTWELVE = 1;

		public static readonly int BET_START_SECONDTWELVE = 13;

		public static readonly int BET_START_THIRDTWELVE = 31;

		public static readonly string HISTORY_SPECIAL_TYEP_BET = "BET";

		public static readonly string HISTORY_SPECIAL_TYEP_WIN = "WIN";

		public static readonly float TweenTime = 0.5f;

		public static readonly float TweenShanShuoTime = 0.5f;

		/// <summary>
		/// Searches a cloned copy of the chosen pair of tables, the black or blue set first, and a
		/// number in neither set gets yellow. Example: T36 with 19 misses the black table, hits the
		/// red one and returns red, while T50 with 0 returns blue. GetTableNumberColor gives the
		/// same results.
		/// </summary>
		public static Color GetNumberColor(enTableType tableType, int number)
		{
			int[] blackNumbers = null;
			int[] redNumbers = null;
			switch (tableType)
			{
			case enTableType.T24:
				blackNumbers = NUM_TABLE_24_BLACK.Clone() as int[];
				redNumbers = NUM_TABLE_24_RED.Clone() as int[];
				break;
			case enTableType.T36:
				blackNumbers = NUM_TABLE_36_BLACK.Clone() as int[];
				redNumbers = NUM_TABLE_36_RED.Clone() as int[];
				break;
			case enTableType.T50:
				blackNumbers = NUM_TABLE_50_BLUE.Clone() as int[];
				redNumbers = NUM_TABLE_50_RED.Clone() as int[];
				break;
			default:
				blackNumbers = NUM_TABLE_24_BLACK.Clone() as int[];
				redNumbers = NUM_TABLE_24_RED.Clone() as int[];
				break;
			}
			if (FindNumInArray(blackNumbers, number))
			{
				if (tableType == enTableType.T50)
				{
					return Color.blue;
				}
				return Color.black;
			}
			if (FindNumInArray(redNumbers, number))
			{
				return Color.red;
			}
			return Color.yellow;
		}

		public static Color GetTableNumberColor(enTableType tableType, int number)
		{
			int[] blackNumbers = null;
			int[] redNumbers = null;
			switch (tableType)
			{
			case enTableType.T24:
				blackNumbers = NUM_TABLE_24_BLACK.Clone() as int[];
				redNumbers = NUM_TABLE_24_RED.Clone() as int[];
				break;
			case enTableType.T36:
				blackNumbers = NUM_TABLE_36_BLACK.Clone() as int[];
				redNumbers = NUM_TABLE_36_RED.Clone() as int[];
				break;
			case enTableType.T50:
				blackNumbers = NUM_TABLE_50_BLUE.Clone() as int[];
				redNumbers = NUM_TABLE_50_RED.Clone() as int[];
				break;
			default:
				blackNumbers = NUM_TABLE_24_BLACK.Clone() as int[];
				redNumbers = NUM_TABLE_24_RED.Clone() as int[];
				break;
			}
			if (FindNumInArray(blackNumbers, number))
			{
				if (tableType == enTableType.T50)
				{
					return Color.blue;
				}
				return Color.black;
			}
			if (FindNumInArray(redNumbers, number))
			{
				return Color.red;
			}
			return Color.yellow;
		}

		/// <summary>
		/// Unknown table types fall back to 24, as the color helpers do; GetMaxNumber returns the
		/// same values.
		/// </summary>
		public static int GetMaxIndex(enTableType tableType)
		{
			switch (tableType)
			{
			case enTableType.T24:
				return 24;
			case enTableType.T36:
				return 36;
			case enTableType.T50:
				return 50;
			default:
				return 24;
			}
		}

		/// <summary>
		/// Sets the requested size, then shrinks it in steps of 2 while the preferred width exceeds
		/// sizeDelta.x, which equals the rect's width only when its anchors do not stretch. The
		/// loop stops once the size is 10 or less. A start of 20 that overflows at 20, 18 and 16
		/// ends at 14, an odd start of 13 can end at 9, and a start of 10 or less never shrinks.
		/// FitTextSize does the same.
		/// </summary>
		public static void AutoFixTextSize(Text text, int fontSize)
		{
			text.fontSize = fontSize;
			int size = fontSize;
			while (size > 10)
			{
				if (text.preferredWidth > text.rectTransform.sizeDelta.x)
				{
					text.fontSize -= 2;
					size = text.fontSize;
					continue;
				}
				break;
			}
		}

		public static void FitTextSize(Text text, int fontSize)
		{
			text.fontSize = fontSize;
			int size = fontSize;
			while (size > 10)
			{
				if (text.preferredWidth > text.rectTransform.sizeDelta.x)
				{
					text.fontSize -= 2;
					size = text.fontSize;
					continue;
				}
				break;
			}
		}

		public static int GetMaxNumber(enTableType tableType)
		{
			switch (tableType)
			{
			case enTableType.T24:
				return 24;
			case enTableType.T36:
				return 36;
			case enTableType.T50:
				return 50;
			default:
				return 24;
			}
		}

		/// <summary>
		/// Values below 1000, negatives included, are written in full. Larger ones are divided by
		/// 1000 with integer truncation before formatting, so 1999 is formatted as 1 with a k
		/// suffix. FormatThousands behaves the same.
		/// </summary>
		public static string GetKg(long value)
		{
			string result = string.Empty;
			if (value < 1000)
			{
				result = value.ToString();
			}
			else
			{
				value /= 1000;
				result = MoneyFormat.Format(value) + "k";
			}
			return result;
		}

		public static string FormatThousands(long value)
		{
			string result = string.Empty;
			if (value < 1000)
			{
				result = value.ToString();
			}
			else
			{
				value /= 1000;
				result = MoneyFormat.Format(value) + "k";
			}
			return result;
		}

		/// <summary>
		/// Binary search, so the array must be sorted ascending or numbers that are present can be
		/// missed, and an empty array returns false without looping. Example: finding 19 in the red
		/// 24 table checks index 5 (12), 8 (18), 10 (21), then 9 (19).
		/// </summary>
		private static bool FindNumInArray(int[] numbers, int number)
		{
			int low = 0;
			int high = numbers.Length - 1;
			while (low <= high)
			{
				int mid = (low + high) / 2;
				if (numbers[mid] == number)
				{
					return true;
				}
				if (numbers[mid] > number)
				{
					high = mid - 1;
				}
				else
				{
					low = mid + 1;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns half of the table's highest number, and unlike GetMaxNumber it gives -1 for
		/// unknown types; GetTableMidNum returns the same.
		/// </summary>
		public static int GetMidNumber(enTableType tableType)
		{
			if (tableType == enTableType.T24)
			{
				return 12;
			}
			if (tableType == enTableType.T36)
			{
				return 18;
			}
			if (tableType == enTableType.T50)
			{
				return 25;
			}
			return -1;
		}

		/// <summary>
		/// On T36, 12 or less gives 0, 13 to 24 gives 1 and anything higher gives 2. On T50 the
		/// groups run by tens, 0 to 9 giving 0 up to 40 to 49 giving 4, and 50 joins group 0;
		/// example: 37 gives 3. Other types give -1, and GetDozenOrHeadSlot matches this.
		/// </summary>
		public static int GetDozenOrHeadIndex(enTableType tableType, int number)
		{
			switch (tableType)
			{
			case enTableType.T36:
				if (number <= 12)
				{
					return 0;
				}
				if (number <= 24)
				{
					return 1;
				}
				return 2;
			case enTableType.T50:
				if ((0 <= number && number <= 9) || number == 50)
				{
					return 0;
				}
				if (number <= 19)
				{
					return 1;
				}
				if (number <= 29)
				{
					return 2;
				}
				if (number <= 39)
				{
					return 3;
				}
				if (number <= 49)
				{
					return 4;
				}
				return -1;
			default:
				return -1;
			}
		}

		public static int GetDozenOrHeadSlot(enTableType tableType, int number)
		{
			switch (tableType)
			{
			case enTableType.T36:
				if (number <= 12)
				{
					return 0;
				}
				if (number <= 24)
				{
					return 1;
				}
				return 2;
			case enTableType.T50:
				if ((0 <= number && number <= 9) || number == 50)
				{
					return 0;
				}
				if (number <= 19)
				{
					return 1;
				}
				if (number <= 29)
				{
					return 2;
				}
				if (number <= 39)
				{
					return 3;
				}
				if (number <= 49)
				{
					return 4;
				}
				return -1;
			default:
				return -1;
			}
		}

		/// <summary>
		/// Uses the remainder by 3, so 7 gives 0, 8 gives 1 and 9 gives 2. Only T50 returns -1;
		/// Get2To1Index matches this.
		/// </summary>
		public static int GetColumnIndex(enTableType tableType, int number)
		{
			if (tableType != enTableType.T50)
			{
				if (number % 3 == 1)
				{
					return 0;
				}
				if (number % 3 == 2)
				{
					return 1;
				}
				return 2;
			}
			return -1;
		}

		public static int GetTableMidNum(enTableType tableType)
		{
			if (tableType == enTableType.T24)
			{
				return 12;
			}
			if (tableType == enTableType.T36)
			{
				return 18;
			}
			if (tableType == enTableType.T50)
			{
				return 25;
			}
			return -1;
		}

		public static int Get2To1Index(enTableType tableType, int number)
		{
			if (tableType != enTableType.T50)
			{
				if (number % 3 == 1)
				{
					return 0;
				}
				if (number % 3 == 2)
				{
					return 1;
				}
				return 2;
			}
			return -1;
		}
	}
}
