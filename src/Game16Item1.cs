/*
 * A quick-bet row of four buttons in which at most one option is marked. Clicking an unmarked
 * option calls the root's SubmitBet, RecoverCoin and UpdateNowPay, then marks that option and
 * records its bet code and odds. Clicking the marked option again clears it and calls CancelBet.
 * UpdateOdds must run first: it sets the row index used in the bet code and fills the odds texts
 * that SelectType parses. GetBetType and GetOdds report the current choice, and CloseUI clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
/// <summary>
/// One 50-50 row of the quick-bet panel (room type 10): four options, codes 801+4n .. 804+4n for
/// row n, as Game16Item4 does for its rows.
/// </summary>
public class Game16Item1 : MonoBehaviour, IPlayGame
{
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    private int curItemId;
    private int betType;
    private int itemId;
    private float odds;
    private int typeLast = -1;

    void Start()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // This copies i for the closure. Capturing i itself would make every button pass
            // toogleType.Length once the loop ends.
            int id = i;
            toogleType[i].onClick.AddListener(() => SelectType(id));
        }
    }

    private void SelectType(int id)
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            if (id != i)
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
                continue;
            }
            if (typeLast == id)
            {
                typeLast = -1;
                toogleType[id].transform.Find("Image").gameObject.SetActive(false);
                betType = 0;
                odds = 0;
                UIGame40Root.GetInstance().CancelBet();
            }
            else
            {
                // the root's calls first: choosing the row closes the page's last row, this one too
                UIGame40Root.GetInstance().SubmitBet();
                UIGame40Root.GetInstance().RecoverCoin(curItemId);
                UIGame40Root.GetInstance().UpdateNowPay();
                typeLast = id;
                toogleType[id].transform.Find("Image").gameObject.SetActive(true);
                // For row 2 and option 3 the code is 2*4+801+3 = 812. UpdateOdds asks the root for
                // the odds of the same code.
                betType = itemId * 4 + 801 + id;
                // float.Parse throws if the text is not a number in the current culture.
                odds = float.Parse(oddsT[id].text);
            }
        }
    }

    public void UpdateOdds(List<roomOdds> list, int type)
    {
        itemId = type;
        for (int i = 0; i < oddsT.Length; i++)
        {
            WriteAllCoinData.WriteNum(oddsT[i], UIGame40Root.GetInstance().getOdds(type * 4 + 801 + i, 10).odds);
        }
    }

    public int GetBetType()
    {
        return betType;
    }

    public float GetOdds()
    {
        return odds;
    }

    public void CloseUI()
    {
        betType = 0;
        typeLast = -1;
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
        }
    }

    public void BindItemId(int itemId)
    {
        // curItemId is the id handed to RecoverCoin. It is separate from itemId, which UpdateOdds
        // sets from the row type.
        curItemId = itemId;
    }
}
