/*
 * Static and instance helpers that write numbers and names into UI Text objects, or return display
 * strings, for the lottery screens. Coin amounts pass through MoneyFormat.Format, while odds
 * stored as integers in ten-thousandths are divided by 10000 before printing. Two switch-based
 * lookups map small integer codes to market names and bet-type names, and neither throws on an
 * unknown code.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteAllCoinData : MonoBehaviour
{

    #region//写入接口

    /// <summary>
    /// Replaces any text already in the Text with the formatted amount; WriteCoinInfo below does
    /// the same.
    /// </summary>
    public static void WriteBarrage(Text Tex, long coin)
    {
        Tex.text = MoneyFormat.Format(coin);
    }

    public static void WriteCoinInfo(Text Tex, long coin)
    {
        Tex.text = MoneyFormat.Format(coin);
    }

    #endregion
    #region//彩池笔记专用
    /// <summary>
    /// 小数点3位 数数字
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="info"></param>
    public static void WriteCoinInfo3F(Text tex, int info)
    {
        // Divides by 10000 and always prints three decimals using the current culture's separator,
        // e.g. 25000 gives "2.500" and 12 gives "0.001".
        tex.text = (info / 10000f).ToString("f3");
    }
    #endregion
    /// <summary>
    /// 写进UI
    /// </summary>
    /// <param name="notes"></param>
    /// <param name="play"></param>
    /// <param name="roll"></param>
    /// <param name="ocoin"></param>
    /// <param name="pcoin"></param>
    /// <param name="mcoin"></param>
    public void WriteAllCoinInfo(Text notes, Text play, Text roll, long ocoin, long pcoin, long mcoin)
    {
        // Each amount goes to its own field in argument order: ocoin to notes, pcoin to play,
        // mcoin to roll.
        notes.text = MoneyFormat.Format(ocoin);
        play.text = MoneyFormat.Format(pcoin);
        roll.text = MoneyFormat.Format(mcoin);

    }

    #region//GameName专用
    /// <summary>
    /// 读取期数使用
    /// </summary>
    /// <param name="roundnum"></param>
    /// <returns></returns>
    public static string GetTurnNumPeriod(int roundnum)
    {
        // Codes 1 to 6 map to market names; any other code returns an empty string.
        string roundStrName = string.Empty;

        switch (roundnum)
        {
            case 3:
                roundStrName = "CHINA4D";
                break;
            case 1:
                roundStrName = "INDOLOTERE 11.30";
                break;
            case 2:
                roundStrName = "KOREA";
                break;
            case 4:
                roundStrName = "SINGAPORE";
                break;
            case 5:
                roundStrName = "SINGAPORE49";
                break;
            case 6:
                roundStrName = "INDOLOTERE 17.30";
                break;
            default:
                break;
        }

        return roundStrName;
    }

    #region//直播相关
    /// <summary>
    /// 读取游戏GameName
    /// </summary>
    /// <param name="roundnum"></param>
    /// <returns></returns>
    public static string GetNamePeriod(int roundnum)
    {
        // Starting from the base label means code 0 and any unmatched code both return "4D/3D/2D",
        // the same as code 1.
        string roundStrName = "4D/3D/2D";
        switch (roundnum)
        {
            case 0:


                break;

            case 1:
                roundStrName = "4D/3D/2D";

                break;
            case 2:
                roundStrName = "4D/3D/2D SPECIAL";

                break;
            case 3:
                roundStrName = "COLOK JITU";

                break;
            case 4:
                roundStrName = "COLOK BEBAS";

                break;
            case 5:
                roundStrName = "COLOK BEBAS 2D";

                break;
            case 6:
                roundStrName = "COLOK NAGA";

                break;
            case 7:
                roundStrName = "SHIO";

                break;
            case 8:
                roundStrName = "TENGAH TEPI";

                break;
            case 9:
                roundStrName = "DASAR";

                break;
            case 10:
                roundStrName = "50-50";
                break;
            case 11:
                roundStrName = "SILANG HOMO";
                break;
            case 12:
                roundStrName = "KEMBANG KEMPIS";
                break;
            case 13:
                roundStrName = "KOMBINASI";
                break;
            case 14:
                roundStrName = "QUICK BET";
                break;
            default:
                break;
        }

        return roundStrName;
    }

    /// <summary>
    /// 获取房间赔率
    /// </summary>
    /// <param name="mType"></param>
    /// <returns></returns>
    public static LotteryProto.roomOdds GetMulTipleData(int mType, int RoomKindID)
    {
        // Returns a newly constructed roomOdds on every call, so callers never share one instance.
        LotteryProto.roomOdds data = new LotteryProto.roomOdds();

        return data;
    }

    /// <summary>
    /// 倍率 as a plain number (ten-thousandths: 25000 gives "2.5"), which the quick-bet rows read back with float.Parse
    /// </summary>
    public static void WriteNum(Text tex, int info)
    {
        tex.text = (info / 10000f).ToString();
    }

    /// <summary>
    /// 倍率
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="info"></param>
    public static void WriteToMulTiple(Text tex, int info)
    {

        // Formats the ratio with float.ToString in the current culture and appends "x", e.g. 25000
        // gives "2.5x" and 15000 gives "1.5x".
        string value = (info / 10000f).ToString();
        if (value.Length > 5)
        {
            tex.text = value + "x";
        }
        else
        {
            tex.text = info / 10000f + "x";
        }

        // Alignment is forced to centre on every call, overriding the Text's own setting.
        tex.alignment = TextAnchor.MiddleCenter;
    }

    #endregion
    #endregion
}
