/*
 * Runs one row of bet entry: four digit-slot buttons, an amount button, and labels for bet type,
 * odds, discount and subtotal. Selecting a button goes through PointToFirst, which calls
 * UIGame40Root's StopClick, ShowPad and RecoverCoin, highlights the button and starts a blinking
 * cursor coroutine. Entry points such as SetItemNumber and InputNumBet then write a digit or
 * amount into the selected button, and each digit change reclassifies the filled slots as 4D, 3D
 * or one of three 2D kinds and takes the matching discount from the stored roomDisc. Shared state
 * is numBet (-1 marks an empty slot), index and curBtn for the selection, curBet for the typed
 * amount, and multiple and curDisNum for pricing. PostItemBetInfo and the money getters turn that
 * state into a LotteryProto.oneBet or into gross, discount and net amounts, and many methods come
 * in pairs with identical bodies under different names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Child objects are looked up by name at runtime. Each digit button and the amount button need
/// ImageBg, TextS, TextNum and Texth children, and digit buttons also need a GameObject child with
/// CalendarAni. The amount button must be named ButtonBet. txtOdds needs Texth, TextOdds2 and
/// TextOdds3, and the row itself needs TextTitle, TextDis and TextSubtotal, the last two with Texth
/// children. Transform.Find returns null for a missing name, so a renamed child makes the next call
/// throw.
/// </summary>
public class Game2Item : MonoBehaviour
{
    #region UI define
    [SerializeField]
    private Button[] numsBtn;
    [SerializeField]
    private Text txtType;
    [SerializeField]
    private Text txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;
    #endregion

    /// <summary>
    /// Zero-based row number set by SetItemRanking. It is passed to UIGame40Root.RecoverCoin
    /// whenever a button of this row is selected.
    /// </summary>
    private int curItemId;

    /// <summary>
    /// Selected digit slot (0–3), or -1 after StopBetDial or a reset. Selecting the amount button
    /// does not change it, so it can still name the last digit slot while curBtn is the amount
    /// button.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// One entry per slot, where -1 means empty and 0–9 is a chosen digit. The pattern of filled
    /// entries decides the bet type in IsNumberChange.
    /// </summary>
    private int[] numBet = new int[] { -1, -1, -1, -1 };

    /// <summary>
    /// Typed amount as decimal digits. It never starts with 0 and has at most betCount characters;
    /// empty means no amount. The long.Parse calls below throw FormatException on an empty string.
    /// </summary>
    private string curBet = string.Empty;

    /// <summary>
    /// Highlighted button (a digit slot or the amount button), or null. The blink coroutine and the
    /// dial methods act on it.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// Start digit prepared by RandomLuckNum and NextLuckNum. targetLuckNum is the value it is kept
    /// away from, set to 9 here and on every reset.
    /// </summary>
    private int curLuckNum;
    private int targetLuckNum = 9;
    /// <summary>
    /// Bet type code from IsNumberChange: 1 is 4D, 2 is 3D, 3 is front 2D, 4 is middle 2D, 5 is
    /// rear 2D, and -1 is an unlisted pattern. It is 0 after a reset or when all slots are empty.
    /// </summary>
    private int numType;
    /// <summary>
    /// Discount in parts per 10000, since every use divides it by 10000; for example, 500 means 5
    /// percent off.
    /// </summary>
    private float curDisNum;
    /// <summary>
    /// Factor applied to curBet in the amounts sent or returned. It starts at 0, so those amounts
    /// are 0 until SetMultiple runs.
    /// </summary>
    private int multiple;

    /// <summary>
    /// Discount table by bet length. IsNumberChange copies disc_4d, disc_3d or disc_2d from it into
    /// curDisNum.
    /// </summary>
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

    /// <summary>
    /// 投注盘停止时的号码
    /// </summary>
    private int stopLucklyNum;

    /// <summary>
    /// 是否是Block状态
    /// </summary>
    private bool isBlock;

    #region Dinosaurs
    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="isBet"></param>
    void SetBetNumState(bool isBet)
    {
        // isBet true checks the digit slot at index, and false checks curBet for the amount
        // button. An empty one gets its Texth placeholder back with TextS hidden, and a filled one
        // keeps its number with Texth hidden. It relies on curBtn and index still naming the
        // previous button, which PointToFirst arranges by calling it before they are reassigned.
        if (isBet == true)
        {
            if (numBet[index] == -1)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else
        {
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置当前按钮的号码
    /// </summary>
    /// <param name="a"></param>
    public void LetItemSound(int a)
    {
        // Same steps as SetItemNumber: the digit goes into the selected slot, the selection moves
        // on, and the bet type is recomputed.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            numBet[index] = a;
            if (a != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = a.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // After slot 3 the selection moves to the amount button, so a complete four-digit
                // entry leads straight into typing the amount.
                if (index != 3)
                {
                    OnNumberClick(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    OnPayClick(payBet.transform);
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            IsNumberChange();
        }
    }
    #endregion
    private void Update()
    {
   
    }

    /// <summary>
    /// 得到当前Item赔付的钱
    /// </summary>
    /// <returns></returns>
    public long GetItemPay()
    {
        // Gross amount: curBet times multiple, with no discount. An empty curBet returns 0 instead
        // of reaching long.Parse. Example: curBet "25" and multiple 10 give 250.
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            return long.Parse(curBet) * multiple;
        }
    }

    /// <summary>
    /// 设置房间赔的钱
    /// </summary>
    /// <param name="a"></param>
    public void SetItemPay(LotteryProto.roomOdds a)
    {
        // Receiving odds clears the BLOCK state set by GameStateBLock and makes the main odds text
        // visible again.
        isBlock = false;
        txtOdds.GetComponent<Text>().enabled = true;
        WriteAllCoinData.WriteToMulTiple(txtOdds, a.odds);
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);

        // betType is an offset: 20 when speace4D is 2, otherwise 0. Together with the betType ==
        // 20 check, the three-odds layout is used only when speace4D is 2 and a.betType is 21 or
        // 22. Example: speace4D 2 with a.betType 21 passes, while speace4D 1 with a.betType 1
        // fails because the offset is 0.
        int betType = UIGame40Root.GetInstance().speace4D == 2 ? 20 : 0;
        if (a.betType >= 1 +betType  && a.betType <=2 +betType  && betType==20)
        {
            // Moves the main odds up 20 units and its placeholder down, then shows the second and
            // third odds from odds_1 and odds_2.
            txtOdds.transform.localPosition = new Vector3(-33f, 20f, 0f);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0f, -3f, 0f);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(true);
            WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), a.odds_1);
            WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), a.odds_2);
        }
        else
        {
            // Positions are set back here because the same row can be reused after it showed the
            // three-odds layout.
            txtOdds.transform.localPosition = new Vector3(-33f, 0f, 0f);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0f, 17f, 0f);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取单挑投注的信息
    /// </summary>
    /// <returns></returns>
    public LotteryProto.oneBet PostItemBetInfo()
    {
        // Builds the bet message from the current state. curBet must be non-empty, because
        // long.Parse throws FormatException on an empty string.
        LotteryProto.oneBet desMsg = new LotteryProto.oneBet();
        desMsg.countryType = UIGame40Root.GetInstance().curCountryId;
        // roomType is curGameId when that is 4 or more, otherwise speace4D.
        if(UIGame40Root.GetInstance().curGameId>=4)
        {
            desMsg.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            desMsg.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // Type mapping matches GetItemBetType: numType as is when speace4D is 1, otherwise plus
        // 20. For example, 3D (2) becomes 22.
        if (UIGame40Root.GetInstance().speace4D == 1)
        {
            desMsg.betType = numType;
        }
        else
        {
            desMsg.betType = numType+20;
        }
        // Filled digits are joined in slot order and empty slots are skipped, so {-1,3,4,-1} gives
        // "34". Front, middle and rear 2D bets can therefore send the same digit string and differ
        // only in betType.
        string tt = string.Empty;
        for (int i = 0; i < numBet.Length; i++)
        {
            if (numBet[i] != -1)
            {
                tt += numBet[i];
            }
        }
        desMsg.betNumber = tt;
        // disc carries the integer part of curDisNum.
        desMsg.disc =(int)curDisNum;
        desMsg.betJetton = long.Parse(curBet) * multiple;
        desMsg.betType_2 = 0;
        // Net amount is the gross minus the gross times curDisNum/10000, computed in float and
        // truncated by the cast. Example: curBet "10", multiple 100 and curDisNum 500 give 1000 -
        // 50 = 950.
        float rilVal = long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000);
        desMsg.betActualJetton = (long)rilVal;
        Debug.Log("当前传入服务器真实的钱数为："+ rilVal);
        return desMsg;
    }

    private void OnEnable()
    {
        // Each lambda captures its own copy, id. The for-loop variable i is shared by all
        // iterations and ends at 4, so capturing i would make every button report slot 4, which is
        // past the end of numsBtn.
        for (int i = 0; i < 4; i++)
        {
            int id = i;
            numsBtn[i].onClick.AddListener(() => { OnNumberClick(numsBtn[id].transform, id); });
        }
        payBet.onClick.AddListener(On_PayBtnClick);
    }

    private void OnDisable()
    {
        // Removing the listeners here keeps OnEnable from adding a second set each time the row is
        // re-enabled. RemoveAllListeners clears only listeners added from code, not ones set in
        // the Inspector.
        for (int i = 0; i < 4; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    #region Unity function
    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="isBet"></param>
    void SetNumState(bool isBet)
    {
        // Same checks as SetBetNumState; PointToFirstBtn calls this one.
        if (isBet == true)
        {
            if (numBet[index] == -1)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else
        {
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 金钱btn
    /// </summary>
    void On_PayBtnClick()
    {
        // Click handler that OnEnable registers for the amount button.
        OnPayClick(payBet.transform);
    }

    IEnumerator LoopFlash()
    {
        // Blinks TextS on the selected button, 0.7 seconds on and 0.7 seconds off, until stopped.
        // It is started and stopped by the string name "LoopFlash", and the select and input paths
        // stop it before starting it again, so one blink does not stack on another.
        while (true)
        {
            curBtn.transform.Find("TextS").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.7f);
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.7f);
        }
    }

    void OnPayClick(Transform btn)
    {
        // Puts UIGame40Root into bet mode and selects the amount button. PointToFirst must run
        // before curBtn is reassigned because it restores the previous button from curBtn. index
        // is left unchanged.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        PointToFirst(btn);
        curBtn = btn.gameObject;
        // A typed amount is shown; when there is none, the cursor blinks instead.
        if (curBet != string.Empty)
        {
            btn.Find("TextS").gameObject.SetActive(false);
            btn.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            btn.Find("TextNum").gameObject.SetActive(false);
        }
    }

    void OnBetClick(Transform btn)
    {
        // Same steps as OnPayClick.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        PointToFirst(btn);
        curBtn = btn.gameObject;
        if (curBet != string.Empty)
        {
            btn.Find("TextS").gameObject.SetActive(false);
            btn.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            btn.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置当前按钮的号码
    /// </summary>
    /// <param name="a"></param>
    public void SetItemNumber(int a)
    {
        // Writes digit a (0–9) into the selected slot, or clears the slot when a is -1. It expects
        // curBtn to be a digit slot and index to be that slot's number, and it does nothing when
        // curBtn is null.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            numBet[index] = a;
            if (a != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = a.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // A filled slot advances the selection: slots 0–2 move to the next slot through
                // OnNumberClick, and slot 3 moves to the amount button. Example: entering 7 in
                // slot 1 selects slot 2, which starts blinking if it is empty.
                if (index != 3)
                {
                    OnNumberClick(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    OnPayClick(payBet.transform);
                }
            }
            else
            {
                // Clearing hides the digit and restarts the cursor on the same slot.
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // Reclassifies the bet type and discount from the updated numBet in both cases,
            // including a clear.
            IsNumberChange();
        }
    }

    /// <summary>
    /// 投注转盘
    /// </summary>
    /// <param name="index"></param>
    public void BetDialTurn(int index)
    {
        // The parameter index is the target digit and hides the field; this.index is the selected
        // slot. The dial starts at the slot's digit, or 0 when the slot is empty.
        int tmpLuck = 0;
        if (numBet[this.index] != -1)
        {
            tmpLuck = numBet[this.index];
        }
        // When the start and the target are equal, the target is nudged so the animation has two
        // different ends: 0 becomes 1, 9 becomes 0, and others add 1. Example: a slot holding 4
        // with target 4 plays from 4 to 5, and an empty slot with target 0 plays from 0 to 1.
        if (tmpLuck == index)
        {
            if (index == 0)
            {
                index = 1;
            }
            else if (index == 9)
            {
                index = 0;
            }
            else
            {
                index++;
            }
        }
        // Needs curBtn to be a digit slot whose GameObject child carries CalendarAni.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().PlayAni(tmpLuck, index);
        // Keeps the digit the dial lands on, which is the nudged value rather than necessarily the
        // one passed in.
        stopLucklyNum = index;
    }

    /// <summary>
    /// 停止投注盘
    /// </summary>
    public void StopBetDial()
    {
        // Ends the selection: stops the cursor, removes the highlight, and restores Texth if the
        // selected slot or amount is empty. The amount button is recognised only by its name,
        // ButtonBet. Afterwards index is -1 and curBtn is null, so SetItemNumber and InputNumBet
        // no longer update any button until one is selected again.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // index != -1 is tested first so that numBet[-1] is never read when no slot was
            // chosen.
            if (index != -1 && numBet[index] == -1 && (curBtn).name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            else if (curBet == string.Empty && (curBtn).name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }

    /// <summary>
    /// 输入投注数字
    /// </summary>
    /// <param name="num"></param>
    public void InputNumBet(int num)
    {
        // num -1 deletes the last character; 0–9 appends a digit. A leading 0 is refused and the
        // length is capped at UIGame40Root.betCount. Example with betCount 3: 0 on an empty amount
        // is ignored, then 5, 0 and 7 give "507", and a further 1 is ignored.
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && num != 0 && (curBet.Length < UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
            else if (curBet != string.Empty && (curBet.Length < UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
        }
        // curBet changes even with nothing selected, but the subtotal and the button text are
        // refreshed only while curBtn is set.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                Debug.Log("当前的折扣为：" + curDisNum + " 钱数为：" + curBet);
                // Recomputes the discount and subtotal labels from the new amount and the current
                // curDisNum.
                SetGetDisCountAndSubtota(curDisNum, long.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text =(curBet);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                // With the amount fully deleted, the labels fall back to their placeholders,
                // because SetGetDisCountAndSubtota hides them for 0.
                SetGetDisCountAndSubtota(curDisNum, 0);
            }
        }
    }

    /// <summary>
    /// 判断投注数字是否变化以确定投注类型，改变投注类型时设置折扣值
    /// </summary>
    void IsNumberChange()
    {
        // Classifies the filled-slot pattern. All four slots is 4D, slots 1–3 is 3D, slots 2–3 is
        // rear 2D, slots 1–2 is middle 2D, and slots 0–1 is front 2D. Each case sets numType and
        // takes the matching discount from discT. Number clicks are enabled up front and disabled
        // again only for an unlisted pattern.
        string type = "N/A";
        numType = 0;
        curDisNum = 0;
        UIGame40Root.GetInstance().SetCanClickNumber(true);
        if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = "4D";
            numType = 1;
            curDisNum = discT.disc_4d;
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = "3D";
            numType = 2;
            curDisNum = discT.disc_3d;
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] == -1 && numBet[0] == -1)
        {
            type = LocManager.GetInstance().GetText(KeyConst.KEY_GAMETYPE_2DREAR);
            numType = 5;
            curDisNum = discT.disc_2d;
        }
        else if (numBet[3] == -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = LocManager.GetInstance().GetText(KeyConst.KEY_GAMETYPE_2DMIDDLE);
            numType = 4;
            curDisNum = discT.disc_2d;
        }
        else if (numBet[3] == -1 && numBet[2] == -1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = LocManager.GetInstance().GetText(KeyConst.KEY_GAMETYPE_2DFRONT);
            numType = 3;
            curDisNum = discT.disc_2d;
        }
        else
        {
            // All slots empty: the type label returns to its placeholder and the method returns
            // early. numType and curDisNum are left at 0 and the subtotal is not touched.
            if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1 && numBet[3] == -1)
            {
                txtType.GetComponent<Text>().enabled = false;
                txtType.transform.Find("Texth").gameObject.SetActive(true);
                return;
            }
            // Any other pattern, for example only slot 0 filled or slots 1 and 3 filled, is not a
            // listed bet. Number clicks are disabled through UIGame40Root, the type shows N/A, and
            // numType becomes -1.
            UIGame40Root.GetInstance().SetCanClickNumber(false);
        }
        if (type == "N/A")
        {
            numType = -1;
        }
        Debug.Log("当前的折扣为：" + curDisNum + " 类型为：" + type + "  " + numType);
        // The subtotal is recomputed with the new discount only when an amount has been typed.
        if (curBet != string.Empty)
        {
            SetGetDisCountAndSubtota(curDisNum, long.Parse(curBet));
        }
        txtType.GetComponent<Text>().enabled = true;
        txtType.transform.Find("Texth").gameObject.SetActive(false);
        txtType.text = (type);
        // Localized 2D names get font size 20 only if their text contains "2D"; 4D, 3D and N/A use
        // 30.
        if (type.Contains("2D"))
        {
            txtType.fontSize = 20;
        }
        else
        {
            txtType.fontSize = 30;
        }
    }

    /// <summary>
    /// 设置折扣数据
    /// </summary>
    /// <param name="a"></param>
    public void SetItemDisCount(LotteryProto.roomDisc a)
    {
        // Only stores the table; curDisNum keeps its value until the next digit change runs
        // IsNumberChange.
        discT = a;
    }

    /// <summary>
    /// 设置赔率状态
    /// </summary>
    /// <param name="a">赔率值</param>
    /// <param name="index">文字的索引</param>
    public void SetItemPayOff(int a, int index)
    {
        // index 1 writes the main odds, 2 writes TextOdds2, and 3 writes TextOdds3; any other
        // value does nothing. Visibility and layout are not changed here.
        switch (index)
        {
            case 1:
                WriteAllCoinData.WriteToMulTiple(txtOdds, a);
                break;
            case 2:
                WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), a);
                break;
            case 3:
                WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), a);
                break;
        }
    }

    /// <summary>
    /// 循环闪烁
    /// </summary>
    private IEnumerator Initialized()
    {
        // Same blinking loop as LoopFlash. StopCoroutine with the string "LoopFlash" stops only
        // coroutines started under that method name, so it does not end this routine.
        while (true)
        {
            curBtn.transform.Find("TextS").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.7f);
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.7f);
        }
    }
    #endregion
    void PointToFirst(Transform point)
    {
        // First step whenever a button is selected. It stops the cursor, calls StopClick, ShowPad
        // and RecoverCoin(curItemId) on UIGame40Root, highlights the new button and hides its
        // placeholder.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().StopClick();
        UIGame40Root.GetInstance().ShowPad();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);
        point.Find("ImageBg").gameObject.SetActive(true);
        point.Find("Texth").gameObject.SetActive(false);
        // If a different button was selected before, its highlight is removed and SetBetNumState
        // restores its placeholder. The name ButtonBet decides whether curBet or numBet[index] is
        // checked. This works because curBtn and index have not yet switched to the new button;
        // reselecting the same button skips this block.
        if (curBtn != point.gameObject)
        {
            if (curBtn != null)
            {
                curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
                if (curBtn.name == "ButtonBet")
                {
                    SetBetNumState(false);
                    Debug.Log("上一个按钮是钱");
                }
                else
                {
                    SetBetNumState(true);
                    Debug.Log("上一个按钮是数字");
                }
            }
        }
    }
    void OnNumberClick(Transform point, int index)
    {
        // Selects digit slot index in num mode. PointToFirst runs before this.index and curBtn
        // change so that it sees the old selection. An empty slot starts blinking, and a filled
        // one shows its digit.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.num;
        PointToFirst(point);
        this.index = index;
        curBtn = point.gameObject;
        if (numBet[index] != -1)
        {
            point.Find("TextS").gameObject.SetActive(false);
            point.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            point.Find("TextNum").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 设置折扣数据
    /// </summary>
    /// <param name="a"></param>
    public void BetCountStateGo(LotteryProto.roomDisc a)
    {
        // Same as SetItemDisCount: stores the table without recomputing curDisNum.
        discT = a;
    }
    void Start()
    {

    }

    /// <summary>
    /// 设置名次
    /// </summary>
    /// <param name="index"></param>
    public void SetItemRanking(int index)
    {
        // Stores the zero-based row and shows it one-based; for example, 0 is displayed as "1.".
        curItemId = index;
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// 设置名次
    /// </summary>
    /// <param name="index"></param>
    public void SetItemIndex(int index)
    {
        // Same as SetItemRanking.
        curItemId = index;
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// Item复位
    /// </summary>
    public void InitializedItem()
    {
        // Returns the row to its blank state: every slot and the amount button show only their
        // placeholders, type and odds are hidden, and the selection and amount are cleared.
        // multiple, curDisNum, discT and isBlock are not touched, so they survive the reset.
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        txtType.GetComponent<Text>().enabled = false;
        txtType.transform.Find("Texth").gameObject.SetActive(true);
        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        // HiddenItemOddsView also hides the discount and subtotal values.
        HiddenItemOddsView();
        curBtn = null;
        index = -1;
        for (int a = 0; a < numBet.Length; a++)
        {
            numBet[a] = -1;
        }
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }

    /// <summary>
    /// Item复位
    /// </summary>
    public void ResetItem()
    {
        // Same steps as InitializedItem, with the same fields left untouched.
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        txtType.GetComponent<Text>().enabled = false;
        txtType.transform.Find("Texth").gameObject.SetActive(true);
        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        HiddenItemOddsView();
        curBtn = null;
        index = -1;
        for (int a = 0; a < numBet.Length; a++)
        {
            numBet[a] = -1;
        }
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }

    /// <summary>
    /// 设置房间赔的钱
    /// </summary>
    /// <param name="a"></param>
    public void BetCountLetGo(LotteryProto.roomOdds a)
    {
        // Same as SetItemPay: clears BLOCK, writes a.odds, and uses the three-odds layout only
        // when speace4D is 2 and a.betType is 21 or 22.
        isBlock = false;
        txtOdds.GetComponent<Text>().enabled = true;
        WriteAllCoinData.WriteToMulTiple(txtOdds, a.odds);
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);

        int betType = UIGame40Root.GetInstance().speace4D == 2 ? 20 : 0;
        if (a.betType >= 1 + betType && a.betType <= 2 + betType && betType == 20)
        {
            txtOdds.transform.localPosition = new Vector3(-33f, 20f, 0f);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0f, -3f, 0f);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(true);
            WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), a.odds_1);
            WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), a.odds_2);
        }
        else
        {
            txtOdds.transform.localPosition = new Vector3(-33f, 0f, 0f);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0f, 17f, 0f);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置折扣信息和小计
    /// </summary>
    /// <param name="index"></param>
    /// <param name="s"></param>
    void SetGetDisCountAndSubtota(float index, long s)
    {
        // index is the discount in parts per 10000 and s is the typed amount; both labels scale s
        // by 1000 rather than by multiple. Example: s 5 with discount 500 gives subtotal 5000 -
        // 250 = 4750 and discount 250. Results are truncated from float, so s 5 with discount 333
        // gives 4833 and 166.
        txtSubtotal.text = MoneyFormat.Format((long)(s * 1000 - s * 1000 * (index / 10000)));
        txtDiscount.text = MoneyFormat.Format((long)(s * 1000 * (index / 10000)));
        // A zero amount hides both figures and shows their Texth placeholders instead.
        if (s <= 0)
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
        }
    }

    /// <summary>
    /// 设置于不赔钱状态
    /// </summary>
    public void GameStateBLock()
    {
        // Marks the row as blocked and replaces the main odds with BLOCK, hiding the extra odds.
        // isBlock stays true until SetItemPay or BetCountLetGo clears it.
        isBlock = true;
        txtOdds.text = "BLOCK";
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
    }

    void AllOntCilck()
    {
        // Registers the same listeners as OnEnable. Each AddListener call appends, so running this
        // while OnEnable's listeners are attached makes each click call its handler twice;
        // AllOnCilckRemove detaches them.
        for (int i = 0; i < 4; i++)
        {
            int id = i;
            numsBtn[i].onClick.AddListener(() => { OnNumberClick(numsBtn[id].transform, id); });
        }
        payBet.onClick.AddListener(On_PayBtnClick);
    }
    void AllOnCilckRemove()
    {
        // Same as OnDisable.
        for (int i = 0; i < 4; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 输入投注数字
    /// </summary>
    /// <param name="num"></param>
    public void InputItemNumber(int num)
    {
        // Same rules as InputNumBet: -1 deletes, a leading zero is refused, and the length is
        // capped at betCount.
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && num != 0 && (curBet.Length < UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
            else if (curBet != string.Empty && (curBet.Length < UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                Debug.Log("当前的折扣为：" + curDisNum + " 钱数为：" + curBet);
                SetGetDisCountAndSubtota(curDisNum, long.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text =(curBet);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                SetGetDisCountAndSubtota(curDisNum, 0);
            }
        }
    }

    /// <summary>
    /// 投注转盘
    /// </summary>
    /// <param name="index"></param>
    public void BetCountDialTurn(int index)
    {
        // Same as BetDialTurn: the dial runs from the slot's digit (0 if empty) to the target,
        // nudged when they match, and the landing digit is kept in stopLucklyNum.
        int tmpLuck = 0;
        if (numBet[this.index] != -1)
        {
            tmpLuck = numBet[this.index];
        }
        if (tmpLuck == index)
        {
            if (index == 0)
            {
                index = 1;
            }
            else if (index == 9)
            {
                index = 0;
            }
            else
            {
                index++;
            }
        }
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().PlayAni(tmpLuck, index);
        stopLucklyNum = index;
    }

    /// <summary>
    /// 判断投注数字是否变化以确定投注类型，改变投注类型时设置折扣值
    /// </summary>
    void BetStateCountAndAmountIsChange()
    {
        // Same classification, discount choice and label update as IsNumberChange.
        string type = "N/A";
        numType = 0;
        curDisNum = 0;
        UIGame40Root.GetInstance().SetCanClickNumber(true);
        if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = "4D";
            numType = 1;
            curDisNum = discT.disc_4d;
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = "3D";
            numType = 2;
            curDisNum = discT.disc_3d;
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] == -1 && numBet[0] == -1)
        {
            type = LocManager.GetInstance().GetText(KeyConst.KEY_GAMETYPE_2DREAR);
            numType = 5;
            curDisNum = discT.disc_2d;
        }
        else if (numBet[3] == -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = LocManager.GetInstance().GetText(KeyConst.KEY_GAMETYPE_2DMIDDLE);
            numType = 4;
            curDisNum = discT.disc_2d;
        }
        else if (numBet[3] == -1 && numBet[2] == -1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = LocManager.GetInstance().GetText(KeyConst.KEY_GAMETYPE_2DFRONT);
            numType = 3;
            curDisNum = discT.disc_2d;
        }
        else
        {
            if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1 && numBet[3] == -1)
            {
                txtType.GetComponent<Text>().enabled = false;
                txtType.transform.Find("Texth").gameObject.SetActive(true);
                return;
            }
            UIGame40Root.GetInstance().SetCanClickNumber(false);
        }
        if (type == "N/A")
        {
            numType = -1;
        }
        Debug.Log("当前的折扣为：" + curDisNum + " 类型为：" + type + "  " + numType);
        if (curBet != string.Empty)
        {
            SetGetDisCountAndSubtota(curDisNum, long.Parse(curBet));
        }
        txtType.GetComponent<Text>().enabled = true;
        txtType.transform.Find("Texth").gameObject.SetActive(false);
        txtType.text = (type);
        if (type.Contains("2D"))
        {
            txtType.fontSize = 20;
        }
        else
        {
            txtType.fontSize = 30;
        }
    }

    /// <summary>
    /// 随机起始号码
    /// </summary>
    void RandomLuckNum()
    {
        // Picks the dial start for the selected slot. An empty slot gets Random.Range(0, 9), which
        // excludes the upper bound for ints and so gives 0–8. A filled slot starts at its digit,
        // stepped down by one when it equals targetLuckNum, with 0 wrapping to 9. With
        // targetLuckNum 9, a digit 9 starts at 8 and a digit 3 stays at 3.
        if (numBet[index] == -1)
        {
            curLuckNum = Random.Range(0, 9);
        }
        else
        {
            curLuckNum = numBet[index];
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                {
                    curLuckNum--;
                }
                else
                {
                    curLuckNum = 9;
                }
            }
        }
    }

    /// <summary>
    /// 随机起始号码
    /// </summary>
    void NextLuckNum()
    {
        // Same as RandomLuckNum.
        if (numBet[index] == -1)
        {
            curLuckNum = Random.Range(0, 9);
        }
        else
        {
            curLuckNum = numBet[index];
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                {
                    curLuckNum--;
                }
                else
                {
                    curLuckNum = 9;
                }
            }
        }
    }

    #region Interface
    /// <summary>
    /// 得到当前Item赔付的钱
    /// </summary>
    /// <returns></returns>
    public long ObtainItemAmount()
    {
        // Same as GetItemPay: gross amount, or 0 when no amount is typed.
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            return long.Parse(curBet) * multiple;
        }
    }

    /// <summary>
    /// 隐藏赔率视图
    /// </summary>
    public void HiddenItemOddsView()
    {
        // Hides the three odds texts and the discount and subtotal values, showing each Texth
        // placeholder. The odds position set by SetItemPay is left as it is.
        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    /// <summary>
    /// 设置倍率
    /// </summary>
    /// <param name="index"></param>
    public void SetMultiple(int index)
    {
        // Factor used by every amount sent or returned; the on-row subtotal uses 1000 instead.
        multiple = index;
    }

    /// <summary>
    /// 设置倍率
    /// </summary>
    /// <param name="index"></param>
    public void SetItemMultiple(int index)
    {
        // Same as SetMultiple.
        multiple = index;
    }

    /// <summary>
    /// 获取单挑投注的信息
    /// </summary>
    /// <returns></returns>
    public LotteryProto.oneBet GetItemInfo()
    {
        // Same message as PostItemBetInfo; curBet must not be empty.
        LotteryProto.oneBet desMsg = new LotteryProto.oneBet();
        desMsg.countryType = UIGame40Root.GetInstance().curCountryId;
        if(UIGame40Root.GetInstance().curGameId>=4)
        {
            desMsg.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            desMsg.roomType = UIGame40Root.GetInstance().speace4D;
        }
        if (UIGame40Root.GetInstance().speace4D == 1)
        {
            desMsg.betType = numType;
        }
        else
        {
            desMsg.betType = numType+20;
        }
        string tt = string.Empty;
        for (int i = 0; i < numBet.Length; i++)
        {
            if (numBet[i] != -1)
            {
                tt += numBet[i];
            }
        }
        desMsg.betNumber = tt;
        desMsg.disc =(int)curDisNum;
        desMsg.betJetton = long.Parse(curBet) * multiple;
        desMsg.betType_2 = 0;
        float rilVal = long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000);
        desMsg.betActualJetton = (long)rilVal;
        Debug.Log("当前传入服务器真实的钱数为："+ rilVal);
        return desMsg;
    }

    /// <summary>
    /// 取折扣
    /// </summary>
    /// <returns></returns>
    public long ObtainDisCount()
    {
        // Discount amount: curBet times multiple times curDisNum/10000, truncated. Example: "10",
        // 100 and 500 give 50. It throws FormatException when curBet is empty.
        return (long)(long.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// 取投注号码
    /// </summary>
    /// <returns></returns>
    public string ObtainBetText()
    {
        // Same digit string that goes into betNumber: filled slots in order with empty ones
        // skipped, and an empty string when no slot is filled.
        string tt = string.Empty;
        for (int i = 0; i < numBet.Length; i++)
        {
            if (numBet[i] != -1)
            {
                tt += numBet[i];
            }
        }
        return tt;
    }

    /// <summary>
    /// 取投注号码
    /// </summary>
    /// <returns></returns>
    public string GetItemBetText()
    {
        // Same as ObtainBetText.
        string tt = string.Empty;
        for (int i = 0; i < numBet.Length; i++)
        {
            if (numBet[i] != -1)
            {
                tt += numBet[i];
            }
        }
        return tt;
    }


    /// <summary>
    /// 折扣后的实际金额
    /// </summary>
    /// <returns></returns>
    public long StateRealMoney()
    {
        // Net amount after discount, the same value sent as betActualJetton. It throws
        // FormatException when curBet is empty.
        return (long)(long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// 停止彩票动画
    /// </summary>
    public void StopLuckNum()
    {
        // Stops the dial animation on the selected slot. It needs curBtn to be set, so it has to
        // run before StopBetDial clears curBtn.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopAni();
    }

    /// <summary>
    /// 停止彩票动画
    /// </summary>
    public void StopLuckyDial()
    {
        // Same as StopLuckNum; curBtn must still be set.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopAni();
    }

    /// <summary>
    /// 折扣
    /// </summary>
    /// <returns></returns>
    public long StateDisCount()
    {
        // Same as ObtainDisCount.
        return (long)(long.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// 是否处于BLock状态
    /// </summary>
    /// <returns></returns>
    public bool IsItemBlock()
    {
        // True after GameStateBLock or StateBlock until odds are set again.
        return isBlock;
    }

    /// <summary>
    /// 是否处于BLock状态
    /// </summary>
    /// <returns></returns>
    public bool IsBlockState()
    {
        // Same flag as IsItemBlock.
        return isBlock;
    }

    /// <summary>
    /// 设置Item赔的钱状态
    /// </summary>
    public void InitItemOdds()
    {
        // Hides odds, discount and subtotal by delegating to HiddenItemOddsView.
        HiddenItemOddsView();
    }

    /// <summary>
    /// 设置获取折扣数额和小计数额
    /// </summary>
    /// <param name="index">折扣值</param>
    /// <param name="s">投注金额</param>
    void StateDiscountAmountAndSubtotal(float index, long s)
    {
        // Same computation and placeholder switching as SetGetDisCountAndSubtota.
        txtSubtotal.text = MoneyFormat.Format((long)(s * 1000 - s * 1000 * (index / 10000)));
        txtDiscount.text = MoneyFormat.Format((long)(s * 1000 * (index / 10000)));
        if (s <= 0)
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
        }
    }

    /// <summary>
    /// 设置为不赔钱状态
    /// </summary>
    public void StateBlock()
    {
        // Same as GameStateBLock; isBlock is cleared again by SetItemPay or BetCountLetGo.
        isBlock = true;
        txtOdds.text = "BLOCK";
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
    }

    /// <summary>
    /// 金钱btn
    /// </summary>
    void OnPayBtnClick()
    {
        // Same as On_PayBtnClick, which is the handler OnEnable registers.
        OnPayClick(payBet.transform);
    }

    /// <summary>
    /// 停止投注盘
    /// </summary>
    public void StopNumDial()
    {
        // Same as StopBetDial: clears the selection and restores placeholders for an empty slot or
        // amount.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (index != -1 && numBet[index] == -1 && (curBtn).name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            else if (curBet == string.Empty && (curBtn).name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }

    /// <summary>
    /// 折扣后的实际金额
    /// </summary>
    /// <returns></returns>
    public long ObtainRealMoney()
    {
        // Same as StateRealMoney.
        return (long)(long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// 设置赔率状态
    /// </summary>
    /// <param name="a">赔率值</param>
    /// <param name="index">文字的索引</param>
    public void SetItemOdds(int a, int index)
    {
        // Same as SetItemPayOff: 1, 2 and 3 pick the text to write, and other values are ignored.
        switch (index)
        {
            case 1:
                WriteAllCoinData.WriteToMulTiple(txtOdds, a);
                break;
            case 2:
                WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), a);
                break;
            case 3:
                WriteAllCoinData.WriteToMulTiple(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), a);
                break;
        }
    }

    /// <summary>
    /// 取类型
    /// </summary>
    /// <returns></returns>
    public int GetBetCountType()
    {
        // Type code as placed in oneBet.betType: numType when speace4D is 1, otherwise numType +
        // 20. For example, rear 2D (5) becomes 25.
        return UIGame40Root.GetInstance().speace4D == 1 ? numType : numType+20;
    }

    /// <summary>
    /// 取类型
    /// </summary>
    /// <returns></returns>
    public int GetItemBetType()
    {
        // Same as GetBetCountType.
        return UIGame40Root.GetInstance().speace4D == 1 ? numType : numType+20;
    }
    void PointToFirstBtn(Transform point)
    {
        // Same as PointToFirst, but restores the previous button through SetNumState.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().StopClick();
        UIGame40Root.GetInstance().ShowPad();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);
        point.Find("ImageBg").gameObject.SetActive(true);
        point.Find("Texth").gameObject.SetActive(false);
        if (curBtn != point.gameObject)
        {
            if (curBtn != null)
            {
                curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
                if (curBtn.name == "ButtonBet")
                {
                    SetNumState(false);
                    Debug.Log("上一个按钮是钱");
                }
                else
                {
                    SetNumState(true);
                    Debug.Log("上一个按钮是数字");
                }
            }
        }
    }
    void OnNumberBtnClick(Transform num, int index)
    {
        // Same as OnNumberClick, using PointToFirstBtn. The old selection is read before
        // this.index and curBtn change.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.num;
        PointToFirstBtn(num);
        this.index = index;
        curBtn = num.gameObject;
        if (numBet[index] != -1)
        {
            num.Find("TextS").gameObject.SetActive(false);
            num.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            num.Find("TextNum").gameObject.SetActive(false);
        }
    }
    #endregion
}
