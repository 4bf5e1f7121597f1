/*
 * Runs a four-button bet picker. A click marks one button, stores a bet code of 700 plus a mapped
 * type along with the odds parsed from that button's label, and has the shared UIGame40Root submit
 * the bet. Clicking the same button again cancels the bet. Odds labels are filled from the root's
 * table under group 9. Listeners are added on enable and removed on disable, and the reset methods
 * clear the marked button and the code.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LotteryProto;
public class Game16Item2 : MonoBehaviour,IPlayGame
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
    /// Mapped type of the marked button, from 1 to 4, or -1 when none is marked. Each click
    /// compares against it to spot a repeat click.
    /// </summary>
    private int typeLast=-1;
    void Start()
    {

    }
   public int GetBetType()
   {
        return betType;
   }
   public void UpdateOdds(oneRoom data)
   {
        // Labels are filled out of code order so that label i shows the odds of the code that
        // button i picks. For example, code 703 goes to label 0, which matches button 0, whose
        // mapped type is 3.
        WriteAllCoinData.WriteNum(oddsT[2], UIGame40Root.GetInstance().getOdds(701, 9).odds);
        WriteAllCoinData.WriteNum(oddsT[3], UIGame40Root.GetInstance().getOdds(702, 9).odds);
        WriteAllCoinData.WriteNum(oddsT[0], UIGame40Root.GetInstance().getOdds(703, 9).odds);
        WriteAllCoinData.WriteNum(oddsT[1], UIGame40Root.GetInstance().getOdds(704, 9).odds);
   }
   public void CloseUI()
   {
        betType = 0;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
   }
   public void BindItemId(int itemId)
   {
        curItemId = itemId;
   }
   public void CancelBet()
   {
        UIGame40Root.GetInstance().CancelBet();
        betType = 0;
        CloseUI();
   }
   private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copies the index so each delegate keeps its own value. The for variable is shared by
            // all iterations and would read toogleType.Length by the time a click arrives.
            int cur = i;
            toogleType[cur].onClick.AddListener(delegate () { SelectType(cur); });
        }
    }
    private void SelectType(int id)
    {
        // Loops over a fixed four buttons, so both arrays need at least four entries.
        for (int i = 0; i < 4; i++)
        {
            if (id == i)
            {
                // Uses the same mapping as the switch below: buttons 0, 1, 2 and 3 give types 3,
                // 4, 1 and 2. A repeat click on the marked button cancels instead of resubmitting.
                int mapped = id < 2 ? id + 3 : id - 1;
                if (typeLast == mapped)
                {
                    typeLast = -1;
                    toogleType[id].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().CancelBet();
                    betType = 0;
                    odds = 0;
                }
                else
                {
                    toogleType[id].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[id].gameObject;
                    // The whole label text is parsed, so it must hold a plain float number.
                    odds = float.Parse(oddsT[id].text.Substring(0, oddsT[id].text.Length));
                    UIGame40Root.GetInstance().SubmitBet();
                    UIGame40Root.GetInstance().RecoverCoin(curItemId);
                    UIGame40Root.GetInstance().UpdateNowPay();
                    switch(id)
                    {
                        case 0:typeLast = 3;break;
                        case 1:typeLast = 4;break;
                        case 2:typeLast = 1;break;
                        case 3:typeLast = 2;break;
                    }
                    // Example: button 1 sets typeLast to 4, so betType becomes 704.
                    betType = 700 + typeLast;
                }
            }
            else
            {
                 toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    public void UpdateOdds1(oneRoom data)
    {
        WriteAllCoinData.WriteNum(oddsT[2], UIGame40Root.GetInstance().getOdds(701, 9).odds);
        WriteAllCoinData.WriteNum(oddsT[3], UIGame40Root.GetInstance().getOdds(702, 9).odds);
        WriteAllCoinData.WriteNum(oddsT[0], UIGame40Root.GetInstance().getOdds(703, 9).odds);
        WriteAllCoinData.WriteNum(oddsT[1], UIGame40Root.GetInstance().getOdds(704, 9).odds);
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

    public float GetOdds()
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
           // Removing every listener pairs with OnEnable, so re-enabling does not stack duplicate
           // handlers.
           toogleType[i].onClick.RemoveAllListeners();
        }
    }

    public float GetOdds1()
    {
        return odds;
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
}
