/*
 * One bet row in a lottery bet list. The player picks a sign from a dropdown and types a stake
 * digit by digit, and the row shows odds, discount and subtotal. Typed digits build the string
 * curBet, and every amount is that number times multiple, which is set when the dropdown options
 * are filled. Update polls the dropdown each frame, maps the chosen index through shioBt to
 * numType, and then notifies the shared UIGame40Root singleton and the writeOdds callback. The pay
 * button puts the root into bet mode for this row's index, and a self-restarting coroutine,
 * stopped by name, flashes a prompt while no stake is typed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Game9Item : MonoBehaviour
{
    /// <summary>
    /// Invoked with no arguments from Update after the selected sign changes; whoever needs the
    /// odds recalculated assigns it through the public writeOdds field.
    /// </summary>
    public delegate void WriteOdds();
    
    [SerializeField]
    private Text txtOdds;

    [SerializeField]
    private Text txtDiscount;

    [SerializeField]
    private Text txtSubtotal;

    [SerializeField]
    private Button payBet;

    [HideInInspector]
    public int curItemId;
    
    [SerializeField]
    private Dropdown type;

    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

    public WriteOdds writeOdds;

    /// <summary>当前中奖时，下标生肖的顺序</summary>
    List<int> shioBt = new List<int>();

    private int curLuckNum = 0;

    /// <summary>
    /// 0 while no sign is selected; otherwise the dictionary value of the chosen option, sent as
    /// betType.
    /// </summary>
    private int numType = 0;

    /// <summary>
    /// Typed stake digits, empty meaning no stake. A first digit of 0 is refused, so a non-empty
    /// value always parses to at least 1, and its length never exceeds the root's betCount.
    /// </summary>
    private string curBet = string.Empty;

    /// <summary>
    /// Discount on the scale of 10000: 1500 means 15%, so a gross of 200 gives a discount of 30 and
    /// a subtotal of 170.
    /// </summary>
    private float curDisNum = 0f;

    /// <summary>
    /// Last dropdown index handled by Update. The reset methods set it to 0 together with
    /// type.value, so the reset is not seen as a new selection.
    /// </summary>
    private int recordValue = 0;

    /// <summary>
    /// Stake multiplier from SetLuckOptions or RefreshLuckOptions; until one of them runs it is 0
    /// and every amount is 0.
    /// </summary>
    private int multiple;

    private int targetLuckNum = 9;

    #region 生成发送数据
    //生成发送的数据
    public LotteryProto.oneBet GetBetData()
    {
        // Needs a non-empty curBet, since long.Parse throws on an empty string. The stake is
        // parsed as long, so the product with multiple is taken in long.
        LotteryProto.oneBet chc = new LotteryProto.oneBet();
        chc.countryType = UIGame40Root.GetInstance().curCountryId;
        // A game id of 4 or more is sent as the room type; lower ids send the root's speace4D
        // instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {// 序号4开始是进入4D游戏
            chc.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            chc.roomType = UIGame40Root.GetInstance().speace4D;
        }
        chc.betType = numType;
        chc.betNumber = "0";
        chc.betJetton = long.Parse(curBet) * multiple;
        chc.betType_2 = 0;
        return chc;
    }
    #endregion

    #region 设置数据相关

    /// <summary>
    /// Hides the discount and subtotal values and shows their Texth placeholders, the same toggles
    /// RefreshSubtotal uses when nothing is bet.
    /// </summary>
    public void ResetSubtotalDisplay()
    {//刷新界面
        base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
        base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    //当前生成预实例化下标
    public void InitIndex(int i)
    {
        curItemId = i;
        numType = 0;
        base.transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>触发每一项的的点击事件</summary>
    public void InputBetDigit(int param)
    {
        // -1 removes the last digit and does nothing on an empty stake; any other value is
        // appended. With betCount 3, typing 0,1,2,3,4 gives "", "1", "12", "123", "123".
        if (param == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && param != 0)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += param;
                }
            }
            else if (curBet != string.Empty)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += param;
                }
            }
        }
        //更新 折扣 和 小计的显示
        if (curBet != string.Empty)
        {
            // With a stake, totals are recomputed, the flashing prompt stops and the number
            // replaces it; with none, the prompt flashes again and the totals drop to zero.
            RefreshSubtotal(curDisNum, int.Parse(curBet));
            StopCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            RefreshSubtotal(0f, 0);
        }
    }

    /// <summary>重置没有选中生肖时的信息</summary>
    public void ResetItem()
    {
        // Clears the selection, odds, button state and stake together; curDisNum and multiple are
        // kept.
        type.value = 0;

        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        ResetSubtotalDisplay();
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;

        recordValue = 0;
    }
    #endregion

    #region 状态切换时，数据重置
    public int GetBetAmount()
    {//状态切换时，返回当前项有效的下注金额，也就是没有减去折扣的金额，用于清除其中的下注金额
        // Gross stake before discount, 0 when nothing is typed.
        if (curBet == string.Empty)
            return 0;
        else
            return int.Parse(curBet) * multiple;
    }
    /// <summary>还原折扣和小计的显示</summary>
    public void RestoreSubtotalDisplay()
    {
        base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
        base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }
    /// <summary>赔率显示</summary>
    public void ShowOdds(int odds)
    {
        // Odds text is formatted by WriteAllCoinData into txtOdds, then the placeholder is swapped
        // for the value.
        WriteAllCoinData.WriteCoinInfo3F(txtOdds, odds);
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
        txtOdds.enabled = true;
    }
    /// <summary>按钮显示</summary>
    public void ResetPayButton()
    {
        // Drops the button highlight; the Texth placeholder comes back only when no stake is
        // typed, so a typed number stays visible.
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
    #endregion

    #region 状态切换，数据重置
    public int GetNumType()
    {
        return numType;
    }
    /// <summary>清除状态</summary>
    public void SetIndex(int index)
    {
        curItemId = index;
        numType = 0;
        base.transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }
    /// <summary>还原按钮的显示</summary>
    public void RestorePayButton()
    {
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
    /// <summary>设置当前下注项的折扣</summary>
    public void SetDiscount(LotteryProto.roomDisc roomDisc)
    {
        // Only disc_normal feeds the amount calculations.
        discT = roomDisc;
        curDisNum = roomDisc.disc_normal;
    }
    //计算的赔率显示
    public void SetOdds(int odds)
    {
        WriteAllCoinData.WriteCoinInfo3F(txtOdds, odds);
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
        txtOdds.enabled = true;
    }
    public void SetOddsVisible(bool visible)
    {
        // true shows the odds value and hides its placeholder; false does the reverse.
        txtOdds.transform.Find("Texth").gameObject.SetActive(!visible);
        txtOdds.enabled = visible;
    }
    #endregion

    /// <summary>
    /// Matches InputBetDigit step for step.
    /// </summary>
    public void InputDigit(int param)
    {
        if (param == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && param != 0)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += param;
                }
            }
            else if (curBet != string.Empty)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += param;
                }
            }
        }
        //更新 折扣 和 小计的显示
        if (curBet != string.Empty)
        {
            RefreshSubtotal(curDisNum, int.Parse(curBet));
            StopCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            RefreshSubtotal(0f, 0);
        }
    }

    /// <summary>
    /// Fills dropdown options 1..N from the dictionary values in key order; option 0 is left as the
    /// empty choice. The dropdown must already hold at least N + 1 options. shioBt is rebuilt on
    /// each call, so it matches the options written from index 1.
    /// </summary>
    public void SetLuckOptions(int rate, SortedDictionary<int, int> luckNums)
    {//刷新界面中的表现
        multiple = rate;
        int count = 0;
        shioBt.Clear();
        // SortedDictionary yields values in ascending key order, which fixes the order of the
        // options and of shioBt.
        foreach (var item in luckNums.Values)
        {
            // The value minus 501 indexes the root's shioName sprites and, plus 43, forms the
            // LotteryTextId; a value of 503 gives index 2 and text id 45.
            int luckNum = (item) - 501;
            // Incremented before use, so the first value lands in option 1 and option 0 is never
            // written.
            count += 1;
            type.options[count].text = LocManager.GetInstance().GetText((LotteryTextId)(luckNum + 43));
            type.options[count].image = UIGame40Root.GetInstance().shioName[luckNum];
            shioBt.Add(item);
        }
    }

    /// <summary>赔付的显示</summary>
    IEnumerator LoopFlash()
    {
        // Shows the prompt for 0.7 s and hides it for 0.7 s, then starts a new instance by name,
        // so StopCoroutine("LoopFlash") reaches whichever instance is current.
        payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    public void ClearItem()
    {
        // Same resets as ResetItem.
        type.value = 0;

        txtOdds.GetComponent<Text>().enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        ResetSubtotalDisplay();
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;

        recordValue = 0;
    }

    // Use this for initialization
    void Start()
    {
    }

    #region 生成一注的下注信息
    public LotteryProto.oneBet BuildBet()
    {
        LotteryProto.oneBet chc = new LotteryProto.oneBet();
        chc.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {// 序号4开始是进入4D游戏
            chc.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            chc.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // Same payload as GetBetData: country, room type, this row's sign and stake times
        // multiple.
        chc.betType = numType;
        chc.betNumber = "0";
        chc.betJetton = long.Parse(curBet) * multiple;
        chc.betType_2 = 0;
        return chc;
    }
    #endregion

    #region 获取 四个基本数据
    public int GetTotalBet()
    {
        if (curBet == string.Empty)
            return 0;
        else
            return int.Parse(curBet) * multiple;
    }

    public int GetDiscountAmount()
    {
        // Needs a non-empty curBet. The cast truncates: stake 7, multiple 3 and curDisNum 1500
        // give 3.15, returned as 3.
        return (int)(int.Parse(curBet) * multiple * (curDisNum/10000f));
    }

    public int GetDiscount()
    {
        return (int)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    public int GetSubtotal()
    {
        // Truncation is applied to the difference, so with the numbers above it returns 17 (from
        // 17.85) while GetDiscount returns 3.
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    public int GetBetType()
    {
        return numType;
    }

    public void SetRoomDiscount(LotteryProto.roomDisc roomDisc)
    {
        discT = roomDisc;
        curDisNum = roomDisc.disc_normal;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // Index 0 is the "no sign chosen" entry; switching back to it is handled by the
        // value == 0 branch below.
        if (type.value < 0)
        {
            return;
        }
        else
        {
            if (recordValue != type.value)
            {
                // Stored first, so each change is handled in one frame only.
                recordValue = type.value;
                if (type.value == 0)
                {
                    // Returning to the empty choice clears the type and recomputes with a bet of
                    // 0, which hides the discount and subtotal.
                    numType = 0;
                    RefreshSubtotal(curDisNum, 0);
                }
                else
                {
                    numType = shioBt[recordValue - 1];
                    // Without a stake the totals are left as they were.
                    if(curBet != string.Empty)
                    {
                        RefreshSubtotal(curDisNum, int.Parse(curBet));   
                    }
                }
                
                // Runs for both branches: the root goes to number mode, recovers this row's coin
                // state, and then the odds callback fires if set.
                UIGame40Root.GetInstance().SwitchToNumberMode();
                Debug.Log("当前预制体为：" + curItemId + " 当前类型为:"  + numType);
                UIGame40Root.GetInstance().RecoverCoin(curItemId);
                if(writeOdds != null)
                {
                    writeOdds();
                }
            }
        }
    }

    private void RefreshSubtotal(float discount, int bet)
    {
        // Gross is bet times multiple and the discount is curDisNum / 10000 of it; bet 20,
        // multiple 10 and 1500 show 170 and 30.
        txtSubtotal.text = MoneyFormat.Format((int)(bet * multiple - bet * multiple * (discount / 10000f)));
        txtDiscount.text = MoneyFormat.Format((int)(bet * multiple * (discount / 10000f)));
        // Values are shown only when a sign is chosen and the bet is non-zero; otherwise the
        // placeholders are.
        if (numType == 0 || bet == 0)
        {
            base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
            base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
            base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    public void ShowOddsText(bool visible)
    {
        txtOdds.transform.Find("Texth").gameObject.SetActive(!visible);
        txtOdds.enabled = visible;
    }

    /// <summary>
    /// Same as SetLuckOptions, including the rebuilt shioBt.
    /// </summary>
    public void RefreshLuckOptions(int rate, SortedDictionary<int, int> luckNums)
    {//刷新界面中的表现
        multiple = rate;
        int count = 0;
        shioBt.Clear();
        foreach (var item in luckNums.Values)
        {
            int luckNum = (item) - 501;
            count += 1;
            type.options[count].text = LocManager.GetInstance().GetText((LotteryTextId)(luckNum + 43));
            type.options[count].image = UIGame40Root.GetInstance().shioName[luckNum];
            shioBt.Add(item);
        }
    }

    private void OnPayBetClick()
    {
        // Marks the root's button data as bet before switching it to bet mode, refreshing the pay
        // amount and recovering this row's coin state.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;//按钮数据类型标志
        UIGame40Root.GetInstance().SwitchToBetMode();
        UIGame40Root.GetInstance().UpdateNowPay();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);

        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);
        // A typed stake is shown at once; an empty one starts the flashing prompt in place of the
        // number.
        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }

    }

    public int GetPayAmount()
    {
        // Computes the same net amount as GetSubtotal, with the same non-empty curBet requirement.
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    private void OnEnable()
    {
        // Paired with the RemoveListener in OnDisable, so a disabled row gets no clicks and
        // re-enabling does not add a second listener.
        payBet.onClick.AddListener(OnPayBetClick);
    }

    private void OnDisable()
    {
        payBet.onClick.RemoveListener(OnPayBetClick);
    }
}
