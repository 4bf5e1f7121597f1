/// <summary>
/// The cashier (bank) page of the vertical layout (every caller passes isUseDailyData false).
/// </summary>
public class UIBankPageForVertical : UIBankGartaroPageForVertical
{
    public override void OpenBankPage(bool isLoadMoreData, bool isGoldAble = true, string gameId = "")
    {
        base.OpenBankPage(isLoadMoreData, isGoldAble, gameId);
    }

    public void OpenBankPage(bool isLoadMoreData, bool isGoldAble, string gameId, bool isUseDailyData)
    {
        OpenBankPage(isLoadMoreData, isGoldAble, gameId);
    }
}
