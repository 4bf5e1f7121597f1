using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the winning numbers page: the draw's date, period and its three prize numbers; its
/// buttons open the draw's categories and its winners.
/// </summary>
public class NumberItem : MonoBehaviour
{
    [SerializeField]
    private Text txtDate;
    [SerializeField]
    private Text txtPeriode;
    [SerializeField]
    private Text txtNumber;

    [SerializeField]
    private Button btnData;
    [SerializeField]
    private Button btnWinners;

    public winNumber_Lottery data;

    void Awake()
    {
        btnData.onClick.AddListener(OnClickData);
        btnWinners.onClick.AddListener(OnClickWinners);
    }

    // The draw's categories ("LotteryNumbarData").
    void OnClickData()
    {
        GameObject go = UIManager.OpenPage(UIManager.LotteryNumbarData, false);
        if (go != null)
        {
            go.GetComponent<UIGame40LotteryNumberData>().SetData(data);
        }
    }

    // The draw's winners ("LotteryNumbarDetails"), asked of the server.
    void OnClickWinners()
    {
        GameObject go = UIManager.OpenPage(UIManager.LotteryNumbarDetails, false);
        if (go != null)
        {
            go.GetComponent<UIGame40LotteryNumberDetails>().QueryWinnerDetailBtn(data.periode, data.countryType);
        }
    }

    public void SetNumber(winNumber_Lottery number)
    {
        data = number;
        txtDate.text = number.date;
        txtPeriode.text = WriteAllCoinData.GetTurnNumPeriod(number.countryType) + "-" + number.periode;
        txtNumber.text = string.IsNullOrEmpty(number.number2st) ? number.number1st : number.number1st + "/" + number.number2st + "/" + number.number3st;
    }
}
