/*
 * Drives a betting panel built from a fixed array of row objects, each carrying a Game10Item
 * component. init or SetRoomInfo re-initializes every row, stores the room's bet limits, multiple
 * and odds, and subscribes updateTigOdds to each row's writeOdds event, so row changes come back
 * here to adjust the selected row and recompute the totals under objAllMoney. ItemId marks the
 * selected row, and most per-row actions touch only that row. Submitting takes two steps: Submit4D
 * or OnClinkCancel validates the rows and fills bets, then a confirmation box calls
 * onClickDataSend, which serializes bets to JSON and sends it as a game message.
 */
using LotteryProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Many base-class hooks are overridden with empty bodies here, so calls such as RefreshRoom,
/// RefreshSpecial or DestroyAction have no effect on this panel.
/// </summary>
public class Game10ColokTengaHtepi : GameIDManager
{

    /// <summary>
    /// 全部押注
    /// </summary>
    [SerializeField]
    private Button Conbet = null;
    /// <summary>
    /// Its click runs OnBtnCancelClick only while this component is enabled, because the listener
    /// is added in OnEnable and removed in OnDisable.
    /// </summary>
    [SerializeField]
    private Button maskObj = null;
    /// <summary>
    /// Each element must carry a Game10Item. The array index is the row number, and error messages
    /// show it as index + 1.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem = null;
    [SerializeField]
    private Text txtMultiple= null;
    /// <summary>
    /// Must have children named TextNum, TextDis and TextSubtotal. Find returns null for a missing
    /// child, so the GetComponent calls on it would then throw.
    /// </summary>
    [SerializeField]
    private Transform objAllMoney =null;
    /// <summary>
    /// Both limits stay 0 until init or SetRoomInfo runs. Until then, only a row whose bet is
    /// exactly 0 passes the range check.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    /// <summary>
    /// Index into objItem of the selected row. It starts at 0 and is never bounds-checked.
    /// </summary>
    private int ItemId;
    /// <summary>
    /// 当前房间信息
    /// </summary>
    private oneRoom curRoomList = new oneRoom();
    /// <summary>
    /// 玩家的赌注信息
    /// </summary>
    private List<oneBet> bets = new List<oneBet>();
    public override void RefreshRoom(int value)
    {
       
    }

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// 恢复赌注数据
    /// </summary>
    void inintItem()
    {
        // InitItem(i) gives each row its own index before updateTigOdds is attached to that row's
        // writeOdds event.
        for (int i=0;i< objItem.Length;i++)
        {
          objItem[i].GetComponent<Game10Item>().InitItem(i);
          objItem[i].GetComponent<Game10Item>().writeOdds+= updateTigOdds;
        }
        //清空全部下注金额
         objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
         objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
         objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    private void OnEnable()
    {
        maskObj.onClick.AddListener(OnBtnCancelClick);
    }
    public override void SetRedioButtonOneAllInit(int _value)
    {
        // The room's disc is pushed to the selected row before DonParamKey, so the row works from
        // the current room's setting. The totals are recomputed afterwards.
        objItem[ItemId].GetComponent<Game10Item>().setDiscType(curRoomList.disc);
        objItem[ItemId].GetComponent<Game10Item>().DonParamKey(_value);
        UpdateAllMoney();
    }
    public override void SetAllCoin(int value)
    {
        objItem[ItemId].GetComponent<Game10Item>().setDiscType(curRoomList.disc);
        objItem[ItemId].GetComponent<Game10Item>().DonParamKey(value);
        UpdateAllMoney();
    }
    /// <summary>
    /// 计算全局下注金额 计算优惠
    /// </summary>
    void SetUpdateAllMoney()
    {
        // Yields the same totals as UpdateAllMoney but looks up the component again on every call.
        int num = 0;//押注总数
        long dis = 0;//折扣
        long sub = 0;//小计
        for (int i = 0; i < objItem.Length; i++)
        {
            // A row counts only when it has both a positive bet and a positive type. A row with a
            // bet of 10 and a type of 0 is left out of the totals.
            if (objItem[i].GetComponent<Game10Item>().getOnceBet() > 0 && objItem[i].GetComponent<Game10Item>().getNumType() > 0)
            {
                num = num + objItem[i].GetComponent<Game10Item>().getOnceBet();
                dis = dis + objItem[i].GetComponent<Game10Item>().getDis();
                sub = sub + objItem[i].GetComponent<Game10Item>().getSubTotal();
            }
        }
        if (num > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyFormat.Format(num);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(dis);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyFormat.Format(sub);
    }
    /// <summary>
    /// 计算全局下注金额 计算优惠
    /// </summary>
    private void UpdateAllMoney()
    {
        // Worked example: row A has bet 5 and type 2, row B has bet 3 and type 0. Then num is 5,
        // and dis and sub come from row A alone. num is an int, while the discount and subtotal
        // sums are longs.
        int num = 0;//押注总数
        long dis = 0;//折扣
        long sub = 0;//小计
        for (int i = 0; i < objItem.Length; i++)
        {
            Game10Item item = objItem[i].GetComponent<Game10Item>();
            if (item.getOnceBet() > 0 && item.getNumType() > 0)
            {
                num += item.getOnceBet();
                dis += item.getDis();
                sub += item.getSubTotal();
            }
        }
        Text textNum = objAllMoney.Find("TextNum").GetComponent<Text>();
        Text textDis = objAllMoney.Find("TextDis").GetComponent<Text>();
        Text textSubtotal = objAllMoney.Find("TextSubtotal").GetComponent<Text>();
        // With no counted bet, all three fields show "-" instead of formatted zeros.
        if (num <= 0)
        {
            textNum.text = "-";
            textDis.text = "-";
            textSubtotal.text = "-";
            return;
        }
        textNum.text = MoneyFormat.Format(num);
        textDis.text = MoneyFormat.Format(dis);
        textSubtotal.text = MoneyFormat.Format(sub);
    }
    public override void SetRedioButtonList(int _betType)
    {
        // curRoomType belongs to the base class. This method and SetBetType only record it.
        curRoomType = _betType;
    }
    public override void SetBetType(int betType)
    {
        curRoomType = betType;
    }
    public override void Refresh10Special(int obj)
    {
    }
    public override void RefreshRoomState(int value)
    {
    }
    public override void RefreshSpecial(int value)
    {
    }
    void SetIsDetailsMode()
    {
        // A type of -1 opens all toggles on the selected row. Any other type switches to details
        // mode only when some entry in the room's odds has a matching betType. The totals are
        // refreshed in both cases.
        if (objItem[ItemId].GetComponent<Game10Item>().getNumType() == -1)
        {
            objItem[ItemId].GetComponent<Game10Item>().setTogglesOpenAll();
            UpdateAllMoney();
            return;
        }
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            if (curRoomList.odds[i].betType == objItem[ItemId].GetComponent<Game10Item>().getNumType())
            {
                objItem[ItemId].GetComponent<Game10Item>().setIsDetailsMode();
                break;
            }
        }
        UpdateAllMoney();
    }
    public override void init(oneRoom curRoomList)
    {
        this.curRoomList = curRoomList;
        // A multiple of 3 displays as "(x3)".
        txtMultiple.text = "(x" + curRoomList.multiple.ToString() + ")";
        // Rows are re-initialized and the totals cleared before the new multiple and odds are
        // pushed to every row.
        SetUpdateList();
        // These limits are what Submit4D checks each row's amount against.
        minCoin = curRoomList.minBet;
        maxCoin = curRoomList.maxBet;
        for (int i=0;i< objItem.Length;i++)
        {
            objItem[i].GetComponent<Game10Item>().changePlayMultiple(curRoomList.multiple);
            objItem[i].GetComponent<Game10Item>().SetOdds(this.curRoomList.odds);
        }

    }
    /// <summary>
    /// Does the same work as init, in the same order.
    /// </summary>
    public override void SetRoomInfo(oneRoom room)
    {
        curRoomList = room;
        txtMultiple.text = "(x" + room.multiple.ToString() + ")";
        SetUpdateList();
        minCoin = room.minBet;
        maxCoin = room.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game10Item>().changePlayMultiple(room.multiple);
            objItem[i].GetComponent<Game10Item>().SetOdds(curRoomList.odds);
        }
    }

    public override void cleanAllDataAndRefsh()
    {
       
    }
    /// <summary>
    /// Closes the message box only on OK. It serves as the callback for the "Please check again"
    /// box.
    /// </summary>
    private static void games10ChiPoSek_OnClickOkHandler(enMessageBoxresult result)
    {
        if (result == enMessageBoxresult.enMessageBoxresult_OK)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    }
    /// <summary>
    /// Same behavior as games10ChiPoSek_OnClickOkHandler(result): closes the message box only on
    /// OK.
    /// </summary>
    private static void OnClickOkCloseHandler(enMessageBoxresult result)
    {
        if (result == enMessageBoxresult.enMessageBoxresult_OK)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    }
    /// <summary>
    /// 检查押注金额是否在范围内，检查押注类型是否发生错误
    /// </summary>
    public override void Submit4D()
    {
        // Cleared first, so only rows accepted in this pass can be sent.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            // A row is checked if it has a bet or a type; rows with neither are skipped. The first
            // bad row stops the method with an error tip. No dialog is opened then, so any partly
            // filled bets are not sent.
            if (objItem[i].GetComponent<Game10Item>().getOnceBet() > 0 || objItem[i].GetComponent<Game10Item>().getNumType() > 0)
            {
                if (objItem[i].GetComponent<Game10Item>().getNumType() <= 0)
                {
                    var str = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowErrorTips(str);
                    return;
                }
                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game10Item>().getOnceBet());
                // The range is inclusive at both ends. With min 10 and max 500, bets of 10 and 500
                // pass and 501 fails.
                if (objItem[i].GetComponent<Game10Item>().getOnceBet() >= minCoin && objItem[i].GetComponent<Game10Item>().getOnceBet() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game10Item>().getParam());
                }
                else
                {
                    var str = "The bet Number must be >= " + minCoin + " and <= " + maxCoin+ "in row" + (i + 1) ;
                    UIGame40Root.GetInstance().ShowErrorTips(str);
                    return;
                }

            }
        }
        // The box opens before the count is checked. If every row was blank, bets is empty and the
        // user gets an OK-only prompt.
        GameObject obj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (obj != null)
            {
                UIMessageBoxPage messageBox = obj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    // OK/Cancel confirmation using sendText. The callback onClickDataSend(result)
                    // sends only on OK.
                    messageBox.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, onClickDataSend);
                }
            }
        }
        else
        {
            // str only feeds the log line below.
            var str = ",";
            if (obj != null)
            {
                UIMessageBoxPage messageBox = obj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.Init(enMessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", games10ChiPoSek_OnClickOkHandler);
                }
            }
            Debug.Log("不合法的押注为：" + str);
        }

    }


    private void OnDisable()
    {
        maskObj.onClick.RemoveListener(OnBtnCancelClick);
    }
    /// <summary>
    /// Closes the box whatever the result, then sends the bets only on OK.
    /// </summary>
    private void onClickDataSend(enMessageBoxresult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (result == enMessageBoxresult.enMessageBoxresult_OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            onClickDataSend();
        }
    }
    /// <summary>
    /// Same behavior as onClickDataSend(result).
    /// </summary>
    private void OnConfirmSendHandler(enMessageBoxresult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (result == enMessageBoxresult.enMessageBoxresult_OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            onClickDataSend();
        }
    }


    /// <summary>
    /// Moves the root's index on and clears only the selected row's state.
    /// </summary>
    public override void OnBtnCancelClick()
    {
        UIGame40Root.GetInstance().TurnIndex();
        objItem[ItemId].GetComponent<Game10Item>().cleanState();
    }
    /// <summary>
    /// Detaches the mask's cancel handler.
    /// </summary>
    private void SetBtnCancelClick()
    {
        maskObj.onClick.RemoveListener(OnBtnCancelClick);
    }
    /// <summary>
    /// Re-attaches the mask's cancel handler.
    /// </summary>
    private void OnBtnCancelOpenClick()
    {
        maskObj.onClick.AddListener(OnBtnCancelClick);
    }
    /// <summary>
    /// Runs the same validation, bets filling and confirmation flow as Submit4D.
    /// </summary>
    public override void OnClinkCancel()
    {
        
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game10Item>().getOnceBet() > 0 || objItem[i].GetComponent<Game10Item>().getNumType() > 0)
            {
                if (objItem[i].GetComponent<Game10Item>().getNumType() <= 0)
                {
                    var str = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowErrorTips(str);
                    return;
                }
                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game10Item>().getOnceBet());
                if (objItem[i].GetComponent<Game10Item>().getOnceBet() >= minCoin && objItem[i].GetComponent<Game10Item>().getOnceBet() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game10Item>().getParam());
                }
                else
                {
                    var str = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowErrorTips(str);
                    return;
                }

            }
        }
        GameObject obj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (obj != null)
            {
                UIMessageBoxPage messageBox = obj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, onClickDataSend);
                }
            }
        }
        else
        {
            var str = ",";
            if (obj != null)
            {
                UIMessageBoxPage messageBox = obj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.Init(enMessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", games10ChiPoSek_OnClickOkHandler);
                }
            }
            Debug.Log("不合法的押注为：" + str);
        }

    }
    public override void ShowItems()
    {
        // Resets only the selected row's bet state but clears all three total fields.
        objItem[ItemId].GetComponent<Game10Item>().InitBetState();
         objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
         objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
         objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    public override void CloseShowItems()
    {
        // Same effect as ShowItems.
        objItem[ItemId].GetComponent<Game10Item>().InitBetState();
         objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
         objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
         objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    /// <summary>
    /// Serializes whatever is in the bets list at the moment OK is pressed; it relies on
    /// Submit4D having filled the list just before.
    /// </summary>
    private void onClickDataSend()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.BANDERADuQ_UICLICK);
        // bets.ToArray() captures the list as it stands when OK is pressed.
        string orderContent = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betLists = bets.ToArray() });
        // The wait page opens before the message is sent.
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, orderContent);
    }
    /// <summary>
    /// Does the same work as onClickDataSend().
    /// </summary>
    private void SendBetData()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.BANDERADuQ_UICLICK);
        CS_SUBS_SEND_BET sendBet = new CS_SUBS_SEND_BET() { betLists = bets.ToArray() };
        string content = JsonUtility.ToJson(sendBet);
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, content);
    }
    /// <summary>
    /// Same effect as OnBtnCancelClick.
    /// </summary>
    public override void games10ChiPoSek_OnClickOkHandler()
    {
        UIGame40Root.GetInstance().TurnIndex();
        objItem[ItemId].GetComponent<Game10Item>().cleanState();
    }
    private void SetUpdateList()
    {
        for (int i=0;i< objItem.Length;i++)
        {
            objItem[i].GetComponent<Game10Item>().InitItem(i);
            objItem[i].GetComponent<Game10Item>().writeOdds += updateTigOdds;
        }
        //清空全部下注金额
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    /// <summary>
    /// 当前点击的是哪个item
    /// </summary>
    /// <param name="_value"></param>
    public override void SelectWhichItem(int _value)
    {
        // Switching rows clears the previous row's state before ItemId moves. Selecting the same
        // row again keeps its state. _value must be a valid index into objItem.
        if (ItemId != _value)
        {
            objItem[ItemId].GetComponent<Game10Item>().cleanState();
            ItemId = _value;
        }
        Debug.Log("当前点击的item为" + _value);
    }
    private void updateTigOdds()
    {
        // Whichever row raises writeOdds, this acts on the row at ItemId, which may not be the row
        // that raised it.
        if (objItem[ItemId].GetComponent<Game10Item>().getNumType() == -1)
        {
            objItem[ItemId].GetComponent<Game10Item>().setTogglesOpenAll();
            UpdateAllMoney();
            return;
        }
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            if (curRoomList.odds[i].betType == objItem[ItemId].GetComponent<Game10Item>().getNumType())
            {
                objItem[ItemId].GetComponent<Game10Item>().setIsDetailsMode();
                break;
            }
        }
        UpdateAllMoney();
    }
    public override void ShowBetMorethan(bool flag)
    {
    }
    public override void ShowBetLimit(bool flag)
    {
    }

    /// <summary>
    /// Same selection logic as SelectWhichItem.
    /// </summary>
    public override void setModelMode(int num)
    {
        if (ItemId != num)
        {
            objItem[ItemId].GetComponent<Game10Item>().cleanState();
            ItemId = num;
        }
        Debug.Log("当前点击的item为" + num);
    }
    private void Update()
    {
    }
    public override void DestroyAction()
    {
    }
}
