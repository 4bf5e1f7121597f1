/// <summary>
/// The special hands of Domino QiuQiu, read from the four cards (each card is tens|units pips):
/// six gods (every card holds six pips), twin series (four doubles), small series (all pips 9 or
/// fewer) and big series (all pips 39 or more). Their numbers are the result types the table
/// shows (2 big, 3 small, 4 twin, 5 six gods; 0 none).
/// </summary>
public static class PokerTypeHelper
{
    public static int GetSpecialType(int[] cards)
    {
        if (cards == null || cards.Length != 4)
        {
            return 0;
        }
        int total = 0;
        bool sixGods = true;
        bool twins = true;
        for (int i = 0; i < cards.Length; i++)
        {
            int high = cards[i] / 10 % 10;
            int low = cards[i] % 10;
            total += high + low;
            sixGods &= high + low == 6;
            twins &= high == low;
        }
        if (sixGods)
        {
            return 5;
        }
        if (twins)
        {
            return 4;
        }
        if (total <= 9)
        {
            return 3;
        }
        if (total >= 39)
        {
            return 2;
        }
        return 0;
    }

    /// <summary>A card's name: its two pip counts ("6|4").</summary>
    public static string GetPokeName(int card)
    {
        return card / 10 % 10 + "|" + card % 10;
    }

    /// <summary>The name of the hand's special type, or an empty string for a plain hand.</summary>
    public static string GetSpecialWinText(int[] cards)
    {
        switch (GetSpecialType(cards))
        {
            case 2:
                return RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES);
            case 3:
                return RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
            case 4:
                return RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
            case 5:
                return RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD);
        }
        return string.Empty;
    }
}
