using UnityEngine;

/// <summary>
/// Seven Poker's card view: normal cards or the sport view (corner art by power); and the chips
/// page the user bar opens to buy (call in) or sell (call out) chips.
/// </summary>
public partial class UIGame6Root
{
    public enum E_GameType
    {
        Normal = 0,
        SPROT = 1,
    }

    // The page's cur_type: 2 (coins out of the wallet) buys chips with cash, 1 turns chips back
    // into coins.
    public enum ConverType
    {
        PurchasePanel = 1,
        WithdrawPanel = 2,
    }

    /// <summary>
    /// Opens the chips page: buying chips is bounded by the cash, selling them by the chips on the
    /// table.
    /// </summary>
    public void ShowCoinPanel(ConverType type)
    {
        GameObject page = UIManager.OpenPage(Game6.UIGame6Config.S_GAME6_CHIPSPAGE, false);
        if (page == null)
        {
            return;
        }
        long value = type == ConverType.WithdrawPanel ? CashMaxValue : CurBetCount;
        page.GetComponent<Game6.UIGame6ButChipsPage>().OpenBuyChipPage(CurCoin2Cash, CanCallInVal, value, (int)type);
    }

    public int GetLogicSeq()
    {
        return GetCurLogicSeq();
    }

    /// <summary>The broadcast frame the lobby marquee asked for (the part of a game-6 message after '^').</summary>
    public string CurBroadcastFrame { get; private set; }

    public void SwitchBroadcastFrame(string frame)
    {
        CurBroadcastFrame = frame;
    }

    public void OnBroadcast(string frame)
    {
        SwitchBroadcastFrame(frame);
    }
}
