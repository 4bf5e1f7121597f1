/*
 * Runs one two-digit betting row: the player taps one of two digit buttons or the amount button,
 * and keypad input arriving through the public methods fills numBet (the digits) or curBet (the
 * amount string). Every selection goes through OnBtnByClick, which switches the shared
 * UIGame40Root keypad and restores the labels of the button being left, while the LoopFlash
 * coroutine, started and stopped by name, blinks an empty slot. Each edit recomputes numType and
 * then the subtotal and discount texts from curBet, multiple and curDisNum. GetBetnote packs
 * digits and stake into a oneBet, and CalendarAni plays a reveal from the chosen digit to a
 * supplied result digit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LotteryProto;

/// <summary>
/// Expects children named TextTitle, TextDis and TextSubtotal (the last two each with a Texth
/// child), and buttons with ImageBg, TextS, TextNum, Texth and GameObject children; Transform.Find
/// returns null for a missing name and the following GetComponent or SetActive call then throws.
/// </summary>
public class Game7Item : MonoBehaviour
{
    /// <summary>
    /// The two digit buttons; the listener loops touch indices 0 and 1, and numBet[i] holds the
    /// digit for numsBtn[i].
    /// </summary>
    [SerializeField]
    Button[] numsBtn;

    /// <summary>
    /// Odds labels for bet types 301, 302 and 303 at indices 0, 1 and 2, as mapped in SetOdds and
    /// SetTypeBetOddText.
    /// </summary>
    [SerializeField]
    Text[] txtOdds;
    [SerializeField]
    Text txtDiscount;
    [SerializeField]
    Text txtSubtotal;

    [SerializeField]
    Button payBet;

    /// <summary>
    /// 当前单号ID
    /// </summary>
    int curItemId;
    /// <summary>
    /// 开始闪动
    /// </summary>
    bool openFlash = false;
    /// <summary>
    /// 当前按下的numbet
    /// </summary>
    GameObject curBtn;
    /// <summary>
    /// 当前按钮下index
    /// </summary>
    int index = -1;
    /// <summary>
    /// 当前幸运数字
    /// </summary>
    int curLuckNum = 0;
    /// <summary>
    /// 目标幸运数字
    /// </summary>
    int targetLuckNum = 9;
    /// <summary>
    /// 此单所下赌注
    /// </summary>
    string curBet = string.Empty;

    /// <summary>
    /// Chosen digit per slot, -1 meaning not chosen yet; GetnumType reads both slots to set numType
    /// and GetBetnote joins them into the bet number.
    /// </summary>
    int[] numBet = { -1, -1 };
    /// <summary>
    /// 0 没有注单 301 组合注单 -1 单注
    /// </summary>
    int numType;

    /// <summary>
    /// 折扣 
    /// </summary>
    float curDisNum = 0;

    /// <summary>
    /// 倍数
    /// </summary>
    int multiple = 0;

    /// <summary>
    /// 停止时显示的数字
    /// </summary>
    int stopLucklyNum = 0;

    /// <summary>
    /// Last discount object handed to SetDiscountVal or SetDiscount; its disc_normal is copied into
    /// curDisNum, which is the value the money math uses.
    /// </summary>
    roomDisc discT = new roomDisc();

    /// <summary>
    /// 计算优惠了多少钱
    /// </summary>
    /// <returns></returns>
    public long Num()
    {
        // Discount amount is curBet times multiple times curDisNum/10000, truncated: bet 200,
        // multiple 3, curDisNum 500 gives 600 × 0.05 = 30. curBet must be non-empty, since
        // int.Parse throws on an empty string.
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    /// <summary>
    /// 按下数字按钮
    /// </summary>
    public void BtnInput(int p_num)
    {
        // -1 is the delete key; any other value is a digit appended to the amount string.
        if (p_num == -1)
        {
            //删除
            if (curBet != string.Empty)
            {
                // Drops the last typed digit, so "120" becomes "12"; delete on an empty amount is
                // ignored by the check above.
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            // A leading zero is rejected, so curBet never starts with '0'. Its length is capped at
            // UIGame40Root.GetInstance().betCount, which keeps int.Parse within its range only as long as
            // betCount stays at 9 or below.
            if (curBet == string.Empty && p_num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += p_num;
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += p_num;
        }
        // Screen updates happen only while a button is selected; with none selected the string
        // still changes but no labels or totals refresh.
        if (curBtn != null)
        {
            // Stops any blink first so the restart below never runs two blinkers on one label; the
            // string overload matches coroutines started by name.
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                //正常显示
                SetSubtotalAndDisVal(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                //闪动  显示
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                // Emptying the amount brings the blink back and shows totals for a bet of 0.
                StartCoroutine("LoopFlash");
                SetSubtotalAndDisVal(curDisNum, 0);
            }
        }
    }
    /// <summary>
    /// 设置lucknum
    /// </summary>
    void GetLucktNum()
    {
        // index must already point at slot 0 or 1; while it is -1, as after BtnClear or
        // GameClickClear, numBet[index] throws. For an unset slot the int Random.Range picks 0
        // through 8, since its upper bound is exclusive.
        if (numBet[index] == -1)
        {
            //单注数字
            curLuckNum = UnityEngine.Random.Range(0, 9);
        }
        else
        {
            //组合数字
            curLuckNum = numBet[index];
            // A chosen digit equal to targetLuckNum is moved off it: with the default target 9, a
            // chosen 9 becomes 8; the wrap to 9 applies only when the target is 0.
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                {
                    curLuckNum -= 1;
                }
                else
                {
                    curLuckNum = 9;
                }
            }
        }
    }

    /// <summary>
    /// Writes the odds into the label for its bet type and ignores other types, but every call
    /// resizes and repositions all three labels, replacing the 80-point dash size that
    /// InitItemForEmpty sets.
    /// </summary>
    public void SetOdds(roomOdds _odds)
    {
        switch (_odds.betType)
        {
            case 301:
                //方程式赋值倍率
                WriteAllCoinData.WriteToMulTiple(txtOdds[0], _odds.odds);
                break;
            case 302:
                WriteAllCoinData.WriteToMulTiple(txtOdds[1], _odds.odds);
                break;
            case 303:
                WriteAllCoinData.WriteToMulTiple(txtOdds[2], _odds.odds);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[2].fontSize = 24;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, 0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
    }
    /// <summary>
    /// 停止闪动
    /// </summary>
    public void StopClanClip()
    {
        // Needs curBtn set; halts the CalendarAni on the selected button's child named GameObject.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopAni();

    }
    // Start is called before the first frame update
    void Start()
    {
        //隐藏计算器界面并显示无项目状态
        InitItemForEmpty(true);
    }

    /// <summary>
    /// Selects the amount button: switches the shared keypad to bet mode, lets OnBtnByClick restore
    /// the previous button while curBtn still refers to it, then makes this button current. A typed
    /// amount stays visible; an empty one blinks.
    /// </summary>
    void BtnNum(Transform _trm)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        //金额键盘
        OnBtnByClick(_trm);
        curBtn = _trm.gameObject;
        if (curBet != string.Empty)
        {
            _trm.Find("TextS").gameObject.SetActive(false);
            _trm.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            _trm.Find("TextNum").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 点击
    /// </summary>
    /// <param name="_isnull"></param>
    void SetBtnShow(bool _isnull)
    {
        // true means the button being left is a digit button; index still holds its slot because
        // callers run this before assigning the new index. An unset digit returns to its Texth
        // placeholder, a set one keeps its number.
        if (_isnull)
        {
            if (numBet[index] == -1)
            {
                //单个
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
            // For the amount button, an empty amount brings the placeholder back; a typed amount
            // keeps TextNum showing.
            if (curBet == string.Empty)
            {
                //原数字 或 结果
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
    /// 数字闪动
    /// </summary>
    /// <returns></returns>
    IEnumerator LoopFlash()
    {
        // Runs until stopped, toggling TextS on and off every 0.7 seconds, a 1.4-second cycle;
        // curBtn is read on each step, so the blink follows whichever button is current.
        while (true)
        {
            curBtn.transform.Find("TextS").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.7f);
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.7f);
        }
    }

    /// <summary>
    /// 输入或删除一个数字
    /// </summary>
    /// <param name="_i"></param>
    public void SetBet(int _i)
    {
        // Same editing and refresh as BtnInput: -1 deletes the last digit, a first digit of 0 is
        // refused, and length is capped by betCount.
        if (_i == -1)
        {
            //删除
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && _i != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += _i;
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += _i;
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                //正常显示
                SetSubtotalAndDisVal(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                //闪动  显示
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                SetSubtotalAndDisVal(curDisNum, 0);
            }
        }
    }
    /// <summary>
    /// 输入一个数字
    /// </summary>
    /// <param name="_num"></param>
    public void SetNums(int _num)
    {
        // Stores the keypad digit in the current slot, then moves the selection on: after slot 0
        // it selects the second digit button, after slot 1 the amount button, so both digits and
        // the amount can be entered in sequence.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            // Written before the auto-advance below, because BtnNums changes index to the next
            // slot.
            numBet[index] = _num;
            if (_num != -1)
            {
                //正常显示
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = _num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                if (index == 0)
                {
                    BtnNums(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    BtnNum(payBet.transform);
                }
            }
            else
            {
                //闪动  显示
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // numType is recomputed before the total refresh below, because SetSubtotalAndDisVal
            // picks which labels to show from it.
            GetnumType();
        }

        // Runs even with no button selected, so totals follow the current curDisNum and multiple;
        // an empty amount counts as 0.
        if (curBet != string.Empty)
        {
            SetSubtotalAndDisVal(curDisNum, int.Parse(curBet));
        }
        else
        {
            SetSubtotalAndDisVal(curDisNum, 0);
        }
    }

    /// <summary>
    /// 返回注单类型
    /// </summary>
    public int GetNumBetType()
    {
        return numType;
    }

    /// <summary>
    /// 停止闪动
    /// </summary>
    public void StopGameClanClip(int _num)
    {
        // Plays the reveal from the chosen digit to the result, an unset slot starting from 0. A
        // result equal to the start digit is bumped so the animation still moves: 4 becomes 5, 9
        // wraps to 0 and 0 becomes 1.
        int lastNum = 0;
        if (numBet[index] != -1)
        {
            //单注数字
            lastNum = numBet[index];
        }
        if (lastNum == _num)
        {
            //如果是一样就 +1
            if (_num == 0)
            {
                _num = 1;
            }
            else if (_num == 9)
            {
                _num = 0;
            }
            else
            {
                _num++;
            }
        }
        // Records the digit the animation ends on.
        stopLucklyNum = _num;
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().PlayAni(lastNum, _num);
    }

    /// <summary>
    /// 赋值对应类型的倍率文本
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_odd"></param>
    public void SetTypeBetOddText(int _type, int _odd)
    {
        Debug.Log("当前是特殊类型odd: " + _odd);
        switch (_type)
        {
            case 301:
                //方程式赋值倍率
                WriteAllCoinData.WriteToMulTiple(txtOdds[0], _odd);
                break;
            case 302:
                WriteAllCoinData.WriteToMulTiple(txtOdds[1], _odd);
                break;
            case 303:
                WriteAllCoinData.WriteToMulTiple(txtOdds[2], _odd);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[2].fontSize = 24;
        // Same layout as SetOdds, but 12 units lower.
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, -12);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, -12);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -12);
    }
    /// <summary>
    /// 设置lucknum
    /// </summary>
    void GetGameResultLucktNum()
    {
        // Same rule as GetLucktNum: 0 to 8 at random for an unset slot, otherwise the chosen digit
        // moved off targetLuckNum.
        if (numBet[index] == -1)
        {
            //单注数字
            curLuckNum = UnityEngine.Random.Range(0, 9);
        }
        else
        {
            //组合数字
            curLuckNum = numBet[index];
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                {
                    curLuckNum -= 1;
                }
                else
                {
                    curLuckNum = 9;
                }
            }
        }
    }
    /// <summary>
    /// 设置multiple
    /// </summary>
    /// <param name="_mu"></param>
    public void SetMultiple(int _mu)
    {
        multiple = _mu;
    }

    /// <summary>
    /// 停止闪动
    /// </summary>
    public void StopResultClip(int _num)
    {
        // Same start digit and bump rule as StopGameClanClip before playing the CalendarAni.
        int lastNum = 0;
        if (numBet[index] != -1)
        {
            //单注数字
            lastNum = numBet[index];
        }
        if (lastNum == _num)
        {
            //如果是一样就 +1
            if (_num == 0)
            {
                _num = 1;
            }
            else if (_num == 9)
            {
                _num = 0;
            }
            else
            {
                _num++;
            }
        }
        stopLucklyNum = _num;
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().PlayAni(lastNum, _num);
    }
    /// <summary>
    /// 下注总额
    /// </summary>
    /// <returns></returns>
    public int preferentialMoney()
    {
        // Stake before discount, amount times multiple, as an int; "50" with multiple 4 gives 200,
        // and no amount gives 0.
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }
    /// <summary>
    /// 小计和优惠
    /// </summary>
    public void SetDisTxtEnabled(bool _isEmpty = true)
    {
        // Hides the real discount and subtotal texts and shows their Texth placeholders; only with
        // true are the odds reset to large centred dashes, so false keeps the odds already shown.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        if (_isEmpty)
        {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[2].text = "-";
            txtOdds[0].fontSize = 80;
            txtOdds[1].fontSize = 80;
            txtOdds[2].fontSize = 80;
            txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-81.9f, 2f);
            txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-24, 2f);
            txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 2f);
            txtOdds[0].alignment = TextAnchor.MiddleCenter;
            txtOdds[1].alignment = TextAnchor.MiddleCenter;
            txtOdds[2].alignment = TextAnchor.MiddleCenter;
        }
    }
    /// <summary>
    /// 停止闪动
    /// </summary>
    public void StopFlashClip()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopAni();
    }
    /// <summary>
    /// 设置注单信息
    /// </summary>
    /// <returns></returns>
    public oneBet GetBetnote()
    {
        // Builds the bet record: fixed bet type 301, the two digits joined as text (3 and 7 give
        // "37") and the stake before discount. betNumber is left unset unless both digits are
        // chosen, and curBet must be non-empty or long.Parse throws.
        oneBet one = new oneBet();
        one.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above go out as the room type; lower ids send speace4D instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            one.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            one.roomType = UIGame40Root.GetInstance().speace4D;
        }
        one.betType = 301;
        if (numBet[0] != -1 && numBet[1] != -1)
        {
            one.betNumber = numBet[0].ToString() + numBet[1].ToString();
        }
        // long.Parse makes the stake product long-valued.
        one.betJetton = long.Parse(curBet) * multiple;
        one.betType_2 = 0;
        return one;
    }
    /// <summary>
    /// 添加序号
    /// </summary>
    /// <param name="_id"></param>
    public void SetId(int _id)
    {
        curItemId = _id;
        // The title is one-based: id 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
    }
    /// <summary>
    /// 添加折扣
    /// </summary>
    /// <param name="_discount"></param>
    public void SetDiscountVal(roomDisc _discount)
    {
        discT = _discount;
        // Read by the money math as parts per 10000, so 1500 means 15 percent off.
        curDisNum = _discount.disc_normal;
    }
    /// <summary>
    /// 派发numBetType
    /// </summary>
    void GetnumType()
    {
        // Maps the slots to numType: both unset gives 0, exactly one set gives -1, both set gives
        // 301. The second check overrides the first when both are -1.
        if (numBet[0] == -1 || numBet[1] == -1)
        {
            //有一个数字为空，单注
            numType = -1;
        }
        else
        {
            //组合数字
            numType = 301;
        }
        if (numBet[0] == -1 && numBet[1] == -1)
        {
            //说明是没有注单
            numType = 0;
        }
    }

    /// <summary>
    /// 小计和优惠
    /// </summary>
    void SetSubtotalAndDisVal(float _dis, int _bet)
    {
        //还需要根据倍数计算
        txtSubtotal.text = MoneyFormat.Format((int)(_bet * multiple - _bet * multiple * (_dis / 10000f)));
        // The subtotal above is stake minus discount and this line is the discount, both truncated
        // by the int cast: bet 150, multiple 2, _dis 1500 gives a discount of 45 and a subtotal of
        // 255.
        txtDiscount.text = MoneyFormat.Format((int)(_bet * multiple * (_dis / 10000f)));
        // numType 0 or -1 (fewer than two digits) shows placeholders and resets the odds; a full
        // pair with no amount shows placeholders but keeps the odds; only a full pair with an
        // amount shows the real figures.
        if (numType <= 0)
        {
            SetDisTxtEnabled(true);
        }
        else if (_bet <= 0)
        {
            SetDisTxtEnabled(false);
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
    /// 小计和优惠
    /// </summary>
    public void InitItemForEmpty(bool _isEmpty = true)
    {
        // Same label reset as SetDisTxtEnabled; Start and InputInit call it with true to show an
        // empty row.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        if (_isEmpty)
        {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[2].text = "-";
            txtOdds[0].fontSize = 80;
            txtOdds[1].fontSize = 80;
            txtOdds[2].fontSize = 80;
            txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-81.9f, 2f);
            txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-24, 2f);
            txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 2f);
            txtOdds[0].alignment = TextAnchor.MiddleCenter;
            txtOdds[1].alignment = TextAnchor.MiddleCenter;
            txtOdds[2].alignment = TextAnchor.MiddleCenter;
        }
    }
    /// <summary>
    /// 按下数字按钮
    /// </summary>
    public void BtnThreeCoinNumber(int _num)
    {
        // Same store, auto-advance, numType update and total refresh as SetNums.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            numBet[index] = _num;
            if (_num != -1)
            {
                //正常显示
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = _num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                if (index == 0)
                {
                    BtnNums(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    BtnNum(payBet.transform);
                }
            }
            else
            {
                //闪动  显示
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            GetnumType();
        }

        if (curBet != string.Empty)
        {
            SetSubtotalAndDisVal(curDisNum, int.Parse(curBet));
        }
        else
        {
            SetSubtotalAndDisVal(curDisNum, 0);
        }
    }
    /// <summary>
    /// 添加监听
    /// </summary>
    void AddReent()
    {
        // Registers the same handlers as OnEnable; running both without RemoveBtnListener in
        // between makes each click fire twice.
        for (int i = 0; i < 2; i++)
        {
            // Copies the loop variable so each listener keeps its own slot; a lambda capturing i
            // would see its final value of 2.
            int x = i;
            numsBtn[i].onClick.AddListener(() =>
            {
                //骰子键盘
                BtnNums(numsBtn[x].transform, x);
            });
        }
        //金额键盘
        payBet.onClick.AddListener(() =>
        {
            BtnNum(payBet.transform);
        });
    }
    /// <summary>
    /// 初始化状态
    /// </summary>
    void InputInit()
    {
        //隐藏计算器界面并显示无项目状态
        InitItemForEmpty(true);
    }

    /// <summary>
    /// 取消当前按钮的选中状态
    /// </summary>
    public void GameClickClear()
    {
        // Deselects without touching stored digits or amount. The index check keeps numBet[-1]
        // from being read, and the name ButtonBet tells the amount button apart from digit
        // buttons.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            // Cleared afterwards so later keypad input finds no selection and leaves the labels
            // alone.
            index = -1;
            curBtn = null;
        }
    }

    public void SetRoomOdds(roomOdds _odds)
    {
        SetOdds(_odds);
    }

    void BtnBet(Transform _trm)
    {
        BtnNum(_trm);
    }

    /// <summary>
    /// 按下骰子按钮
    /// </summary>
    /// <param name="_trm"></param>
    void BtnNums(Transform _trm, int _index)
    {
        //骰子键盘
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.num;
        // OnBtnByClick runs before index and curBtn change so it can restore the previous button
        // by its old slot; after that the digit keypad writes to slot _index.
        OnBtnByClick(_trm);
        index = _index;
        curBtn = _trm.gameObject;
        if (numBet[_index] != -1)
        {
            _trm.Find("TextS").gameObject.SetActive(false);
            _trm.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            _trm.Find("TextNum").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 重置位置
    /// </summary>
    public void BtnClear()
    {
        // Loops over numsBtn.Length while writing numBet[i], so numsBtn must hold no more than
        // numBet's two slots; every button loses its highlight and shows its placeholder.
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        // Also resets the odds to dashes, then wipes the selection, both digits, the amount and
        // numType so the row reads as having no bet.
        SetDisTxtEnabled(true);
        openFlash = false;
        curBtn = null;
        index = -1;
        for (int i = 0; i < numBet.Length; i++)
        {
            numBet[i] = -1;
        }
        //数字清零
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }

    /// <summary>
    /// 返回数字
    /// </summary>
    public int[] GetNumBet()
    {
        return numBet;
    }

    void OnEnable()
    {
        // Listeners are added on each enable and all removed in OnDisable, so toggling the object
        // does not stack handlers.
        for (int i = 0; i < 2; i++)
        {
            int x = i;
            numsBtn[i].onClick.AddListener(() =>
            {
                BtnNums(numsBtn[x].transform, x);
            });
        }
        payBet.onClick.AddListener(() =>
        {
            BtnNum(payBet.transform);
        });
    }

    void OnDisable()
    {
        RemoveBtnListener();
    }

    /// <summary>
    /// 数字闪动
    /// </summary>
    IEnumerator FlashLoop()
    {
        // Returns a fresh LoopFlash iterator without starting it.
        return LoopFlash();
    }

    /// <summary>
    /// 取消当前按钮的选中状态
    /// </summary>
    public void ClearSelect()
    {
        GameClickClear();
    }

    /// <summary>
    /// 小计金额
    /// </summary>
    public long GetSubtotal()
    {
        // Amount after discount, computed like the subtotal text and truncated to long; curBet
        // must be non-empty.
        return (long)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    /// <summary>
    /// This and the short methods below, down to SetOddText, forward to other members without
    /// adding logic.
    /// </summary>
    public long SubtotalNum()
    {
        return GetSubtotal();
    }

    public void SetMultipleVal(int _mu)
    {
        multiple = _mu;
    }

    public long DisNum()
    {
        return Num();
    }

    public int GetTotalBet()
    {
        return preferentialMoney();
    }

    public int NumBetType()
    {
        return numType;
    }

    /// <summary>
    /// Returns the live array, so a caller writing into it changes this row's digits.
    /// </summary>
    public int[] GetNums()
    {
        return numBet;
    }

    void SetNumType()
    {
        GetnumType();
    }

    public void SetOddText(int _type, int _odd)
    {
        SetTypeBetOddText(_type, _odd);
    }

    void ShowBtnText(bool _isnull)
    {
        SetBtnShow(_isnull);
    }

    /// <summary>
    /// Same as SetDiscountVal.
    /// </summary>
    public void SetDiscount(roomDisc _discount)
    {
        discT = _discount;
        curDisNum = _discount.disc_normal;
    }

    /// <summary>
    /// RemoveAllListeners clears listeners added with AddListener, not persistent ones set in the
    /// Inspector.
    /// </summary>
    void RemoveBtnListener()
    {
        for (int i = 0; i < 2; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 选中按钮并取消上一个按钮的选中状态
    /// </summary>
    void OnBtnByClick(Transform _trm)
    {
        // Common selection step: stops blinking, asks UIGame40Root to close its masks, show the
        // keypad and recover coin for this row's id, then highlights _trm and hides its
        // placeholder.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().CloseAllMask();
        UIGame40Root.GetInstance().ShowKeyboard();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);
        _trm.Find("ImageBg").gameObject.SetActive(true);
        _trm.Find("Texth").gameObject.SetActive(false);
        // When another button was selected, its highlight goes and SetBtnShow restores its labels;
        // the name ButtonBet decides whether it is treated as the amount button.
        if (curBtn != _trm.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBtn.name == "ButtonBet")
            {
                SetBtnShow(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                SetBtnShow(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    void OnBtnClick(Transform _trm)
    {
        OnBtnByClick(_trm);
    }

    /// <summary>
    /// Same selection steps as BtnNums.
    /// </summary>
    void BtnByNum(Transform _trm, int _index)
    {
        //骰子键盘
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.num;
        OnBtnByClick(_trm);
        index = _index;
        curBtn = _trm.gameObject;
        if (numBet[_index] != -1)
        {
            _trm.Find("TextS").gameObject.SetActive(false);
            _trm.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            _trm.Find("TextNum").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 重置位置
    /// </summary>
    public void BtnReset()
    {
        // Same reset as BtnClear.
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        SetDisTxtEnabled(true);
        openFlash = false;
        curBtn = null;
        index = -1;
        for (int i = 0; i < numBet.Length; i++)
        {
            numBet[i] = -1;
        }
        //数字清零
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }

    /// <summary>
    /// 小计和优惠
    /// </summary>
    void SetTxtSubAndDis(float _dis, int _bet)
    {
        //还需要根据倍数计算
        txtSubtotal.text = MoneyFormat.Format((int)(_bet * multiple - _bet * multiple * (_dis / 10000f)));
        // Same subtotal, discount and label rules as SetSubtotalAndDisVal.
        txtDiscount.text = MoneyFormat.Format((int)(_bet * multiple * (_dis / 10000f)));
        if (numType <= 0)
        {
            SetDisTxtEnabled(true);
        }
        else if (_bet <= 0)
        {
            SetDisTxtEnabled(false);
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
    /// 设置注单信息
    /// </summary>
    /// <returns></returns>
    public oneBet GetNote()
    {
        // Same record as GetBetnote, with the same precondition on curBet.
        oneBet one = new oneBet();
        one.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            one.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            one.roomType = UIGame40Root.GetInstance().speace4D;
        }
        one.betType = 301;
        if (numBet[0] != -1 && numBet[1] != -1)
        {
            one.betNumber = numBet[0].ToString() + numBet[1].ToString();
        }
        one.betJetton = long.Parse(curBet) * multiple;
        one.betType_2 = 0;
        return one;
    }
    /// <summary>
    /// Same as SetId: stores the id and shows it one-based in the title.
    /// </summary>
    public void InitId(int _id)
    {
        curItemId = _id;
        transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
    }
}
