using System;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
/// <summary>
/// One row of the 3D combination list (Game3Combinations): its index, number, stake and
/// discounted subtotal; the delete button reports the row's index through clearD.
/// </summary>
public class Game3Item : MonoBehaviour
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

    /// <summary>The room's discount of a listed number's kind: 4D (four digits), 2D (two digits and F, M or R) or 3D.</summary>
    public static int Disc(string number, oneRoom room)
    {
        return number.Length == 4 ? room.disc.disc_4d : number.IndexOfAny(new[] { 'F', 'M', 'R' }) > 0 ? room.disc.disc_2d : room.disc.disc_3d;
    }

    /// <summary>Shows row dataId: its number, the stake, and the stake less its kind's discount.</summary>
    public void InitD(int dataId, string curBet, string number, oneRoom room)
    {
        curItemId = dataId;
        gameObject.SetActive(true);
        textTitle.text = (dataId + 1) + ".";
        textNum.text = number;
        long bet = string.IsNullOrEmpty(curBet) ? 0 : long.Parse(curBet) * room.multiple;
        textBet.text = MoneyFormat.Format(bet);
        textSub.text = MoneyFormat.Format(bet - bet * Disc(number, room) / 10000);
    }
}
