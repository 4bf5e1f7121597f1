/*
 * Runs one row of a two-pick bet form: a set of dropdowns picks categories, a bet button takes
 * typed digits, and the row shows odds, a discount and a subtotal. Dropdown changes go through
 * CheckBoxOnValueChange or TypeValueChange. These keep typeBetOn and typeNum as paired lists, mask
 * the other dropdowns once two picks exist, and call the writeOdds delegate. Digit presses go to
 * NumberBtnClickEvent or NumberBtnClick, which grow curBet and refresh the amounts through
 * SetMianEYouHui. The owner must set writeOdds before any dropdown changes, and must set multiple
 * and curDisNum before the money getters or the bet builders are read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game15Item : MonoBehaviour
{
    public delegate void GetOdds();

    /// <summary>
    /// Called on every dropdown change with no null check, so it must be assigned before the
    /// listeners can fire.
    /// </summary>
    public GetOdds writeOdds;

    /// <summary>
    /// The index of a dropdown in this array is the number used in bet codes; value 4 is the
    /// unpicked state.
    /// </summary>
    [SerializeField] private Dropdown[] typeObj;
    [SerializeField] private Text txtDiscount;
    [SerializeField] private Text txtSubtotal;
    [SerializeField] private Text txtOdds;

    [SerializeField] private Button payBet;
    /// <summary>
    /// Row number, used for the title and passed to RecoverCoin so coins for this row are returned.
    /// </summary>
    private int curItemId;
    /// <summary>
    /// Currently selected input button, or null; LoopFlash and BtnFlash dereference it without
    /// checks.
    /// </summary>
    private GameObject curBtn;
    private int index = -1;
    /// <summary>
    /// Discount in ten-thousandths: 1500 means 15%.
    /// </summary>
    private int curDisNum;
    /// <summary>
    /// Dropdown indices in the order they were picked; typeNum holds each one's chosen option at
    /// the same position.
    /// </summary>
    private List<int> typeBetOn = new List<int>();
    /// <summary>
    /// Typed stake digits with no leading zero; empty means no bet, and most getters parse it
    /// directly.
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// Factor applied to the typed stake in every money getter and in the bet sent.
    /// </summary>
    private int multiple;
    private int specialOddNum;
    private int specialOdd1;
    private int specialOdd2;

    private string[] type = new string[] { "AS", "KOP", "KEPALA", "EKOR" };
    private List<int> typeNum = new List<int>();

    private void ResetOdds()
    {
        // The dash at size 80 marks "no odds"; real odds are written at size 25.
        txtOdds.text = "-";
        txtOdds.fontSize = 80;
    }
    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// 赔率倍数
    /// </summary>
    /// <param name="mm"></param>
    public void SetMultiple(int mm)
    {
        multiple = mm;
    }

    private void payBet_ClickEvent()
    {
        SelectButtonEvent(payBet.transform);
    }

    /// <summary>
    /// 本金 
    /// </summary>
    /// <returns></returns>
    public int BankKeep()
    {
        // Example: curBet "20", multiple 1000 and curDisNum 1500 give 20 × 1000 × 0.15 = 3000,
        // with the cast truncating the float result. An empty curBet makes int.Parse throw.
        return (int)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    public void ClearReset()
    {
        // Acts only when a button is selected; an empty ButtonBet goes back to its placeholder
        // once the blink stops.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }

    public void SetIndex(int _index)
    {
        curItemId = _index;
        // Titles count from 1, so index 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";

        ResetOdds();
    }

    private void CheckBoxOnValueChange(int _i, int _j)
    {
        Debug.Log("当前X为:" + _i + " 当前j为：" + _j);
        // Option 4 is the unpicked state, so the guess overlay comes back and this dropdown's pair
        // is dropped from both lists.
        if (_i == 4)
        {
            typeObj[_j].transform.Find("ImageGuess").gameObject.SetActive(true);

            if (typeBetOn.Contains(_j))
            {
                // typeNum is trimmed at the same position before typeBetOn loses the index, which
                // keeps the pairing. Example: typeBetOn [2,0] and typeNum [1,3], with dropdown 2
                // reset, leave [0] and [3].
                for (int i = 0; i < typeBetOn.Count; i++)
                {
                    if (typeBetOn[i] == _j)
                    {
                        typeNum.RemoveAt(i);
                        break;
                    }
                }
                typeBetOn.Remove(_j);
            }
        }
        else
        {
            typeObj[_j].transform.Find("ImageGuess").gameObject.SetActive(false);
            if (typeBetOn.Contains(_j))
            {
                for (int i = 0; i < typeBetOn.Count; i++)
                {
                    if (typeBetOn[i] == _j)
                    {
                        // A changed choice replaces the entry at its dropdown's place in typeNum, so
                        // the two lists stay paired.
                        typeNum[i] = _i;
                        break;
                    }
                }
            }
            else
            {
                // A new pick appends to both lists, so pick order decides which code becomes
                // betType and which becomes betType_2.
                typeBetOn.Add(_j);
                typeNum.Add(_i);
            }
        }
        // With two picks, every other dropdown is masked and disabled. Otherwise all of them are
        // opened, which also unlocks them after a pick is undone.
        for (int i = 0; i < typeObj.Length; i++)
        {
            if (typeNum.Count == 2 && !typeBetOn.Contains(i))
            {
                Debug.Log("显示遮罩:" + i);
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(true);
                typeObj[i].enabled = false;
            }
            else
            {
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
                typeObj[i].enabled = true;
            }
        }
        //重置倍率
        writeOdds();
        // An amount of 0 hides both amount texts; they are shown again below only when two picks
        // and a bet exist.
        SetMianEYouHui(curDisNum, 0);
        if (typeNum.Count == 2)
        {
            Debug.Log("当前类型1:" + (typeBetOn[0] * 4 + typeNum[0] + 2001) + " 当前类型二为:" + (typeBetOn[1] * 4 + typeNum[1] + 2001));
            // A code is the dropdown index × 4, plus the option, plus 2001. Dropdown 1 with option
            // 2 gives 4 + 2 + 2001 = 2007; dropdown 0 with option 0 gives 2001.
            int overIndex = typeBetOn[0] * 4 + typeNum[0] + 2001;
            int childIndex = typeBetOn[1] * 4 + typeNum[1] + 2001;
            if (curBet != string.Empty)
            {
                SetMianEYouHui(curDisNum, int.Parse(curBet));
            }
        }
        else
        {
            // With fewer than two picks, the odds go back to the dash after writeOdds ran.
            ResetOdds();
        }
    }
    public void SetMax(int mm)
    {
        multiple = mm;
    }

    public int GetTypeNum()
    {
        // GetBetInfo and Get419Info index both lists at 0 and 1, so callers check for 2 first.
        return typeNum.Count;
    }

    public void NumberBtnClickEvent(int num)
    {
        // -1 deletes the last digit. 0 is refused while curBet is empty, so there is no leading
        // zero. Any other digit appends while the length stays under betCount. Example: 0 leaves
        // "", 3 gives "3", then 0 gives "30".
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }

        // Only a selected button is updated. The blink stops; then either the digits and amounts
        // show, or, when the bet was erased, the digits hide, the blink restarts and the amounts
        // hide.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");

            if (curBet != string.Empty)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);

                SetMianEYouHui(curDisNum, int.Parse(curBet));
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                SetMianEYouHui(0, 0);
            }
        }
    }

    private IEnumerator LoopFlash()
    {
        // Blinks TextS on curBtn, 0.7 s on and 0.7 s off, then starts a fresh copy by name.
        // StopCoroutine with a string only stops coroutines started with that string.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    public void setSpecialRoomOdds(LotteryProto.specalNumRoomOdds[] _specialRoomOdds)
    {
        // The loop leaves specialOdd1 and specialOdd2 holding the last entry's values, while
        // specialOddNum comes from the first entry. Each entry needs a detail[0] with a numeric
        // specalNum, and an empty array changes nothing.
        for (int i = 0; i < _specialRoomOdds.Length; i++)
        {
            specialOdd1 = _specialRoomOdds[i].betType;
            specialOdd2 = int.Parse(_specialRoomOdds[i].detail[0].specalNum);
        }
        if (_specialRoomOdds.Length > 0)
        {
            specialOddNum = _specialRoomOdds[0].detail[0].odds;
        }

    }

    private void SelectButtonEvent(Transform btn)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;

        // SetSelectItem must run before curBtn is replaced, because it restores the previous
        // button through curBtn.
        SetSelectItem(btn);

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
    private void BtnFlash(bool _state)
    {
        // true changes nothing. false shows the placeholder on curBtn when no bet was typed, and
        // otherwise hides it so the digits stay visible.
        if (_state)
        {
            return;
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

    public void SetSelectSpecialOdds(LotteryProto.specalNumRoomOdds[] _odds)
    {
        // Same rule as setSpecialRoomOdds: the last entry sets the two specialOdd fields and the
        // first entry sets specialOddNum.
        for (int i = 0; i < _odds.Length; i++)
        {
            specialOdd1 = _odds[i].betType;
            specialOdd2 = int.Parse(_odds[i].detail[0].specalNum);
        }

        if (_odds.Length > 0)
        {
            specialOddNum = _odds[0].detail[0].odds;
        }
    }
    /// <summary>
    /// 赢钱 
    /// </summary>
    /// <returns></returns>
    public int WinMoney()
    {
        // Stake times multiple, minus the discount share. With the BankKeep numbers this is 20000
        // − 3000 = 17000.
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    private void SetMianEYouHui(float _value, int winMoney)
    {
        // Uses a fixed factor of 1000 rather than multiple. winMoney 20 with _value 1500 gives a
        // subtotal of 17000 and a discount of 3000.
        txtSubtotal.text = MoneyFormat.Format((int)(winMoney * 1000 - winMoney * 1000 * (_value / 10000f)));
        txtDiscount.text = MoneyFormat.Format((int)(winMoney * 1000 * (_value / 10000f)));
        // A zero in either argument hides both amount texts and shows their Texth placeholders.
        if (winMoney == 0 || _value == 0)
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

    public void SetRoomId(int _roomId)
    {
    }

    public void SetRoomId(LotteryProto.roomDisc cur)
    {
        // Only the normal discount rate of the room is kept.
        curDisNum = cur.disc_normal;
    }

    public int GetKindCount()
    {
        return typeNum.Count;
    }

    public void SetSelectDiscount(LotteryProto.roomDisc cur)
    {
        curDisNum = cur.disc_normal;
    }

    public void SetSelectOdds(int _odds)
    {
        // Odds text uses size 25; ResetOdds brings back the dash at 80.
        WriteAllCoinData.WriteToMulTiple(txtOdds, _odds);
        txtOdds.fontSize = 25;
    }

    /// <summary>
    /// 设置按钮选中状态
    /// </summary>
    private void SetSelectItem(Transform _tran)
    {
        // Closes the masks and returns this row's coins before the selection changes.
        UIGame40Root.GetInstance().CloseAllMask();
        UIGame40Root.GetInstance().CloseAllMask();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);

        _tran.Find("ImageBg").gameObject.SetActive(true);
        _tran.Find("Texth").gameObject.SetActive(false);

        // The blink stops before the old selection loses its highlight, so a running LoopFlash
        // never works on a stale curBtn.
        StopCoroutine("LoopFlash");
        // Picking the same button again skips this, so its highlight stays. A previous ButtonBet
        // gets its placeholder back through BtnFlash(false).
        if (curBtn != _tran.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            if (curBtn.name == "ButtonBet")
            {
                BtnFlash(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                BtnFlash(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    public int GetGold()
    {
        // Returns 0 for an empty bet, while the other money getters would throw.
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }
    public void ClearData()
    {

        for (int i = 0; i < typeObj.Length; i++)
        {
            // While listeners are attached, a changed value raises onValueChanged, so the change
            // handler may run here for each dropdown. The lists are cleared at the end either way.
            typeObj[i].value = 4;
            typeObj[i].transform.Find("ImageGuess").gameObject.SetActive(true);
            typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
        }

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        // Hides the amounts and shows their placeholders, matching the empty bet.
        MoneyText();
        ResetOdds();

        curBtn = null;
        index = -1;

        typeBetOn.Clear();
        curBet = string.Empty;
        typeNum.Clear();
    }

    public void SetItemIndex(int _index)
    {
        curItemId = _index;
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
        ResetOdds();
    }

    public LotteryProto.oneBet Get419Info()
    {
        LotteryProto.oneBet betInfo = new LotteryProto.oneBet();

        // Needs two picks and a non-empty curBet, or the indexing or the parse throws. The stake
        // is a long: "20" with multiple 1000 gives 20000.
        betInfo.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above are sent as the room type; lower ids send speace4D instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            betInfo.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            betInfo.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // betType is the code of the first pick and betType_2 the code of the second, in pick
        // order.
        betInfo.betType = typeBetOn[0] * 4 + typeNum[0] + 2001;
        betInfo.betType_2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
        betInfo.betNumber = "0";
        betInfo.betJetton = long.Parse(curBet) * multiple;
        return betInfo;
    }

    private void SetText(Transform tran, int num)
    {

    }
    private void PlayEvent()
    {
    }
    #region private function
    private void NumberBtnClickEvent(Transform btn)
    {
        // Switches the root to bet input, moves the selection to btn and then sets curBtn, in that
        // order so the old button can be restored first.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;

        SetSelectItem(btn);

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
    #endregion

    private void OnEnable()
    {
        // Copying i into j gives each handler its own dropdown index, because a for loop shares
        // one variable across all iterations.
        payBet.onClick.AddListener(payBet_ClickEvent);

        for (int i = 0; i < typeObj.Length; i++)
        {
            int j = i;
            typeObj[i].onValueChanged.AddListener(delegate (int value)
            {
                // Each change returns the row's coins and closes the masks before the picks are
                // updated.
                UIGame40Root.GetInstance().RecoverCoin(curItemId);
                UIGame40Root.GetInstance().CloseAllMask();
                CheckBoxOnValueChange(value, j);
            });
        }

    }

    private void OnDisable()
    {
        // Pairs with OnEnable; removing every listener keeps re-enabling from registering handlers
        // twice.
        payBet.onClick.RemoveAllListeners();

        for (int i = 0; i < typeObj.Length; i++)
        {
            typeObj[i].onValueChanged.RemoveAllListeners();
        }
    }

    public void Reset()
    {
        for (int i = 0; i < typeObj.Length; i++)
        {
            // A changed value fires onValueChanged here as in ClearData; the lists are emptied
            // below in any case.
            typeObj[i].value = 4;
            typeObj[i].transform.Find("ImageGuess").gameObject.SetActive(true);
            typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
        }

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        MoneyText();
        ResetOdds();

        curBtn = null;
        index = -1;

        typeBetOn.Clear();
        curBet = string.Empty;
        typeNum.Clear();
    }

    public void SetSelectResult(int NUmber)
    {
    }



    public void NumberBtnClick(int num)
    {
        // Same editing rules as NumberBtnClickEvent: -1 deletes, no leading zero, and length is
        // capped by betCount.
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }

        if (curBtn != null)
        {
            // Stops the blink, then shows the digits with fresh amounts, or restarts the blink and
            // hides the amounts once the bet is erased.
            StopCoroutine("LoopFlash");

            if (curBet != string.Empty)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);

                SetMianEYouHui(curDisNum, int.Parse(curBet));
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                SetMianEYouHui(0, 0);
            }
        }
    }

    private void Start()
    {
        for (int i = 0; i < typeObj.Length; i++)
        {
            // Skips the last option, the unpicked one. The key is j + 60 for j 0 and 1 and j + 56
            // for j 2 and 3, so j = 0..3 maps to 60, 61, 58, 59.
            for (int j = 0; j < typeObj[i].options.Count - 1; ++j)
            {
                typeObj[i].options[j].text = LocManager.GetInstance().GetText((LocalizeKey)(j >= 2 ? j + 56 : j + 60));

                // Runs inside the option loop, so the same guess label is written once per option.
                typeObj[i].transform.Find("ImageGuess/Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(LocalizeKey.KEY_GAMETYPE_GUESS);
            }
        }
        // Overflow lets the odds text spill past its box vertically instead of being cut.
        txtOdds.verticalOverflow = VerticalWrapMode.Overflow;

    }

    private void ClearOdds()
    {
        // Restores the dash at size 80, the "no odds" look.
        txtOdds.text = "-";
        txtOdds.fontSize = 80;
    }

    private void OnPayBetClick()
    {
        SelectButtonEvent(payBet.transform);
    }

    private IEnumerator FlashLoop()
    {
        // Blinks once, then hands over to LoopFlash by name so StopCoroutine("LoopFlash") can stop
        // what follows.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    public void ClearSelect()
    {
        // Drops the selection: stops the blink, removes the highlight and, for an empty ButtonBet,
        // brings back the placeholder.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }

    public int GetWinMoney()
    {
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    private void AddListeners()
    {
        payBet.onClick.AddListener(payBet_ClickEvent);

        for (int i = 0; i < typeObj.Length; i++)
        {
            // Each handler keeps its own copy of the index for the same reason as in OnEnable.
            int j = i;
            typeObj[i].onValueChanged.AddListener(delegate (int value)
            {
                UIGame40Root.GetInstance().RecoverCoin(curItemId);
                UIGame40Root.GetInstance().CloseAllMask();
                CheckBoxOnValueChange(value, j);
            });
        }
    }

    private void RemoveListeners()
    {
        // Clears every handler, including ones that other code added to these controls.
        payBet.onClick.RemoveAllListeners();

        for (int i = 0; i < typeObj.Length; i++)
        {
            typeObj[i].onValueChanged.RemoveAllListeners();
        }
    }

    public LotteryProto.oneBet GetBetInfo()
    {
        LotteryProto.oneBet betInfo = new LotteryProto.oneBet();

        // Has the same preconditions as Get419Info: two picks and a non-empty curBet.
        betInfo.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            betInfo.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            betInfo.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // Codes follow dropdown × 4 + option + 2001, for example 2007 for dropdown 1 with option
        // 2.
        betInfo.betType = typeBetOn[0] * 4 + typeNum[0] + 2001;
        betInfo.betType_2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
        betInfo.betNumber = "0";
        betInfo.betJetton = long.Parse(curBet) * multiple;
        return betInfo;
    }

    private void SetItemText(Transform tran, int num)
    {
    }

    public void SetOdds(int _odds)
    {
        // Writes the odds at size 25, replacing the dash.
        WriteAllCoinData.WriteToMulTiple(txtOdds, _odds);
        txtOdds.fontSize = 25;
    }

    public int GetBetGold()
    {
        // An empty bet counts as 0 here instead of throwing.
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }

    private void TypeValueChange(int _i, int _j)
    {
        Debug.Log("当前X为:" + _i + " 当前j为：" + _j);
        // Option 4 clears this dropdown's pick from both lists; any other option replaces or
        // appends one, keeping both lists in step.
        if (_i == 4)
        {
            typeObj[_j].transform.Find("ImageGuess").gameObject.SetActive(true);

            if (typeBetOn.Contains(_j))
            {
                for (int i = 0; i < typeBetOn.Count; i++)
                {
                    if (typeBetOn[i] == _j)
                    {
                        // Removing from typeNum at the matched position first keeps it aligned
                        // with typeBetOn.
                        typeNum.RemoveAt(i);
                        break;
                    }
                }
                typeBetOn.Remove(_j);
            }
        }
        else
        {
            typeObj[_j].transform.Find("ImageGuess").gameObject.SetActive(false);
            if (typeBetOn.Contains(_j))
            {
                for (int i = 0; i < typeBetOn.Count; i++)
                {
                    if (typeBetOn[i] == _j)
                    {
                        typeNum[i] = _i;
                        break;
                    }
                }
            }
            else
            {
                typeBetOn.Add(_j);
                typeNum.Add(_i);
            }
        }
        // Locks all unpicked dropdowns at two picks and unlocks everything otherwise.
        for (int i = 0; i < typeObj.Length; i++)
        {
            if (typeNum.Count == 2 && !typeBetOn.Contains(i))
            {
                Debug.Log("显示遮罩:" + i);
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(true);
                typeObj[i].enabled = false;
            }
            else
            {
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
                typeObj[i].enabled = true;
            }
        }
        // Must be assigned, as in CheckBoxOnValueChange.
        writeOdds();
        SetMianEYouHui(curDisNum, 0);
        if (typeNum.Count == 2)
        {
            Debug.Log("当前类型1:" + (typeBetOn[0] * 4 + typeNum[0] + 2001) + " 当前类型二为:" + (typeBetOn[1] * 4 + typeNum[1] + 2001));
            int overIndex = typeBetOn[0] * 4 + typeNum[0] + 2001;
            int childIndex = typeBetOn[1] * 4 + typeNum[1] + 2001;
            if (curBet != string.Empty)
            {
                SetMianEYouHui(curDisNum, int.Parse(curBet));
            }
        }
        else
        {
            ResetOdds();
        }
    }

    public int GetBankKeep()
    {
        // Discount share of the stake: "20", 1000 and 1500 give 3000.
        return (int)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    private void SetDiscountText(float _value, int winMoney)
    {
        // Same 1000 factor as SetMianEYouHui, so amount 20 at 1500 gives 17000 and 3000.
        txtSubtotal.text = MoneyFormat.Format((int)(winMoney * 1000 - winMoney * 1000 * (_value / 10000f)));
        txtDiscount.text = MoneyFormat.Format((int)(winMoney * 1000 * (_value / 10000f)));
        // A zero amount or rate swaps both texts for their placeholders.
        if (winMoney == 0 || _value == 0)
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

    public void MoneyText()
    {
        // Hides both amount texts and shows their placeholders, as SetMianEYouHui does for zero
        // input.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;

        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    public void ResetMoneyText()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;

        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    private void SetBtnFlash(bool _state)
    {
        // true does nothing; false restores or hides the placeholder on curBtn depending on
        // whether a bet was typed.
        if (_state)
        {
            return;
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

    private void InitText()
    {
        for (int i = 0; i < typeObj.Length; i++)
        {
            for (int j = 0; j < typeObj[i].options.Count - 1; ++j)
            {
                // Same key mapping as Start: 60, 61, 58, 59 for options 0 to 3.
                typeObj[i].options[j].text = LocManager.GetInstance().GetText((LocalizeKey)(j >= 2 ? j + 56 : j + 60));

                typeObj[i].transform.Find("ImageGuess/Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(LocalizeKey.KEY_GAMETYPE_GUESS);
            }
        }
        txtOdds.verticalOverflow = VerticalWrapMode.Overflow;
    }

    private void SetSelectState(Transform _tran)
    {
        // Same order as SetSelectItem: clear masks, return coins, highlight, stop the blink, then
        // restore the old button.
        UIGame40Root.GetInstance().CloseAllMask();
        UIGame40Root.GetInstance().CloseAllMask();
        UIGame40Root.GetInstance().RecoverCoin(curItemId);

        _tran.Find("ImageBg").gameObject.SetActive(true);
        _tran.Find("Texth").gameObject.SetActive(false);

        StopCoroutine("LoopFlash");
        // Only a different, existing previous button is restored; a previous ButtonBet goes
        // through BtnFlash(false).
        if (curBtn != _tran.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            if (curBtn.name == "ButtonBet")
            {
                BtnFlash(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                BtnFlash(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }
}
