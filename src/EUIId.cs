/// <summary>
/// Ids of the player-bar panels (UIPlayerInfo.CurId): the USDT panel shows coins in dollars.
/// </summary>
public enum EUIId
{
    None = 0,
    UICoinUsdtPanel = 1,
}
