/*
 * Turns a server card index into Resources assets and rank text. Every method first places the
 * index in one of four blocks of 13 to derive a rank and a suit suffix, then builds a Resources
 * path from them. The methods differ only in folder, in asset type, or in returning the rank as
 * text instead. Indices outside the blocks give null or an empty string.
 */
using UnityEngine;
using FenbeNex;
/// <summary>
/// 取图片
/// </summary>
public class CardImage
{
    //通过序号获取纹理 序号一般游戏服务器给予
    public static Texture GetCardByIdx(int idx)
    {
        Texture cardTexture = null;
        int num = 0; string face = string.Empty;
        // Indices come in four blocks of 13 with gaps of three: 1-13, 17-29, 33-45, 49-61. For
        // example 20 gives rank 4 with "_red", loading "Poker/4_red".
        if (idx >= 1 && idx <= 13) { num = idx; face = "_square"; }
        else if (idx >= 17 && idx <= 29) { num = idx - 16; face = "_red"; }
        else if (idx >= 33 && idx <= 45) { num = idx - 32; face = "_blossom"; }
        else if (idx >= 49 && idx <= 61) { num = idx - 48; face = "_black"; }
        else { num = 0; face = string.Empty; }

        // Any index outside the four blocks returns null without touching Resources.
        if (num == 0 || face.Length == 0)
        {
            // Gap indices such as 14, 15 and 16, as well as 0 or negatives, land here.
            return null;
        }

        // The as-cast gives null when no asset exists at the path or when the asset is not a
        // Texture.
        cardTexture = Resources.Load("Poker/"+num+face, typeof(Texture)) as Texture;
        return cardTexture;

    }
    //get poke spade,heart,clubs,diamonds
    public static string GetCardLabelTextByIdx(int idx)
    {
        string rankname = string.Empty;
        int num = 0;
        if (idx >= 1 && idx <= 13) { num = idx; }
        else if (idx >= 17 && idx <= 29) { num = idx - 16;}
        else if (idx >= 33 && idx <= 45) { num = idx - 32; }
        else if (idx >= 49 && idx <= 61) { num = idx - 48; }
        // Out-of-range indices leave num at 0 and return an empty string.
        if (num == 1) { rankname = "A"; }
        else if (num <= 10 && num > 1) { rankname = num.ToString(); }
        else if (num == 11) { rankname = "J"; }
        else if (num == 12) { rankname = "Q";  }
        else if (num == 13) { rankname = "K";  }
        // For example, 43 lies in the third block and 43 - 32 = 11, so the label is "J"; index 10
        // yields "10".
        return rankname;
    }

    //通过序号获取纹理 序号一般游戏服务器给予 --写大图文理
    public static Texture GetCardByIdx_Big(int idx)
    {
        Texture cardTexture = null;
        int num = 0; string face = string.Empty;
        if (idx >= 1 && idx <= 13) { num = idx; face = "_square"; }
        else if (idx >= 17 && idx <= 29) { num = idx - 16; face = "_red"; }
        else if (idx >= 33 && idx <= 45) { num = idx - 32; face = "_blossom"; }
        else if (idx >= 49 && idx <= 61) { num = idx - 48; face = "_black"; }
        else { num = 0; face = string.Empty; }

        if (num == 0 || face.Length == 0)
        {
            return null;
        }

        // Uses the same block arithmetic as GetCardByIdx but loads from the PokerBig folder; index
        // 1 loads "PokerBig/1_square".
        cardTexture = Resources.Load("PokerBig/" + num + face, typeof(Texture)) as Texture;
        return cardTexture;
    }

    //通过序号获取图片
    public static Sprite GetCardByIdx_Sprite(int idx)
    {
        Sprite cardSprite = null;
        int num = 0; string face = string.Empty;
        if (idx >= 1 && idx <= 13) { num = idx; face = "_square"; }
        else if (idx >= 17 && idx <= 29) { num = idx - 16; face = "_red"; }
        else if (idx >= 33 && idx <= 45) { num = idx - 32; face = "_blossom"; }
        else if (idx >= 49 && idx <= 61) { num = idx - 48; face = "_black"; }
        else { num = 0; face = string.Empty; }

        if (num == 0 || face.Length == 0)
        {
            return null;
        }

        // Uses the same path as GetCardByIdx but asks for a Sprite, so it returns null unless that
        // asset has one.
        cardSprite = Resources.Load("Poker/" + num + face, typeof(Sprite)) as Sprite;
        return cardSprite;
    }

    //get poke sprit花色
    public static Sprite GetCardByIdxSprite_Color(int idx)
    {
        string colorSign = string.Empty;
        // An index outside the blocks leaves colorSign empty, so the load path is just "Color/".
        if (idx >= 1 && idx <= 13) { colorSign = "tips_sign_flush3"; }
        else if (idx >= 17 && idx <= 29) { colorSign = "tips_sign_flush"; }
        else if (idx >= 33 && idx <= 45) { colorSign = "tips_sign_flush4"; }
        else if (idx >= 49 && idx <= 61) { colorSign = "tips_sign_flush2"; }


        // Each block picks one sign name; index 50 lies in 49-61 and loads
        // "Color/tips_sign_flush2".
        Sprite cardSprite = Resources.Load("Color/" + colorSign, typeof(Sprite)) as Sprite;
        return cardSprite;
    }
}
