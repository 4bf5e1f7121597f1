/// <summary>
/// The cashier (bank) page the lobby and the tables open: the withdraw page, with its balance,
/// withdraw form and history.
/// </summary>
public class UIBankPage : UIBankGartaroPage
{
    public override void OpenBankPage(bool isLoadMoreData, bool isGoldAble = true, string gameId = "")
    {
        base.OpenBankPage(isLoadMoreData, isGoldAble, gameId);
    }
}
