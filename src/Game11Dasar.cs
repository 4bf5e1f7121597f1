/*
 * Runs a lottery betting panel made of input rows (objItem), each driven by its Game11Item
 * component. init or bdky copies the room's multiple and odds into every row, gives each row its
 * index and subscribes to its writeOdds event; amounts then go to the selected row (ItemId) and
 * RefreshTotals sums all rows into the objAllMoney labels. Submit4D checks every row against bet
 * type and the room's minBet/maxBet, collects valid rows in bets, and sends them as JSON only
 * after the player confirms a message box. init must run before amounts or submission, because
 * minCoin, maxCoin and curRoomList hold only empty defaults until then.
 */
using LotteryProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game11Dasar : GameIDManager
{
    [SerializeField] private Button Conbet;
    [SerializeField] private Button maskObj;
    [SerializeField] private GameObject[] objItem;
    [SerializeField] private Text txtMultiple;      //赔率
    [SerializeField] private Text txtMultiple1;     //赔率
    [SerializeField] private Transform objAllMoney;

    /// <summary>
    /// minCoin and maxCoin stay 0 until init, so before that any row with a positive coin fails the
    /// inclusive range check in ValidateAndConfirmBets.
    /// </summary>
    int minCoin = 0;     //最小押注
    int maxCoin = 0;     //最大押注
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();          //当前押注的场次

    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();       //下的注
    /// <summary>
    /// Index into objItem of the row that receives amounts and odds events; it starts at row 0.
    /// </summary>
    int ItemId = 0;

    public override void SelectWhichItem(int index)
    {
        // Only a change of row makes the previously selected row LoseBet before the index moves;
        // clicking the same row leaves it untouched.
        if (ItemId != index)
        {
            objItem[ItemId].GetComponent<Game11Item>().LoseBet();
            ItemId = index;
        }
        Debug.Log("当前点击的item为"+index);
    }

    public void bdkr(int index)
    {
        SelectWhichItem(index);
    }

    public void bdks(bool value)
    {

    }

    public void bdko(int roomType)
    {
        curRoomType = roomType;
    }

    public void bdkp(int value)
    {

    }

    /// <summary>
    /// Does the same as SetAllCoin: the room's disc goes to the selected row, then the amount, then
    /// all totals are recomputed.
    /// </summary>
    public void bdkq(int amount)
    {
        objItem[ItemId].GetComponent<Game11Item>().RenewRoomSet(curRoomList.disc);     //赔率
        objItem[ItemId].GetComponent<Game11Item>().SetBetNum(amount);      //押注值
        RefreshTotals();
    }

    public override void btnMask()
    {
        UIGame40Root.GetInstance().SwitchToNumberMode();
        objItem[ItemId].GetComponent<Game11Item>().LoseBet();
    }

    public override void ClearBet()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().ResetData();
        }
        // A dash marks an empty total, the same placeholder RefreshTotals writes when no row
        // qualifies.
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// BindItemInputs runs first, so row indices and totals are reset before the room values are
    /// applied.
    /// </summary>
    public override void init(LotteryProto.oneRoom room)
    {
        BindItemInputs();
        curRoomList = room;
        //设置默认单位
        txtMultiple.text = "(x" + room.multiple + ")";
        txtMultiple1.text = "(x" + room.multiple + ")";
        minCoin = room.minBet;
        maxCoin = room.maxBet;
        // Every row gets the same multiple unit and the full odds list of the room.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().SwitchCart(room.multiple);         //设置赔率单位  item类里
            objItem[i].GetComponent<Game11Item>().RenewGameType(curRoomList.odds);  //所有赔率率
        }
    }

    public override void init(int roomType)
    {
        curRoomType = roomType;
    }

    public void bdkt(int value)
    {

    }

    public override void Submit4D()
    {
        ValidateAndConfirmBets();
    }

    public void ValidateAndConfirmBets()
    {
        // Clearing first keeps rows from an earlier submission from being sent again.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game11Item>().ReturnBetCoin() > 0 || objItem[i].GetComponent<Game11Item>().ReturnBetType() > 0)
            {
                if (objItem[i].GetComponent<Game11Item>().ReturnBetType() <= 0)
                {
                    string notice = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowTipsLay(notice);
                    return;
                }
                Debug.Log("当前为第 ：" + (i + 1)+ "行  钱数为"+objItem[i].GetComponent<Game11Item>().ReturnBetCoin());
                if (objItem[i].GetComponent<Game11Item>().ReturnBetCoin() >= minCoin && objItem[i].GetComponent<Game11Item>().ReturnBetCoin() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game11Item>().SendData());
                }
                else
                {
                    string notice = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + " in row " + (i + 1);
                    UIGame40Root.GetInstance().ShowTipsLay(notice);

                    return;
                }
            }
        }

        // The message box is opened before the count check, so both branches reuse the same page.
        GameObject popObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        // bets is empty only when no row had a positive coin or type, so that case shows an
        // OK-only notice instead of the confirmation.
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (popObj != null)
            {
                UIMessageBoxPage pop = popObj.GetComponent<UIMessageBoxPage>();

                if (pop != null)
                {
                    pop.Init(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, new MessageOnCallBack(OnConfirmBet));             //向服务器发押注数据
                }
            }
        }
        else
        {
            // This string is only written to the log.
            string invalidBets = ",";
            if (popObj != null)
            {
                UIMessageBoxPage pop = popObj.GetComponent<UIMessageBoxPage>();
                if (pop != null)
                {
                    pop.Init(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", new MessageOnCallBack(OnInvalidBetNotice));
                }
            }
            Debug.Log("不合法的押注为：" + invalidBets);
        }
    }

    public void bdkw()
    {
        UIGame40Root.GetInstance().SwitchToNumberMode();
        objItem[ItemId].GetComponent<Game11Item>().LoseBet();
    }

    public void bdkx()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().ResetData();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

	/// <summary>
	/// Does the same as init(room).
	/// </summary>
	public void bdky(LotteryProto.oneRoom room)
	{
        BindItemInputs();
        curRoomList = room;
        //设置默认单位
        txtMultiple.text = "(x" + room.multiple + ")";
        txtMultiple1.text = "(x" + room.multiple + ")";
        minCoin = room.minBet;
        maxCoin = room.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().SwitchCart(room.multiple);         //设置赔率单位  item类里
            objItem[i].GetComponent<Game11Item>().RenewGameType(curRoomList.odds);  //所有赔率率
        }
    }

    /// <summary>
    /// Each call adds another OnOddsWritten subscription to every row, besides setting each row's
    /// index and resetting the totals.
    /// </summary>
    private void BindItemInputs()
    {
        //输入框监听
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().OnRenewItemId(i);
            //赔率
            objItem[i].GetComponent<Game11Item>().writeOdds += OnOddsWritten;
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    public override void SetAllCoin(int amount)
    {
        objItem[ItemId].GetComponent<Game11Item>().RenewRoomSet(curRoomList.disc);     //赔率
        objItem[ItemId].GetComponent<Game11Item>().SetBetNum(amount);      //押注值
        RefreshTotals();
    }

    /// <summary>
    /// A type of -1 zeroes the selected row's amount through RenewNotBet. Otherwise LoopHide runs
    /// once if the type matches any betType in the room's odds. Totals are refreshed on both paths.
    /// </summary>
    private void OnOddsWritten()
    {
        if (objItem[ItemId].GetComponent<Game11Item>().ReturnBetType() == -1)
        {
            objItem[ItemId].GetComponent<Game11Item>().RenewNotBet();    //用于计算押注的金额 设置值为0 执行
            RefreshTotals();
            return;
        }
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            if (curRoomList.odds[i].betType == objItem[ItemId].GetComponent<Game11Item>().ReturnBetType())
            {
                objItem[ItemId].GetComponent<Game11Item>().LoopHide();
                break;
            }
        }
        RefreshTotals();
    }

    void SendBets()
    {
        //处理当前所有输入框的数据，并发送
        MonoSingleton<SoundManager>.GetInstance().PlayEffect((MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK)));

        // The whole bets list is serialized into one CS_SUBS_SEND_BET payload, so what is sent is
        // what the last validation collected.
        string message = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betLists = bets.ToArray() });

        // The loading page is opened before the message is sent.
        UIManager.OpenPage(UIManager.NetTipsPage, false);         //加载圈
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, message);
    }

    private void Start()
    {

    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so each enabled period holds exactly
    /// one btnMask listener.
    /// </summary>
    private void OnEnable()
    {
        maskObj.onClick.AddListener(btnMask);
    }

    private void OnDisable()
    {
        maskObj.onClick.RemoveListener(btnMask);
    }

    public override void EnterSmallPage()
    {

    }

    /// <summary>
    /// The box is closed whatever the result, and bets are sent only on OK.
    /// </summary>
    private void OnConfirmBet(MessageBoxResult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (result == MessageBoxResult.OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            SendBets();
        }
    }

    /// <summary>
    /// The box is closed only on OK.
    /// </summary>
    private static void OnInvalidBetNotice(MessageBoxResult result)
    {
        if (result == MessageBoxResult.OK)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    }

    /// <summary>
    /// Only rows with both a positive coin and a positive type are summed, which is stricter than
    /// the validation filter. For example, rows with coins 100 and 200 and valid types show 300.
    /// Subtotal and discount are summed as long, while the coin count is summed as int.
    /// </summary>
    private void RefreshTotals()
    {
        int allnum = 0;
        long allsContime = 0;
        long alldisprice = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game11Item>().ReturnBetCoin() > 0 && objItem[i].GetComponent<Game11Item>().ReturnBetType() > 0)
            {
                allnum += objItem[i].GetComponent<Game11Item>().ReturnBetCoin();
                allsContime += objItem[i].GetComponent<Game11Item>().ReturnSubTotal();
                alldisprice += objItem[i].GetComponent<Game11Item>().ReturnDiscount();
            }
        }
        // When no row qualifies, all three labels fall back to a dash and the discount and
        // subtotal sums are not shown.
        if (allnum > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyFormat.Format(allnum);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(alldisprice);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyFormat.Format(allsContime);
    }

    private void Update()
    {

    }

    /// <summary>
    /// These overrides have empty bodies here, so calls to them leave the panel unchanged.
    /// </summary>
    public override void showAllBetNum(int value)
    {

    }

    public override void showallBet(int value)
    {

    }

    public override void SetButtonSelect(bool value)
    {

    }

    public void bdku()
    {

    }
}
