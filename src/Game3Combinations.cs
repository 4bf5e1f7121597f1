/*
 * Builds and submits combination bets. The player types a digit string and a stake into two field
 * buttons, ticks the bet kinds to build, and the panel expands the digits into every ordered 4-,
 * 3- or 2-digit arrangement. OnEnable wires the buttons, toggles and pooled rows, and OnDisable
 * removes the same subscriptions. Keypad presses arrive through showAllBetNum and SetAllCoin,
 * which write curFiveNums and curBetNum and redraw whichever button curBtn holds. OnClickGenerate
 * checks the stake against the room's limits, fills allTNums1 and sets openUp, after which Update
 * redraws a pooled, scrolled list and its totals each frame. Submit4D turns the list into oneBet
 * records, stops at a blocked number, and on confirmation SendBetMsg sends them as JSON.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
using DG.Tweening;

/// <summary>
/// The keypad and submit flow enter through the GameIDManager overrides SelectWhichItem,
/// SetAllCoin, showAllBetNum, Submit4D, ClearBet, init and btnMask.
/// </summary>
public class Game3Combinations : GameIDManager
{

    //组合选项集合
    private List<int> illegalItem = new List<int>();

    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();

    //当前5码集合字符串
    private string curFiveNums = string.Empty;

    //当前赌注字符串
    private string curBetNum = string.Empty;

    //存放每一行数据的集合
    private List<string> allTNums1 = new List<string>();

    /// <summary>
    /// Bet records built by Submit4D or GetBetInfo. Each build clears the list first, and
    /// SendBetMsg reads it, so a send carries the most recent build.
    /// </summary>
    private List<oneBet> oneBet = new List<oneBet>();

    /// <summary>
    /// Room settings set by init or SetRoomData. They are handed to each list row, used by
    /// LinesDiscount for the discount rates and by Submit4D for the blocked-number lists.
    /// </summary>
    private oneRoom curRoomList = new oneRoom();

    /// <summary>
    /// Fixed pool of row objects, each carrying a Game3Item; the list views reuse them instead of
    /// creating rows. UpData4D and UpdataListB index the first 9 entries, UpData3D and UpdataListBS
    /// the first 8, and CreateListPage the first 10, so the pool needs at least 10.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem;

    /// <summary>
    /// Clicking this backdrop calls CloseMask.
    /// </summary>
    [SerializeField]
    private Button mask;

    /// <summary>
    /// Picker panel with the toggles and field buttons. It is shown while picking and hidden while
    /// the generated list is up; betList is shown and hidden the opposite way.
    /// </summary>
    [SerializeField]
    private GameObject combinations;

    [SerializeField]
    private GameObject betList;

    /// <summary>
    /// Field button for the digit string. Its children ImageBg, Texth, TextS and TextNum are found
    /// by name throughout, so renaming them in the prefab breaks every lookup.
    /// </summary>
    [SerializeField]
    private Button numCombination;

    /// <summary>
    /// Field button for the stake. SelectMode tells it apart from numCombination only by the object
    /// name "ButtonBet".
    /// </summary>
    [SerializeField]
    private Button curBet;

    /// <summary>
    /// Bet-kind toggles. A toggle's index in this array is the value ChooseShow stores in
    /// illegalItem.
    /// </summary>
    [SerializeField]
    private Toggle[] toggleComb;

    /// <summary>
    /// Shown when a field button is pressed and hidden again by CloseMask or btnMask.
    /// </summary>
    [SerializeField]
    private Button maskObj;

    [SerializeField]
    private Button generate;

    /// <summary>
    /// OnEnable replaces the serialized value with one of UIGame40Root's return buttons, picked by
    /// the "Screen" preference.
    /// </summary>
    [SerializeField]
    private Button getBackGenerate;

    /// <summary>
    /// Scroll content of the generated list. Its local y is the scroll offset the list views read,
    /// and its height is resized each frame to fit every row.
    /// </summary>
    [SerializeField]
    private GameObject mContent;

    /// <summary>
    /// Shows the room multiplier, e.g. "(x3)" for a multiple of 3.
    /// </summary>
    [SerializeField]
    private Text txtMultiple;

    /// <summary>
    /// Totals block. Each frame it is re-parented under mContent and moved below the last row. Its
    /// children TextBet, TextDis and TextSub show the total, the discount and the net.
    /// </summary>
    [SerializeField]
    private GameObject allMoney;

    /// <summary>
    /// Taken from UIGame40Root in OnEnable. SetConbetType shows or hides it together with
    /// btnConbetS.
    /// </summary>
    private GameObject btnConbet;

    private GameObject btnConbetS;

    //倍数
    private int multiple;

    /// <summary>
    /// Lowest allowed stake times multiple, copied from the room.
    /// </summary>
    private int minCoin;

    /// <summary>
    /// Highest allowed stake times multiple, copied from the room.
    /// </summary>
    private int maxCoin;

    /// <summary>
    /// True while the generated list is shown, and Update redraws the list only then.
    /// OnClickGenerate sets it; BackGenerate and ClearBet clear it.
    /// </summary>
    private bool openUp;

    private int ItemId;

    /// <summary>
    /// The field button whose display the keypad handlers and LoopFlash write to. It is null until
    /// a field button is pressed and again after ClearBet, and those handlers dereference it
    /// without a check.
    /// </summary>
    GameObject curBtn;

    /// <summary>
    /// Only logs the index.
    /// </summary>
    public override void SelectWhichItem(int i) {
        Debug.Log("当前点击的item为" + i);
    }

    /// <summary>
    /// Same steps as SelectMode.
    /// </summary>
    private void SelectModeS(Transform pressed) {
        base.StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().ButtonColorChange();
        UIGame40Root.GetInstance().ButtonToggleOpen();
        pressed.Find("ImageBg").gameObject.SetActive(true);
        pressed.Find("Texth").gameObject.SetActive(false);
        maskObj.gameObject.SetActive(true);
        //当前按钮 和上一个按钮是否是一样的
        if (!(curBtn == pressed.gameObject) && curBtn != null) {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBtn.name == "ButtonBet") {
                AssignmentText(false);
                Debug.Log("上一个按钮是钱");
            }
            else {
                AssignmentText(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    /// <summary>
    /// Restores the placeholder on curBtn, which at this point is the button being left. With no
    /// value entered it shows Texth and hides the blinking TextS. With a value, Texth stays hidden
    /// so TextNum keeps showing the value. isNum picks which value is tested: curFiveNums or
    /// curBetNum.
    /// </summary>
    private void AssignmentText(bool isNum) {
        if (isNum) {
            if (curFiveNums == string.Empty) {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else {
            if (curBetNum == string.Empty) {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    private void OnEnable() {
        btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
        // Every AddListener here has a matching RemoveListener in OnDisable, so enable and disable
        // cycles add no extra copies.
        mask.onClick.AddListener(CloseMask);
        for (int i = 0; i < toggleComb.Length; i++) {
            // Copies i so that each lambda keeps its own index. The for-loop variable is shared by
            // every closure and would read toggleComb.Length by the time a toggle fires.
            var id = i;
            toggleComb[i].onValueChanged.AddListener((isSelect) => { ChooseShow(isSelect, id); });
        }
        numCombination.onClick.AddListener(OnClickNum);
        curBet.onClick.AddListener(OnClickBet);
        maskObj.onClick.AddListener(CloseMask);
        generate.onClick.AddListener(OnClickGenerate);
        betList.SetActive(false);
        combinations.SetActive(true);
        // The kind list starts empty on each enable.
        illegalItem.Clear();
        for (int i = 0; i < objItem.Length; i++) {
            // A pool row raises clearD with its row index, and HandleClearDataHander deletes that
            // row.
            objItem[i].GetComponent<Game3Item>().clearD += HandleClearDataHander;
        }
        // Hides the root's Conbet buttons while the picker is up. OnClickGenerate and OnDisable
        // show them again.
        SetConbetType(false);
        // The "Screen" preference picks the layout. A value of 1 uses btnReturnScend, 80-unit rows
        // and UpData3D; any other value uses btnReturnScendS, 163-unit rows and UpData4D.
        if (PlayerPrefs.GetInt("Screen") == 1) {
            getBackGenerate = UIGame40Root.GetInstance().btnReturnScend;
        }
        else {
            getBackGenerate = UIGame40Root.GetInstance().btnReturnScendS;
        }

        // The listener goes on a button owned by the root, so OnDisable removes it to stop clicks
        // reaching this panel while it is disabled.
        getBackGenerate.onClick.AddListener(BackGenerate);
    }

    void OnClickBet() {
        // Points the keypad at the stake. With a stake already typed, the stake is shown;
        // otherwise the TextS child starts blinking.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        // Must run before curBtn is reassigned, because SelectMode compares the pressed button
        // with the old curBtn.
        SelectMode(curBet.transform);
        curBtn = curBet.gameObject;
        if (curBetNum != string.Empty) {
            curBet.transform.Find("TextS").gameObject.SetActive(false);
            curBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            base.StartCoroutine("LoopFlash");
            curBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }
    void InitScenePage() {

    }

    /// <summary>
    /// Shows row dataId in a free pool item, unless an active item already shows it. Rows whose
    /// text is "0", empty or null stay undrawn. The item argument is overwritten at once, so the
    /// free slot is chosen here. If every pool item is active, the row waits for a later frame.
    /// </summary>
    private void CreateItem(Game3Item item, int dataId, string dataStr, bool dragTo) {
        bool exist = false;
        item = null;
        for (int i = 0; i < objItem.Length; i++) {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game3Item>().curItemId == dataId) {
                exist = true;
                break;
            }
        }
        if (!exist) {
            for (int i = 0; i < objItem.Length; i++) {
                if (!objItem[i].gameObject.activeSelf) {
                    item = objItem[i].GetComponent<Game3Item>();
                    break;
                }
            }

            if (item != null) {
                if (dataStr != "0" && dataStr != string.Empty && dataStr != null) {
                    item.gameObject.SetActive(true);
                    float y = 0;
                    //横屏与竖屏的区别
                    if (PlayerPrefs.GetInt("Screen") == 1) {
                        // Rows step down by the row height with a half-row offset. For example,
                        // row 3 with 80-unit rows sits at y = -3*80-40 = -280, and with 163-unit
                        // rows at -571.
                        y = -dataId * 80 - 40;
                    }
                    else {
                        y = -dataId * 163 - 82;
                    }
                    // Takes the row text from allTNums1 by index. The callers pass that same entry
                    // as dataStr.
                    item.GetComponent<Game3Item>().InitD(dataId, curBetNum, allTNums1[dataId], curRoomList);
                    // dragTo sets the x: UpData4D and UpdataListB pass true for 568, and the
                    // 80-unit-row views pass false for 538.
                    if (dragTo) {
                        item.GetComponent<RectTransform>().anchoredPosition = new Vector2(568, y);
                    }
                    else {
                        item.GetComponent<RectTransform>().anchoredPosition = new Vector2(538, y);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 关闭组合List
    /// </summary>
    public virtual void CloseMask() {
        // Closes the root's toggle state and hides maskObj. btnMask does the same.
        UIGame40Root.GetInstance().ButtonToggleClose();
        maskObj.gameObject.SetActive(false);
    }

    private void Start() {
        // Start runs after the first OnEnable, so the panel state set there is set again here.
        InitScenePage();
        betList.SetActive(false);
        combinations.SetActive(true);
    }

    /// <summary>
    /// 当Toggle 改变时 会触发的函数
    /// </summary>
    private void ChooseShow(bool isShow, int index) {
        if (isShow) {
            toggleComb[index].transform.Find("Image").gameObject.SetActive(true);
            // Ticking a kind closes the keypad mask and removes the highlight from the current
            // field button.
            CloseMask();
            // A Toggle fires onValueChanged only when its value changes, so each tick adds its
            // index once and each untick removes it once.
            illegalItem.Add(index);
            if (curBtn != null) {
                if (curBtn.transform.Find("ImageBg") != null) {
                    curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
                }
            }
            Debug.Log("当前写入:" + index + "  当前长度为:" + illegalItem.Count);
        }
        else {
            toggleComb[index].transform.Find("Image").gameObject.SetActive(false);
            illegalItem.Remove(index);
            Debug.Log("当前移除:" + index + "  当前长度为:" + illegalItem.Count);
        }
    }
    /// <summary>
    /// Repeats OnEnable's wiring step for step. Each call adds listeners, so it must pair with one
    /// ResetList or OnDisable.
    /// </summary>
    private void ResetScenePage() {
        btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
        mask.onClick.AddListener(CloseMask);
        for (int i = 0; i < toggleComb.Length; i++) {
            var id = i;
            toggleComb[i].onValueChanged.AddListener((isSelect) => { ChooseShow(isSelect, id); });
        }
        numCombination.onClick.AddListener(OnClickNum);
        curBet.onClick.AddListener(OnClickBet);
        maskObj.onClick.AddListener(CloseMask);
        generate.onClick.AddListener(OnClickGenerate);
        betList.SetActive(false);
        combinations.SetActive(true);
        illegalItem.Clear();
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game3Item>().clearD += HandleClearDataHander;
        }
        SetConbetType(false);
        if (PlayerPrefs.GetInt("Screen") == 1) {
            getBackGenerate = UIGame40Root.GetInstance().btnReturnScend;
        }
        else {
            getBackGenerate = UIGame40Root.GetInstance().btnReturnScendS;
        }

        getBackGenerate.onClick.AddListener(BackGenerate);
    }
    /// <summary>
    /// Expands the sorted digits into allTNums1 for each ticked kind. Index 0 builds 4-digit
    /// strings, 1 builds 3-digit strings, and 2, 3 and 4 build 2-digit strings tagged F, M and R.
    /// Kinds are appended in that order, and the builders skip strings already listed. Example:
    /// digits 123 with 1 and 2 ticked give 123, 132, 213, 231, 312, 321, then 12F, 13F, 21F, 23F,
    /// 31F, 32F.
    /// </summary>
    private void FiveNumGet(char[] chars) {
        if (illegalItem.Contains(0) && illegalItem.Contains(1)) {
            FourNumBet(chars);
            ThreeNumBet(chars);
        }
        else if (illegalItem.Contains(1)) {
            ThreeNumBet(chars);
        }
        else if (illegalItem.Contains(0)) {
            FourNumBet(chars);
        }
        // Walking illegalItem, which OnClickGenerate sorts beforehand, lets the list order decide
        // the letter order.
        for (int j = 0; j < illegalItem.Count; j++) {
            if (illegalItem[j] == 2) {
                TwoNumBet(chars, "F");
            }
            else if (illegalItem[j] == 3) {
                TwoNumBet(chars, "M");
            }
            else if (illegalItem[j] == 4) {
                TwoNumBet(chars, "R");
            }
        }
    }

    /// <summary>
    /// Same checks as AssignmentText, applied to curBtn.
    /// </summary>
    private void ConbetType(bool isNum) {
        if (isNum) {
            if (curFiveNums == string.Empty) {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else {
            if (curBetNum == string.Empty) {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Redraws the 163-unit-row list for the current scroll offset. It takes a 9-row window from
    /// mContent's local y, hides an item outside the window, and fills window rows not yet drawn.
    /// Then it sizes the content and refreshes the totals. Example: y = 500 gives start = 3 and
    /// rows 3 to 11.
    /// </summary>
    void UpData4D() {
        float top = mContent.transform.localPosition.y;
        // The cast applies before the division, so this is integer division of the truncated
        // offset. A negative offset counts as 0.
        int start = (int)(top > 0 ? top : 0) / 163;
        int end = start + 9;
        for (int i = 0; i < 9; i++) {
            //先前某item的index
            int itemId = objItem[i].GetComponent<Game3Item>().curItemId;
            // Rows inside the window keep their pool items as they are.
            if (itemId >= start && itemId < end) {

            }
            else {
                objItem[i].gameObject.SetActive(false);
                // The break stops at the first pool item outside the window, so at most one item
                // is hidden per call and any others go on later frames.
                break;
            }
        }
        string str = null;

        Game3Item item = null;
        // Also bounded by allTNums1.Count, so a list shorter than the window draws only the rows
        // it has.
        for (int i = start >= 0 ? start : 0; i < allTNums1.Count && i < end; i++) {
            str = allTNums1[i];
            CreateItem(item, i, str, true);
        }
        // The height is count*163+300 once the rows reach 438 units, and 438 otherwise. For
        // example, 2 rows (326) give 438 and 3 rows (489) give 789.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100, allTNums1.Count * 163 >= 438 ? allTNums1.Count * 163 + 300 : 438);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        // Placed below the last row, so the totals scroll with the list.
        allMoney.transform.localPosition = new Vector2(571.5f, -allTNums1.Count * 163 - 80);
        // Needs a numeric curBetNum; OnClickGenerate checks it is non-empty before setting openUp.
        // Example: stake 10 at x2 over 30 rows shows 600.
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count);
        // Each line takes the discount of its kind (4D, 3D or 2D), in ten-thousandths, as the server
        // charges it; the net is the total less the discounts.
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(LinesDiscount());
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count - LinesDiscount());
    }
    /// <summary>The discounts of the listed lines at the stake: each line's, of its kind.</summary>
    long LinesDiscount() {
        long dis = 0;
        foreach (string number in allTNums1) {
            // Divides per line, so each line's discount is truncated before summing. Example:
            // stake 15 at x1 with a rate of 2500 gives 15*2500/10000 = 3 per line, not 3.75.
            dis += long.Parse(curBetNum) * multiple * Game3Item.Disc(number, curRoomList) / 10000;
        }
        return dis;
    }

    //发送下注特定的 停在桌面上
    private void SetConbetType(bool status) {
        // Either root button may be absent; each one is toggled only when present.
        if (btnConbet != null) {
            btnConbet.SetActive(status);
        }

        if (btnConbetS != null) {
            btnConbetS.SetActive(status);
        }

    }

    public virtual void DispoesMethod(bool iSshown) {
    }

    public virtual void IsSceneCome(bool iSshown) {
    }

    /// <summary>
    /// Deletes row dateIndex from allTNums1, so every later row moves up one index. Active pool
    /// items among the first 10 that show that row or a later one are hidden. The next refresh then
    /// redraws them at their new indexes, and rows above stay put. Example: deleting row 2 of 5
    /// hides rows 2 to 4, and old row 3 reappears as row 2.
    /// </summary>
    private void CreateListPage(int dateIndex) {
        allTNums1.RemoveAt(dateIndex);
        for (int i = 0; i < 10; i++) {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game3Item>().curItemId >= dateIndex) {
                objItem[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same expansion as FourNumBet.
    /// </summary>
    private void FourNumGet(char[] chars) {
        for (int i = 0; i < chars.Length; i++) {
            if (i < chars.Length && i >= 1) {
                if (chars[i] == chars[i - 1]) {
                    continue;
                }
            }
            for (int j = 0; j < chars.Length; j++) {
                if (j == i) {
                    continue;
                }
                for (int k = 0; k < chars.Length; k++) {
                    if (j == k || k == i) {
                        continue;
                    }
                    for (int m = 0; m < chars.Length; m++) {
                        if (k == m || m == j || m == i) {
                            continue;
                        }
                        string str = chars[i].ToString() + chars[j].ToString()
                                                      + chars[k].ToString() + chars[m].ToString();

                        if (!allTNums1.Contains(str))
                            allTNums1.Add(str);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the wiring that OnEnable and ResetScenePage add, as OnDisable does.
    /// </summary>
    void ResetList() {
        mask.onClick.RemoveListener(CloseMask);
        for (int i = 0; i < toggleComb.Length; i++) {
            // See OnDisable: the toggle lambdas can only be removed all at once.
            toggleComb[i].onValueChanged.RemoveAllListeners();
        }
        numCombination.onClick.RemoveListener(OnClickNum);
        curBet.onClick.RemoveListener(OnClickBet);
        maskObj.onClick.RemoveListener(CloseMask);
        generate.onClick.RemoveListener(OnClickGenerate);
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game3Item>().clearD -= HandleClearDataHander;
        }
        allTNums1.Clear();
        getBackGenerate.onClick.RemoveListener(BackGenerate);
        SetConbetType(true);
    }

    private void OnClickGenerate() {
        string tips = "has the wrong type or amount";
        // Needs at least one kind ticked and a non-empty stake.
        if (illegalItem.Count <= 0 || curBetNum == string.Empty) {
            UIGame40Root.GetInstance().ShowTipsLay(tips);
            return;
        }
        tips = "The bet must be >=" + minCoin + "and less than <=" + maxCoin;
        // The limits apply to stake times multiple. For example, a stake of 20 at x3 is tested as
        // 60 against minCoin and maxCoin.
        if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin) {

            UIGame40Root.GetInstance().ShowTipsLay(tips);
            return;
        }
        // Clearing first makes a repeated generate replace the list instead of extending it.
        allTNums1.Clear();
        char[] chars = curFiveNums.ToCharArray();
        // Sorting makes the builders emit strings in ascending digit order. It also places equal
        // digits next to each other for their skip check.
        Array.Sort(chars);
        /// <summary>
        /// 判断输入框的内容
        /// </summary>
        KEY_ERROR_CODE errorCode = KEY_ERROR_CODE.KEY_NONE;
        errorCode = KEY_ERROR_CODE.KEY_NONE;
        // Sorting makes FiveNumGet build the F, M and R bets in that order, whatever order the
        // toggles were ticked in.
        illegalItem.Sort();
        // With two digits no 4-digit or 3-digit string can be built, so choosing either of
        // those kinds is rejected. With three digits a 4-digit bet is impossible, so choosing it
        // is rejected. Fewer than two digits is always rejected.
        if (chars.Length == 2) {
            if (!illegalItem.Contains(0) && !illegalItem.Contains(1)) {
                FiveNumGet(chars);
            }
            else {
                errorCode = KEY_ERROR_CODE.KEY_GAMENAME_DONT4D;
            }

        }
        else if (chars.Length == 3) {
            if (!illegalItem.Contains(0)) {
                FiveNumGet(chars);
            }
            else {
                Debug.Log("数字错误");
                errorCode = KEY_ERROR_CODE.KEY_GAMENAME_DONT3D;
            }
        }
        else if (chars.Length >= 4) {
            FiveNumGet(chars);
        }
        else {
            errorCode = KEY_ERROR_CODE.KEY_GAMENAME_DONTNumber;
        }

        // On an error the list stays hidden and openUp stays false. The message text for the error
        // code comes from LocManager.
        if (errorCode != KEY_ERROR_CODE.KEY_NONE) {
            GameObject tips1 = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (tips1 != null) {
                UITipsPage page1 = tips1.GetComponent<UITipsPage>();
                if (page1 != null) {
                    string tips2 = MonoSingleton<LocManager>.GetInstance().GetText(errorCode);
                    page1.OpenTipsPage(tips2, 1f);
                }
            }
            return;
        }
        // Shows the root's Conbet buttons, swaps the picker for the list, and turns on the
        // per-frame refresh in Update.
        SetConbetType(true);
        betList.SetActive(true);
        combinations.SetActive(false);
        openUp = true;
        getBackGenerate.gameObject.SetActive(true);
    }

    /// <summary>
    /// Blinks TextS on curBtn, 0.7 s on and 0.7 s off, then starts itself again by name. Starting
    /// by the string keeps each round stoppable with StopCoroutine("LoopFlash"), which the handlers
    /// call once a value is shown.
    /// </summary>
    IEnumerator LoopFlash() {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Two-digit bets carry a trailing letter, F, M or R, for front, middle or rear. The letter
    /// keeps them three characters long, and Submit4D tells them apart from plain 3-digit bets by
    /// that letter. For example, "12" with F gives "12F" and "21F".
    /// </summary>
    private void TwoNumBet(char[] chars, string bNum) {
        for (int i = 0; i < chars.Length; i++) {
            // Skips an i whose digit equals the one before it, since the sorted array would repeat
            // the same strings; Contains drops the remaining repeats. Seven distinct digits yield
            // 42 strings per letter.
            if (i < chars.Length && i >= 1) {
                if (chars[i] == chars[i - 1]) {
                    continue;
                }
            }
            for (int j = 0; j < chars.Length; j++) {
                if (j == i) {
                    continue;
                }
                string str = chars[i].ToString() + chars[j].ToString() + bNum;

                if (!allTNums1.Contains(str))
                    allTNums1.Add(str);

            }
        }
    }

    /// <summary>
    /// Keypad input for the stake. -1 deletes the last digit; any other value is appended, except
    /// that 0 cannot start the stake and the length stops at the root's betCount. Example with
    /// betCount 3: 0 leaves "", then 5, 0, 0 and 7 give "5", "50", "500" and "500".
    /// </summary>
    public override void SetAllCoin(int inType) {
        if (inType == -1) {
            if (curBetNum != string.Empty) {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }
        }
        else {
            if (curBetNum == string.Empty && inType != 0) {
                curBetNum += inType;
            }
            else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount) {
                curBetNum += inType;
            }
        }

        if (curBetNum != string.Empty) {
            base.StopCoroutine("LoopFlash");
            // Writes to curBtn, so a field button must have been pressed first.
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            base.StartCoroutine("LoopFlash");
        }
    }

    public virtual void OnClickClear() {
    }

    /// <summary>
    /// Same expansion as ThreeNumBet.
    /// </summary>
    private void ThreeNumGet(char[] chars) {
        for (int i = 0; i < chars.Length; i++) {
            if (i < chars.Length && i >= 1) {
                if (chars[i] == chars[i - 1]) {
                    continue;
                }
            }
            for (int j = 0; j < chars.Length; j++) {
                if (j == i) {
                    continue;
                }
                for (int k = 0; k < chars.Length; k++) {
                    if (j == k || k == i) {
                        continue;
                    }
                    string str = chars[i].ToString() + chars[j].ToString() + chars[k].ToString();

                    if (!allTNums1.Contains(str))
                        allTNums1.Add(str);
                }
            }
        }
    }

    /// <summary>
    /// Callback of the confirm box opened by Submit4D or GetBetInfo. It closes the box and sends
    /// only on YES, so after a cancel oneBet stays unsent until the next build clears it.
    /// </summary>
    private void QueDing(MessageBoxResult state) {

        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (state == MessageBoxResult.YES) {
            Debug.Log("向服务器发送 赌注信息");
            SendBetMsg();
        }

    }
    /// <summary>
    /// Same expansion as FiveNumGet.
    /// </summary>
    private void FiveNumGetS(char[] chars) {
        if (illegalItem.Contains(0) && illegalItem.Contains(1)) {
            FourNumBet(chars);
            ThreeNumBet(chars);
        }
        else if (illegalItem.Contains(1)) {
            ThreeNumBet(chars);
        }
        else if (illegalItem.Contains(0)) {
            FourNumBet(chars);
        }
        for (int j = 0; j < illegalItem.Count; j++) {
            if (illegalItem[j] == 2) {
                TwoNumBet(chars, "F");
            }
            else if (illegalItem[j] == 3) {
                TwoNumBet(chars, "M");
            }
            else if (illegalItem[j] == 4) {
                TwoNumBet(chars, "R");
            }
        }
    }
    /// <summary>
    /// Same stake entry as SetAllCoin.
    /// </summary>
    public virtual void OnClickSpecialBtn(int id) {
        if (id == -1) {
            if (curBetNum != string.Empty) {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }
        }
        else {
            if (curBetNum == string.Empty && id != 0) {
                curBetNum += id;
            }
            else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount) {
                curBetNum += id;
            }
        }

        if (curBetNum != string.Empty) {
            base.StopCoroutine("LoopFlash");
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            base.StartCoroutine("LoopFlash");
        }
    }

    /// <summary>
    /// Same expansion as TwoNumBet.
    /// </summary>
    private void TwoNumGet(char[] chars, string bNum) {
        for (int i = 0; i < chars.Length; i++) {
            if (i < chars.Length && i >= 1) {
                if (chars[i] == chars[i - 1]) {
                    continue;
                }
            }
            for (int j = 0; j < chars.Length; j++) {
                if (j == i) {
                    continue;
                }
                string str = chars[i].ToString() + chars[j].ToString() + bNum;

                if (!allTNums1.Contains(str))
                    allTNums1.Add(str);
            }
        }
    }

    public virtual void OnClickReset() {
    }

    public override void Submit4D() {
        // Cleared so each submit carries only the current list.
        oneBet.Clear();

        for (int i = 0; i < allTNums1.Count; i++) {
            oneBet temOneBet = new oneBet();
            temOneBet.countryType = UIGame40Root.GetInstance().curCountryId;
            //玩的模式是3D4D
            if (UIGame40Root.GetInstance().curGameId >= 4) {
                // A curGameId of 4 or more is sent as the room type; below 4, speace4D is sent
                // instead.
                temOneBet.roomType = UIGame40Root.GetInstance().curGameId;
            }
            else {
                temOneBet.roomType = UIGame40Root.GetInstance().speace4D;
            }
            // Length tells the kind: 4 characters are a 4-digit bet, 3 are a 3-digit bet or a
            // lettered 2-digit bet. A lettered bet sends only its two digits, so "12M" becomes
            // type 4 with number "12".
            if (allTNums1[i].Length == 3) {
                if (allTNums1[i].Contains("F")) {
                    temOneBet.betType = 3;
                    temOneBet.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else if (allTNums1[i].Contains("M")) {
                    temOneBet.betType = 4;
                    temOneBet.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else if (allTNums1[i].Contains("R")) {
                    temOneBet.betType = 5;
                    temOneBet.betNumber = allTNums1[i].ToString().Substring(0, 2);

                }
                else {
                    temOneBet.betType = 2;
                    temOneBet.betNumber = allTNums1[i].ToString();
                }

            }
            else if (allTNums1[i].Length == 4) {
                temOneBet.betType = 1;
                temOneBet.betNumber = allTNums1[i].ToString();
            }
            // When speace4D is 2, every type is offset by 20: a 4-digit bet becomes 21 and a rear
            // 2-digit bet becomes 25. The block lists are matched against the offset type.
            if (UIGame40Root.GetInstance().speace4D == 2) {
                temOneBet.betType += 20;
            }
            // A number on the room's block list for the same type stops the whole submit at the
            // first hit. A tip names the number, no confirm box opens, and oneBet keeps only the
            // lines before it.
            for (int j = 0; j < curRoomList.blockNum.Length; j++) {
                if (temOneBet.betType == curRoomList.blockNum[j].betType) {
                    for (int k = 0; k < curRoomList.blockNum[j].detail.Length; k++) {
                        if (temOneBet.betNumber == curRoomList.blockNum[j].detail[k].specalNum) {
                            string tipsts = temOneBet.betNumber + " is block";
                            UIGame40Root.GetInstance().ShowTipsLay(tipsts);
                            return;
                        }
                    }
                }
            }
            // Odds go out as 0.
            temOneBet.odds = 0;
            temOneBet.odds_1 = 0;
            temOneBet.odds_2 = 0;
            // Each line stakes stake times multiple, so 20 at x3 sends 60 per line.
            temOneBet.betJetton = long.Parse(curBetNum) * multiple;
            oneBet.Add(temOneBet);
        }
        // The message box page is opened before the count check. Its confirm callback is attached
        // only when there are bets and the page has a UIMessageBoxPage.
        GameObject tips = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (oneBet.Count != 0 && tips != null) {
            UIMessageBoxPage page = tips.GetComponent<UIMessageBoxPage>();
            if (page != null) {

                page.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, QueDing);
            }
        }

    }

    public override void init(oneRoom ontOneRoom) {
        // Stores the room for discounts, block lists and rows, and caches its limits and
        // multiplier for the range check and the totals.
        curRoomList = ontOneRoom;
        txtMultiple.text = "(x" + ontOneRoom.multiple + ")";
        minCoin = ontOneRoom.minBet;
        maxCoin = ontOneRoom.maxBet;
        multiple = ontOneRoom.multiple;
    }



    /// <summary>
    /// Blinks once like LoopFlash, then continues as LoopFlash by name.
    /// </summary>
    IEnumerator LoopFlash1() {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Same steps as Submit4D: build the bets, stop at the first blocked number, then confirm.
    /// </summary>
    public virtual void GetBetInfo() {
        oneBet.Clear();

        for (int i = 0; i < allTNums1.Count; i++) {
            oneBet temOneBet = new oneBet();
            temOneBet.countryType = UIGame40Root.GetInstance().curCountryId;
            //玩的模式是3D4D
            if (UIGame40Root.GetInstance().curGameId >= 4) {
                temOneBet.roomType = UIGame40Root.GetInstance().curGameId;
            }
            else {
                temOneBet.roomType = UIGame40Root.GetInstance().speace4D;
            }
            if (allTNums1[i].Length == 3) {
                if (allTNums1[i].Contains("F")) {
                    temOneBet.betType = 3;
                    temOneBet.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else if (allTNums1[i].Contains("M")) {
                    temOneBet.betType = 4;
                    temOneBet.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else if (allTNums1[i].Contains("R")) {
                    temOneBet.betType = 5;
                    temOneBet.betNumber = allTNums1[i].ToString().Substring(0, 2);

                }
                else {
                    temOneBet.betType = 2;
                    temOneBet.betNumber = allTNums1[i].ToString();
                }

            }
            else if (allTNums1[i].Length == 4) {
                temOneBet.betType = 1;
                temOneBet.betNumber = allTNums1[i].ToString();
            }
            if (UIGame40Root.GetInstance().speace4D == 2) {
                temOneBet.betType += 20;
            }
            // Matches the block lists by the possibly offset type, as Submit4D does.
            for (int j = 0; j < curRoomList.blockNum.Length; j++) {
                if (temOneBet.betType == curRoomList.blockNum[j].betType) {
                    for (int k = 0; k < curRoomList.blockNum[j].detail.Length; k++) {
                        if (temOneBet.betNumber == curRoomList.blockNum[j].detail[k].specalNum) {
                            string tipsts = temOneBet.betNumber + " is block";
                            UIGame40Root.GetInstance().ShowTipsLay(tipsts);
                            return;
                        }
                    }
                }
            }
            temOneBet.odds = 0;
            temOneBet.odds_1 = 0;
            temOneBet.odds_2 = 0;
            temOneBet.betJetton = long.Parse(curBetNum) * multiple;
            oneBet.Add(temOneBet);
        }
        GameObject tips = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (oneBet.Count != 0 && tips != null) {
            UIMessageBoxPage page = tips.GetComponent<UIMessageBoxPage>();
            if (page != null) {

                page.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, QueDing);
            }
        }
    }

    /// <summary>
    /// Adds every ordered pick of 4 different positions from the sorted digits, without repeats.
    /// Distinct digits give n*(n-1)*(n-2)*(n-3) strings: 24 for 4 digits and 840 for 7. Repeated
    /// digits give fewer, so 1123 gives 12. Skipping an i equal to its predecessor avoids
    /// rebuilding the same prefix. Contains removes the rest of the duplicates, at a cost linear in
    /// the list length for each string.
    /// </summary>
    private void FourNumBet(char[] chars) {
        for (int i = 0; i < chars.Length; i++) {
            if (i < chars.Length && i >= 1) {
                if (chars[i] == chars[i - 1]) {
                    continue;
                }
            }
            for (int j = 0; j < chars.Length; j++) {
                if (j == i) {
                    continue;
                }
                for (int k = 0; k < chars.Length; k++) {
                    if (j == k || k == i) {
                        continue;
                    }
                    for (int m = 0; m < chars.Length; m++) {
                        if (k == m || m == j || m == i) {
                            continue;
                        }
                        string str = chars[i].ToString() + chars[j].ToString()
                                                      + chars[k].ToString() + chars[m].ToString();

                        if (!allTNums1.Contains(str))
                            allTNums1.Add(str);
                    }
                }
            }
        }
    }

    private void BackGenerate() {
        // Returns from the list to the picker. It hides the root's Conbet buttons, stops the
        // refresh, and hides the back button and every pool row. allTNums1 is kept until the next
        // generate clears it.
        SetConbetType(false);
        openUp = false;
        combinations.SetActive(true);
        betList.SetActive(false);
        if (getBackGenerate != null) {
            getBackGenerate.gameObject.SetActive(false);
        }
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].SetActive(false);
        }
    }

    public override void ClearBet() {
        // Resets the whole panel: the blink, both field buttons back to their placeholders, every
        // ticked kind, the rows, both typed values and the list.
        base.StopCoroutine("LoopFlash");
        curBet.transform.Find("TextNum").gameObject.SetActive(false);
        curBet.transform.Find("ImageBg").gameObject.SetActive(false);
        curBet.transform.Find("TextS").gameObject.SetActive(false);
        curBet.transform.Find("Texth").gameObject.SetActive(true);
        numCombination.transform.Find("TextNum").gameObject.SetActive(false);
        numCombination.transform.Find("ImageBg").gameObject.SetActive(false);
        numCombination.transform.Find("TextS").gameObject.SetActive(false);
        numCombination.transform.Find("Texth").gameObject.SetActive(true);
        for (int j = 0; j < toggleComb.Length; j++) {
            if (toggleComb[j].isOn) {
                // Setting isOn fires the toggle's listener, and ChooseShow removes the index; this
                // is how illegalItem empties while the panel is enabled.
                toggleComb[j].isOn = false;
                toggleComb[j].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        for (int j = 0; j < objItem.Length; j++) {
            objItem[j].SetActive(false);
        }
        // With curBtn null, a field button must be pressed again before the keypad handlers can
        // write.
        curBtn = null;
        curFiveNums = string.Empty;
        curBetNum = string.Empty;
        allTNums1.Clear();
        openUp = false;
        BackGenerate();
    }

    public virtual void OnClick1(int itemId) {
        Debug.Log("当前点击的item为" + itemId);
    }

    public virtual void OnClickSwtich(int itemId) {
        // Stores itemId in curRoomType, as init(int) does.
        curRoomType = itemId;
    }

    /// <summary>
    /// Adds every ordered pick of 3 different positions, deduplicated as in FourNumBet: 6 for 3
    /// distinct digits, 210 for 7, and 3 for 112.
    /// </summary>
    private void ThreeNumBet(char[] chars) {
        for (int i = 0; i < chars.Length; i++) {
            if (i < chars.Length && i >= 1) {
                if (chars[i] == chars[i - 1]) {
                    continue;
                }
            }
            for (int j = 0; j < chars.Length; j++) {
                if (j == i) {
                    continue;
                }
                for (int k = 0; k < chars.Length; k++) {
                    if (j == k || k == i) {
                        continue;
                    }
                    string str = chars[i].ToString() + chars[j].ToString()
                                                      + chars[k].ToString();

                    if (!allTNums1.Contains(str))
                        allTNums1.Add(str);
                }
            }
        }
    }

    private void Update() {
        // Redraws only while openUp is set. It uses the 80-unit-row view when the "Screen"
        // preference is 1 and the 163-unit-row view otherwise.
        if (PlayerPrefs.GetInt("Screen") == 1) {
            if (openUp) {
                UpData3D();
            }
        }
        else {
            if (openUp) {
                UpData4D();
            }
        }
    }

    private void HandleClearDataHander(int dataIndex) {
        // Handles each pool row's clearD event, subscribed in OnEnable.
        CreateListPage(dataIndex);
    }

    //刷新横屏 List
    void UpData3D() {
        float top = mContent.transform.localPosition.y;
        int start = (int)(top > 0 ? top : 0) / 80;
        int end = start + 8;
        for (int i = 0; i < 8; i++) {
            //先前某item的index
            int itemId = objItem[i].GetComponent<Game3Item>().curItemId;
            if (itemId >= start && itemId < end) {

            }
            else {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string str = null;

        Game3Item item = null;
        for (int i = start >= 0 ? start : 0; i < allTNums1.Count && i < end; i++) {
            str = allTNums1[i];
            CreateItem(item, i, str, false);
        }
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300, allTNums1.Count * 80 >= 438 ? allTNums1.Count * 80 + 160 : 438);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition = new Vector2(529, -allTNums1.Count * 80 - 60);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(LinesDiscount());
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count - LinesDiscount());
    }
    /// <summary>
    /// Same steps as UpData4D.
    /// </summary>
    private void UpdataListB() {
        float top = mContent.transform.localPosition.y;
        int start = (int)(top > 0 ? top : 0) / 163;
        int end = start + 9;
        for (int i = 0; i < 9; i++) {
            //先前某item的index
            int itemId = objItem[i].GetComponent<Game3Item>().curItemId;
            if (itemId >= start && itemId < end) {

            }
            else {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string str = null;
        Game3Item item = null;
        for (int i = start >= 0 ? start : 0; i < allTNums1.Count && i < end; i++) {
            str = allTNums1[i];
            CreateItem(item, i, str, true);
        }
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100, allTNums1.Count * 163 >= 438 ? allTNums1.Count * 163 + 300 : 438);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition = new Vector2(571.5f, -allTNums1.Count * 163 - 80);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(LinesDiscount());
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count - LinesDiscount());
    }

    //组合中 数字
    private void OnClickNum() {
        // Points the keypad at the digit string. It mirrors OnClickBet, with curFiveNums in place
        // of the stake.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.num;
        // Runs before curBtn changes, because SelectMode needs the previous button.
        SelectMode(numCombination.transform);
        curBtn = numCombination.gameObject;
        if (curFiveNums != string.Empty) {
            numCombination.transform.Find("TextS").gameObject.SetActive(false);
            numCombination.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            base.StartCoroutine("LoopFlash");
            numCombination.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    void OnDisable() {
        mask.onClick.RemoveListener(CloseMask);
        for (int i = 0; i < toggleComb.Length; i++) {
            // The toggle lambdas were never stored, so they can only be removed all at once. This
            // also drops any other listeners on these toggles.
            toggleComb[i].onValueChanged.RemoveAllListeners();
        }
        numCombination.onClick.RemoveListener(OnClickNum);
        curBet.onClick.RemoveListener(OnClickBet);
        maskObj.onClick.RemoveListener(CloseMask);
        generate.onClick.RemoveListener(OnClickGenerate);
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game3Item>().clearD -= HandleClearDataHander;
        }
        // Disabling discards the generated list. illegalItem is emptied again by the next
        // OnEnable.
        allTNums1.Clear();
        getBackGenerate.onClick.RemoveListener(BackGenerate);
        SetConbetType(true);
    }
    public virtual void IsGameActivity(int id) {
    }

    public override void init(int itemId) {
        curRoomType = itemId;
    }

    /// <summary>
    /// 组合中 数字
    /// </summary>
    void OnClickNumS() {
        // Same steps as OnClickNum.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.num;
        SelectMode(numCombination.transform);
        curBtn = numCombination.gameObject;
        if (curFiveNums != string.Empty) {
            numCombination.transform.Find("TextS").gameObject.SetActive(false);
            numCombination.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            base.StartCoroutine("LoopFlash");
            numCombination.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    //清除
    public virtual void BtnClearEvt() {
        // Same resets as ClearBet, except that a running LoopFlash is not stopped here.
        curBet.transform.Find("TextNum").gameObject.SetActive(false);
        curBet.transform.Find("ImageBg").gameObject.SetActive(false);
        curBet.transform.Find("TextS").gameObject.SetActive(false);
        curBet.transform.Find("Texth").gameObject.SetActive(true);
        numCombination.transform.Find("TextNum").gameObject.SetActive(false);
        numCombination.transform.Find("ImageBg").gameObject.SetActive(false);
        numCombination.transform.Find("TextS").gameObject.SetActive(false);
        numCombination.transform.Find("Texth").gameObject.SetActive(true);
        for (int j = 0; j < toggleComb.Length; j++) {
            if (toggleComb[j].isOn) {
                toggleComb[j].isOn = false;
                toggleComb[j].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        for (int j = 0; j < objItem.Length; j++) {
            objItem[j].SetActive(false);
        }
        curBtn = null;
        curFiveNums = string.Empty;
        curBetNum = string.Empty;
        allTNums1.Clear();
        openUp = false;
        BackGenerate();
    }
    private void QueDings(MessageBoxResult state) {
        // Same as QueDing.
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (state == MessageBoxResult.YES) {
            Debug.Log("向服务器发送 赌注信息");
            SendBetMsg();
        }
    }

    private void ChooseShowS(bool isShow, int index) {
        // Same bookkeeping as ChooseShow.
        if (isShow) {
            toggleComb[index].transform.Find("Image").gameObject.SetActive(true);
            CloseMask();
            illegalItem.Add(index);
            if (curBtn != null) {
                if (curBtn.transform.Find("ImageBg") != null) {
                    curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
                }
            }
            Debug.Log("当前写入:" + index + "  当前长度为:" + illegalItem.Count);
        }
        else {
            toggleComb[index].transform.Find("Image").gameObject.SetActive(false);
            illegalItem.Remove(index);
            Debug.Log("当前移除:" + index + "  当前长度为:" + illegalItem.Count);
        }
    }

    public override void showAllBetNum(int num) {
        // Keypad input for the digit string. -1 deletes the last digit; any other value is
        // appended while the string is under 7 characters. Unlike the stake, a leading 0 and
        // repeated digits are kept. Example: 1, 2, 2, -1 gives "1", "12", "122", "12". The result
        // shows on curBtn, or TextS blinks when empty.
        if (num == -1) {
            if (curFiveNums != string.Empty) {
                curFiveNums = curFiveNums.Substring(0, curFiveNums.Length - 1);
            }

        }
        else {
            if (curFiveNums.Length < 7) {
                curFiveNums += num;
            }

        }
        if (curFiveNums != string.Empty) {
            base.StopCoroutine("LoopFlash");
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curFiveNums;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            base.StartCoroutine("LoopFlash");
        }
    }

    public virtual void OnClickFiveNum(int num) {
        // Same digit entry as showAllBetNum.
        if (num == -1) {
            if (curFiveNums != string.Empty) {
                curFiveNums = curFiveNums.Substring(0, curFiveNums.Length - 1);
            }
        }
        else {
            if (curFiveNums.Length < 7) {
                curFiveNums += num;
            }
        }
        if (curFiveNums != string.Empty) {
            base.StopCoroutine("LoopFlash");
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curFiveNums;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            base.StartCoroutine("LoopFlash");
        }
    }

    public virtual void SetRoomData(oneRoom room) {
        // Same as init(oneRoom).
        curRoomList = room;
        txtMultiple.text = "(x" + room.multiple + ")";
        minCoin = room.minBet;
        maxCoin = room.maxBet;
        multiple = room.multiple;
    }

    /// <summary>
    /// Sends the bets in oneBet, as last filled by Submit4D or GetBetInfo, as JSON. It shows the
    /// waiting page until the server replies.
    /// </summary>
    private void SendBetMsg() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(enSoundType.BANDERADuQ_UICLICK));
        // ToArray copies the list, so the message holds the bets as they are at this moment.
        string betJson = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betLists = oneBet.ToArray() });
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, betJson);
    }

    private void ResetList1() {
        // Same steps as BackGenerate, through SetConbetTypeS.
        SetConbetTypeS(false);
        openUp = false;
        combinations.SetActive(true);
        betList.SetActive(false);
        if (getBackGenerate != null) {
            getBackGenerate.gameObject.SetActive(false);
        }
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].SetActive(false);
        }
    }

    private void SendBetMsgS() {
        // Same as SendBetMsg.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(enSoundType.BANDERADuQ_UICLICK));
        string betJson = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betLists = oneBet.ToArray() });
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, betJson);
    }

    void OnClickBetS() {
        // Same as OnClickBet, through SelectModeS.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        SelectModeS(curBet.transform);
        curBtn = curBet.gameObject;
        if (curBetNum != string.Empty) {
            curBet.transform.Find("TextS").gameObject.SetActive(false);
            curBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else {
            base.StartCoroutine("LoopFlash");
            curBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    //创建物体
    private void CreateItemList(Game3Item item, int dataId, string dataStr, bool dragTo) {
        // Same placement rules as CreateItem.
        bool exist = false;
        item = null;
        for (int i = 0; i < objItem.Length; i++) {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game3Item>().curItemId == dataId) {
                exist = true;
                break;
            }
        }
        if (!exist) {
            for (int i = 0; i < objItem.Length; i++) {
                if (!objItem[i].gameObject.activeSelf) {
                    item = objItem[i].GetComponent<Game3Item>();
                    break;
                }
            }

            if (item != null) {
                if (dataStr != "0" && dataStr != string.Empty && dataStr != null) {
                    item.gameObject.SetActive(true);
                    float y = 0;
                    //横屏与竖屏的区别
                    if (PlayerPrefs.GetInt("Screen") == 1) {
                        y = -dataId * 80 - 40;
                    }
                    else {
                        y = -dataId * 163 - 82;
                    }
                    item.GetComponent<Game3Item>().InitD(dataId, curBetNum, allTNums1[dataId], curRoomList);
                    if (dragTo) {
                        item.GetComponent<RectTransform>().anchoredPosition = new Vector2(568, y);
                    }
                    else {
                        item.GetComponent<RectTransform>().anchoredPosition = new Vector2(538, y);
                    }
                }
            }
        }
    }

    //发送下注特定的 停在桌面上
    private void SetConbetTypeS(bool status) {
        // Same as SetConbetType.
        if (btnConbet != null) {
            btnConbet.SetActive(status);
        }

        if (btnConbetS != null) {
            btnConbetS.SetActive(status);
        }

    }

    public override void btnMask() {
        // Same as CloseMask.
        UIGame40Root.GetInstance().ButtonToggleClose();
        maskObj.gameObject.SetActive(false);
    }

    private void Update2() {
        // Same gating as Update, but with a "Screen" value of 1 it redraws through UpdataListBS.
        if (PlayerPrefs.GetInt("Screen") == 1) {
            if (openUp) {
                UpdataListBS();
            }
        }
        else {
            if (openUp) {
                UpData4D();
            }
        }
    }

    private void UpdataListBS() {
        // Same steps as UpData3D, placing rows with CreateItemList.
        float top = mContent.transform.localPosition.y;
        int start = (int)(top > 0 ? top : 0) / 80;
        int end = start + 8;
        for (int i = 0; i < 8; i++) {
            //先前某item的index
            int itemId = objItem[i].GetComponent<Game3Item>().curItemId;
            if (itemId >= start && itemId < end) {

            }
            else {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string str = null;
        Game3Item item = null;
        for (int i = start >= 0 ? start : 0; i < allTNums1.Count && i < end; i++) {
            str = allTNums1[i];
            CreateItemList(item, i, str, false);
        }
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300, allTNums1.Count * 80 >= 438 ? allTNums1.Count * 80 + 160 : 438);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition = new Vector2(529, -allTNums1.Count * 80 - 60);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(LinesDiscount());
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * allTNums1.Count - LinesDiscount());
    }

    public virtual void OnClickGameItem(int id) {
    }

    private void SelectMode(Transform pressed) {
        // Highlights the pressed field button and opens the root's keypad toggle. It stops any
        // blink, shows ImageBg, hides the Texth placeholder and shows maskObj. If another field
        // button was current, its highlight goes and AssignmentText restores its placeholder. That
        // button's name picks the check: "ButtonBet" tests the stake, and any other name tests the
        // digits.
        base.StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().ButtonColorChange();
        UIGame40Root.GetInstance().ButtonToggleOpen();
        pressed.Find("ImageBg").gameObject.SetActive(true);
        pressed.Find("Texth").gameObject.SetActive(false);

        maskObj.gameObject.SetActive(true);
        //当前按钮 和上一个按钮是否是一样的
        if (!(curBtn == pressed.gameObject) && curBtn != null) {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBtn.name == "ButtonBet") {
                AssignmentText(false);
                Debug.Log("上一个按钮是钱");
            }
            else {
                AssignmentText(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    private void StartScene() {
        // Same as Start.
        InitScenePage();
        betList.SetActive(false);
        combinations.SetActive(true);
    }

    private void OnClickGenerateS() {
        // Same checks and generation as OnClickGenerate.
        string tips = "has the wrong type or amount";
        if (illegalItem.Count <= 0 || curBetNum == string.Empty) {
            UIGame40Root.GetInstance().ShowTipsLay(tips);
            return;
        }
        tips = "The bet must be >=" + minCoin + "and less than <=" + maxCoin;
        if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin) {
            UIGame40Root.GetInstance().ShowTipsLay(tips);
            return;
        }
        allTNums1.Clear();
        char[] chars = curFiveNums.ToCharArray();
        Array.Sort(chars);
        KEY_ERROR_CODE errorCode = KEY_ERROR_CODE.KEY_NONE;
        errorCode = KEY_ERROR_CODE.KEY_NONE;
        illegalItem.Sort();
        if (chars.Length == 2) {
            if (!illegalItem.Contains(0) && !illegalItem.Contains(1)) {
                FiveNumGet(chars);
            }
            else {
                errorCode = KEY_ERROR_CODE.KEY_GAMENAME_DONT4D;
            }
        }
        else if (chars.Length == 3) {
            if (!illegalItem.Contains(0)) {
                FiveNumGet(chars);
            }
            else {
                Debug.Log("数字错误");
                errorCode = KEY_ERROR_CODE.KEY_GAMENAME_DONT3D;
            }
        }
        else if (chars.Length >= 4) {
            FiveNumGet(chars);
        }
        else {
            errorCode = KEY_ERROR_CODE.KEY_GAMENAME_DONTNumber;
        }

        if (errorCode != KEY_ERROR_CODE.KEY_NONE) {
            GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (tipsObj != null) {
                UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null) {
                    string tipsText = MonoSingleton<LocManager>.GetInstance().GetText(errorCode);
                    tipsPage.OpenTipsPage(tipsText, 1f);
                }
            }
            return;
        }
        SetConbetType(true);
        betList.SetActive(true);
        combinations.SetActive(false);
        openUp = true;
        getBackGenerate.gameObject.SetActive(true);
    }

    private void ClearScenePage() {

    }
}
