using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the winning numbers page: the draw's date, period and its three prize numbers.
/// </summary>
public class NumberItem : MonoBehaviour
{
    [SerializeField]
    private Text txtDate;
    [SerializeField]
    private Text txtPeriode;
    [SerializeField]
    private Text txtNumber;

    public winNumber_Lottery data;

    public void hlj(winNumber_Lottery number)
    {
        data = number;
        txtDate.text = number.date;
        txtPeriode.text = WriteAllCoinData.GetTurnNumPeriod(number.countryType) + "-" + number.periode;
        txtNumber.text = string.IsNullOrEmpty(number.number2st) ? number.number1st : number.number1st + "/" + number.number2st + "/" + number.number3st;
    }
}
