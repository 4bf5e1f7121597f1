/*
 * Maps integer card ids to card art and rank labels. Each block of 13 ids encodes a suit group and
 * a rank from 1 to 13: ids 1–13 give "_square", 17–29 "_red", 33–45 "_blossom" and 49–61 "_black".
 * The rank is found by subtracting 0, 16, 32 or 48. The image getters load
 * "<folder>/<rank><suffix>" through Resources.Load, and several differ only in the folder or the
 * asset type they request.
 */
using UnityEngine;

public class PokerHelper {
    /// <summary>
    /// Loads the small card art as a Sprite; e.g. id 20 falls in 17–29, gives rank 4 and loads
    /// "Poker/4_red".
    /// </summary>
    public static Sprite GetPokerSpriteById(int poker)
    {
        Sprite sprite = null;

        int lastNum = 0;
        string strColor = string.Empty;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
            strColor = "_square";
        }
        else if (poker >= 17 && poker <= 29)
        {
            // Subtracting 16 maps 17–29 onto ranks 1–13, e.g. 29 becomes 13.
            lastNum = poker - 16;
            strColor = "_red";
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;
            strColor = "_blossom";

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
            strColor = "_black";

        }

        // Ids that match no range return here before any load: 0, 14–16, 30–32, 46–48, 62 and
        // above, and negatives, all of which leave lastNum at 0.
        if (lastNum == 0 || strColor.Length == 0)
        {
            return null;
        }

        // The as cast yields null instead of throwing if the loaded object is not a Sprite.
        sprite = Resources.Load("Poker/" + lastNum + strColor, typeof(Sprite)) as Sprite;
        return sprite;
    }

    /// <summary>
    /// Same decoding as GetPokerSpriteById, but loads a Texture from the "PokerBig" folder; e.g. id
    /// 61 gives rank 13 and "PokerBig/13_black".
    /// </summary>
    public static Texture GetPokerBottomSpriteById(int poker)
    {
        Texture sprite = null;

        int lastNum = 0;
        string strColor = string.Empty;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
            strColor = "_square";
        }
        else if (poker >= 17 && poker <= 29)
        {
            lastNum = poker - 16;
            strColor = "_red";
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;
            strColor = "_blossom";

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
            strColor = "_black";
        }

        if (lastNum == 0 || strColor.Length == 0)
        {
            return null;
        }

        sprite = Resources.Load("PokerBig/" + lastNum + strColor, typeof(Texture)) as Texture;
        return sprite;
    }

    /// <summary>
    /// Forwards to GetPokerBottomSpriteById, so it returns the same PokerBig texture.
    /// </summary>
    public static Texture GetPokerBigTextureById(int poker)
    {
        return GetPokerBottomSpriteById(poker);
    }

    /// <summary>
    /// Loads from the "Poker" folder like GetPokerSpriteById, but asks for a Texture rather than a
    /// Sprite.
    /// </summary>
    public static Texture GetPokerOriBottomIconById(int poker)
    {
        Texture sprite = null;

        int lastNum = 0;
        string strColor = string.Empty;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
            strColor = "_square";
        }
        else if (poker >= 17 && poker <= 29)
        {
            lastNum = poker - 16;
            strColor = "_red";
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;
            strColor = "_blossom";

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
            strColor = "_black";
        }

        if (lastNum == 0 || strColor.Length == 0)
        {
            return null;
        }

        sprite = Resources.Load("Poker/" + lastNum + strColor, typeof(Texture)) as Texture;
        return sprite;
    }
    /// <summary>
    /// Turns the rank into a label: 1 is "A", 2–10 their digits, 11 "J", 12 "Q" and 13 "K"; e.g. id
    /// 43 gives rank 11 and "J". An id outside every range keeps rank 0 and returns an empty
    /// string.
    /// </summary>
    public static string GetPokerOriBottomTextById(int poker)
    {
        string word = string.Empty;

        int lastNum = 0;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
        }
        else if (poker >= 17 && poker <= 29)
        {
            lastNum = poker - 16;
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
        }

        if (lastNum == 1)
        {
            word = "A";
        }
        else if (lastNum <= 10 && lastNum > 1)
        {
            word = lastNum.ToString();
        }
        else if (lastNum == 11)
        {
            word = "J";
        }
        else if (lastNum == 12)
        {
            word = "Q";
        }
        else if (lastNum == 13)
        {
            word = "K";
        }
        return word;
    }

    /// <summary>
    /// Picks a per-suit sign sprite from "Color": 1–13 use tips_sign_flush3, 17–29 tips_sign_flush,
    /// 33–45 tips_sign_flush4 and 49–61 tips_sign_flush2. Unlike the card getters there is no early
    /// return, so an out-of-range id still calls Resources.Load with the bare "Color/" path.
    /// </summary>
    public static Sprite GetPokerOriBottomFlushById(int poker)
    {
        string bundleName = string.Empty;
        if (poker >= 1 && poker <= 13)
        {
            bundleName = "tips_sign_flush3";
        }
        else if (poker >= 17 && poker <= 29)
        {
            bundleName = "tips_sign_flush";
        }
        else if (poker >= 33 && poker <= 45)
        {
            bundleName = "tips_sign_flush4";
        }
        else if (poker >= 49 && poker <= 61)
        {
            bundleName = "tips_sign_flush2";
        }
        return Resources.Load("Color/" + bundleName, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Same rank-to-label rules as GetPokerOriBottomTextById; e.g. id 49 gives rank 1 and "A".
    /// </summary>
    public static string GetPokerBigBottomTextById(int poker)
    {
        string word = string.Empty;

        int lastNum = 0;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
        }
        else if (poker >= 17 && poker <= 29)
        {
            lastNum = poker - 16;
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
        }

        if (lastNum == 1)
        {
            word = "A";
        }
        else if (lastNum <= 10 && lastNum > 1)
        {
            word = lastNum.ToString();
        }
        else if (lastNum == 11)
        {
            word = "J";
        }
        else if (lastNum == 12)
        {
            word = "Q";
        }
        else if (lastNum == 13)
        {
            word = "K";
        }
        return word;
    }

    /// <summary>
    /// Same suit-to-sign mapping and loading as GetPokerOriBottomFlushById.
    /// </summary>
    public static Sprite GetPokerBottomFlushById(int poker)
    {
        string bundleName = string.Empty;
        if (poker >= 1 && poker <= 13)
        {
            bundleName = "tips_sign_flush3";
        }
        else if (poker >= 17 && poker <= 29)
        {
            bundleName = "tips_sign_flush";
        }
        else if (poker >= 33 && poker <= 45)
        {
            bundleName = "tips_sign_flush4";
        }
        else if (poker >= 49 && poker <= 61)
        {
            bundleName = "tips_sign_flush2";
        }

        return Resources.Load("Color/" + bundleName, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// Same decoding and path as GetPokerOriBottomIconById, returning the "Poker" asset as a
    /// Texture or null for an id outside the ranges.
    /// </summary>
    public static Texture GetPokerSpriteById2(int poker)
    {
        Texture sprite = null;

        int lastNum = 0;
        string strColor = string.Empty;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
            strColor = "_square";
        }
        else if (poker >= 17 && poker <= 29)
        {
            lastNum = poker - 16;
            strColor = "_red";
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;
            strColor = "_blossom";

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
            strColor = "_black";



        }

        if (lastNum == 0 || strColor.Length == 0)
        {
            return null;
        }

        sprite = Resources.Load("Poker/" + lastNum + strColor, typeof(Texture)) as Texture;
        return sprite;
    }

    /// <summary>
    /// Same as GetPokerSpriteById: loads "Poker/&lt;rank&gt;&lt;suffix&gt;" as a Sprite, or returns
    /// null for an id outside the ranges.
    /// </summary>
    public static Sprite GetPokerSpriteById3(int poker)
    {
        Sprite sprite = null;

        int lastNum = 0;
        string strColor = string.Empty;

        if (poker >= 1 && poker <= 13)
        {
            lastNum = poker;
            strColor = "_square";
        }
        else if (poker >= 17 && poker <= 29)
        {
            lastNum = poker - 16;
            strColor = "_red";
        }
        else if (poker >= 33 && poker <= 45)
        {
            lastNum = poker - 32;
            strColor = "_blossom";

        }
        else if (poker >= 49 && poker <= 61)
        {
            lastNum = poker - 48;
            strColor = "_black";
        }

        if (lastNum == 0 || strColor.Length == 0)
        {
            return null;
        }

        sprite = Resources.Load("Poker/" + lastNum + strColor, typeof(Sprite)) as Sprite;
        return sprite;
    }
}
