/*
 * Classifies a four-card hand by splitting each card value into a tens digit and a units digit,
 * then testing rules in a fixed priority order. GetCardType returns the language key of the first
 * rule that matches, and GetCardTypeName turns that key into localized text. Every call overwrites
 * the shared static digit table, so the rule properties always read the hand that GetCardType last
 * loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardTypeJudgeLogic
{
	private static List<int> mCardList = new List<int>();

	private static List<int> mFirstList = new List<int>();

	private static List<int> mSecondList = new List<int>();

	//每张牌的两个点数 [牌序号, 0:十位 1:个位]
	private static int[,] mCardPoints = new int[4, 2];

	/// <summary>
	/// 获取牌型的本地化名称
	/// </summary>
	public static string GetCardTypeName(int[] cards)
	{
		// Only four-card hands are classified; any other count logs an error and yields an empty
		// name.
		if (cards.Length != 4)
		{
			Debug.LogError("CardTypeJudgeLogic : Error cards count: " + cards.Length);
			return string.Empty;
		}
		LanguageId cardType = GetCardType(cards);
		// KEY_NONE means no rule matched, so no text lookup is made.
		if (cardType == LanguageId.KEY_NONE)
		{
			return string.Empty;
		}
		return MonoSingleton<LocManager>.GetInstance().GetText(cardType);
	}

	/// <summary>
	/// 判断牌型
	/// </summary>
	public static LanguageId GetCardType(int[] cards)
	{
		// Reset the shared table so no digits from the previous hand remain.
		for (int i = 0; i < 4; i++)
		{
			mCardPoints[i, 1] = 0;
			mCardPoints[i, 0] = 0;
		}
		mCardList.Clear();
		mFirstList.Clear();
		mSecondList.Clear();
		if (cards != null)
		{
			for (int i = 0; i < cards.Length; i++)
			{
				mCardList.Add(cards[i]);
			}
		}
		for (int i = 0; i < 4; i++)
		{
			// Only the last two decimal digits count: 46 gives tens 4 and units 6, and 123 gives 2
			// and 3.
			mCardPoints[i, 1] = cards[i] % 10;
			mCardPoints[i, 0] = cards[i] / 10 % 10;
		}
		// The first match wins, so order matters: 33,33,33,33 fits both six god (3+3) and twin
		// series, but it is reported as six god.
		if (IsSixGod)
		{
			return LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD;
		}
		if (IsTwinSeries)
		{
			return LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
		}
		if (IsBigSeries)
		{
			return LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES;
		}
		if (IsSmallSeries)
		{
			return LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES;
		}
		return LanguageId.KEY_NONE;
	}

	//点数总和，skipEmpty 为真时跳过两面都为零的牌
	private static int GetPointSum(bool skipEmpty)
	{
		int sum = 0;
		for (int i = 0; i < 4; i++)
		{
			// Each counted card adds both of its digits.
			if (mCardPoints[i, 0] == 0 && mCardPoints[i, 1] == 0 && skipEmpty)
			{
				continue;
			}
			sum += mCardPoints[i, 0] + mCardPoints[i, 1];
		}
		return sum;
	}

	//每张牌两面之和都为6
	private static bool IsSixGod
	{
		get
		{
			for (int i = 0; i < 4; i++)
			{
				if (mCardPoints[i, 0] + mCardPoints[i, 1] != 6)
				{
					return false;
				}
			}
			return true;
		}
	}

	//每张牌两面相同
	private static bool IsTwinSeries
	{
		get
		{
			for (int i = 0; i < 4; i++)
			{
				if (mCardPoints[i, 0] != mCardPoints[i, 1])
				{
					return false;
				}
			}
			return true;
		}
	}

	private static bool IsBigSeries
	{
		get
		{
			// Big series needs a digit total of at least 39 out of a possible 72: 55,55,55,54
			// gives 10+10+10+9 = 39.
			return GetPointSum(true) >= 39;
		}
	}

	private static bool IsSmallSeries
	{
		get
		{
			// Small series needs a digit total of at most 9: 10,20,21,11 gives 1+2+3+2 = 8.
			return GetPointSum(false) <= 9;
		}
	}

	//每两张牌点数和的个位都为9
	private static bool IsNineSeries
	{
		get
		{
			// Cards are paired as (0,1) and (2,3), and the sum is reset after each pair: 45 with
			// 55 gives 9+10 = 19, which ends in 9.
			int sum = 0;
			for (int i = 0; i < 4; i++)
			{
				sum += mCardPoints[i, 0] + mCardPoints[i, 1];
				if (i % 2 != 0)
				{
					if (sum % 10 != 9)
					{
						return false;
					}
					sum = 0;
				}
			}
			return true;
		}
	}
}
