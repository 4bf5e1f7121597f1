using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One transaction row: date, reference, draw, stake paid, winnings and the balance after it.
/// </summary>
public class UIGame40HisTransItem : MonoBehaviour
{
    [SerializeField]
    private Text txtDate;
    [SerializeField]
    private Text txtRef;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtBet;
    [SerializeField]
    private Text txtWin;
    [SerializeField]
    private Text txtBalance;

    public void SetMove(oneMoveListHistory_Lottery move)
    {
        long bet = 0;
        long win = 0;
        for (int i = 0; move.betDetail != null && i < move.betDetail.Length; i++)
        {
            bet += move.betDetail[i].actualBetJetton;
            win += move.betDetail[i].win / 10000;
        }
        txtDate.text = move.date;
        txtRef.text = move.strRef;
        txtTitle.text = WriteAllCoinData.GetTurnNumPeriod(move.countryType) + " " + WriteAllCoinData.GetNamePeriod(move.roomType) + "-" + move.periode;
        txtBet.text = MoneyFormat.Format(bet);
        txtWin.text = MoneyFormat.Format(win);
        txtBalance.text = MoneyFormat.Format(move.balance);
    }
}
