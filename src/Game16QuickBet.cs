/*
 * Drives a quick-bet page. Room records arrive through init or ShowCurGameUI and are kept in
 * allRoomList, and each one fills the matching panel's odds and disc label. InitAllUIWithRoomType
 * shows panels and adds up the scroll content height. Selecting an item sets ItemId, which
 * ShowCurGameType maps to a roomType and uses to pick curRoomOne. Keypad digits build curBet, and
 * each change recomputes the pay and payout labels from curRoomOne and the item's odds. BetClick
 * checks the stake against the room limits and sends one bet as JSON; the pay widgets and the mask
 * are found under UIGame40Root for the layout named by the Screen preference.
 */
using System.Collections;
using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class Game16QuickBet : GameIDManager
{
    /// <summary>
    /// Bet items are addressed by fixed index: 0–3 take roomType 10 odds, 4 takes roomType 9, 5
    /// takes roomType 8, 6–8 take roomType 11 and 9–11 take roomType 12. Each needs an IPlayGame
    /// component and the Game16Item type its Init method asks for.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem;
    /// <summary>
    /// Start replaces the serialized value with the ButtonBet found under UIGame40Root. Its TextNum
    /// child shows curBet, and its TextS child blinks while curBet is empty.
    /// </summary>
    [SerializeField]
    private GameObject payBtn;
    [SerializeField]
    private Button confirmBet;
    [SerializeField]
    private GameObject obj50;
    [SerializeField]
    private GameObject objDasar;
    [SerializeField]
    private GameObject objTT;
    [SerializeField]
    private GameObject objSH;
    [SerializeField]
    private GameObject objKK;
    /// <summary>
    /// Its height is set from contenHeightHor or contenHeightVer plus 100 when OnEnable or
    /// AddListen runs; its width stays 1077.
    /// </summary>
    [SerializeField]
    private GameObject content;
    /// <summary>
    /// Found under the layout's root in OnEnable or AddListen; a click on it runs CancelClick.
    /// </summary>
    private Button maskObj;
    /// <summary>
    /// Stays -1 until an item is chosen; after that it is an index into objItem that also decides
    /// gameType.
    /// </summary>
    private int ItemId = -1;
    /// <summary>
    /// Holds the typed digits. It never starts with 0 and never grows past UIGame40Root's betCount
    /// characters.
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// Rooms are kept in arrival order. Lookups take the first room with a matching roomType, so a
    /// later room of the same type is never picked by ShowCurGameType.
    /// </summary>
    private List<oneRoom> allRoomList = new List<oneRoom>();
    /// <summary>
    /// The multiple, disc, minBet and maxBet of this room drive the pay labels and the bet check.
    /// </summary>
    private oneRoom curRoomOne = new oneRoom();
    private List<oneBet> bets = new List<oneBet>();
    private object item;
    /// <summary>
    /// The roomType chosen from ItemId; it is sent as the bet's roomType.
    /// </summary>
    private int gameType;
    private Text pay;
    private Text payOut;
    /// <summary>
    /// Per-layout sums of the heights of the shown panels. InitAllgameUIObj and InitEnd reset them
    /// to 0.
    /// </summary>
    private int contenHeightHor;
    private int contenHeightVer;

    /// <summary>
    /// Keypad input: -1 removes the last digit, and any other value is appended as text. A leading
    /// 0 is ignored, and nothing is added once curBet reaches betCount characters. For example,
    /// with betCount 3, "12" followed by 5 gives "125", and a further 7 is dropped.
    /// </summary>
    public override void SetAllCoin(int num)
    {
        //解决只有一次删除按钮的问题
        if (num == -1)
        {
            if (curBet != string.Empty)

            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += num;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += num;
            }
        }
        // With digits present, the blink stops and the number is shown. If the item's odds are
        // below 0, the method returns at that point and pay and payOut keep their previous text.
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");
            payBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBtn.transform.Find("TextNum").gameObject.SetActive(true);
            payBtn.transform.Find("TextS").gameObject.SetActive(false);
            float odds = objItem[ItemId].GetComponent<IPlayGame>().GetOdds();
            int curMul = curRoomOne.multiple;
            Debug.Log("当前的倍率：" + curMul + " 当前的钱数：" + curBet + " 当前的DISC：" + curRoomOne.disc.disc_normal / 10000f);
            if (odds < 0)
            {
                return;
            }
            //PAY = 下注金额 x 前面所选数量 x(1 - 佣金%数 / 10000)
            long adbet = (long)(int.Parse(curBet) * curMul * (1 - curRoomOne.disc.disc_normal / 10000f));
            pay.text = MoneyFormat.Format(adbet);
            //PAYOUT = 下注金额 x 前面所选数量 x 赔率倍率
            string pomul = ((long)(int.Parse(curBet) * curMul * odds)).ToString();
            // The shown payout includes the pay amount. With odds 2, the example gives 100*2*2 =
            // 400, and the label shows 400 + 150 = 550.
            payOut.text = MoneyFormat.Format(long.Parse(pomul) + adbet);
        }
        else
        {
            // An empty entry hides the number and restarts the TextS blink.
            payBtn.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            pay.text = string.Empty;
            payOut.text = string.Empty;
        }
    }

    /// <summary>
    /// Fills item 4 from a roomType 9 room and writes its disc into the Dasar header;
    /// disc_normal/100 turns 2500 into 25.
    /// </summary>
    private void InitOne(oneRoom data)
    {
        objItem[4].GetComponent<Game16Item2>().UpdateOdds(data);
        objDasar.transform.Find("ImageNmaeDasar/TextSubtotal").GetComponent<Text>().text = "Dasar(Disc " + (data.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Updates item 4 and the Dasar header the same way InitOne does, for the given room.
    /// </summary>
    private void InitOneTemp(oneRoom temp)
    {
        objItem[4].GetComponent<Game16Item2>().UpdateOdds(temp);
        objDasar.transform.Find("ImageNmaeDasar/TextSubtotal").GetComponent<Text>().text = "Dasar(Disc " + (temp.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Repeats OnEnable's setup: it picks the mask for the layout, sizes content from the current
    /// height sum, subscribes CancelClick and stops the blink. Unity's AddListener adds a second
    /// listener if CancelClick is already subscribed.
    /// </summary>
    private void AddListen()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootH/Game/ImageMask").GetComponent<Button>();
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077, contenHeightHor + 100);
        }
        else
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/ImageMask").GetComponent<Button>();
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077, contenHeightVer + 100);
        }

        maskObj.onClick.AddListener(CancelClick);
        StopCoroutine("LoopFlash");
    }

    /// <summary>
    /// Needs maskObj to be set first by OnEnable or AddListen.
    /// </summary>
    private void RemoveListen()
    {
        maskObj.onClick.RemoveListener(CancelClick);
    }

    /// <summary>
    /// Same digit handling and label update as SetAllCoin, exposed as a virtual entry point.
    /// </summary>
    public virtual void SendCurNum(int curNum)
    {
        //解决只有一次删除按钮的问题
        if (curNum == -1)
        {
            if (curBet != string.Empty)

            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && curNum != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += curNum;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += curNum;
            }
        }
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");
            payBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBtn.transform.Find("TextNum").gameObject.SetActive(true);
            payBtn.transform.Find("TextS").gameObject.SetActive(false);
            float odds = objItem[ItemId].GetComponent<IPlayGame>().GetOdds();
            int curMul = curRoomOne.multiple;
            Debug.Log("当前的倍率：" + curMul + " 当前的钱数：" + curBet + " 当前的DISC：" + curRoomOne.disc.disc_normal / 10000f);
            if (odds < 0)
            {
                return;
            }
            //PAY = 下注金额 x 前面所选数量 x(1 - 佣金%数 / 10000)
            long adbet = (long)(int.Parse(curBet) * curMul * (1 - curRoomOne.disc.disc_normal / 10000f));
            pay.text = MoneyFormat.Format(adbet);
            //PAYOUT = 下注金额 x 前面所选数量 x 赔率倍率
            string pomul = ((long)(int.Parse(curBet) * curMul * odds)).ToString();
            payOut.text = MoneyFormat.Format(long.Parse(pomul) + adbet);
        }
        else
        {
            payBtn.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            pay.text = string.Empty;
            payOut.text = string.Empty;
        }
    }

    /// <summary>
    /// Hides all five panels and zeroes both heights. Call it before a new round of
    /// InitAllUIWithRoomType so the sums start fresh.
    /// </summary>
    public void InitAllgameUIObj()
    {
        obj50.SetActive(false);
        objDasar.SetActive(false);
        objTT.SetActive(false);
        objSH.SetActive(false);
        objKK.SetActive(false);
        contenHeightHor = 0;
        contenHeightVer = 0;
    }

    //50-50
    void InitOne50(oneRoom data)
    {
        List<roomOdds> list = new List<roomOdds>();
        // Copies the room's odds into a list and hands the whole list to items 0–3, each together
        // with its own position 0–3.
        for (int i = 0; i < data.odds.Length; i++)
        {
            list.Add(data.odds[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            objItem[i].GetComponent<Game16Item1>().UpdateOdds(list, i);
        }

        obj50.transform.Find("ImageNmae50/TextSubtotal").GetComponent<Text>().text = "50-50(Disc " + (data.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Item 5 takes the roomType 8 room, and the TENGAH TEPI header shows its disc.
    /// </summary>
    void InitTT(oneRoom data)
    {
        objItem[5].GetComponent<Game16Item3>().UpdateOdds(data);
        objTT.transform.Find("ImageNmaeTT/TextSubtotal").GetComponent<Text>().text = "TENGAH TEPI(Disc " + (data.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Same reset as InitAllgameUIObj.
    /// </summary>
    public void InitEnd()
    {
        obj50.SetActive(false);
        objDasar.SetActive(false);
        objTT.SetActive(false);
        objSH.SetActive(false);
        objKK.SetActive(false);
        contenHeightHor = 0;
        contenHeightVer = 0;
    }

    /// <summary>
    /// Shows TextS for 0.7 s, hides it for 0.7 s, then starts a fresh LoopFlash by name, so one
    /// blink cycle takes 1.4 s. Starting it by string is what lets StopCoroutine("LoopFlash") stop
    /// the chain, because Unity stops string-started coroutines only by name.
    /// </summary>
    IEnumerator LoopFlash()
    {
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Runs one blink and then hands over to LoopFlash, so the chain carries on under that name.
    /// </summary>
    IEnumerator LoopFlashTemp()
    {
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Mask click: hides the mask, closes the selected item's UI, clears curBet and both labels,
    /// and brings back the blinking prompt.
    /// </summary>
    public virtual void CancelClick()
    {
        maskObj.gameObject.SetActive(false);
        objItem[ItemId].GetComponent<IPlayGame>().CloseUI();
        pay.text = string.Empty;
        payOut.text = string.Empty;
        curBet = string.Empty;
        payBtn.transform.Find("TextNum").gameObject.SetActive(false);
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// The base class's submit entry; it goes straight to BetClick.
    /// </summary>
    public override void Submit4D()
    {
        BetClick();
    }

    /// <summary>
    /// Stores each room and fills the panel matching its roomType; types outside 8–12 are only
    /// stored. It then rebinds the item indexes.
    /// </summary>
    public override void init(oneRoom data)
    {
        allRoomList.Add(data);
        // until an option is picked, the page's room (its limits) is the first quick room of the draw
        if (curRoomOne.roomType == 0)
        {
            curRoomOne = data;
        }
        Debug.Log("走了热几次 " + data.roomType);
        switch (data.roomType)
        {
            case 8:
                InitTT(data);
                break;
            case 9:
                InitOne(data);
                break;
            case 10:
                InitOne50(data);
                break;
            case 11:
                InitOne9(data);
                break;
            case 12:
                InitOne8(data);
                break;
        }
        SetItemNum();
    }

    /// <summary>
    /// Switching items closes the previous item's UI first; on the first pick, when ItemId is -1,
    /// item 0 is closed instead. ShowCurGameType runs even when the same item is picked again, so
    /// curRoomOne follows the item.
    /// </summary>
    public override void SelectWhichItem(int tag)
    {
        if (ItemId != tag)
        {
            if (ItemId == -1)
            {
                ItemId = 0;
            }
            objItem[ItemId].GetComponent<IPlayGame>().CloseUI();
            ItemId = tag;
        }
        ShowCurGameType();
        Debug.Log("当前点击的item为" + tag);
    }

    public virtual void ShowMaskObj(bool isJump)
    {
    }

    public virtual void ShowMask(bool isShow)
    {
    }

    /// <summary>
    /// Closes only the selected item and does nothing before any selection.
    /// </summary>
    public virtual void Close_AllGame()
    {
        if (ItemId != -1)
        {
            objItem[ItemId].GetComponent<IPlayGame>().CloseUI();
        }
    }

    /// <summary>
    /// Works like init(oneRoom) but never sets curRoomOne, so the room changes only once an item is
    /// selected.
    /// </summary>
    public virtual void ShowCurGameUI(oneRoom data)
    {
        allRoomList.Add(data);
        Debug.Log("走了热几次 " + data.roomType);
        switch (data.roomType)
        {
            case 8:
                InitTT(data);
                break;
            case 9:
                InitOne(data);
                break;
            case 10:
                InitOne50(data);
                break;
            case 11:
                InitOne9(data);
                break;
            case 12:
                InitOne8(data);
                break;
        }
        //初始化item
        SetItemNum();
    }

    public virtual void DestroyGuide()
    {
        if (ItemId != -1)
        {
            objItem[ItemId].GetComponent<IPlayGame>().CloseUI();
        }
    }

    public virtual void PiaoFen(int s)
    {
    }

    public virtual void Play(int userid)
    {
    }

    /// <summary>
    /// Writes the inherited curRoomType; init(int) does the same.
    /// </summary>
    public virtual void SetCurRoomType(int type)
    {
        curRoomType = type;
    }

    public override void init(int type)
    {
        curRoomType = type;
    }

    /// <summary>
    /// Same ItemId-to-roomType mapping and first-match room lookup as ShowCurGameType.
    /// </summary>
    public void QuickBetClick()
    {

        switch (ItemId)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                gameType = 10;
                break;
            case 4:
                gameType = 9;
                break;
            case 5:
                gameType = 8;
                break;
            case 6:
            case 7:
            case 8:
                gameType = 11;
                break;
            case 9:
            case 10:
            case 11:
                gameType = 12;
                break;
        }
        for (int i = 0; i < allRoomList.Count; i++)
        {
            if (allRoomList[i].roomType == gameType)
            {
                curRoomOne = allRoomList[i];
                return;
            }
        }
    }

    public virtual void Reset_Obj()
    {
    }

    public virtual void SendUserSerialNum(int tag)
    {
    }

    /// <summary>
    /// Puts the root's button mode into bet and binds each item to its own index i. It runs after
    /// every received room.
    /// </summary>
    void SetItemNum()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<IPlayGame>().BindItemId(i);
        }
    }

    /// <summary>
    /// Same binding as SetItemNum.
    /// </summary>
    void InitItemNum()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<IPlayGame>().BindItemId(i);
        }
    }

    /// <summary>
    /// Refreshes gameType and curRoomOne from ItemId, then checks curBet*multiple against the
    /// room's limits. For example, curBet "5", multiple 100 and minBet 1000 give 500, so the limit
    /// message is shown and nothing is sent.
    /// </summary>
    void BetClick()
    {
        //防止遗漏
        ShowCurGameType();
        bets.Clear();
        // An empty entry fails before int.Parse runs, because || stops at the first true test.
        if (curBet == string.Empty || int.Parse(curBet) * curRoomOne.multiple < curRoomOne.minBet || int.Parse(curBet) * curRoomOne.multiple > curRoomOne.maxBet)
        {
            string message = "The bet Number must be >= " + curRoomOne.minBet + " and <= " + curRoomOne.maxBet;
            UIGame40Root.GetInstance().CallBackUI(message);
            return;
        }
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LMSoundDefine.BANDERADuQ_UICLICK));

        // betJetton is the stake times multiple, the same product that passed the limit check,
        // computed as long.
        LotteryProto.CS_SUBS_SEND_BET sendBet = new LotteryProto.CS_SUBS_SEND_BET();
        LotteryProto.oneBet endBet = new LotteryProto.oneBet();
        //国家id
        endBet.countryType = UIGame40Root.GetInstance().curCountryId;
        //游戏id
        endBet.roomType = gameType;
        //	玩法ID
        endBet.betType = objItem[ItemId].GetComponent<IPlayGame>().GetBetType();
        //下注数额
        endBet.betJetton = long.Parse(curBet) * curRoomOne.multiple;
        //下注的号码(如果是下注号码标识长度传0个字母)
        endBet.betNumber = "0";
        // bets is cleared at the start of each call, so the array holds only this bet.
        bets.Add(endBet);
        sendBet.betLists = bets.ToArray();
        // JsonUtility turns the request into the text body that SendGameMessage carries.
        string json = JsonUtility.ToJson(sendBet);
        // Any waiting page is closed before the bet is sent.
        UIManager.ClosePage(UIManager.WaitTipsPage);
        //调用网络请求
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, json);
    }

    /// <summary>
    /// Replaces payBtn and looks up the pay and payout labels under RootH when the Screen
    /// preference is 1, otherwise under RootV, then blanks both labels. The digit and cancel
    /// handlers use these references.
    /// </summary>
    private void Start()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPay").GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPayOut").GetComponent<Text>();
        }
        else
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPay").GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPayOut").GetComponent<Text>();
        }
        pay.text = string.Empty;
        payOut.text = string.Empty;
    }

    /// <summary>
    /// Same lookup and blanking as Start, callable outside Unity's startup.
    /// </summary>
    private void InitPayUI()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPay").GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPayOut").GetComponent<Text>();
        }
        else
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPay").GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPayOut").GetComponent<Text>();
        }
        pay.text = string.Empty;
        payOut.text = string.Empty;
    }

    /// <summary>
    /// Maps ItemId to a roomType: 0–3 give 10, 4 gives 9, 5 gives 8, 6–8 give 11 and 9–11 give 12,
    /// matching the items each Init method fills. With ItemId -1, gameType keeps its value. The
    /// first stored room of that type becomes curRoomOne; if none matches, curRoomOne is left as it
    /// was.
    /// </summary>
    public void ShowCurGameType()
    {
        switch (ItemId)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                gameType = 10;
                break;
            case 4:
                gameType = 9;
                break;
            case 5:
                gameType = 8;
                break;
            case 6:
            case 7:
            case 8:
                gameType = 11;
                break;
            case 9:
            case 10:
            case 11:
                gameType = 12;
                break;
        }
        for (int i = 0; i < allRoomList.Count; i++)
        {
            if (allRoomList[i].roomType == gameType)
            {
                curRoomOne = allRoomList[i];
                return;
            }
        }
    }

    /// <summary>
    /// Shows the panel for a roomType and adds its height to both sums; other types change nothing.
    /// Example: types 10 then 9 give 382+147 = 529 for the horizontal sum and 826+272 = 1098 for
    /// the vertical one, so the next OnEnable sizes content to 629 or 1198.
    /// </summary>
    public void InitAllUIWithRoomType(int roomType)
    {
        switch (roomType)
        {
            case 10:
                obj50.SetActive(true);
                contenHeightHor += 382;
                contenHeightVer += 826;
                break;
            case 9:
                objDasar.SetActive(true);
                contenHeightHor += 147;
                contenHeightVer += 272;
                break;
            case 8:
                objTT.SetActive(true);
                contenHeightHor += 143;
                contenHeightVer += 248;
                break;
            case 11:
                objSH.SetActive(true);
                contenHeightHor += 302;
                contenHeightVer += 563;
                break;
            case 12:
                objKK.SetActive(true);
                contenHeightHor += 277;
                contenHeightVer += 421;
                break;
        }
    }

    /// <summary>
    /// Same panel and height handling as InitAllUIWithRoomType.
    /// </summary>
    public void InitAllUIWithType(int roomType)
    {
        switch (roomType)
        {
            case 10:
                obj50.SetActive(true);
                contenHeightHor += 382;
                contenHeightVer += 826;
                break;
            case 9:
                objDasar.SetActive(true);
                contenHeightHor += 147;
                contenHeightVer += 272;
                break;
            case 8:
                objTT.SetActive(true);
                contenHeightHor += 143;
                contenHeightVer += 248;
                break;
            case 11:
                objSH.SetActive(true);
                contenHeightHor += 302;
                contenHeightVer += 563;
                break;
            case 12:
                objKK.SetActive(true);
                contenHeightHor += 277;
                contenHeightVer += 421;
                break;
        }
    }

    public virtual void ControlRootHui(int tag)
    {
    }

    /// <summary>
    /// The base class's mask handler, with the same reset as CancelClick.
    /// </summary>
    public override void btnMask()
    {
        maskObj.gameObject.SetActive(false);
        objItem[ItemId].GetComponent<IPlayGame>().CloseUI();
        pay.text = string.Empty;
        payOut.text = string.Empty;
        curBet = string.Empty;
        payBtn.transform.Find("TextNum").gameObject.SetActive(false);
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Virtual selection entry with the same steps as SelectWhichItem.
    /// </summary>
    public virtual void SendItemTag(int tag)
    {
        if (ItemId != tag)
        {
            //代表游戏中没有操作
            if (ItemId == -1)
            {
                ItemId = 0;
            }
            //首次进入游戏是没有选择的情况下赋值
            objItem[ItemId].GetComponent<IPlayGame>().CloseUI();
            ItemId = tag;
        }
        //查找当前点击的Id关联的房间信息
        ShowCurGameType();
        Debug.Log("当前点击的item为" + tag);
    }

    private void ClearData()
    {
    }

    /// <summary>
    /// Unsubscribes what OnEnable subscribed, so repeated enable and disable cycles do not pile up
    /// CancelClick listeners.
    /// </summary>
    private void OnDisable()
    {
        maskObj.onClick.RemoveListener(CancelClick);
    }

    /// <summary>
    /// Button entry into BetClick.
    /// </summary>
    public virtual void Click_QuickBet()
    {
        BetClick();
    }

    /// <summary>
    /// Same checks and send as BetClick.
    /// </summary>
    private void SendBet()
    {
        //防止遗漏
        ShowCurGameType();
        bets.Clear();
        if (curBet == string.Empty || int.Parse(curBet) * curRoomOne.multiple < curRoomOne.minBet || int.Parse(curBet) * curRoomOne.multiple > curRoomOne.maxBet)
        {
            string message = "The bet Number must be >= " + curRoomOne.minBet + " and <= " + curRoomOne.maxBet;
            UIGame40Root.GetInstance().CallBackUI(message);
            return;
        }
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LMSoundDefine.BANDERADuQ_UICLICK));

        LotteryProto.CS_SUBS_SEND_BET sendBet = new LotteryProto.CS_SUBS_SEND_BET();
        LotteryProto.oneBet endBet = new LotteryProto.oneBet();
        //国家id
        endBet.countryType = UIGame40Root.GetInstance().curCountryId;
        //游戏id
        endBet.roomType = gameType;
        //	玩法ID
        endBet.betType = objItem[ItemId].GetComponent<IPlayGame>().GetBetType();
        //下注数额
        endBet.betJetton = long.Parse(curBet) * curRoomOne.multiple;
        //下注的号码(如果是下注号码标识长度传0个字母)
        endBet.betNumber = "0";
        bets.Add(endBet);
        sendBet.betLists = bets.ToArray();
        string json = JsonUtility.ToJson(sendBet);
        UIManager.ClosePage(UIManager.WaitTipsPage);
        //调用网络请求
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, json);
    }

    /// <summary>
    /// Content height is read from the sums only here and in AddListen, so panels shown after the
    /// page is enabled do not resize it until the next enable.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootH/Game/ImageMask").GetComponent<Button>();
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077, contenHeightHor + 100);
        }
        else
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/ImageMask").GetComponent<Button>();
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077, contenHeightVer + 100);
        }
        maskObj.onClick.AddListener(CancelClick);
        StopCoroutine("LoopFlash");
    }

    private void Update()
    {

    }

    public virtual void SendClick_Reset()
    {
    }

    /// <summary>
    /// Items 6–8 get the roomType 11 odds list together with positions 0–2 (i - 6), and the SILANG
    /// HOMO header shows the disc.
    /// </summary>
    void InitOne9(oneRoom data)
    {
        List<roomOdds> list = new List<roomOdds>();
        for (int i = 0; i < data.odds.Length; i++)
        {
            list.Add(data.odds[i]);
        }
        for (int i = 6; i < 9; i++)
        {
            objItem[i].GetComponent<Game16Item4>().UpdateOdds(list, i - 6);
        }
        objSH.transform.Find("ImageNmaeSH/TextSubtotal").GetComponent<Text>().text = "SILANG HOMO(Disc " + (data.disc.disc_normal / 100) + "%)";
    }
    /// <summary>
    /// Items 9–11 get the roomType 12 odds list together with positions 0–2 (i - 9), and the
    /// KEMBANG KEMPIS header shows the disc.
    /// </summary>
    void InitOne8(oneRoom data)
    {
        List<roomOdds> list = new List<roomOdds>();
        for (int i = 0; i < data.odds.Length; i++)
        {
            list.Add(data.odds[i]);
        }
        for (int i = 9; i < 12; i++)
        {
            objItem[i].GetComponent<Game16Item5>().UpdateOdds(list, i - 9);
        }
        objKK.transform.Find("ImageNmaeKK/TextSubtotal").GetComponent<Text>().text = "KEMBANG KEMPIS(Disc " + (data.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Same update as InitTT, for the given room.
    /// </summary>
    void InitTTTemp(oneRoom temp)
    {

        objItem[5].GetComponent<Game16Item3>().UpdateOdds(temp);
        objTT.transform.Find("ImageNmaeTT/TextSubtotal").GetComponent<Text>().text = "TENGAH TEPI(Disc " + (temp.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Same update as InitOne9, for the given room.
    /// </summary>
    void InitOne9Temp(oneRoom temp)
    {
        List<roomOdds> list = new List<roomOdds>();
        for (int i = 0; i < temp.odds.Length; i++)
        {
            list.Add(temp.odds[i]);
        }
        for (int i = 6; i < 9; i++)
        {
            objItem[i].GetComponent<Game16Item4>().UpdateOdds(list, i - 6);
        }
        objSH.transform.Find("ImageNmaeSH/TextSubtotal").GetComponent<Text>().text = "SILANG HOMO(Disc " + (temp.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Same update as InitOne8, for the given room.
    /// </summary>
    void InitOne8Temp(oneRoom temp)
    {
        List<roomOdds> list = new List<roomOdds>();
        for (int i = 0; i < temp.odds.Length; i++)
        {
            list.Add(temp.odds[i]);
        }
        for (int i = 9; i < 12; i++)
        {
            objItem[i].GetComponent<Game16Item5>().UpdateOdds(list, i - 9);
        }
        objKK.transform.Find("ImageNmaeKK/TextSubtotal").GetComponent<Text>().text = "KEMBANG KEMPIS(Disc " + (temp.disc.disc_normal / 100) + "%)";
    }

    /// <summary>
    /// Same update as InitOne50, for the given room.
    /// </summary>
    void InitOne50Temp(oneRoom temp)
    {
        List<roomOdds> list = new List<roomOdds>();
        for (int i = 0; i < temp.odds.Length; i++)
        {
            list.Add(temp.odds[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            objItem[i].GetComponent<Game16Item1>().UpdateOdds(list, i);
        }
        obj50.transform.Find("ImageNmae50/TextSubtotal").GetComponent<Text>().text = "50-50(Disc " + (temp.disc.disc_normal / 100) + "%)";
    }
}
