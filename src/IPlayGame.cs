/// <summary>
/// One option row of the quick-bet panel (Game16QuickBet): the rows Game16Item1..5 each give
/// the bet type and odds of their chosen option, clear their selection and take their index.
/// </summary>
public interface IPlayGame
{
    int GetBetType();
    float GetOdds();
    void CloseUI();
    void BindItemId(int itemId);
}
