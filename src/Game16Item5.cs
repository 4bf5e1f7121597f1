/*
 * Runs a three-button bet picker whose codes depend on a group index. UpdateOdds with a type fills
 * the three labels from the shared UIGame40Root odds table under group 12 and remembers the type.
 * A later click combines that type with the button into a bet code, parses the label's odds and
 * submits through the root. A repeat click on the marked button cancels it, and button listeners
 * exist only while the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
public class Game16Item5 : MonoBehaviour,IPlayGame
{
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    private int curItemId;
    private GameObject curBtn;
    private int betType;
    /// <summary>
    /// Group from the last UpdateOdds(List, int) call, and each group owns three codes. It is kept
    /// apart from curItemId, which only goes to RecoverCoin.
    /// </summary>
    private int itemId;
    private float odds;
    private int typeLast = -1;

    void Start()
    {

    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    public float GetOdds1()
    {
        return odds;
    }

    public float GetOdds()
    {
        return odds;
    }

    public void BindItem(int itemId)
    {
        curItemId = itemId;
    }

    public int GetBetType1()
    {
        return betType;
    }

    public void UpdateOdds1(List<roomOdds> odds,int type)
    {
        itemId = type;
        // Type 2 reads codes 1007, 1008 and 1009 into labels 0, 1 and 2.
        int odds1 = UIGame40Root.GetInstance().getOdds(type*3+1001, 12).odds;
        WriteAllCoinData.WriteNum(oddsT[0],odds1);
        odds1 = UIGame40Root.GetInstance().getOdds(type*3+ 1002, 12).odds;
        WriteAllCoinData.WriteNum(oddsT[1],odds1);
        odds1 = UIGame40Root.GetInstance().getOdds(type*3 + 1003, 12).odds;
        WriteAllCoinData.WriteNum(oddsT[2],odds1);
    }

    private void SelectType(int id)
    {
        // Fixed to three buttons, so both arrays need at least three entries.
        for (int i = 0; i < 3; i++)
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
                    // Example: itemId 2 and button 2 give 6 + 1001 + 2 = 1009, which matches label
                    // 2. With no prior UpdateOdds call itemId is 0, and codes run from 1001 to
                    // 1003.
                    betType = itemId*3 + (1001 + typeLast);
                    // Parses the full label text, so it must be a plain float.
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

    public void CancelBet()
    {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
    }

    public void CloseUI()
    {
        betType = 0;
        // typeLast resets only when a button was recorded as marked.
        if(curBtn!=null)
        {
             curBtn.transform.Find("Image").gameObject.SetActive(false);
             curBtn = null;
             typeLast=-1;
        }
    }

    public void ResetPlayGame()
    {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
    }

    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Per-iteration copy, so each delegate passes its own button index.
            int cur = i;
            toogleType[cur].onClick.AddListener(delegate () { SelectType(cur); });
        }
    }

    public void BindItemId(int itemId)
    {
        curItemId = itemId;
    }

    public void UpdateOdds(List<roomOdds> odds,int type)
    {
        itemId = type;
        int odds1 = UIGame40Root.GetInstance().getOdds(type*3+1001, 12).odds;
        WriteAllCoinData.WriteNum(oddsT[0],odds1);
        odds1 = UIGame40Root.GetInstance().getOdds(type*3 + 1002, 12).odds;
        WriteAllCoinData.WriteNum(oddsT[1],odds1);
        odds1 = UIGame40Root.GetInstance().getOdds(type*3 + 1003, 12).odds;
        WriteAllCoinData.WriteNum(oddsT[2],odds1);
    }

    public int GetBetType()
    {
        return betType;
    }

    public void UpdateOdds1(oneRoom data)
    {
    }
}
