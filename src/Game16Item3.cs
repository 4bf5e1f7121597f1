/*
 * Runs a two-button bet picker. A click marks a button, stores bet code 601 or 602 with the odds
 * parsed from its label, and has the shared UIGame40Root submit the bet, while a repeat click
 * cancels it. Labels are filled from the root's odds table under group 8. Listeners exist only
 * between enable and disable, and the reset paths clear the mark, the code and the last choice.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LotteryProto;
public class Game16Item3 : MonoBehaviour,IPlayGame
{
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    private int curItemId;
    private GameObject curBtn;
    private int betType;
    private float odds;
    /// <summary>
    /// Index of the marked button, or -1. A click equal to it counts as a deselect.
    /// </summary>
    private int typeLast = -1;
    private void SelectType(int id)
    {
        // Fixed to two buttons, so both arrays need at least two entries.
        for (int i = 0; i < 2; i++)
        {
            if (id == i)
            {
                if (typeLast == id)
                {
                    typeLast = -1;
                    toogleType[id].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().CancelBet();
                    betType = 0;
                    odds = 0;
                }
                else
                {

                    typeLast = id;
                    toogleType[id].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[id].gameObject;
                    // Button 0 gives 601 and button 1 gives 602, the same codes whose odds
                    // UpdateOdds writes to labels 0 and 1.
                    betType = 601 + typeLast;
                    odds = float.Parse(oddsT[id].text.Substring(0, oddsT[id].text.Length));
                    UIGame40Root.GetInstance().SubmitBet();
                    UIGame40Root.GetInstance().RecoverCoin(curItemId);
                    UIGame40Root.GetInstance().UpdateNowPay();
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    public void UpdateOdds(oneRoom data)
    {
        // This local int hides the float field odds, so the stored selection odds stay as they
        // were.
        int odds = UIGame40Root.GetInstance().getOdds(601, 8).odds;
        WriteAllCoinData.WriteNum(oddsT[0],odds);
            odds = UIGame40Root.GetInstance().getOdds(602, 8).odds;
        WriteAllCoinData.WriteNum(oddsT[1],odds);
    }

    public void ResetPlayGame()
    {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
    }

    public void BindItem(int itemId)
    {
        curItemId = itemId;
    }

    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Per-iteration copy, so each button's delegate passes its own index.
            int cur = i;
            toogleType[cur].onClick.AddListener(delegate () { SelectType(cur); });
        }
    }

    public float GetOdds()
    {
        return odds;
    }

    public void BindItemId(int itemId)
    {
        curItemId = itemId;
    }

    public int GetBetType()
    {
        return betType;
    }

    void Start()
    {

    }

    public int GetBetType1()
    {
        return betType;
    }

    private void OnDisable()
    {
       for (int i = 0; i < toogleType.Length; i++)
        {
           toogleType[i].onClick.RemoveAllListeners();
        }
    }

    public void UpdateOdds1(oneRoom data)
    {
        int odds = UIGame40Root.GetInstance().getOdds(601, 8).odds;
        WriteAllCoinData.WriteNum(oddsT[0],odds);
            odds = UIGame40Root.GetInstance().getOdds(602, 8).odds;
        WriteAllCoinData.WriteNum(oddsT[1],odds);
    }

    public void ResetBetType()
    {
        betType = 0;
        typeLast=-1;
        if(curBtn!=null)
        {
             curBtn.transform.Find("Image").gameObject.SetActive(false);
             curBtn = null;
        }
    }

    public void CancelBet()
    {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
    }

    public float GetOdds1()
    {
        return odds;
    }

    public void CloseUI()
    {
        betType = 0;
        // Cleared even when nothing is marked, so the next click always counts as a new selection.
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }
}
