/*
 * Runs a two-button bet picker whose codes depend on a group index. UpdateOdds with a type fills
 * the two labels from the shared UIGame40Root odds table under group 11 and remembers the type. A
 * later click turns that type and the button into a bet code, parses the label's odds and submits
 * through the root. A repeat click on the marked button cancels, and listeners are added on enable
 * and removed on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
public class Game16Item4 : MonoBehaviour,IPlayGame
{

    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    private int curItemId;
    private GameObject curBtn;
    private int betType;
    /// <summary>
    /// Group from the last UpdateOdds(List, int) call, used to build bet codes. It is separate from
    /// curItemId, which only goes to RecoverCoin.
    /// </summary>
    private int itemId;
    private float odds;

    void Start()
    {

    }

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
                    betType = 0;
                    odds = 0;
                    UIGame40Root.GetInstance().CancelBet();
                }
                else
                {
                    typeLast = id;
                    toogleType[id].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[id].gameObject;
                    // Example: itemId 3 and button 1 give 6 + 901 + 1 = 908, the code whose odds
                    // label 1 shows. Before any UpdateOdds call itemId is 0, giving 901 or 902.
                    betType = itemId*2 + (901 + typeLast);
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
   public void CancelBet()
   {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
   }
   public void UpdateOdds(List<roomOdds> odds,int type)
   {
        itemId = type;
        // Each group spans two consecutive codes, so type 3 reads 907 and 908.
        int odds1 = UIGame40Root.GetInstance().getOdds(type*2+901, 11).odds;
        WriteAllCoinData.WriteNum(oddsT[0],odds1);
        odds1 = UIGame40Root.GetInstance().getOdds(type*2+ 902, 11).odds;
        WriteAllCoinData.WriteNum(oddsT[1],odds1);
   }
   public float GetOdds()
   {     
        return odds;
   }
   public void UpdateOdds(oneRoom data)
   {

   }

    public void CloseUI()
    {
        betType = 0;
        // typeLast is only reset while a button is recorded as marked.
        if(curBtn!=null)
        {
             curBtn.transform.Find("Image").gameObject.SetActive(false);
             curBtn = null;
             typeLast=-1;
        }
    }

    public void ResetBetType()
    {
        betType = 0;
        if(curBtn!=null)
        {
             curBtn.transform.Find("Image").gameObject.SetActive(false);
             curBtn = null;
             typeLast=-1;
        }
    }

    public void BindItemId(int itemId)
    {
        curItemId = itemId;
    }

    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copy of the index, so each delegate keeps its own value.
            int cur = i;
            toogleType[cur].onClick.AddListener(delegate () { SelectType(cur); });
        }
    }

    public float GetOdds1()
    {
        return odds;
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

    public void BindItem(int itemId)
    {
        curItemId = itemId;
    }

    public void UpdateOdds1(List<roomOdds> odds,int type)
    {
        itemId = type;
        int odds1 = UIGame40Root.GetInstance().getOdds(type*2+901, 11).odds;
        WriteAllCoinData.WriteNum(oddsT[0],odds1);
        odds1 = UIGame40Root.GetInstance().getOdds(type*2+ 902, 11).odds;
        WriteAllCoinData.WriteNum(oddsT[1],odds1);
    }

    public int GetBetType()
    {
        return betType;
    }

    public void ResetPlayGame()
    {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
    }

    public void UpdateOdds1(oneRoom data)
    {
    }
}
