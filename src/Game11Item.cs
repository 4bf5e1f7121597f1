/*
 * Drives one bet row: two toggle buttons pick one of two bet types, a pay button takes a stake
 * typed digit by digit, and the row shows odds, discount and subtotal. The parity of curItemId
 * picks which pair of bet-type codes the toggles map to, both when reading odds in RenewGameType
 * and when reporting ReturnBetType. SetBetNum builds the stake and recomputes discount and
 * subtotal through ShowOddsCoin, which SendData and the Return* getters then expose. The LoopFlash
 * coroutine blinks a prompt on the active button while no stake is entered, and ResetData returns
 * the row to its unselected, empty state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game11Item : MonoBehaviour
{
    public delegate void DataWrite();
    /// <summary>
    /// Invoked without a null check at the end of every OnSelect, so it must be assigned before a
    /// type button can be clicked.
    /// </summary>
    public DataWrite writeOdds;

    [SerializeField] Button[] toogleType;
    [SerializeField] Text[] txtOdds;
    [SerializeField]  Text txtDiscount;
    [SerializeField]  Text txtSubtotal;
    [SerializeField] Button payBet;

    /// <summary>
    /// Row index. Even rows map toggles to codes 703/704 and odd rows to 701/702.
    /// </summary>
    [HideInInspector] public int curItemId;

    /// <summary>
    /// The button currently taking digits. It is null until ChoseBetBtn runs and again after
    /// LoseBet or ResetData. SetBetNum and LoopFlash act on it.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// Stake as a decimal digit string. It never starts with '0' and is capped at betCount digits.
    /// An empty string means no stake.
    /// </summary>
    private string curBet= string.Empty;
    private int curDisNum;
    private int multiple;
    /// <summary>
    /// Odds of the first and second toggle, as raw server values divided by 10000.
    /// </summary>
    private float oddsN;
    private float oddsO;
    /// <summary>
    /// Index of the selected toggle (0 or 1), or -1 when none is selected.
    /// </summary>
    private int typeLast = -1;
    private float discN;
    /// <summary>
    /// Last discount and subtotal computed by ShowOddsCoin. The Return* getters read them.
    /// </summary>
    private float subtoN;
    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copies the loop variable so that each lambda captures its own index. A single shared
            // loop variable would hand every button the final value.
            int id = i;
            toogleType[i].onClick.AddListener(() =>
            {
                OnSelect(id);
            });
        }
        payBet.onClick.AddListener(BetGameClick);

    }

    void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Clears what OnEnable added, so re-enabling the row does not register each handler
            // twice.
            toogleType[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }
    void Start()
    {
        ShowHideTwo(false);
    }

    public void SwitchCart(int multiple)
    {
        this.multiple = multiple;
    }
    public void OnCountDown()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        ShowHideTwo(false);
    }

    /// <summary>
    /// Stake times multiple, or 0 when nothing is entered. For example, "25" with multiple 3 gives
    /// 75.
    /// </summary>
    public int ReturnBetCoin()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// Expects a stake to be entered, because long.Parse throws on an empty string. betType is -1
    /// if no toggle is selected.
    /// </summary>
    public LotteryProto.oneBet SendData()
    {
        LotteryProto.oneBet bet = new LotteryProto.oneBet();
        bet.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above are sent as the room type directly. Lower ids use the root's
        // speace4D value instead.
        if(UIGame40Root.GetInstance().curGameId >= 4) {
            bet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else {
            bet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        bet.betType = ReturnBetType();
        bet.betNumber = "0";
        bet.betJetton = long.Parse(curBet)*multiple;
        bet.betType_2 = 0;
        return bet;
    }

    public void RenewGameType(LotteryProto.roomOdds[]odds)
    {
        if (curItemId % 2 == 0)
        {
            Debug.Log("当前为第一个预制体");
            for (int i=0; i<odds.Length; i++)
            {
                if(odds[i].betType== 703)
                {
                    // Raw odds are integers scaled by 10000, so 9500 becomes 0.95. The raw value
                    // goes to the label formatter.
                    oddsN = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteCoinInfo3F(txtOdds[0], odds[i].odds);
                }
                else if (odds[i].betType == 704)
                {
                    oddsO = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteCoinInfo3F(txtOdds[1], odds[i].odds);
                }
            }
        }
        else
        {
            for (int i = 0; i < odds.Length; i++)
            {
                if (odds[i].betType == 701)
                {
                    oddsN = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteCoinInfo3F(txtOdds[0], odds[i].odds);
                }
                else if (odds[i].betType == 702)
                {
                    oddsO = odds[i].odds / 10000f;
                    WriteAllCoinData.WriteCoinInfo3F(txtOdds[1], odds[i].odds);
                }
            }
        }
        // Resets the font from the large size RenewNotBet uses for its "-" placeholder.
        txtOdds[0].fontSize = 25;
        txtOdds[1].fontSize = 25;
    }
    public void RenewRoomSet(LotteryProto.roomDisc res)
    {
        // Discount in units of 1/10000. ShowOddsCoin divides it by 10000.
        curDisNum = res.disc_normal;
    }

    public void OnRenewItemId(int index)
    {
        curItemId = index;
        // Integer addition happens before concatenation, so index 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
    }

    public void RenewNotBet()
    {
        txtOdds[0].text = "-";
        txtOdds[1].text = "-";
        txtOdds[0].fontSize = 68;
        txtOdds[1].fontSize=68;
    }

    void OnSelect(int num)
    {
       // Works like a radio group that can be cleared. Clicking the selected toggle deselects it,
       // clicking the other one moves the selection, and the non-clicked toggle is always cleared.
       for (int i = 0; i < 2; i++)
       {
           if (num == i)
           {
               if (typeLast == num)
               {
                   typeLast = -1;
                   toogleType[num].transform.Find("Image").gameObject.SetActive((false));
               }
               else
               {
                   typeLast = num;
                   toogleType[num].transform.Find("Image").gameObject.SetActive((true));
               }
           }
           else
           {
               toogleType[i].transform.Find("Image").gameObject.SetActive((false));
           }
       }
        // Passing null switches the row back to number mode and clears the pay-button highlight.
        ShowSelectOrBet(null);
       writeOdds();
    }

    /// <summary>
    /// Has no effect when the "Screen" preference is 1. Otherwise it shows or hides the odds,
    /// discount, subtotal and type labels, and writes the selected type's odds and name into them.
    /// </summary>
    void ShowHideTwo(bool hide, double agent = 0.0)
    {
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
            txtDiscount.gameObject.SetActive(hide);
            txtSubtotal.gameObject.SetActive(hide);
            txtOdds[0].transform.parent.gameObject.SetActive(hide);
            transform.Find("TextType").gameObject.SetActive(hide);
            // Codes 701 and 703 belong to toggle 0, so they use oddsN. The odds are rescaled by
            // 10000 back to the integer form the formatter expects.
            if(ReturnBetType() == 701 || ReturnBetType() == 703)
            {
                WriteAllCoinData.WriteCoinInfo3F( txtOdds[0].transform.parent.GetComponent<Text>(), Mathf.RoundToInt(oddsN * 10000));
            }
            else
            {
                WriteAllCoinData.WriteCoinInfo3F(txtOdds[0].transform.parent.GetComponent<Text>(), Mathf.RoundToInt(oddsO * 10000));
            }

            // ReturnTypes indexes from 0 at code 701. With no selection the index falls outside
            // 0..3 and the label becomes empty.
            int value = ReturnBetType() > 0 ? ReturnBetType() : 0;
            transform.Find("TextType").GetComponent<Text>().text = ReturnTypes(value - 701);
        }
    }

    void BetGameClick()
    {
        ChoseBetBtn(payBet.transform);
    }

    void ChoseBetBtn(Transform tran)
    {
        // The root is told the pay button is now active before the display switches to bet mode.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        ShowSelectOrBet(tran);
        curBtn = tran.gameObject;
        if (curBet != string.Empty)
        {
            tran.Find("TextS").gameObject.SetActive(false);
            tran.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            // With no stake entered, the prompt blinks instead of showing a number.
            // ShowSelectOrBet has just stopped any earlier blink.
            StartCoroutine("LoopFlash");
            tran.Find("TextNum").gameObject.SetActive(false);
        }
    }

    void ShowSelectOrBet(Transform tran)
    {
        // Runs on every selection change. It stops the blink and refreshes the root's pay and coin
        // state for this row before choosing bet or number mode.
        StopCoroutine("LoopFlash");
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        UIGame40Root.GetInstance().UpdateNowPay();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);
        // Only the button named "ButtonBet" enters bet mode. Any other transform, or null, goes to
        // number mode.
        if (tran != null && tran.name == "ButtonBet")
        {
            UIGame40Root.GetInstance().SwitchToBetMode();
            tran.Find("ImageBg").gameObject.SetActive(true);
            tran.Find("Texth").gameObject.SetActive(false);
        }
        else
        {
            UIGame40Root.GetInstance().SwitchToNumberMode();
            payBet.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty)
            {
                payBet.transform.Find("Texth").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Computes discount and subtotal from stake × multiple. For negative odds the base becomes d2
    /// × (1 + |odds|). For example, stake 10, multiple 2, odds -0.5 and dis 1000 give a base of 30,
    /// a discount of 3 and a subtotal of 27. With odds 0.9 the base stays 20, giving a discount of
    /// 2 and a subtotal of 18.
    /// </summary>
    void ShowOddsCoin(float dis, int curBet)
    {
        float d2 = (curBet * multiple);
        discN = (dis / 10000f);
        subtoN = 0;
        // Even codes (702/704) belong to toggle 1 and use oddsO. With no selection, -1 % 2 is -1,
        // which falls into the oddsN branch.
        if (ReturnBetType() % 2 == 0)
        {
            if (oddsO < 0)
            {
                discN = (d2 * oddsO * -1 + d2) * discN;
                subtoN = d2 * oddsO * -1 + d2 - discN;
            }
            else
            {
                discN = d2 * discN;
                subtoN = d2 - discN;
            }
        }
        else
        {
            if (oddsN < 0)
            {
                discN = (d2 * oddsN * -1 + d2) * discN;
                subtoN = d2 * oddsN * -1 + d2 - discN;
            }
            else
            {
                discN = d2 * discN;
                subtoN = d2 - discN;
            }
        }
        // Casting to int truncates, so 26.7 displays as 26.
        txtSubtotal.text = MoneyFormat.Format((int)subtoN);
        txtDiscount.text = MoneyFormat.Format((int)discN);
        // Placeholder text replaces the values until both a type is selected and the stake is
        // non-zero.
        if (typeLast < 0 || curBet == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;

            ShowHideTwo(true, dis / 100f);
        }
    }
    void Update ()
    {
	}

    public void ResetData()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        OnCountDown();
        StopCoroutine("LoopFlash");
        curBtn = null;
        curBet = string.Empty;
        this.typeLast = -1;
        discN = 0;
        subtoN = 0;
    }

    public void SetBetNum(int num)
    {
        // -1 acts as backspace. On an empty stake it does nothing.
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            // A leading zero is rejected and the length is limited to the root's betCount. For
            // example, with betCount 3 the sequence 0,5,0,0,7 leaves "500".
            if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += num;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += num;
            }
        }
        // Totals and the button display refresh only while a button is active. Otherwise the digit
        // is stored silently.
        if (curBtn != null)
        {
            if (curBet != string.Empty)
            {
                // The stake is parsed as an int here, so betCount has to keep it within int range.
                ShowOddsCoin(curDisNum, int.Parse(curBet));
                StopCoroutine("LoopFlash");
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine("LoopFlash");
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                ShowOddsCoin(0.0f, 0);
            }
        }
    }

    /// <summary>
    /// Drops the active button and clears its highlight. An empty pay button gets its placeholder
    /// text back.
    /// </summary>
    public void LoseBet()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            curBtn = null;
        }
    }

    /// <summary>
    /// Recomputes totals from the current stake, for example after odds or the discount change.
    /// </summary>
    public void LoopHide()
    {
        if (curBet != string.Empty)
        {
            ShowOddsCoin(curDisNum, int.Parse(curBet));
        }
        else
        {
            ShowOddsCoin(0.0f, 0);
        }
    }

    public long ReturnSubTotal()
    {
        // Truncates the cached float toward zero.
        return (long)subtoN;
    }
    public long ReturnDiscount()
    {
        return (long)discN;
    }
    /// <summary>
    /// Maps the selected toggle to a code by row parity. Toggle 1 on an even row gives 704, and
    /// toggle 0 on an odd row gives 701. With no selection it returns -1.
    /// </summary>
    public int ReturnBetType()
    {
        if (typeLast == -1)
        {
            return -1;
        }
        if (curItemId % 2 == 0)
        {
            return typeLast + 703;
        }
        else
        {
            return typeLast + 701;
        }
    }

    /// <summary>
    /// Blinks TextS on curBtn with a 1.4 s cycle. Each run restarts itself by name, so
    /// StopCoroutine("LoopFlash") ends the chain. curBtn must stay non-null while it runs.
    /// </summary>
    IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Index 0..3 comes from ReturnBetType minus 701. Any other value yields an empty string.
    /// </summary>
    string ReturnTypes(int tpye)
    {
        string back = string.Empty;
        switch (tpye)
        {
            case 0:
                back = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAMETYPE_Big);
                break;
            case 1:
                back = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAMETYPE_Small);
                break;
            case 2:
                back = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAMETYPE_ODD);
                break;
            case 3:
                back = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAMETYPE_Even);
                break;
            default:
                break;
        }
        return back;
    }
}
