/*
 * Turns an integer card code into a rank and suit and then into resources or text. The codes fall
 * in four bands, each holding ranks 1 to 13. Codes 1-13 map to "_square", 17-29 to "_red", 33-45
 * to "_blossom" and 49-61 to "_black". The rank is the code minus 0, 16, 32 or 48. Every method
 * repeats this same band check.
 */
using UnityEngine;
public class PokerCardUtil
{
	/// <summary>
	/// The path is "Poker/" + rank + suit; for example 18 gives "Poker/2_red". Codes outside the
	/// bands return null.
	/// </summary>
	public static Texture LoadCardTexture(int card)
	{
		Texture result = null;
		int num = 0;
		string str = string.Empty;
		if (card >= 49 && card <= 61)
		{
			num = card - 48;
			str = "_black";
		}
		else if (card >= 33 && card <= 45)
		{
			num = card - 32;
			str = "_blossom";
		}
		else if (card >= 17 && card <= 29)
		{
			num = card - 16;
			str = "_red";
		}
		else if (card >= 1 && card <= 13)
		{
			num = card;
			str = "_square";
		}
		// An unmapped code leaves num at 0 and str empty, so the load is skipped.
		if (num != 0 && str.Length != 0)
		{
			result = (Resources.Load("Poker/" + num + str, typeof(Texture)) as Texture);
		}
		return result;
	}

	public static Sprite LoadCardSprite(int card)
	{
		Sprite result = null;
		int num = 0;
		string str = string.Empty;
		if (card >= 49 && card <= 61)
		{
			num = card - 48;
			str = "_black";
		}
		else if (card >= 33 && card <= 45)
		{
			num = card - 32;
			str = "_blossom";
		}
		else if (card >= 17 && card <= 29)
		{
			num = card - 16;
			str = "_red";
		}
		else if (card >= 1 && card <= 13)
		{
			num = card;
			str = "_square";
		}
		if (num != 0 && str.Length != 0)
		{
			result = (Resources.Load("Poker/" + num + str, typeof(Sprite)) as Sprite);
		}
		return result;
	}

	/// <summary>
	/// This matches LoadCardTexture except that it reads from the "PokerBig/" folder.
	/// </summary>
	public static Texture LoadBigCardTexture(int card)
	{
		Texture result = null;
		int num = 0;
		string str = string.Empty;
		if (card >= 49 && card <= 61)
		{
			num = card - 48;
			str = "_black";
		}
		else if (card >= 33 && card <= 45)
		{
			num = card - 32;
			str = "_blossom";
		}
		else if (card >= 17 && card <= 29)
		{
			num = card - 16;
			str = "_red";
		}
		else if (card >= 1 && card <= 13)
		{
			num = card;
			str = "_square";
		}
		if (num != 0 && str.Length != 0)
		{
			result = (Resources.Load("PokerBig/" + num + str, typeof(Texture)) as Texture);
		}
		return result;
	}

	/// <summary>
	/// Picks one of four suit sprites under "Color/" by band. An unmapped code still calls
	/// Resources.Load with the bare "Color/" path.
	/// </summary>
	public static Sprite LoadSuitSprite(int card)
	{
		string text = string.Empty;
		if (card >= 49 && card <= 61)
		{
			text = "tips_sign_flush2";
		}
		else if (card >= 33 && card <= 45)
		{
			text = "tips_sign_flush4";
		}
		else if (card >= 17 && card <= 29)
		{
			text = "tips_sign_flush";
		}
		else if (card >= 1 && card <= 13)
		{
			text = "tips_sign_flush3";
		}
		return Resources.Load("Color/" + text, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Returns A for rank 1, the digits for 2-10, and J, Q and K for 11-13. For example 59 becomes
	/// 11 and gives "J"; an unmapped code has rank 0 and yields an empty string.
	/// </summary>
	public static string GetCardRankText(int card)
	{
		string result = string.Empty;
		int num = 0;
		if (card >= 49 && card <= 61)
		{
			num = card - 48;
		}
		else if (card >= 33 && card <= 45)
		{
			num = card - 32;
		}
		else if (card >= 17 && card <= 29)
		{
			num = card - 16;
		}
		else if (card >= 1 && card <= 13)
		{
			num = card;
		}
		if (num == 1)
		{
			result = "A";
		}
		else if (num <= 10 && num > 1)
		{
			result = num.ToString();
		}
		else if (num == 11)
		{
			result = "J";
		}
		else if (num == 12)
		{
			result = "Q";
		}
		else if (num == 13)
		{
			result = "K";
		}
		return result;
	}
}
