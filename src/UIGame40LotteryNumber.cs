/*
 * Shows a paged list of winning-number records for a selected country in two parallel layouts: obj
 * and the S-suffixed set, each with its own page label, buttons and dropdown. gameInfo or
 * SetCountries fills both dropdowns and cnType. Update watches the dropdown picked by the Screen
 * preference, and on a change RequestInfo sends a request and registers RefreshRedPoint for the
 * WinNumberLottery reply. The reply is stored in his, reversed into dataReverse and split into
 * pages of five, and seth draws the current page into both item sets. Page buttons only move
 * curTable and redraw, and send nothing to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using ClientProto;

public class UIGame40LotteryNumber : MonoBehaviour
{
    //下一页按钮
    [SerializeField] Button nextBtn;
    //上一页按钮
    [SerializeField] Button lastBtn;

    [SerializeField] Button cloaseBtn;
    [SerializeField] Text tableTxt;

    //竖屏
    [SerializeField] GameObject[] obj;



    [SerializeField] Dropdown dropdown;

    //下一页按钮
    [SerializeField] Button nextBtnS;
    //上一页按钮
    [SerializeField] Button lastBtnS;

    [SerializeField] Button cloaseBtnS;
    [SerializeField] Text tableTxtS;

    //横屏
    [SerializeField] GameObject[] objS;

    [SerializeField] Dropdown dropdownS;

    //Sc消息结构体
    SC_WIN_NUMBER_LOTTERY his = new SC_WIN_NUMBER_LOTTERY();
    /// <summary>
    /// curTable is 1-based and the page handlers keep it within 1..allTable; allTable is only
    /// recomputed when a non-empty reply arrives.
    /// </summary>
    private int curTable = 1;
    private int allTable = 1;

    /// <summary>
    /// Country type sent with non-fixed requests, compared with the dropdown's selection to detect
    /// a change.
    /// </summary>
    private int curCountr;

    //是否发送国家信息
    private bool sendGameInfo = false;

    /// <summary>
    /// Country types in the same order as the dropdown options, so dropdown.value indexes directly
    /// into this list.
    /// </summary>
    List<int> cnType = new List<int>();

    /// <summary>
    /// Reply entries in reverse order, so the last element of his.lists is shown first on page 1.
    /// </summary>
    List<winNumber_Lottery> dataReverse = new List<winNumber_Lottery>();

    //改变国家
    private void dropSelect()
    {
        // Same check as Update: read the dropdown chosen by the Screen preference and request
        // again only when its country differs from curCountr.
        if (cnType.Count > 0)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                if (curCountr != cnType[dropdown.value])
                {
                    curCountr = cnType[dropdown.value];
                    RequestInfo(0, false);
                }
            }
            else
            {
                if (curCountr != cnType[dropdownS.value])
                {
                    curCountr = cnType[dropdownS.value];
                    RequestInfo(0, false);
                }
            }
        }
    }

    void nextBtnOnclick()
    {
        // Stays on the last page instead of wrapping; the label and items are redrawn even when
        // the page did not change.
        if (curTable < allTable)
        {
            curTable += 1;
        }
        tableTxt.text = curTable + "/" + allTable;
        tableTxtS.text = curTable + "/" + allTable;
        seth();
    }
    void lastBtnOnclick()
    {
        // Stops at page 1 instead of wrapping.
        if (curTable > 1)
        {
            curTable -= 1;
        }
        tableTxt.text = curTable + "/" + allTable;
        tableTxtS.text = curTable + "/" + allTable;
        seth();
    }
    void nextBtnOnclickS()
    {
        if (curTable < allTable)
        {
            curTable += 1;
        }
        tableTxt.text = curTable + "/" + allTable;
        tableTxtS.text = curTable + "/" + allTable;
        seth();
    }
    void Open()
    {
        UIManager.ClosePage(UIManager.LotteryNumbar);
    }
    /// <summary>
    /// Resets the label to 1/1, hides every item and shows the network tip page, which
    /// RefreshRedPoint closes when the reply comes back. With fixedCountry, both dropdowns are
    /// hidden and countryType is sent; otherwise the countryType argument is ignored and curCountr
    /// is sent.
    /// </summary>
    public void RequestInfo(int countryType = 0, bool fixedCountry = false)
    {
        Debug.Log("查询中奖号码 信息");
        tableTxt.text = "1/" + 1;
        tableTxtS.text = "1/" + 1;
        //在次清空
        for (int i = 0; i < obj.Length; i++)
        {
            // objS is indexed within obj's bounds, so it must hold at least as many items as obj.
            obj[i].gameObject.SetActive(false);
            objS[i].gameObject.SetActive(false);
        }
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        //发送消息
        ClientProto.CS_WIN_NUMBER_LOTTERY cs = new ClientProto.CS_WIN_NUMBER_LOTTERY();
        cs.cmd = 107;//协议的命令；
        if (fixedCountry)
        {
            dropdown.gameObject.SetActive(false);
            dropdownS.gameObject.SetActive(false);
            cs.countryType = countryType;
        }
        else
        {
            cs.countryType = curCountr;
        }
        string json = JsonUtility.ToJson(cs);//Json序列化
        LMNetManager.SendRequest(json, false);
        // Removing before adding keeps repeated requests from leaving RefreshRedPoint registered
        // more than once.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EventAction.WinNumberLottery, RefreshRedPoint);

        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventAction.WinNumberLottery, RefreshRedPoint);
    }
    /// <summary>
    /// Sends the same request as RequestInfo and registers the same reply handler, hiding items
    /// through SetItemsActive.
    /// </summary>
    public void QueryInfo(int countryType = 0, bool fixedCountry = false)
    {
        Debug.Log("查询中奖号码 信息");
        tableTxt.text = "1/1";
        tableTxtS.text = "1/1";
        SetItemsActive(false);
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        ClientProto.CS_WIN_NUMBER_LOTTERY request = new ClientProto.CS_WIN_NUMBER_LOTTERY();
        request.cmd = 107;
        if (!fixedCountry)
        {
            request.countryType = curCountr;
        }
        else
        {
            dropdown.gameObject.SetActive(false);
            dropdownS.gameObject.SetActive(false);
            request.countryType = countryType;
        }
        LMNetManager.SendRequest(JsonUtility.ToJson(request), false);
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EventAction.WinNumberLottery, RefreshRedPoint);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventAction.WinNumberLottery, RefreshRedPoint);
    }
    void lastBtnOnclickS()
    {
        if (curTable > 1)
        {
            curTable -= 1;
        }
        tableTxt.text = curTable + "/" + allTable;
        tableTxtS.text = curTable + "/" + allTable;
        seth();
    }

    void ResetItems()
    {
        SetItemsActive(false);
    }

    //渲染历史列表
    void RefreshRedPoint(int a, object b)
    {
        his = (ClientProto.SC_WIN_NUMBER_LOTTERY)b;
        UIManager.ClosePage(UIManager.NetTipsPage);
        // An empty reply returns after the tip page is closed, so the 1/1 label and the items
        // hidden by the request stay as they were.
        if (his.lists.Length == 0)
        {
            return;
        }
        dataReverse.Clear();
        for (int i = his.lists.Length - 1; i >= 0; i--)
        {
            dataReverse.Add(his.lists[i]);
        }
        // Five records per page, rounded up: 12 records give ceil(12 / 5.0) = 3 pages.
        allTable = (int)Math.Ceiling((his.lists.Length) / 5.0f);
        curTable = 1;
        tableTxt.text = "1/" + allTable;
        tableTxtS.text = "1/" + allTable;
        seth();
    }

    /// <summary>
    /// Handles a WinNumberLottery reply the same way as RefreshRedPoint: reverse the entries, count
    /// pages of five and draw page 1.
    /// </summary>
    void RefreshList(int eventId, object data)
    {
        his = (ClientProto.SC_WIN_NUMBER_LOTTERY)data;
        int count = his.lists.Length;
        if (count == 0)
        {
            return;
        }
        dataReverse.Clear();
        for (int i = count - 1; i >= 0; i--)
        {
            dataReverse.Add(his.lists[i]);
        }
        allTable = (int)Math.Ceiling(count / 5.0f);
        curTable = 1;
        tableTxt.text = "1/" + allTable;
        tableTxtS.text = "1/" + allTable;
        seth();
    }

    /// <summary>
    /// Draws page curTable into slots 0 to 4 of both item sets, reading dataReverse from (curTable
    /// - 1) * 5. Each set needs at least five items that carry a NumberItem component.
    /// </summary>
    void seth()
    {
        //如果有得数据 则显示 如果没有则隐藏 每页渲染5个
        int a = 0;
        // A page is full when its end falls within the list; otherwise it is the last page and
        // holds the remainder. With 12 records, page 2 ends at 10 and shows 5 items, and page 3
        // ends at 15 and shows 12 % 5 = 2 items, dataReverse[10] and [11].
        if ((curTable * 5) <= his.lists.Length)
        {
            a = 5;
        }
        else
        {
            a = his.lists.Length % 5;//余数
        }

        for (int i = 0; i < 5; i++)
        {
            //当前条数小于 则不渲染
            if (i >= a)
            {
                obj[i].SetActive(false);
                objS[i].SetActive(false);
            }
            else
            {
                obj[i].SetActive(true);
                obj[i].GetComponent<NumberItem>().SetNumber(dataReverse[(curTable - 1) * 5 + i]);
                objS[i].SetActive(true);
                objS[i].GetComponent<NumberItem>().SetNumber(dataReverse[(curTable - 1) * 5 + i]);
            }
        }
    }

    /// <summary>
    /// Gives the same result as seth, with the slot count and start offset computed once.
    /// </summary>
    void ShowPage()
    {
        int shown = (curTable * 5 <= his.lists.Length) ? 5 : his.lists.Length % 5;
        int start = (curTable - 1) * 5;
        for (int i = 0; i < 5; i++)
        {
            bool visible = i < shown;
            obj[i].SetActive(visible);
            if (visible)
            {
                obj[i].GetComponent<NumberItem>().SetNumber(dataReverse[start + i]);
            }
            objS[i].SetActive(visible);
            if (visible)
            {
                objS[i].GetComponent<NumberItem>().SetNumber(dataReverse[start + i]);
            }
        }
    }

    //获取支持的国家类型
    public void gameInfo(Dictionary<int, string> dic = null)
    {
        // A Dictionary lists Values and Keys in the same order, so option i in both dropdowns
        // matches cnType[i]. The first key becomes curCountr, so the dictionary needs at least one
        // entry; a null argument changes nothing.
        if (dic != null)
        {
            List<string> optionlist = new List<string>();
            foreach (var item in dic.Values)
            {
                optionlist.Add(item);
            }
            foreach (var item in dic.Keys)
            {
                cnType.Add(item);
            }

            dropdown.ClearOptions();
            dropdown.AddOptions(optionlist);

            dropdownS.ClearOptions();
            dropdownS.AddOptions(optionlist);

            curCountr = cnType[0];
        }
    }

    /// <summary>
    /// Same work as gameInfo: fills both dropdowns from the values, appends the keys to cnType and
    /// selects the first key.
    /// </summary>
    public void SetCountries(Dictionary<int, string> countries = null)
    {
        if (countries == null)
        {
            return;
        }
        List<string> names = new List<string>();
        foreach (string name in countries.Values)
        {
            names.Add(name);
        }
        foreach (int type in countries.Keys)
        {
            cnType.Add(type);
        }
        dropdown.ClearOptions();
        dropdown.AddOptions(names);
        dropdownS.ClearOptions();
        dropdownS.AddOptions(names);
        curCountr = cnType[0];
    }

    private void closeWindow()
    {
        //界面消失
        UIManager.ClosePage(UIManager.LotteryNumbar);
    }

    private void Start()
    {
        // Keeps every item hidden until a reply is drawn.
        SetItemsActive(false);
    }

    private void OnEnable()
    {

        RegistListener();
    }

    /// <summary>
    /// Checks every frame. A Screen preference of 1 reads the non-S dropdown, and any other value
    /// reads the S dropdown. When the selected country changes, a request for it is sent.
    /// </summary>
    private void Update()
    {
        if(cnType.Count>0)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                if (curCountr != cnType[dropdown.value])
                {
                    curCountr = cnType[dropdown.value];
                    RequestInfo(0, false);
                }
            }
            else
            {
                if (curCountr != cnType[dropdownS.value])
                {
                    curCountr = cnType[dropdownS.value];
                    RequestInfo(0, false);
                }
            }
        }
    }

    private void OnDisable()
    {
        UnregistListener();
    }

    /// <summary>
    /// Runs from OnEnable and is undone in OnDisable, so each enable adds one listener per button.
    /// Both button sets call the same handlers, so paging in either layout moves the shared
    /// curTable.
    /// </summary>
    void RegistListener()
    {
        cloaseBtn.onClick.AddListener(closeWindow);
        nextBtn.onClick.AddListener(nextBtnOnclick);
        lastBtn.onClick.AddListener(lastBtnOnclick);

        cloaseBtnS.onClick.AddListener(closeWindow);
        nextBtnS.onClick.AddListener(nextBtnOnclick);
        lastBtnS.onClick.AddListener(lastBtnOnclick);
    }

    void UnregistListener()
    {
        cloaseBtn.onClick.RemoveListener(closeWindow);
        nextBtn.onClick.RemoveListener(nextBtnOnclick);
        lastBtn.onClick.RemoveListener(lastBtnOnclick);

        cloaseBtnS.onClick.RemoveListener(closeWindow);
        nextBtnS.onClick.RemoveListener(nextBtnOnclick);
        lastBtnS.onClick.RemoveListener(lastBtnOnclick);
    }

    void RemoveWinNumberListener()
    {
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EventAction.WinNumberLottery, RefreshRedPoint);
    }

    /// <summary>
    /// Removes the reply handler that RequestInfo or QueryInfo registered, so a later
    /// WinNumberLottery event does not reach this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        //防止这个面板重复开启
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EventAction.WinNumberLottery, RefreshRedPoint);
    }

    /// <summary>
    /// Shows or hides every item in both sets; objS must hold at least as many items as obj.
    /// </summary>
    void SetItemsActive(bool active)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].gameObject.SetActive(active);
            objS[i].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Same effect as SetItemsActive.
    /// </summary>
    void ShowItems(bool visible)
    {
        int i = 0;
        while (i < obj.Length)
        {
            obj[i].gameObject.SetActive(visible);
            objS[i].gameObject.SetActive(visible);
            i++;
        }
    }
}
