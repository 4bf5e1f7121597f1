/// <summary>
/// A store purchase the server credited (posted with MSG_TYPE.SVR_S2C_BUY_RESULT): the price shown
/// and the chips added.
/// </summary>
public class SPluginData
{
    public string productPrice;
    public int buyGoldNum;
}
