/*
 * Runs the screen for one seated betting round. Server notifications arrive through a global event
 * notifier. Game messages are dispatched by command number after a logical-sequence check, and
 * they redraw the seats, chips, countdowns, history strip and the player's own hand-card panel.
 * MyStart must run first: it registers the notifier listeners, lets Update run and calls
 * OnBackGameInfE, which rebuilds all state from the lobby's stored room-enter body; reconnects and
 * room-enter notices take the same path. Handlers write per-round state (myChair, isPlay, zaiPai,
 * hitCardP, betPeople and the shared countdown field index), and Update, coroutines and later
 * handlers read it. So results depend on the order of the start, stop-bet, dealing, hand-card,
 * show-card and compare messages. Player actions go out as game messages whose sub ids equal the
 * command numbers of the notifications that confirm them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AduQProto;
using ClientProto;
using GameBD;

public class UIGame10Root : MonoBehaviour
{
    #region Obj
    [SerializeField]
    private Text roomNum;//房间号
    [SerializeField]
    private Text minStakes;//底注
    [SerializeField]
    private Text roomNum_v;//房间号
    [SerializeField]
    private Text minStakes_v;//底注
    [SerializeField]
    private Text maxStakes;//豪注
    [SerializeField]
    private Text pGameNum;//局号
    [SerializeField]
    private Text myStakes;//筹码
    [SerializeField]
    private Text AllStakes;//当前下注的筹码
    [SerializeField]
    private Button renRoom;//返回大厅
    [SerializeField]
    private Button rules;
    [SerializeField]
    private Button history;
    [SerializeField]
    private Button history_v;
    [SerializeField]
    private Button standUp;
    [SerializeField]
    private Button sameGame;
    [SerializeField]
    private Sprite[] hisRecord;	// 历史记录
    [SerializeField]
    private Sprite[] times;	// 数字
    /// <summary>
    /// Seat views for the table. OnInitOtherTables copies this reference into curTableS, and
    /// handlers index that array directly with server seat ids. OnGameStart also walks the first 9
    /// entries when no banker seat is set.
    /// </summary>
    [SerializeField]
    private UIGame10Player[] tab9;
    [SerializeField]
    private Sprite[] Tips;	// 提示图片
    [SerializeField]
    private GameObject timePg;	// 倒计时界面
    [SerializeField]
    private Sprite[] cardPoint;
    /// <summary>
    /// Button skins indexed by state throughout the class. Index 0 is the disabled look with text
    /// colour 0.3804. Index 1 is the normal look with 0.651. Index 2 is the look used once the
    /// server confirms a pending request, with text colour 0.165.
    /// </summary>
    [SerializeField]
    private Sprite[] btnDelay;
    [SerializeField]
    private GameObject contentHis;
    [SerializeField]
    private GameObject contentHis_v;
    [SerializeField]
    private GameObject ImgWin;	// 输赢图
    [SerializeField]
    private GameObject TipsImg;	// 提示图
    [SerializeField]
    private GameObject HandCard;
    [SerializeField]
    private GameObject HandCard_v;	// 手牌
    [SerializeField]
    private GameObject tipsPage;
    [SerializeField]
    private GameObject TipsTime;
    #endregion
    [SerializeField]
    private GameObject WinCoin;//赢得
    [SerializeField]
    private GameObject FeeCoin;//失败
    /// <summary>
    /// Holds the ChengedCard coroutine that UpdataHandCard starts. Updata and OnShowHandCard stop
    /// it when the round ends or the server confirms this player's own reveal.
    /// </summary>
    private Coroutine coroutine;
    [SerializeField]
    private GameObject ImgChip;	// 接收手势
    /// <summary>
    /// Last accepted server logic sequence. OnBackGameInfE seeds it from the room status,
    /// RefreshSequence advances it, and RefreshSequence sets it to -1 when a gap forces a
    /// reconnect.
    /// </summary>
    int mLogicSeq;

    /// <summary>
    /// Digit sprites for the dealing countdown. TheTimeCD indexes them by a single decimal digit,
    /// so they cover values 0 to 9.
    /// </summary>
    [SerializeField]
    private Sprite[] CD;//倒计时
    /// <summary>
    /// Digit sprites swapped in by TheTimeCount once the betting countdown reaches 3 or less.
    /// </summary>
    [SerializeField]
    private Sprite[] redTimeCD;//游戏窗口倒计时
    [SerializeField]
    private Image TimeCD;//倒计时
    [SerializeField]
    private Button ShowCard;//偷看开关

    [SerializeField]
    private Sprite[] See;//偷看标志
    [SerializeField]
    private UIGameWhirlManager    mWhirlMgScp;
    // 是否手机转屏
    private bool isShu = false;
    [SerializeField]
    private UIBandarLiveStream m_LiveStream;
    [SerializeField]
    public GameObject mHistoryObj;
    [SerializeField]
    private Button SHSwitch;//切换横竖屏状态

    // 记录座位玩家
    List<int> tablePeople = new List<int>();
    // 下注玩家
    List<int> betPeople = new List<int>();
    // 砸牌玩家
    List<int> hitCardP = new List<int>();
    // 偷看卡牌显示
    bool cardDis = true;
    // 当前游戏中有哪些桌子
    UIGame10Player[] curTableS;
    // 玩家是否开始游戏
    bool gameStar = false;
    //倒计时
    float time;
    /// <summary>
    /// Shared countdown in whole seconds. TheTimeCount and TheTimeCD both read and decrement it.
    /// Handlers set it from server wait times in milliseconds divided by 1000, so 8000 becomes 8.
    /// Each timer puts it back to 9 when it drops below 0.
    /// </summary>
    public int index = 9;
    /// <summary>
    /// A value of -1 means this player is not seated. BtnAutoDisable, OnGameStart and the sit and
    /// stand handlers overwrite it, and most handlers compare incoming seat ids against it.
    /// </summary>
    private int myChair = 5;//自己的座位号
    /// <summary>
    /// Set from the start message's button field. While it is -1, RespAllBalance and GetCard leave
    /// the banker tip image alone.
    /// </summary>
    int bandarId = -1;//bander的ID
    /// <summary>
    /// True from Hide until AlsoRan closes the reveal window. While it is false, OnShowHandCard
    /// ignores show-card messages.
    /// </summary>
    private bool zaiPai = true;
    // 玩家筹码
    long tableMoney;
    // 是否自动下注
    bool sameGameBet = false;
    // 是否返回大厅
    bool breakRoom = false;
    //最小下注筹码
    int minCoin;
    //最大下注筹码
    int maxCoin;
    //BANDER介入的金额
    int banderBuy;
    private int roomId1;//房间ID

    // 当前房间有多少人
    int curMaxTable = 0;
    // 是否坐下
    bool isSite;
    // 是否可以参加游戏
    bool isPlay = false;
    //房间是否已经有人上桌
    bool roomPlya = false;
    //倒计时提示
    bool tipsCD = false;
    //ESC键切换站起与返回
    bool btnState;
    //桌面游戏状态
    BandarGameState gameState;
    //提示倒计时计时
    float timeCD;
    //是否开始刷新
    bool canDoUpdate;
    //可以转屏的时间
    float canRotateScreenTime;

    #region instance
    private static UIGame10Root _instance;
    /// <summary>
    /// The most recently awakened instance wins. Instance, GetInstance and SetImage's sprite lookup
    /// all read this field, so they return null before Awake has run.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }
    #endregion

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static UIGame10Root Instance()
    {
        return _instance;
    }
    public static UIGame10Root GetInstance()
    {
        return _instance;
    }

    // 当前逻辑序号
    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    #region 卡牌点击事件参数
    // 当前处理类型
    enum CurHandleType
    {
        cuopai = 0,
        paizhuozi = 1,
        temp = 2
    }
    /// <summary>
    /// UpdataHandCard sets this to cuopai. OnclickEvent reads it to decide whether one click or two
    /// clicks send the hit request.
    /// </summary>
    private CurHandleType enCurHandleType;
    #endregion
    #region 卡牌点击处理事件
    /// <summary>
    /// Timestamp of the previous click on the hand-card panel, measured in realtimeSinceStartup
    /// seconds.
    /// </summary>
    float mOnclickTimeFirst = 0;
    float mOnclickTimeSecond = 0;
    /// <summary>
    /// UpdataHandCard registers this as the click callback of both hand-card panels. In cuopai
    /// mode, a click within 2 seconds of the previous one clears the horizontal panel's click
    /// listeners and sends the hit request; clicks at 10.0 and 11.5 give 1.5, which qualifies. A
    /// slower click only plays the peek sound. Because the stored stamp starts at 0, a first click
    /// more than 2 seconds after startup counts as slow. In paizhuozi mode a single click sends the
    /// request. The stamp is refreshed on every click.
    /// </summary>
    void OnclickEvent()
    {
        mOnclickTimeSecond = Time.realtimeSinceStartup;
        if (enCurHandleType == CurHandleType.cuopai)
        {
            if (mOnclickTimeSecond - mOnclickTimeFirst <= 2 && mOnclickTimeSecond - mOnclickTimeFirst > 0)
            {
                UnityEngine.Debug.Log("我要砸牌+++++++++++++");
                // 玩家选择砸卡牌
                HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().ClearClickListeners();
                sendHit();
            }
            else
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_SEE));
            }
        }
        else if (enCurHandleType == CurHandleType.paizhuozi)
        {
            // 玩家选择放桌子
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().ClearClickListeners();
            sendHit();
        }
        mOnclickTimeFirst = mOnclickTimeSecond;
    }
    #endregion

    #region (响应事件)关闭提示框
    /// <summary>
    /// 关闭提示框
    /// </summary>
    private void OnBackHallEventHandle(MessageBoxResult result)
    {
        // Closes the message box whatever the result. OnUpdataSit passes it as the callback of the
        // sit-down failure dialog.
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }
    #endregion

    void OnDestroy()
    {
        renRoom = null;
        rules = null;
        history = null;
        history_v = null;
        m_LiveStream = null;
        // 全局事件监听
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            // Removes the five listeners MyStart added, using the same ids and handlers. The
            // existence check above keeps teardown from going through GetInstance when no notifier
            // exists.
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, OnNetReconnection);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnWhoseturnCallBack);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(12, OnUpdataSit);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(13, UpdataSitCallBack);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, OnEnterRoomCallBack);
        }
    }

    //===============================================================
    //===============================================================
    #region method
    // 换朝向
    private void OnShowHouXuan()
    {
        // Toggles between horizontal and vertical layouts through the rotation manager and records
        // the choice in isShu. The Q and W keys in Update rotate without touching isShu.
        if (isShu)
        {
            isShu = false;
            mWhirlMgScp.OnWhirlScreen(WhirlType.HorizontalScreen);
        }
        else
        {
            isShu = true;
            mWhirlMgScp.OnWhirlScreen(WhirlType.VerticalScreen);
        }
    }

    // 查看规则
    void onBtnRules()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
        UIManager.OpenBundlePage(UIManager.BandarADuQRules, SharedKeys.BandarBundle);
    }

    // 历史记录
    void onBtnHistory()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
        // The history object is activated before Open is called on its history component.
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame8History>().Open();
    }
	//===============================================================
	//==================准备界面新增按钮=============================
	//===============================================================
	// 是否换桌
	private void sendSameGame()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));

        // The payload is an empty bet object; only the sub id matters. Sub id 3 matches the cmd 3
        // notification, which OnShowWillSameGame uses to close the network tips page and update
        // the button.
        string sendjson = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betCount = 0 });
        // The network tips page stays open until the matching confirmation handler closes it, and
        // only for this player's own seat.
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "10", 3, sendjson);
	}
	// 是否站起
	private void sendStandUp()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));

        // Sub id 5 is confirmed by cmd 5, which OnShowMeStandUp handles.
        string sendjson = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betCount = 0 });
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "10", 5, sendjson);
	}

	// 是否留在房间
	private void sendBreakRoom()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundPath.BACK_LOBBY);

        // Stopping by name only affects a coroutine started with the string overload and the same
        // name.
        StopCoroutine("BackLobby");
        SC_CMD_ROOM_ENTER_body info = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (info != null)
        {
            // When the stored room-enter body exists, its room type is written back to the game
            // manager before the leave request goes out.
            MonoSingleton<GameManager>.GetInstance().SetRoomType(info.roomInfo.roomtype);
        }
        // Set before the request is sent. BtnAutoDisable later overwrites it from the seat's
        // willLobby flag during a refresh.
        breakRoom = true;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundPath.BACK_ROOM);
        string sendjson = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betCount = 0 });
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        // Sub id 4 is confirmed by cmd 4, which OnShowWillLobby handles.
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "10", 4, sendjson);
	}
    #endregion

    //===============================================================
    //===============================================================

    #region (响应事件)游戏初始化
    public void MyStart()
    {
        // Blanks the central total until a stop-bet or status message fills it.
        AllStakes.text = " ";
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_BG), true);
        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_BanderADuQ);

        // 全局事件监听
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, OnNetReconnection);
        // Together with the registration above, listener ids map to handlers as follows: 6 to
        // OnNetReconnection, 9 to OnWhoseturnCallBack, 12 to OnUpdataSit, 13 to UpdataSitCallBack
        // and 14 to OnEnterRoomCallBack. OnDestroy removes the same five.
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnWhoseturnCallBack);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(12, OnUpdataSit);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, UpdataSitCallBack);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, OnEnterRoomCallBack);
        
        // The stream is started before OnBackGameInfE, which hands it the room's stream address.
        m_LiveStream.MyStart();

        // Builds the whole screen from the stored room-enter body. If that body is missing, it
        // returns after stopping coroutines and hiding the dealing countdown.
        OnBackGameInfE();

        // Puts the leave button into its normal look at startup.
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);

        // Until this flag is set, Update returns at once, so neither countdown advances and no
        // keys are handled.
        canDoUpdate = true;
        canRotateScreenTime = Time.time + 0.5f;
    }


    #endregion

    #region 帧刷新
    /// <summary>
    /// Each frame advances both countdowns and then handles keys. Escape while seated alternates
    /// through btnState: the first press requests stand-up and the second requests leaving. Escape
    /// when not seated always requests leaving. Q and W rotate to vertical and horizontal and
    /// switch the chip gesture image off and on.
    /// </summary>
    void Update()
    {
        if (!canDoUpdate)
        {
            return;
        }
        TheTimeCount();
        TheTimeCD();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isSite)
            {
                if (!btnState)
                {
                    sendStandUp();
                    btnState = true;
                }
                else
                {
                    sendBreakRoom();
                    btnState = false;
                }
            }
            else
            {
                sendBreakRoom();
            }
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            mWhirlMgScp.OnWhirlScreen(WhirlType.VerticalScreen);
            ImgChip.GetComponent<Image>().enabled = false;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            mWhirlMgScp.OnWhirlScreen(WhirlType.HorizontalScreen);
            ImgChip.GetComponent<Image>().enabled = true;
        }
        // 根据屏幕角度切换手牌界面
        if (HandCard.activeSelf || HandCard_v.activeSelf)
        {
            if (renRoom.transform.rotation.eulerAngles.z < 45)
            {
                HandCard.SetActive(true);
                HandCard_v.SetActive(false);
            }
            else if (renRoom.transform.rotation.eulerAngles.z >= 45)
            {
                HandCard_v.SetActive(true);
                HandCard.SetActive(false);
            }
        }
    }
    #endregion

    #region 房间信息变更，通知下来自己进房间了，比如断线重连的情况
    private void OnEnterRoomCallBack(int itype, System.Object udata)
    {
        // Rebuilds the screen on a room-enter notice unless it is a reconnect whose stored
        // sequence is nonzero and equal to mLogicSeq. For example, a reconnect carrying 42 while
        // mLogicSeq is 42 is ignored, but 43 or 0 triggers OnBackGameInfE.
        ClientProto.SC_CMD_ROOM_ENTER_body info = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();

        if (info == null)
        {
            return;
        }
        ClientProto.FixRoomInfo fixRoomInfo = info.roomInfo;
        FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(fixRoomInfo.fixRoomPrivate);
        if( info.isReconnect&&fixRoomTexasInfo.gameStatus.logicSeq != 0 && fixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        OnBackGameInfE();
    }
    #endregion

    // 根据状态判断是否可以坐下
    public void ClickSite(string str)
    {
        // Shared by many handlers to show a short localized notice through the prompt component,
        // passing 2 as its second argument. It does nothing when tipsPage is unset.
        if (tipsPage != null)
        {
            tipsPage.GetComponent<UIGameBDPrompt>().ShowText(str, 2);
        }
    }

    // 判断是否可以坐下
    public bool isCanSit(long curBill)
    {
        // Returns true only when this player has no seat (myChair is -1) and roomPlya is still
        // false. The seated count must also be at least one less than the room size, and curBill
        // must be below banderBuy. For example, with 9 seats, 8 taken, banderBuy 1000 and curBill
        // 500, it returns true.
        if (myChair != -1 || roomPlya)
        {
            return false;
        }
        if (tablePeople.Count >= curMaxTable - 1 && curBill < banderBuy)
        {
            return true;
        }

        return false;
    }

    // 判断座位上是否有其他玩家
    public bool HasPlayerAtSeat(int seat)
    {
        // The seat argument is one-based while tablePeople stores zero-based indexes, so stored
        // index 2 matches seat 3. The early checks compare the raw argument against myChair and
        // reject values below 0.
        if (seat == myChair)
        {
            return false;
        }
        if (seat < 0)
        {
            return false;
        }
        if (tablePeople == null)
        {
            return false;
        }
        for (int i = 0; i < tablePeople.Count; i++)
        {
            if (tablePeople[i] + 1 == seat && tablePeople[i] + 1 > 0)
            {
                return true;
            }
        }
        return false;
    }

    #region 设置我站起来按钮
    private void OnBtnWillStandUp(bool isOn)
    {
        // 点击站起，用户按钮应该变灰
        if (isOn)
        {
            // Skin 2 with dark text marks a confirmed stand-up request. The else branch restores
            // the normal look. BtnAutoDisable and OnShowWillLobby call this to keep the button in
            // step with server state.
            standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }
    #endregion

    #region 设置再来一局按钮
    private void OnBtnWillSameGame(bool isOn)
    {
        // Same skin scheme as the stand-up button. BtnAutoDisable drives it from sameGameBet after
        // a refresh.
        if (isOn)
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }
    #endregion

    // 下注筹码，根据逻辑判断是否显示下注筹码
    private void RespBalance(SC_SUBS_SEND_BET body)
    {
        // Handles cmd 2, a single bet notice. A zero bet is dropped. For a valid seat id, the seat
        // is remembered in betPeople and its chip display is updated. RespAllBalance then
        // refreshes remembered seats with false instead of true as SetChairCoin's last argument.
        UnityEngine.Debug.Log("接收其他人的赌注");
        // 避免重复接收服务器下注消息，如果赌注为0就不显示
        if (body.betCount == 0)
        {
            return;
        }
        // 如果玩家下的注为空就不下注了
        if (body.iCharId > -1)
        {
            UnityEngine.Debug.Log("当前座位ID为" + body.iCharId + "赌注为" + body.betCount + "我还剩下的钱为" + body.allPacketJetton);
            betPeople.Add(body.iCharId);// 记录已经下注的玩家
            curTableS[body.iCharId].SetChairCoin(true, body.betCount, body.totalJetton,true);
        }
    }

    // 游戏开始（状态）
    private void OnGameStart(SC_SUBS_GAME_START body)
    {
        // Handles cmd 7. StopAllCoroutines first cancels any pending Hide, reveal or flip
        // coroutine left from the previous round. Hide then resets the per-round visuals before
        // the new round number is shown.
        UnityEngine.Debug.Log("游戏开始");
        //重置背景
        StopAllCoroutines();
        Hide();
        //赋值局号
        pGameNum.text = ":" + body.gameUniqueId;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_START));
        AccountBaseInfo mysInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // The server wait time is in milliseconds; 15000 gives a 15-second betting countdown that
        // TheTimeCount starts once gameStar is set.
        index = body.waitTime / 1000;
        UnityEngine.Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;
        // The history strip and seat waiting or grey states are redrawn from the start message
        // before the banker seat is applied.
        GetHistory(body.shortHistory);
        OnUpdata(body.playerIdList);
        bandarId = body.button;// 本局结果谁坐庄
        // A button value of -1 means nobody holds the banker seat. This player is then treated as
        // unseated and not playing, and banker marks are cleared on the first 9 seats.
        if (body.button == -1)
        {
            UnityEngine.Debug.Log("当前没有Bander 无人参加游戏");
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < 9; i++)
            {
                curTableS[i].ShowBander(false);
            }
        }
        else
        {
            // 游戏可以下注
            gameState = BandarGameState.enGameState_bet;
            UnityEngine.Debug.Log("游戏开始++++++++++++++玩家下注");
            UnityEngine.Debug.Log("当前Bander的座位号为" + body.button);
            UnityEngine.Debug.Log("当前的座位有" + body.playerIdList.Length);
            // Seats that already carry a bet in the start message are added to betPeople and their
            // chips are drawn now. RespAllBalance therefore treats them as already shown.
            for (int i = 0; i < body.playerIdList.Length; i++)
            {
                // 判断是否已经下注
                if (body.playerIdList[i].bet > 0)
                {
                    // 已经下注玩家
                    betPeople.Add(body.playerIdList[i].charId);
                    curTableS[body.playerIdList[i].charId].SetChairCoin(true, body.playerIdList[i].bet, body.playerIdList[i].jetton,true);
                }
            }
            //判断自己是否自动下注
            if (sameGameBet)
            {
                UnityEngine.Debug.Log("我点击了自动下注");
            }
            //下注
            for (int i = 0; i < body.playerIdList.Length; i++)
            {
                if (body.playerIdList[i].playerid == mysInfo.id)
                {
                    myChair = body.playerIdList[i].charId;
                    isPlay = body.playerIdList[i].isPlaying;
                    UnityEngine.Debug.Log("自己的座位号为" + myChair);
                    if (body.button != body.playerIdList[i].charId)
                    {
                        UnityEngine.Debug.Log("当前我拿上桌子的钱为" + body.playerIdList[i].jetton);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 接收其他人和自己座位上的筹码
    /// </summary>
    /// <param name="body"></param>
    private void RespAllBalance(SC_SUBS_GAME_STOP_BET body)
    {
        // Handles cmd 9, the end of betting. It closes the stakes page, shows banker tip 2 when a
        // banker exists, spins every seat's cards and then settles each confirmed bet.
        UnityEngine.Debug.Log("接收所有人的赌注成功");
        UIManager.ClosePage(UIManager.BandarADuQStakes);
        //在下注界面显示谁是Bander
        if (bandarId != -1)
        {
            OnBanderFormBet(true, 2);
        }
        //设置现在游戏状态为停止下注
        gameState = body.gameStatus;
        UnityEngine.Debug.Log("此时应该是停止下注状态" + gameState);
        //隐藏下注界面
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ShowStakesCard(false, true, true);
            curTableS[i].PlayStartGame();
        }
        // Running total of every positive bet; it becomes the central pot label at the end.
        int museNum = 0;
        //获得玩家下注筹码
        for (int j = 0; j < body.chairBetSure.Length; j++)
        {
            // Seats with zero or negative bets are skipped and add nothing to the total.
            if (body.chairBetSure[j].bet <= 0)
            {
                UnityEngine.Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
                continue;
            }
            UnityEngine.Debug.Log("其他人的赌注为" + body.chairBetSure[j].bet);
            // 如果没有下注，点筹码
            if (!betPeople.Contains(body.chairBetSure[j].charId))
            {
                curTableS[body.chairBetSure[j].charId].SetChairCoin(true, body.chairBetSure[j].bet, body.chairBetSure[j].totalJetton,true);
            }
            else
            {
                curTableS[body.chairBetSure[j].charId].SetChairCoin(true, body.chairBetSure[j].bet, body.chairBetSure[j].totalJetton,false);
            }
            // 累加最后桌中间显示的赌注
            museNum += body.chairBetSure[j].bet;
            if (body.chairBetSure[j].charId == myChair)
            {
                // If this seat's chips left after the bet fall below the room minimum, a top-up
                // tip opens with the wallet amount beyond the table chips. For example,
                // totalJetton 500 and bet 450 leave 50; with minCoin 100 the tip opens, and
                // allPacketJetton 3000 passes 2500.
                if (body.chairBetSure[j].totalJetton - body.chairBetSure[j].bet < minCoin)
                {
                    GameObject obj = UIManager.OpenBundlePage(UIManager.BandarADuQTip, SharedKeys.BandarBundle);
                    if (obj != null)
                    {
                        UIBandarTip adtip = obj.GetComponent<UIBandarTip>();
                        if (adtip != null)
                        {
                            adtip.Init(body.chairBetSure[j].allPacketJetton - body.chairBetSure[j].totalJetton,minCoin, banderBuy,roomId1, myChair);
                        }
                    }
                }
                UnityEngine.Debug.Log("我的座位是" + myChair + "当前下发的座位是" + body.chairBetSure[j].charId + "我拿上桌子的赌注" + body.chairBetSure[j].totalJetton + "我的押注" + body.chairBetSure[j].bet);
                UnityEngine.Debug.Log("接收自己的赌注成功");
                // The server's wallet figure replaces the account's coin value.
                MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(body.chairBetSure[j].allPacketJetton);
            }
        }
        AllStakes.text = MoneyFormat.Format(museNum).ToString();
        // Cleared so the next round starts with no remembered bets.
        betPeople.Clear();
    }

    #region (响应事件)BanderDAdu 接收自己是否站起
    /// <summary>
    /// 接收我是否站起来的协议
    /// </summary>
    /// <param name="body"></param>
    private void OnShowMeStandUp(SC_SUBS_WILL_STANDUP body)
    {
        // Handles cmd 5, but only for this player's seat. A confirmed stand-up shows the active
        // skin and a notice. It also resets the leave button, so the two pending requests never
        // show as active together.
        if(body.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (body.willStandUp)
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                ClickSite(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_STANDUP));
                OnBtnWillLobby(false);
            }
            else
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            }
        }
    }
    #endregion

    /// <summary>
    /// 点击砸牌
    /// </summary>
    private void sendHit()
    {
        // Sub id 13 is the hit request. The server answers with cmd 13, which OnShowHandCard
        // handles for every seat, including this one.
        string sendjson = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betCount = 0 });
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_LOST));
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "10", 13, sendjson);
        UnityEngine.Debug.Log("发送砸牌协议");
    }

    // 接收自己玩家手牌结果
    private void GetCard(SC_SUBS_SEND_HAND_CARD udata)
    {
        // Handles cmd 1, one seat's hand. The banker tip and betting countdown are hidden first,
        // then the seat's cards are shown.
        UnityEngine.Debug.Log("已经接收到卡牌信息");
        // 隐藏Bander显示
        if (bandarId != -1)
        {
            OnBanderFormBet(false, 0);
        }
        timePg.SetActive(false);
        if (udata.cardList.Length > 0)
        {
            UnityEngine.Debug.Log("当前筛子一值为" + udata.cardList[0] + "二值为"+ udata.cardList[1]);
            curTableS[udata.charId].ShowHandCard(udata.cardList);
            if (udata.charId == myChair)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_PLAYRSELF));
            }
        }
        else
        {
            UnityEngine.Debug.LogError("筛子没收到值");
        }
        // Only this player, when in play and given cards, gets the reveal countdown and the hand
        // passed to both drag panels. The interactive panel opens only while cardDis is true,
        // which the ShowCard button toggles.
        if (myChair == udata.charId&&isPlay&&udata.cardList.Length > 0)
        {
            UnityEngine.Debug.Log("当前我的座位号为" + myChair + "出现偷看界面");
            TipsTime.SetActive(true);
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().OnClick(udata.cardList);
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().OnMove(udata.cardList);
            if (cardDis)
            {
                UpdataHandCard(udata.cardList);
            }
        }
    }

    // 显示比较（牌桌上的人都砸了牌）
    private void Updata(SC_SUBS_COMP_CARDS_RES dt)
    {
        // Handles cmd 6, the round result. Both hand panels are closed and the pending flip
        // coroutine is stopped before any winnings are drawn.
        UnityEngine.Debug.Log("进入卡牌比较页面");
        //取消牌桌界面
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        // The dealing countdown ends with the round: left running, it flips the seats in the next one.
        TipsTime.SetActive(false);
        tipsCD = false;
        //玩家砸牌人数
        UnityEngine.Debug.Log("当前砸牌的人数为" + hitCardP.Count);
        UnityEngine.Debug.Log("当前的玩家数量为" + dt.AllPlayerCmpRes.Length);
        if (dt.AllPlayerCmpRes.Length > 0)
        {
            // For each result: winners get a delayed chip animation, and losers get an immediate
            // one with their bet and remaining table chips.
            foreach (CmpPlayer t in dt.AllPlayerCmpRes)
            {
                UnityEngine.Debug.Log("座位号为" + t.CharId + "得的人当前下了多少注" + t.bet + "当前赢得钱"+ t.winJetton+ "当前输的钱?"+t.feeJetton+ "当前拿上桌子的筹码" +t.totalJetton);
                if (t.winJetton > 0)
                {
                    //胜利玩家
                    StartCoroutine(_ShowBankCoin(t));
                    // When this player wins, the win banner and sound play and the account coin
                    // takes the server's wallet figure. The continue then skips this entry's seat
                    // win mark and hole-card display.
                    if (t.playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        ImgWin.SetActive(true);
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_WIN));
                        // 玩家胜利 筹码加倍
                        tableMoney = t.totalJetton;
                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(t.allPacketJetton);
                        UnityEngine.Debug.Log("玩家当前的钱数为"+ t.allPacketJetton);
                        continue;
                    }
                    curTableS[t.CharId].ShowWinCoin(true);
                }
                else
                {
                    curTableS[t.CharId].DoWinCoinAction(false, 0, t.winJetton, t.totalJetton, t.bet);
                    if (t.playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        // 玩家失败 筹码减法
                        tableMoney = t.totalJetton;
                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(t.allPacketJetton);
                        UnityEngine.Debug.Log("玩家当前的钱数为" + t.allPacketJetton);
                    }
                }
                // 玩家手牌存在
                if (t.holeCards.Length > 0)
                {
                    curTableS[t.CharId].ShowHandCard(t.holeCards);
                }
            }
            // If the first result carries no hole cards, a network-problem notice is shown.
            if (dt.AllPlayerCmpRes[0].holeCards.Length <= 0)
            {
                UnityEngine.Debug.Log("没收到筛子的值");
                ClickSite(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_NETPROBLEM));
            }
        }
        // 重置桌面显示
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].CloseBack();
            curTableS[i].ShowStakesCard(true, false, false);
        }
        // After 15 seconds Hide clears the round. OnGameStart's StopAllCoroutines cancels this if
        // a new round starts sooner.
        StartCoroutine(ChapingResult(15));
    }

    /// <summary>
    /// Delays the winner's chip animation by one second so it follows the immediate loser
    /// animations started in Updata.
    /// </summary>
    IEnumerator _ShowBankCoin(CmpPlayer t)
    {
        yield return new WaitForSeconds(1);
        curTableS[t.CharId].DoWinCoinAction(true, t.winJetton, 0, t.totalJetton,t.bet);
    }

    #region 更新游戏界面状态信息
    // 更新游戏界面状态信息
    private void UpdateUIBy(ChairStatus[] list, SC_SUBS_GAME_STATUS roomInfo)
    {
        // Redraws seats from a status list during a refresh. Each seated, playing entry is matched
        // to its seat. The banker seat gets no bet chip and the banker mark, and other playing
        // seats show their bet.
        int playerNum = 0;
        int MaxBet = 0;
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].bIsSet)
            {
                if (list[i].isPlaying)
                {
                    playerNum++;
                    for (int j = 0; j < curTableS.Length; j++)
                    {
                        if (j == list[i].charId)
                        {
                            MaxBet = list[i].bet;
                            curTableS[j].SetGreymask(false);
                            curTableS[j].SetWaitImg(false);
                            if (j == roomInfo.button)
                            {
                                curTableS[j].SetChairCoin(false, 0, list[i].jetton,true);
                                curTableS[j].ShowBander(true);
                            }
                            else
                            {
                                curTableS[j].SetChairCoin(true, list[i].bet, list[i].jetton,true);
                                curTableS[j].ShowBander(false);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // Seated entries that are not in play are greyed, marked waiting and lose any
                    // banker mark.
                    curTableS[i].SetGreymask(true);
                    curTableS[i].SetWaitImg(true);
                    curTableS[i].ShowBander(false);
                }
            }
        }
        // The pot label is the count of playing seats times the bet of the last playing seat
        // processed. Three playing seats with a last bet of 200 show 600.
        AllStakes.text = MoneyFormat.Format(playerNum * MaxBet).ToString();
    }
    #endregion

    #region 更新每个桌子的玩家在线情况
    // 更新每个桌子的玩家在线情况
    private void OnUpdata(ChairStatus[] list = null)
    {
        // Every seat starts as waiting. Only seated entries then get their state: playing clears
        // the waiting and grey marks, and not playing sets both.
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].SetWaitImg(true);
        }
        UnityEngine.Debug.Log("当前座位的玩家个数" + list.Length);
        for (int i = 0; i < list.Length; i++)
        {
            // 判断玩家是否坐下
            if (list[i].bIsSet)
            {
                // 玩家已经参与游戏
                if (list[i].isPlaying)
                {
                    curTableS[list[i].charId].SetWaitImg(false);
                    curTableS[list[i].charId].SetGreymask(false);
                }
                else
                {
                    curTableS[list[i].charId].SetWaitImg(true);
                    curTableS[list[i].charId].SetGreymask(true);
                }
            }
        }
    }
    #endregion

    // 接收是否再来一局
    private void OnShowWillSameGame(SC_SUBS_WILL_SAME_GAME body)
    {
        // Handles cmd 3 for this player's seat. Besides the button skin, it sets sameGameBet,
        // which BtnAutoDisable reapplies to the button after a refresh.
        if (body.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (body.willSameGame)
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                sameGameBet = true;
            }
            else
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
                sameGameBet = false;
            }
        }
    }

    #region 我是否留在房间按钮显示
    private void OnBtnWillLobby(bool isOn)
    {
        // Same skin scheme as the other request buttons. BtnAutoDisable and OnShowMeStandUp drive
        // it.
        if (isOn)
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }
    #endregion

    #region (响应事件)我是否留在房间
    private void OnShowWillLobby(SC_SUBS_WILL_LOBBY body)
    {
        // Handles cmd 4 for this player's seat. A confirmed leave request shows the active skin
        // and a notice and resets the stand-up button, mirroring OnShowMeStandUp.
        if (body.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (body.willLobby)
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                ClickSite(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_LOBBY));
                OnBtnWillStandUp(false);
            }
            else
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            }
        }
    }
    #endregion

    // 隐藏输赢界面
    private void Hide()
    {
        // Resets everything tied to one round. This covers the win and loss coin objects and their
        // start positions, the win banner, both hand panels, the hit list and the zaiPai gate. It
        // also covers the pot label, the hand-card transforms and each seat's win sequence. It
        // iterates curTableS, so that array must already be assigned.
        FeeCoin.SetActive(false);
        WinCoin.SetActive(false);
        FeeCoin.transform.localPosition = new Vector3(-36,0,0);
        WinCoin.transform.localPosition = new Vector3(0,0,0);
        ImgWin.SetActive(false);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        // Clearing hitCardP and reopening zaiPai lets the next round's show-card messages through
        // OnShowHandCard and AlsoRan.
        hitCardP.Clear();
        zaiPai = true;
        AllStakes.text = " ";
        ResetBtn();
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].playWinSequence();
        }
    }

    #region 初始化其他玩家桌子上站立信息
    //和桌子信息 其他人坐下的情况
    void OnInitOtherTables(ClientProto.SC_CMD_ROOM_ENTER_body dt)
    {
        // Assigns curTableS and the room size, then fills seats. A room of 5 fills the first 5
        // seats; any other size fills up to 9.
        if (dt == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = dt.roomInfo;
        ClientProto.RoomMember[] roomList = dt.memberlist;
        curMaxTable = roomInfo.maxmember;
        curTableS = tab9;

        if (curMaxTable == 5)
        {
            UpdataOtherTable(5, roomList, roomInfo.roomId);
        }
        else
        {
            UpdataOtherTable(9, roomList, roomInfo.roomId);
        }
    }
    #endregion

    #region (重载)更新每个桌子上的玩家
    /// <summary>
    /// 更新每个桌子上的玩家(第一次进入房间的时候 回调显示玩家是否坐下)
    /// </summary>
    /// <param name="n_number">桌子的增量</param>
    void UpdataOtherTable(int n_number, ClientProto.RoomMember[] roomMemberList,string roomId)
    {
        // Rebuilds the seated list from the stored room status. Every seat image is cleared first.
        // Seats below n_number whose status says occupied are added to tablePeople and matched by
        // chair number to a room member, drawn as self when the account id matches. The status
        // list is indexed by seat, so it must have at least n_number entries.
        ClientProto.SC_CMD_ROOM_ENTER_body cData = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(cData.roomInfo.fixRoomPrivate);
        ChairStatus[] list = fixRoomTexasInfo.gameStatus.chairStatusList;
        tablePeople.Clear();
        AccountBaseInfo mysInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ClearCharImg(roomId, i);
            // 玩家坐下
            if (i < n_number && list[i].bIsSet)
            {
                tablePeople.Add(i);
                for (int j = 0; j < roomMemberList.Length; j++)
                {
                    // 进入房间请求，返回座位信息
                    if (list[i].charId == roomMemberList[j].chair)
                    {
                        if (mysInfo.id == roomMemberList[j].id)
                        {
                            curTableS[list[i].charId].ShowCharImg(roomMemberList[j], true);
                        }
                        else
                        {
                            curTableS[list[i].charId].ShowCharImg(roomMemberList[j], false);
                        }
                        break;
                    }
                }
            }
        }
        UnityEngine.Debug.Log("当前座位上的人数为" + tablePeople.Count);
        // Runs after tablePeople and the seat images are rebuilt, so the banker tip reflects the
        // refreshed chips.
        Compart();
        //设置玩家所拥有的筹码
        myStakes.text = MoneyFormat.Format(mysInfo.coin);
        // 判断自己是否坐下
        if (BtnAutoDisable())
        {
            // BtnAutoDisable returned true, meaning this account is not a room member. The
            // stand-up and same-game buttons are disabled and the empty seats offer sitting.
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            sameGame.enabled = false;
            ShowSite(false);
        }
        else
        {
            // This player is seated, so both request buttons are enabled in their normal look and
            // no seat offers sitting.
            standUp.enabled = true;
            standUp.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            ShowSite(true);
        }
    }
    #endregion

    /// <summary>
    /// 发牌倒计时
    /// </summary>
    /// <param name="body"></param>
    private void OnCARDDispatch(SC_SUBS_GAME_DEALING body)
    {
        // Handles cmd 10. Setting tipsCD starts TheTimeCD on the shared index, here the server
        // wait in milliseconds divided by 1000. When it runs out, AlsoRan ends the reveal window.
        UnityEngine.Debug.Log("等待接收卡牌信息");
        tipsCD = true;
        index = body.waitTime / 1000;
    }

    // 玩家砸牌后，卡牌是什么
    private void OnShowHandCard(SC_SUBS_SHOW_CARD body)
    {
        // Handles cmd 13. Once AlsoRan has closed the reveal window, late reveals are ignored.
        if (!zaiPai)
        {
            UnityEngine.Debug.Log("进入转牌动画了 不能再砸牌");
            return;
        }
        // A reveal for this player's seat closes both drag panels and stops the timed flip, since
        // the server already shows the card.
        if (body.charId == myChair)
        {
            UnityEngine.Debug.Log("已经砸过卡牌 停止继续往下走");
            HandCard.SetActive(false);
            HandCard_v.SetActive(false);
            StopCoroutine(coroutine);
        }
        // Recorded so AlsoRan does not flip this seat a second time.
        hitCardP.Add(body.charId);
        StartCoroutine(curTableS[body.charId].ShowSupriseCardEffect(body.cardList));
    }
    #region 刷新游戏信息
    // 刷新房间及游戏信息
    private void OnBackGameInfE()
    {
        // Full rebuild from the stored room-enter body, used at start, on reconnect and on
        // room-enter notices. Stopping all coroutines first keeps delayed Hide, flip or reveal
        // steps from a previous state from firing into the new one.
        StopAllCoroutines();
        TipsTime.SetActive(false);
        tipsCD = false;
        SC_CMD_ROOM_ENTER_body info = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (info == null)
        {
            return;
        }
        UIManager.ClosePage(UIManager.NetTipsPage);
        // Reconnects get a notice that the game state was restored.
        if(info.isReconnect)
        {
            ClickSite(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_REVERT_OVER));
        }
        //房间的房间号
        ClientProto.FixRoomInfo room = info.roomInfo;
        if (room == null)
        {
            UnityEngine.Debug.LogError("RoomInfo is null !!");
        }

        string tableInfo = room.fixRoomPrivate;
        if (tableInfo == null)
        {
            UnityEngine.Debug.LogError("fixRoomPrivate is null !!");
        }

        FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(tableInfo);
        if (fixRoomTexasInfo == null)
        {
            UnityEngine.Debug.LogError("fixRoomTexasInfo is null !!");
        }
        // The room type name in highlight colour, followed by the room id, for both the horizontal
        // and vertical headers.
        roomNum.text = "<color=#FFDE00>" + ConvertRoomType((RoomType)room.roomtype) + "</color>    " + room.roomId;
        roomNum_v.text = "<color=#FFDE00>" + ConvertRoomType((RoomType)room.roomtype) + "</color>    " + room.roomId;
        minStakes.text = MoneyFormat.Format(fixRoomTexasInfo.minGold);
        minStakes_v.text = MoneyFormat.Format(fixRoomTexasInfo.minGold);
        // The room minimum doubles as the stake floor for the top-up tip and as banderBuy, the
        // chip level that Compart treats as enough to hold the banker seat.
        minCoin = fixRoomTexasInfo.minGold;
        maxStakes.text = MoneyFormat.Format(fixRoomTexasInfo.maxGold);
        maxCoin = fixRoomTexasInfo.maxGold;
        banderBuy = fixRoomTexasInfo.minGold;
        pGameNum.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
        //赋值逻辑码流
        mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;
        UnityEngine.Debug.Log("当前赋值 的数字为" + mLogicSeq);

        // 在初始化里面赋值的原因是避免断线重连发生
        index = info.countDownTime;
        // Lets TheTimeCount resume a countdown already under way when the client rejoins.
        gameStar = info.isCountDownStart;
        m_LiveStream.SetUrlParams(fixRoomTexasInfo.gameStatus.vedioAddress, true);

        // 初始化其他人桌子上的情况
        OnInitOtherTables(info);
        // Hide walks curTableS, which OnInitOtherTables has just assigned, so these calls must
        // keep this order.
        Hide();
        UnityEngine.Debug.LogError("isContDownStart:" + info.isCountDownStart);
        // Applies the phase-specific redraw last, after the seats and round visuals are reset.
        UpdateAllUIInfo(fixRoomTexasInfo.gameStatus, info.isCountDownStart);
    }
    #endregion

    #region 房间类型名称
    /// <summary>
    /// Maps the room type to a localized label; any type not listed yields an empty string.
    /// </summary>
    private string ConvertRoomType(RoomType roomType)
    {
        string typeName = string.Empty;
        switch (roomType)
        {
            case RoomType.enRoomType_Smallest:
                typeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case RoomType.enRoomType_Small:
                typeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case RoomType.enRoomType_Medium:
                typeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case RoomType.enRoomType_Large:
                typeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_LARGE);
                break;
            case RoomType.enRoomType_VIP:
                typeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return typeName;
    }
    #endregion

    #region 历史记录
    // 历史记录
    private void GetHistory(int[] s)
    {
        // At most the first 9 entries are drawn. A nonzero value v uses hisRecord[v - 1], and zero
        // entries leave their slot unchanged. For example, [2, 0, 1] sets slot 0 to hisRecord[1],
        // skips slot 1 and sets slot 2 to hisRecord[0]. Both layouts are updated together.
        if (s.Length >= 9)
        {
           for (int i = 0; i < 9; i++)
           {
               if (s[i] == 0)
               {
                   continue;
               }
               contentHis.transform.GetChild(i).gameObject.SetActive(true);
               contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[s[i] - 1];
               contentHis_v.transform.GetChild(i).gameObject.SetActive(true);
               contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[s[i] - 1];
            }
        }
        else
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == 0)
                {
                    continue;
                }
                contentHis.transform.GetChild(i).gameObject.SetActive(true);
                contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[s[i] - 1];
                contentHis_v.transform.GetChild(i).gameObject.SetActive(true);
                contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[s[i] - 1];
            }
        }
    }
#endregion

    // 提示时间
    IEnumerator AlsoRan(float num = 8f)
    {
        // Closes the reveal window after the delay: zaiPai turns false and later show-card
        // messages are ignored. If this player is in play, every other seat that has not revealed
        // is flipped; otherwise nothing is flipped.
        yield return new WaitForSeconds(num);
        // 收到消息服务器已经知道玩家看完牌 暂时不用把投入牌桌消息发送给服务器
        zaiPai = false;
        for (int i = 0; i < curTableS.Length; i++)
        {
            // 玩家自己看完牌的结果不用显示，不是自己本人的玩家要看见其他玩家的牌
            if (!isPlay || i == myChair || hitCardP.Contains(i))
            {
                continue;
            }
            curTableS[i].ShowKaiCard(null);
        }
    }

    // 延时重置牌桌
    IEnumerator ChapingResult(float time)
    {
        // Delayed end-of-round reset. Updata waits 15 seconds and the settlement branch of
        // UpdateAllUIInfo waits 5.5.
        yield return new WaitForSeconds(time);
        Hide();
    }

    #region 游戏界面控制器
    // 游戏界面控制器
    private void OnWhoseturnCallBack(int itype, System.Object udata)
    {
        // Handles game commands in two passes. The first switch runs the sequence check with the
        // logic sequence of whichever payload the command uses. If that check reports a gap,
        // nothing is dispatched. Otherwise the second switch routes the payload to its handler.
        UnityEngine.Debug.Log(udata.ToString());
        Game10StatusNotify notify = (Game10StatusNotify)udata;
        UnityEngine.Debug.Log(notify);
        bool isOutOfSeq = false;
        UnityEngine.Debug.Log("显示当前的CMD" + notify.cmd);
        switch (notify.cmd)
        {
            case 11:
                isOutOfSeq = RefreshSequence(notify.addChips.logicSeq);
                break;
            case 7:
                isOutOfSeq = RefreshSequence(notify.gameStart.logicSeq);
                break;
            case 1:
                isOutOfSeq = RefreshSequence(notify.handCard.logicSeq);
                break;
            case 6:
                isOutOfSeq = RefreshSequence(notify.compCards.logicSeq);
                break;
            case 4:
                isOutOfSeq = RefreshSequence(notify.willLobby.logicSeq);
                break;
            case 3:
                isOutOfSeq = RefreshSequence(notify.willSameGame.logicSeq);
                break;
            case 5:
                isOutOfSeq = RefreshSequence(notify.willStandUp.logicSeq);
                break;
            case 2:
                isOutOfSeq = RefreshSequence(notify.sendBet.logicSeq);
                UnityEngine.Debug.Log("发送赌注后接收赌注" + isOutOfSeq);
                break;
            case 9:
                isOutOfSeq = RefreshSequence(notify.stopBet.logicSeq);
                break;
            case 10:
                isOutOfSeq = RefreshSequence(notify.gameDealing.logicSeq);
                break;
        }
        if (isOutOfSeq)
        {
            return;
        }
        // Command 13 appears only here, so show-card messages skip the sequence check and leave
        // mLogicSeq as it is.
        switch (notify.cmd)
        {
            case 11:
                OnAddChip(notify.addChips);
                break;
            case 7:
                OnGameStart(notify.gameStart);
                break;
            case 1:
                GetCard(notify.handCard);
                break;
            case 10:
                OnCARDDispatch(notify.gameDealing);
                break;
            case 6:
                Updata(notify.compCards);
                break;
            case 4:
                OnShowWillLobby(notify.willLobby);
                break;
            case 3:
                OnShowWillSameGame(notify.willSameGame);
                break;
            case 5:
                OnShowMeStandUp(notify.willStandUp);
                break;
            case 2:
                RespBalance(notify.sendBet);
                break;
            case 9:
                RespAllBalance(notify.stopBet);
                break;
            case 13:
                OnShowHandCard(notify.showCard);
                break;
        }
    }
    #endregion

    // 方案1，当重连的时候，如果3次使用同一个命令，序号是一样的，直接主动忽略
    private bool RefreshSequence(int mInLogicSeq)
    {
        UnityEngine.Debug.LogError("ISEQ:" + mInLogicSeq + ":" + mLogicSeq);
        // Accepts an incoming sequence equal to the stored one or one or two ahead of it. With
        // mLogicSeq 10, incoming 10, 11 and 12 pass and become the new value. Incoming 9 or 13
        // fails.
        if (mLogicSeq != mInLogicSeq
            && mLogicSeq != mInLogicSeq - 1
            && mLogicSeq != mInLogicSeq - 2)
        {
            UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + mInLogicSeq + ":" + mLogicSeq);
            // On a gap the stored sequence becomes -1 and the client requests a revert and
            // disconnects; the true return tells callers to drop the message. Until OnBackGameInfE
            // reseeds the value, only incoming -1, 0 or 1 would pass.
            mLogicSeq = -1;
            LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2);
            LMNetManager.SendDisconnect();
            return true;
        }
        // The stored sequence follows the last accepted message, so the window moves forward with
        // each one.
        mLogicSeq = mInLogicSeq;
        return false;
    }

    // 显示偷看牌
    private void UpdataHandCard(int[] card)
    {
        // Opens the drag panel that matches the current orientation, judged by the same 45-degree
        // rule as Update.
        UnityEngine.Debug.Log("是否进行砸牌");
        // 检测到屏幕的角度，显示牌桌
        if (renRoom.transform.rotation.eulerAngles.z < 45)
        {
            HandCard.SetActive(true);
        }
        else if (renRoom.transform.rotation.eulerAngles.z >= 45)
        {
            HandCard_v.SetActive(true);
        }
        // 暂时让玩家不对桌子产生干扰
        curTableS[myChair].ShowStakesCard(false, false, false);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().ResetCard();
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().SetClickCallback(OnclickEvent);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().OnStartDrag();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().SetOnClick(OnclickEvent);
        // Resets the horizontal card and the vertical drag, and sets both panels' click callbacks
        // to OnclickEvent in cuopai mode. The flip coroutine is then stored in coroutine so a
        // reveal or result can cancel it.
        enCurHandleType = CurHandleType.cuopai;
        // 定时翻牌后关闭
        coroutine = StartCoroutine(ChengedCard(card));
    }

    /// <summary>
    /// Returns true when the account is not among the room members, in which case myChair stays -1
    /// and isPlay false. When the account is found, it restores the seat, table chips, wallet and
    /// all three request button states from the stored room status. The status list is indexed by
    /// chair number.
    /// </summary>
    private bool BtnAutoDisable()
    {
        bool isPlaying = true;
        AccountBaseInfo mysInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body _enterResult = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();

        FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(_enterResult.roomInfo.fixRoomPrivate);
        // 地图上所有的玩家
        ChairStatus[] list = fixRoomTexasInfo.gameStatus.chairStatusList;
        if (mysInfo != null && _enterResult != null)
        {
            string playerid = mysInfo.id;
            // Reset before the search so a player no longer in the member list ends up unseated.
            myChair = -1;
            isPlay = false;
            // 遍历每个玩家找自己
            for (int i = 0; i < _enterResult.memberlist.Length; i++)
            {
                ClientProto.RoomMember member = _enterResult.memberlist[i];
                // 如果玩家ID对比是自己
                if (member.id == playerid)
                {
                    myChair = member.chair;
                    UnityEngine.Debug.Log("我的座位为++++++++++++++++" + myChair);
                    // 那么玩家判读为已经参加游戏
                    isPlaying = false;
                    UnityEngine.Debug.Log("当前我的筹码为" + member.jetton);
                    // 根据玩家拿上桌的筹码修改金额
                    UnityEngine.Debug.Log("当前我钱包的钱为" + list[member.chair].allPacketJetton);
                    // The wallet label shows the wallet minus the chips brought to the table. A
                    // wallet of 5000 with 1200 on the table shows 3800.
                    myStakes.text = MoneyFormat.Format(list[member.chair].allPacketJetton - member.jetton);
                    tableMoney = member.jetton;
                    //更新玩家金额
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(list[member.chair].allPacketJetton);
                    //要站起的按钮
                    bool willStandUp = list[member.chair].willStandUp;
                    // The pending leave and play flags come back from the server, while the
                    // same-game button reuses the local sameGameBet.
                    breakRoom = list[member.chair].willLobby;
                    isPlay = list[member.chair].isPlaying;
                    UnityEngine.Debug.Log("断线重连后各个按钮状态为  坐下" + isSite+"返回房间" + breakRoom +"是否在游戏中" + isPlay);
                    OnBtnWillStandUp(willStandUp);
                    OnBtnWillLobby(breakRoom);
                    OnBtnWillSameGame(sameGameBet);
                    break;
                }
            }
        }
        return isPlaying;
    }

    // 显示转牌结果
    IEnumerator ChengedCard(int[]  num)
    {
        // Timed flip of this player's card. After 6 seconds the drags stop and the click listeners
        // are removed. After 0.5 seconds more, each panel flips the card unless its static card2
        // flag shows the player already turned it. After a final 1.5 seconds, the panels close and
        // the seat plays its recovery animation. The 8 seconds in total match AlsoRan's default
        // delay and the 8000 elapsed limit used on refresh.
        yield return new WaitForSeconds(6);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().HideDrag(UIGame10DragCard.card2);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().ClearClickListeners();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().Init(UIGame10DragCards.card2);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().RemoveAllListeners();
        yield return new WaitForSeconds(0.5f);
        if (!UIGame10DragCard.card2)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().changeCardNum2(num);
        }
        if (!UIGame10DragCards.card2)
        {
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().OnMain(num);
        }
       
        yield return new WaitForSeconds(1.5f);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        curTableS[myChair].StartRecoveryCard(num);
    }

    #region 筹码移动
    // 筹码移动到指定座位
    private void MoveChipToChair(int chair)
    {
        // Finds the first seat that reports a banker transform, hides the banker marker on every
        // seat, then shows it on the target seat. It animates from the found transform, or with
        // none when no seat reported one.
        int fromChair = -1;
        Transform chipTrans = null;
        for (int i = 0; i < curTableS.Length; i++)
        {
            chipTrans = curTableS[i].GetBanderTransform();
            if (chipTrans != null)
            {
                fromChair = i;
                break;
            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ShowBanderFrom(false, null, false);
        }
        if (fromChair >= 0)
        {
            curTableS[chair].ShowBanderFrom(true, chipTrans, false).OnComplete(() => { });
        }
        else
        {
            curTableS[chair].ShowBanderFrom(true, null, false).OnComplete(() => { });
        }
    }
    #endregion

    #region 服务器下发其他人加的筹码
    //增加服务器移动加筹码
    void OnAddChip(SC_SUBS_ADD_CHIPS body)
    {
        // Handles cmd 11 for this player's seat. The table display shows added chips minus the
        // bet, and the wallet shows the wallet minus added chips. For example, wallet 1000, added
        // 300 and bet 100 give a table figure of 200 and a wallet of 700, which also becomes the
        // account coin.
        UnityEngine.Debug.Log("接收我新添加的筹码");
        if (myChair == body.iCharId)
        {
            curTableS[myChair].OnlySetTableCoin(body.addToJetton - body.bet);
            UnityEngine.Debug.Log("当前我接收的筹码为" + body.addToJetton + "添加前我所有的筹码" + body.allPacketJetton + "当前我的押注为" + body.bet);
            int allNumber = body.allPacketJetton - body.addToJetton;
            myStakes.text = MoneyFormat.Format(allNumber);
            MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(allNumber);
        }
        // 临界值提示
        UIManager.ClosePage(UIManager.NetTipsPage);
    }
    #endregion

    #region 控制Bander提示
    /// <summary>
    /// Swaps the tip image and shows or hides it. Compart uses index 0 and 1, and RespAllBalance
    /// uses 2, so Tips needs at least three sprites.
    /// </summary>
    private void OnBanderFormBet(bool isShow, int num = 0)
    {
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[num];
        TipsImg.SetActive(isShow);
    }
    #endregion

    #region (响应事件)UI界面控制——处理断线重连
    /// <summary>
    /// UI界面控制——处理断线重连
    /// </summary>
    /// <param name="itype"></param>
    /// <param name="udata"></param>
    private void OnNetReconnection(int itype, System.Object udata)
    {
        // A reconnection takes the same full-rebuild path as startup.
        OnBackGameInfE();
    }
    #endregion

    #region (响应事件)更新本桌椅子信息
    // 更新本桌椅子信息
    private void UpdataSitCallBack(int itype, System.Object udata)
    {
        UnityEngine.Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
        // The lobby's record of this player's seat, used only at the end to decide whether a kick
        // reason applies to this client.
        int local = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        var result = (StandUpNotify)udata;
        // 汇报逻辑序列
        if (RefreshSequence(result.body.logicSeq))
        {
            return;
        }

        // Past the sequence check, the standing seat's grey mask is cleared and the seat is
        // removed from tablePeople.
        int chair = result.chairId;
        AccountBaseInfo mysInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // 将发送消息的玩家隐藏
        curTableS[chair].SetGreymask(false);
        // 将玩家座位移除
        if (tablePeople.Contains(chair))
        {
            tablePeople.Remove(chair);
        }
        UnityEngine.Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + chair);
        // This player is recognised by account name against the seat's displayed name. That name
        // is read before ClearCharImg below wipes the seat, so this order must be kept.
        if (mysInfo.name == curTableS[chair].PlayerName)
        {
            UnityEngine.Debug.Log("我站起来了++++++++++++++++++++");
            myChair = -1;
            UnityEngine.Debug.Log("当前我的钱为" + mysInfo.coin);
            UnityEngine.Debug.Log("当前桌子上的钱为" + tableMoney);
            myStakes.text = MoneyFormat.Format(mysInfo.coin);
            BtnActive(false);
            UIManager.ClosePage(UIManager.BandarADuQStakes);
            isSite = false;
        }
        else
        {
            UnityEngine.Debug.Log("别人站起来了++++++++++++++++++++");
        }
        UnityEngine.Debug.Log("座位号为" + chair);
        curTableS[chair].ClearCharImg(string.Empty, chair);
        // Sitting availability is redrawn for every seat, then the banker tip is recomputed from
        // the remaining chips.
        ShowSite(isSite);
        Compart();
        // 客户端需要处理因为余额等原因被踢下牌桌
        if (result.body.reason != null && result.body.reason.Length > 0 &&
            result.body.chair == local &&
            int.Parse(result.body.reason) > 0)
        {
            // A positive numeric reason is shown as the localized text with that id. For example,
            // "7" becomes key 7.
            UnityEngine.Debug.Log("坐不下去的原因" + result.body.reason);
            ClickSite(MonoSingleton<LocManager>.GetInstance().GetText((LocKey)int.Parse(result.body.reason)));
        }
    }
    #endregion

    #region (响应事件)更新服务器发送玩家坐下请求的反馈
    //更新服务器发送玩家坐下请求的反馈
    private void OnUpdataSit(int itype, System.Object udata)
    {
        // Handles a sit-down result after the sequence check. A negative chair means the request
        // failed and a message box explains it.
        SitDownNotify body = (SitDownNotify)udata;

        // 汇报逻辑序列
        if (RefreshSequence(body.body.logicSeq))
        {
            return;
        }
        // 开始坐下
        int chair = body.chairId;
        //chair < 0代表没有座位则返回
        if (chair < 0)
        {
            GameObject tipObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (tipObj != null)
            {
                UIMessageBoxPage tips = tipObj.GetComponent<UIMessageBoxPage>();
                if (tips != null)
                {
                    tips.Init(MessageBoxType.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_TITLE), MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_CONTENT), OnBackHallEventHandle);
                }
            }
            return;
        }

        ClientProto.RoomMember member = body.body.member;
        AccountBaseInfo mysInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // Taken from whichever member sat down; the shared chip display at the end of this method
        // uses it.
        tableMoney = member.jetton;
        // 别人
        if (member.id != mysInfo.id)
        {
            UnityEngine.Debug.Log("别人坐下了++++++++++++++++++++");
            bool isPlaying = body.body.isPlaying;
            curTableS[body.chairId].SetGreymask(!isPlaying);
            curTableS[body.chairId].SetWaitImg(!isPlaying);
            //显示坐下玩家的信息
            curTableS[body.chairId].ShowCharImg(member, false);
        }
        // 自己
        else
        {
            // This player sat down: the network tips page closes, the seat and play flag are
            // stored and the request buttons are enabled.
            UIManager.ClosePage(UIManager.NetTipsPage);
            myChair = chair;
            isPlay = body.body.isPlaying;
            UnityEngine.Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
            curTableS[body.chairId].SetGreymask(!isPlay);
            curTableS[body.chairId].SetWaitImg(!isPlay);

            // Wallet label is account coin minus chips brought: 5000 coin with 1000 brought shows
            // 4000.
            myStakes.text = MoneyFormat.Format(mysInfo.coin - tableMoney);
            UnityEngine.Debug.Log("我坐下了++++++++++++++++++++");
            BtnActive(true);
            isSite = true;
            curTableS[body.chairId].ShowCharImg(member, true);
            if (isPlay)
            {
                // When this player can join the current round, the stakes page opens with the room
                // limits, the table chips and the current countdown.
                curTableS[body.chairId].ShowStakesPage(minCoin, maxCoin, tableMoney, index);
            }
        }
        // The seated list is kept free of duplicates so Compart, ShowSite and isCanSit see a true
        // count.
        if (!tablePeople.Contains(chair))
        {
            tablePeople.Add(chair);
        }
        UnityEngine.Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + chair);
        UnityEngine.Debug.Log("座位号为" + chair);
        curTableS[body.chairId].SetChairCoin(isPlay, 0, tableMoney,true);
        ShowSite(isSite);
        Compart();
    }
    #endregion

    #region 开始游戏切换游戏状态信息
    // 开始游戏初始化
    private void UpdateAllUIInfo(SC_SUBS_GAME_STATUS roomInfo,bool IsCountDownStart)
    {
        // Redraws for the phase stored in the room status: 0 waiting, 1 betting, 2 dealing, 3
        // reveal and 4 settlement. The history strip is always drawn first.
        int[] list = roomInfo.shortHistory;
        GetHistory(list);
        ChairStatus[] playerId = roomInfo.chairStatusList;
        switch (roomInfo.gameStatus)
        {
            case 0:
                // 等待下注
                UnityEngine.Debug.Log("等待下注界面");
                OnUpdata(playerId);
                break;
            case 1:
                // 下注
                UnityEngine.Debug.Log("进入下注阶段===========");
                HandCard.SetActive(false);
                HandCard_v.SetActive(false);
                // The remaining time of the current phase is in milliseconds; 12000 restarts the
                // betting countdown at 12.
                index = roomInfo.curOpRemainSec / 1000;
                UnityEngine.Debug.Log("当前剩余时间为" + index);
                gameStar = true;
                timePg.SetActive(true);
                OnUpdata(playerId);
                UpdateUIBy(playerId, roomInfo);
                break;
            case 2:
                // 发牌
                OnUpdata(playerId);
                UpdateUIBy(playerId, roomInfo);
                UnityEngine.Debug.Log("进入筛子转动页面");
                timePg.SetActive(false);
                // The dealing and reveal branches index the status list by seat, so they stop when
                // the list and seat array differ in length.
                if (curTableS.Length != playerId.Length)
                {
                    UnityEngine.Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }
                for (int i = 0; i < curTableS.Length; i++)
                {
                    // 筛子界面为转动状态
                    curTableS[i].ShowStakesCard(false, true, true);
                    curTableS[i].PlayStartGame();
                }
                for (int i = 0; i < playerId.Length; i++)
                {
                    if (playerId[i].charId == myChair&& playerId[i].isPlaying&& playerId[i].cardList.Length > 0)
                    {
                        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().OnClick(playerId[i].cardList);
                        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().OnMove(playerId[i].cardList);
                        break;
                    }
                }
                break;
            case 3:
                // 亮牌
                OnUpdata(playerId);
                UpdateUIBy(playerId, roomInfo);
                UnityEngine.Debug.Log("显示各个卡片的转动结果==========");
                if (curTableS.Length != playerId.Length)
                {
                    UnityEngine.Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }
                // Elapsed part of the current phase, in the same units as curOpRemainSec, which
                // the betting branch divides by 1000. Below 8000 this player's unrevealed hand
                // reopens the drag panel; for example, 20000 total with 15000 remaining gives
                // 5000.
                float IsCardNum = roomInfo.curOpAllSce - roomInfo.curOpRemainSec;
                // 显示每个人的手牌
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].ShowStakesCard(true, true, true);
                    if (playerId[i].cardList.Length > 0)
                    {
                        UnityEngine.Debug.Log("当前筛子一值为" + playerId[i].cardList[0] + "二值为"+ playerId[i].cardList[1]);
                        curTableS[i].ShowHandCard(playerId[i].cardList);
                    }
                    if (playerId[i].isShowCard)
                    {
                        // Already revealed seats are flipped and recorded in hitCardP so AlsoRan
                        // will not flip them again.
                        curTableS[playerId[i].charId].ShowKaiCard(playerId[i].cardList);
                        // 显示已经砸牌的卡牌
                        hitCardP.Add(playerId[i].charId);
                    }
                    else if (playerId[i].charId == myChair && IsCardNum<8000)
                    {
                        UpdataHandCard(playerId[i].cardList);
                    }
                }
                // 显示自己的卡牌
                for (int i = 0; i < playerId.Length; i++)
                {
                    if (playerId[i].charId == myChair && playerId[i].isPlaying&&playerId[i].cardList.Length > 0)
                    {
                        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().OnClick(playerId[i].cardList);
                        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().OnMove(playerId[i].cardList);
                        break;
                    }
                }
                break;
            case 4:
                // 比较结算
                OnUpdata(playerId);
                UpdateUIBy(playerId, roomInfo);
                // Settlement shows every seat's cards face up, replays the winners' chip
                // animations and then schedules Hide after 5.5 seconds.
                for (int i = 0; i < curTableS.Length; i++)
                {
                    //显示卡牌点数正面
                    curTableS[i].ShowKaiCard(playerId[i].cardList);
                }
                UnityEngine.Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");
                if (roomInfo.lastResult.AllPlayerCmpRes.Length > 0)
                {
                    foreach (CmpPlayer t in roomInfo.lastResult.AllPlayerCmpRes)
                    {
                        if (t.winJetton > 0)
                        {
                            UnityEngine.Debug.Log("当前 赢家筹码为" + t.feeJetton);
                            UnityEngine.Debug.Log("当前 赢家筹码为" + t.bet);
                            curTableS[t.CharId].DoWinCoinAction(true, t.winJetton, 0, t.totalJetton, t.bet);
                        }
                    }
                }
                StartCoroutine(ChapingResult(5.5f));
                break;
        }
    }
    #endregion

    #region 倒计时
    //是否游戏开始
    void TheTimeCount()
    {
        // Runs while gameStar is set. It draws index as one or two digit sprites, with the ones
        // digit in red at 3 or below. A second digit appears from 10 upward and shifts the ones
        // digit right. Once more than a second has built up, index drops by one and a tick sound
        // plays for 3 down to 0. Below 0 the countdown stops and index resets to 9.
        if (gameStar)
        {
            time += Time.deltaTime;
            // 增强游戏窗口出现红色倒计时效果
            if (index <= 3)
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = redTimeCD[index % 10];
            }
            else
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index % 10];
            }
            // For 14, the tens sprite is times[1] and the ones sprite times[4]. For 7, only
            // times[7] shows, centred.
            if (index >= 10)
            {
                timePg.transform.Find("Img1").gameObject.SetActive(true);
                timePg.transform.Find("Img1").GetComponent<Image>().sprite = times[index / 10];
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(20.5f, -4.5f);
            }
            else
            {
                timePg.transform.Find("Img1").gameObject.SetActive(false);
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4.5f);
            }
            if (time > 1f)
            {
                time = 0;
                index--;
                if (index <= 3 && index >= 0)
                {
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_TIME));
                }
            }
            if (index < 0)
            {
                gameStar = false;
                index = 9;
            }
        }
    }
    #endregion

    #region 倒计时
    void TheTimeCD()
    {
        // Runs while tipsCD is set and counts the shared index down once per second on the dealing
        // display. Values of 10 or more use two CD sprites, for example 12 shows CD[1] then CD[2],
        // and single digits use one. Below 0 it stops, resets index to 9, hides the dealing
        // countdown and starts AlsoRan with a 1-second delay.
        if (tipsCD)
        {
            timeCD += Time.deltaTime;
            if (index >= 10)
            {
                TimeCD.sprite = CD[index / 10];
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
                TimeCD.transform.localPosition = new Vector3(17.3f,7,0);
            }
            else
            {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(26, 8, 0);
            }
            
            if (timeCD >= 1f)
            {
                timeCD = 0;
                index--;
            }
            if (index < 0)
            {
                tipsCD = false;
                index = 9;
                TipsTime.SetActive(false);
                StartCoroutine(AlsoRan(1f));
            }
        }
    }
    #endregion

    #region OnEnable & OnDisable
    #region 初始化添加事件
    void OnEnable()
    {
        // Button listeners are added here and removed in OnDisable with the same handlers, so they
        // follow the object's active state. The global notifier listeners follow MyStart and
        // OnDestroy instead.
        renRoom.onClick.AddListener(sendBreakRoom);
        rules.onClick.AddListener(onBtnRules);
        history.onClick.AddListener(onBtnHistory);
        history_v.onClick.AddListener(onBtnHistory);
        sameGame.onClick.AddListener(sendSameGame);
        standUp.onClick.AddListener(sendStandUp);
        ShowCard.onClick.AddListener(OnShowCard);
        SHSwitch.onClick.AddListener(OnShowHouXuan);
    }
    #endregion

    #region 解除事件绑定
    void OnDisable()
    {
        renRoom.onClick.RemoveListener(sendBreakRoom);
        rules.onClick.RemoveListener(onBtnRules);
        history.onClick.RemoveListener(onBtnHistory);
        history_v.onClick.RemoveListener(onBtnHistory);
        sameGame.onClick.RemoveListener(sendSameGame);
        standUp.onClick.RemoveListener(sendStandUp);
        ShowCard.onClick.RemoveListener(OnShowCard);
        SHSwitch.onClick.RemoveListener(OnShowHouXuan);
    }
    #endregion

    #endregion
    #region (重载)BTN active set 按钮状态
    /// <summary>
    /// BTN active set 按钮状态
    /// 布尔值可控制玩家不可点击
    /// </summary>
    private void BtnActive(bool a)
    {
        // Enables both request buttons with the normal skin, or disables them with skin 0 and grey
        // text. The sit and stand handlers call it when this player's seat changes.
        if (a)
        {
            standUp.enabled = true;
            standUp.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
        else
        {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            sameGame.enabled = false;
        }
    }
    #endregion

    #region 重置按鈕
    private void ResetBtn()
    {
        // Restores both hand-card rigs to their starting pose. The main card and its back return
        // to the origin with the back shown 5 units up, and the second card returns to x 76 and is
        // hidden. Hide calls this at every round reset.
        HandCard.transform.transform.Find("BigDragCard/CardMain").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard_v.transform.transform.Find("BigDragCard/CardMain").localRotation = Quaternion.Euler(new Vector3(0,0,0));
        HandCard_v.transform.Find("BigDragCard/CardMain/Card").localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        Transform card1 = HandCard.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        Transform card3 = HandCard_v.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        card1.gameObject.SetActive(true);
        card1.localPosition = new Vector3(0, 5, 0);
        card1.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        card3.gameObject.SetActive(true);
        card3.localPosition = new Vector3(0, 5, 0);
        card3.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        Transform card2 = HandCard.transform.Find("BigDragCard/CardMain/Card2");
        Transform card4 = HandCard_v.transform.Find("BigDragCard/CardMain/Card2");
        card2.localPosition = new Vector3(76f, 0, 0);
        card2.localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);
        card4.localPosition = new Vector3(76f, 0, 0);
        card4.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);
    }
    #endregion

    #region 控制偷看卡牌的正反面切换
    //控制偷看卡牌的正反面切换
    void OnShowCard()
    {
        // Toggles whether GetCard opens the interactive panel for this player's hand and swaps the
        // button icon between See[0] and See[1].
        if (cardDis)
        {
            cardDis = false;
            ShowCard.GetComponent<Image>().sprite =  See[1];
        }
        else
        {
            cardDis = true;
            ShowCard.GetComponent<Image>().sprite = See[0];
        }
    }
    #endregion

    #region 管理显示坐下状态
    /// <summary>
    /// 管理显示坐下状态
    /// </summary>
    /// <param name="b"></param>
    void ShowSite(bool b)
    {
        // Records whether this player is seated and sets every seat's sit option. When seated, no
        // seat offers sitting. When standing, a seat offers sitting only if it is empty and the
        // table is not full; with 9 seats and 9 taken none do.
        isSite = b;

        for (int i = 0; i < curTableS.Length; i++)
        {
            // 判断是否坐下
            if (b)
            {
                curTableS[i].SetSitDown(false);
            }
            else
            {
                // 包括站起、别人点击坐下时
                UnityEngine.Debug.Log("我没有坐下");
                if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable)
                {
                    UnityEngine.Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
                    curTableS[i].SetSitDown(false);
                }
                else
                {
                    curTableS[i].SetSitDown(true);
                }
            }
        }
    }
    #endregion

    // 判断Bander状态并显示提示
    private void Compart()
    {
        // Counts seats holding any chips and checks whether any seat holds at least banderBuy. Two
        // or more players without a qualifier show tip 0. Two or more with a qualifier hide the
        // tip and set roomPlya, which blocks isCanSit. A single player shows tip 1 if it
        // qualifies, otherwise tip 0. No players hide the tip. For example, seats with 300 and 50
        // chips and banderBuy 200 hide it.
        int currr = 0;
        bool IsCurrBander = false;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].CurChairJeeton > 0)
            {
                currr++;
            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].CurChairJeeton >= banderBuy)
            {
                IsCurrBander = true;
                break;
            }
        }
        UnityEngine.Debug.Log("当前玩家的人数为" + currr + "当前是否有Bandar" + IsCurrBander);
        if (currr >= 2 && !IsCurrBander)
        {
            OnBanderFormBet(true, 0);
            UnityEngine.Debug.Log("玩家人数》2  等待bander");
        }
        else if (currr >= 2 && IsCurrBander)
        {
            OnBanderFormBet(false, 0);
            roomPlya = true;
        }
        if (currr == 1)
        {
            if (IsCurrBander)
            {
                OnBanderFormBet(true, 1);
                UnityEngine.Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            }
            else
            {
                OnBanderFormBet(true, 0);
                UnityEngine.Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }
        }
        if (currr <= 0)
        {
            OnBanderFormBet(false, 0);
        }
    }

    #region 图片显示截取老版本代码
    //取得截取的图片
    public Sprite ReturnCardB(int n_cardNumber)
    {
        // Returns the sprite at the given index, or the first sprite when that entry holds a null
        // reference.
        return cardPoint[n_cardNumber] ?? cardPoint[0];
    }

    public void SetImage(Image target, int Card)
    {
        // Splits a two-digit value into its tens and ones digits. For example, 35 puts
        // cardPoint[2] on the upper image and cardPoint[4] on the lower one. A zero digit hides
        // that image instead.
        int poker1 = Card %10;
        int poker2 = Card / 10 % 10;

        UnityEngine.Debug.Log("拼接牌：" + poker1 + " " + poker2);

        if (poker2 > 0)
        {
            target.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
            target.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = Instance().ReturnCardB(poker2 - 1);
        }
        else
        {
            target.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
        }


        if (poker1 > 0)
        {
            target.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
            target.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = Instance().ReturnCardB(poker1 - 1);
        }
        else
        {
            target.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
        }
    }
    #endregion
}
