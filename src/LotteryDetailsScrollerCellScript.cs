using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bet row of the bet details and bet history lists: number, stake, discount, amount paid and
/// odds, with the bet's status or, for a settled bet, its winnings.
/// </summary>
public class LotteryDetailsScrollerCellScript : MonoBehaviour
{
    [SerializeField]
    private Text txtNumber;
    [SerializeField]
    private Text txtBet;
    [SerializeField]
    private Text txtDisc;
    [SerializeField]
    private Text txtPay;
    [SerializeField]
    private Text txtOdds;
    [SerializeField]
    private Text txtStatus;

    public void setBet(LotteryProto.oneBet bet, string status)
    {
        txtNumber.text = bet.betNumber;
        txtBet.text = MoneyFormat.Format(bet.betJetton);
        txtDisc.text = MoneyFormat.Format(bet.betJetton - bet.betActualJetton);
        txtPay.text = MoneyFormat.Format(bet.betActualJetton);
        WriteAllCoinData.WriteToMulTiple(txtOdds, bet.odds);
        txtStatus.text = status;
    }

    /// <summary>
    /// A settled bet of the history; win is in ten-thousandths of a coin. isTrend shows the
    /// winnings, otherwise the row shows "LOSE" for a bet that won nothing.
    /// </summary>
    public void setMove(ClientProto.oneBetHistory_Lottery bet, int roomType, bool isTrend, bool isGame)
    {
        txtNumber.text = bet.betNumber;
        txtBet.text = MoneyFormat.Format(bet.betJetton);
        txtDisc.text = MoneyFormat.Format(bet.betJetton - bet.actualBetJetton);
        txtPay.text = MoneyFormat.Format(bet.actualBetJetton);
        WriteAllCoinData.WriteToMulTiple(txtOdds, bet.odds);
        txtStatus.text = bet.win > 0 ? MoneyFormat.Format(bet.win / 10000) : (isTrend ? "0" : "LOSE");
    }
}
