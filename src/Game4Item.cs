using System;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
/// <summary>
/// One row of the 2D combination list (Game4DDCOMBINATIONS): its index, number, bet kind, stake
/// and discounted subtotal; the delete button reports the row's index through clearD.
/// </summary>
public class Game4Item : MonoBehaviour
{
    public int curItemId = -1;
    public event Action<int> clearD;

    [SerializeField]
    private Text textTitle;
    [SerializeField]
    private Text textNum;
    [SerializeField]
    private Text textBet;
    [SerializeField]
    private Text textSub;
    [SerializeField]
    private Button btnDelete;

    void Awake()
    {
        btnDelete.onClick.AddListener(() => { if (clearD != null) clearD(curItemId); });
    }

    public void disPlayGameMessage(int dataId, string curBet, string number, int betKind, oneRoom room)
    {
        curItemId = dataId;
        gameObject.SetActive(true);
        textTitle.text = (dataId + 1) + ".";
        textNum.text = number;
        long bet = string.IsNullOrEmpty(curBet) ? 0 : long.Parse(curBet) * room.multiple;
        textBet.text = MoneyFormat.Format(bet);
        textSub.text = MoneyFormat.Format((long)(bet * (1 - room.disc.disc_2d / 10000f)));
    }
}
