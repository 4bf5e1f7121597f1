/*
 * Drives one table view of a banker-against-players round. MyStart subscribes to global events and
 * rebuilds the table from the stored room-enter body. After that, server broadcasts arrive through
 * OnGM_EVTID_BROADCASTGAMEPLAYSTATUS and the sit, stand and reconnect handlers. Each broadcast's
 * logicSeq is checked against mLogicSeq first, and a gap forces a revert and disconnect instead of
 * applying the message. Handlers share the seat lists tablePeople, betPeople and hitCardP, the
 * player's chair and flags, and the index countdown that Update ticks every frame. Button clicks
 * send game sub-commands with a zero bet body, and the matching replies restyle those buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using GameBD;

/// <summary>
/// MonoBehaviour that owns every seat view in tab9 and keeps one static instance, so other code can
/// reach the sprite lookups and seat checks through GetInstance.
/// </summary>
public class UIGame9Root : MonoBehaviour //有完整的GameStatus信息.
{
    /// <summary>
    /// When true, this player's big-card view opens as soon as hand cards arrive. The ShowCard
    /// button toggles it, and the change takes effect from the next hand-card message.
    /// </summary>
    private bool cardDis=true;//是否砸牌
    [SerializeField]private Text roomNum;
    /// <summary>
    /// Each label has a _v twin for the vertical layout, and every update writes both so either
    /// orientation shows the same text.
    /// </summary>
    [SerializeField]private Text roomNum_v,
        minStakes,
        minStakes_v,
        maxStakes,
        maxStakes_v,
        pGameNum,
        pGameNum_v,
        myStakes,
        myStakes_v;
    /// <summary>
    /// Lobby button. Update and onShowHandCard read its z rotation to decide which layout is on
    /// screen.
    /// </summary>
    [SerializeField] private Button renRoom;
    [SerializeField] private Button rules;
    /// <summary>
    /// Both history buttons open the same history panel.
    /// </summary>
    [SerializeField] private Button history,history_v;
    [SerializeField] private Button standUp;
    [SerializeField] private Button sameGame;
    /// <summary>
    /// Indexed by BandarWinShort in ShortHistoryMsg: 0 for enWinShort_notPlay, 1 for
    /// enWinShort_bandarPlayerWin, 2 for enWinShort_bandarWin, 3 for enWinShort_PlayerWin.
    /// </summary>
    [SerializeField] private Sprite[] hisRecord;
    /// <summary>
    /// Digit sprites for the bet countdown. TimeCountDown picks the ones digit with index % 10 and
    /// the tens digit with index / 10.
    /// </summary>
    [SerializeField] private Sprite[] times;                    //计时器的图片
    /// <summary>
    /// Assigned to curTableS in onEnterRoom. Seat views are addressed by 0-based chair number
    /// everywhere.
    /// </summary>
    [SerializeField] private UIGame9Player[] tab9;              //桌子上的9个玩家
    /// <summary>
    /// The callers of TipsStopBet choose the slot: 0 by default, 1 for a single seat that can be
    /// banker, 2 after the stop-bet echo.
    /// </summary>
    [SerializeField] private Sprite[] Tips;                     //停止下注的tips
    [SerializeField] private GameObject timePg;                 //下注倒计时的页面
    [SerializeField] private GameObject contentHis;             //横着的
    [SerializeField] private GameObject contentHis_v;           //竖着的
    [SerializeField] private GameObject ImgWin;                 //赢的页面
    [SerializeField] private GameObject TipsImg;                //停止押注的Tips
    [SerializeField] private GameObject HandCard;               //自己的扑克牌
    [SerializeField] private GameObject HandCard_v;             //竖着的截图
    [SerializeField] private GameObject TipsTime;               //显示操作砸牌倒计时
    [SerializeField] private GameObject tipsPage;               //小提示页面
    [SerializeField] private UIBandarLiveStream m_LiveStream;   //左上角顶部视频页面


    //UI
    private bool isShu;                                         //是否竖屏
    /// <summary>
    /// Holds the auto-reveal timer started in onShowHandCard, so a hit or compare message can stop
    /// it early.
    /// </summary>
    private Coroutine coroutine;//协程持有者
    /// <summary>
    /// Digits for the dealing countdown drawn by showClientCD. CD[index / 10] and CD[index % 10]
    /// need at least ten entries.
    /// </summary>
    [SerializeField] private Sprite[] CD;//筹码图片 做下注倒计时
    /// <summary>
    /// Used instead of times for the last values of the bet countdown, index 3 down to 0.
    /// </summary>
    [SerializeField] public Sprite[] redTimeCD;//g红色计时
    [SerializeField] private Image TimeCD;//下注倒计时
    [SerializeField] private Button ShowCard;//是否自动砸牌
    [SerializeField] private Sprite[] See;//显示牌和不显示牌的图片
    [SerializeField] private UIGameWhirlManager mWhirlMgScp;//横屏竖屏管理
    [SerializeField] private Button SHSwitch;//横屏竖屏切换
    [SerializeField] public GameObject mHistoryObj;//历史界面
    /// <summary>
    /// Last accepted server logic sequence. It is seeded from gameStatus.logicSeq on room entry,
    /// advanced by m_ChackLogicSeqIsJump, and set to -1 after a detected gap.
    /// </summary>
    private int mLogicSeq;

    /// <summary>
    /// 0-based chairs that are occupied. OnHandleMemberList rebuilds it and the sit and stand
    /// events edit it. It drives sit-button visibility, IsSeatOccupied and CheckLastSeat.
    /// </summary>
    private List<int> tablePeople = new List<int>();
    /// <summary>
    /// Chairs whose bet was already shown this round. For these, the stop-bet echo calls ShowBet
    /// with its fourth argument false. The list is cleared at the end of that echo.
    /// </summary>
    private List<int> betPeople = new List<int>();
    /// <summary>
    /// Chairs that already hit their cards this round, so HandCompareCards does not flip them
    /// again. stopBet clears it.
    /// </summary>
    private List<int> hitCardP = new List<int>();
    /// <summary>
    /// Shared countdown in seconds. TimeCountDown and showClientCD both read it and decrement it
    /// once per second, and each resets it to 9 once it drops below 0. The stakes panel also
    /// receives it.
    /// </summary>
    public int index = 9;
    /// <summary>
    /// This player's 0-based chair. It is -1 while standing, and also when a round starts with no
    /// banker.
    /// </summary>
    private int myChair = 5;
    /// <summary>
    /// Banker chair from the last game start or status snapshot. At -1 the hand-card handler and
    /// the stop-bet echo leave the stop-bet tip alone.
    /// </summary>
    private int bandarId = -1;
    /// <summary>
    /// Seat views in use. It stays null until onEnterRoom runs, so any loop over it needs the first
    /// room entry to have happened.
    /// </summary>
    private UIGame9Player[] curTableS;
    /// <summary>
    /// While true, TimeCountDown advances the bet countdown.
    /// </summary>
    private bool gameStar;//开始倒计时
    /// <summary>
    /// Seconds gathered toward the next bet-countdown tick.
    /// </summary>
    private float time;
    /// <summary>
    /// Chips on the table taken from sit messages for the member who sat, and from compare results
    /// for this player.
    /// </summary>
    private long tableMoney;//当前桌子上的钱
    private bool sameGameBet;//是否相同下注
    private bool breakRoom;//是否返回房间
    /// <summary>
    /// Copied from the room's minGold. It is passed to the stakes panel and used as the top-up
    /// threshold in the stop-bet echo.
    /// </summary>
    private int minCoin;//最小下注数
    private int maxCoin;//最大下注数
    /// <summary>
    /// Taken from bandarBuyIn. A seat holding at least this many chips counts as a possible banker
    /// in whenGameStarTips, and CheckLastSeat compares the carried-in chips with it.
    /// </summary>
    private int banderBuy;//当前Bander的钱
    private int roomId1;//当前房间的ID
    /// <summary>
    /// Room maxmember. Sit buttons hide for standing players once tablePeople reaches this count.
    /// </summary>
    private int curMaxTable;//当前的桌子数
    private bool isSite; //当前用户是否坐下
    private bool isPlay; //是否正在打牌
    private bool roomPlya; //是否正在打牌
    private bool tipsCD;//显示筹码倒计时
    /// <summary>
    /// Alternates the Escape action while seated: false sends the stand request, true sends the
    /// lobby request.
    /// </summary>
    private bool btnState;//当前按钮状态
    /// <summary>
    /// Set to the bet state at game start or on a mid-round sit, and overwritten by the stop-bet
    /// echo. OpenTimeOnClock opens its panel only while it is still the bet state.
    /// </summary>
    private BandarGameState gameState; //当前游戏状态
    private static UIGame9Root _instance;

    /// <summary>
    /// Decides how onDealHand treats a tap on the big card: cuopai needs a double tap, paizhuozi
    /// hits on any tap, and temp only records the tap time.
    /// </summary>
    private enum enHandleType//这次操作类型.
    {
        cuopai,
        paizhuozi,
        temp,
    }
    private enHandleType enCurHandleType;//这次操作类型.
    /// <summary>
    /// Realtime stamps of the previous tap and the current tap, compared in onDealHand.
    /// </summary>
    private float mOnclickTimeFirst;
    private float mOnclickTimeSecond;
    private float timeCD;
    /// <summary>
    /// Gate for Update. It stays false until MyStart has built the table, so no countdown or key
    /// input is handled before that.
    /// </summary>
    private bool canDoUpdate;
    private float canRotateScreenTime;

    void Awake()
    {
        // The last instance to wake is the one GetInstance returns.
        _instance = this;
    }

    void OnEnable()
    {
        // Listeners added here are removed in OnDisable, so re-enabling the object does not stack
        // duplicate handlers.
        renRoom.onClick.AddListener(backLobbyEventHandle);
        rules.onClick.AddListener(onClickRules);
        history.onClick.AddListener(openHistory);
        history_v.onClick.AddListener(openHistory);
        sameGame.onClick.AddListener(onClickSameGameHandler);
        standUp.onClick.AddListener(onClickStandHandler);
        ShowCard.onClick.AddListener(onClickShowCard);
        SHSwitch.onClick.AddListener(screenChange);
    }

    void OnDisable()
    {
        // Removes exactly the eight listeners added in OnEnable.
        renRoom.onClick.RemoveListener(backLobbyEventHandle);
        rules.onClick.RemoveListener(onClickRules);
        history.onClick.RemoveListener(openHistory);
        history_v.onClick.RemoveListener(openHistory);
        sameGame.onClick.RemoveListener(onClickSameGameHandler);
        standUp.onClick.RemoveListener(onClickStandHandler);
        ShowCard.onClick.RemoveListener(onClickShowCard);
        SHSwitch.onClick.RemoveListener(screenChange);
    }

    void OnDestroy()
    {
        // Button and stream references are dropped before the global events are unregistered.
        renRoom = null;
        m_LiveStream = null;
        rules = null;
        history = null;
        history_v = null;
        // GetInstanceWithoutCreate keeps teardown from creating the notifier just to unregister.
        // The ids are the same five that MyStart registers.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(6, EventHandleEnterRoomEvent);
            GlobalEventNotify.GetInstance().RemoveEventListener(9, OnGM_EVTID_BROADCASTGAMEPLAYSTATUS);
            GlobalEventNotify.GetInstance().RemoveEventListener(12, this.EventHandleUpdateSitdownEvent);
            GlobalEventNotify.GetInstance().RemoveEventListener(13, this.EventHandleUpdateStandupEvent);
            GlobalEventNotify.GetInstance().RemoveEventListener(14, this.EventHandleReconnectEvent);
        }
    }

    public static UIGame9Root GetInstance()
    {
        return _instance;
    }

    //方块：p51 梅花：p52 红心：p53 黑桃：p54
    public Sprite GetCardPoint(int index)
    {
        // Falls back to the first sprite when the requested slot is empty. The index must still
        // lie inside the array.
        return cardPoint[index] ?? cardPoint[0];
    }
    [SerializeField] private Sprite[] cardPoint;//下注金额图片
    [SerializeField] private Sprite[] btnDelay;//按钮延迟点击图片灰色会点不了

    public Sprite GetWinCoinNum(int index)
    {
        // Reads the same cardPoint array as GetCardPoint.
        return cardPoint[index] ?? cardPoint[0];
    }

    /// <summary>
    /// Entry point to call once after the page opens. It plays the background sound, registers the
    /// five global events, starts the video, builds the table from the stored enter body, greys the
    /// lobby button, and finally enables Update.
    /// </summary>
    public void MyStart()
    {
        //播放背景声音
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_BG), true);
        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_BanderQ);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, EventHandleEnterRoomEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGM_EVTID_BROADCASTGAMEPLAYSTATUS);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(12, this.EventHandleUpdateSitdownEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, this.EventHandleUpdateStandupEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, this.EventHandleReconnectEvent);
        m_LiveStream.MyStart();
        // Runs before canDoUpdate is set, because the countdown and hand-card checks in Update
        // rely on curTableS and index being filled here.
        onEnterRoomHandle();
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
        canDoUpdate = true;
        canRotateScreenTime = Time.time + 0.5f;
    }

    //显示房间的倒计时
    void Update()
    {

        if (!canDoUpdate)
            return;
        // Both countdowns tick before input is read, and both use the shared index.
        TimeCountDown();
        showClientCD();
        // While seated, Escape alternates: the first press asks to stand and the next asks to
        // return to the lobby. A standing player goes straight to the lobby request.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isSite)
            {
                if (btnState == false)
                {
                    onClickStandHandler();
                    btnState = true;
                }
                else
                {
                    backLobbyEventHandle();
                    btnState = false;
                }
           }
            else
            {
                backLobbyEventHandle();
            }
        }
        // Q and W switch the layout through the manager directly and leave isShu unchanged, so the
        // next SHSwitch press still toggles from the old flag.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            mWhirlMgScp.ScreenStateChange(ScreenRotateType.VerticalScreen);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            mWhirlMgScp.ScreenStateChange(ScreenRotateType.HorizontalScreen);
        }
        // Keeps the visible big-card view in step with the layout. A lobby-button z rotation below
        // 45 degrees is treated as horizontal, anything else as vertical. This runs only while one
        // of the two views is already shown.
        if (HandCard.activeSelf||HandCard_v.activeSelf)
        {
            if (renRoom.transform.rotation.eulerAngles.z < 45f)
            {
                HandCard.SetActive(true);
                HandCard_v.SetActive(false);
            }
            else if (renRoom.transform.rotation.eulerAngles.z >= 45f)
            {
                HandCard_v.SetActive(true);
                HandCard.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 更新时间的方法
    /// </summary>
    void TimeCountDown()
    {
        //横屏时倒计时
        if (gameStar)
        {
            // Frame deltas accumulate in time, and the digit sprites are redrawn every frame.
            time += Time.deltaTime;
            // Example: index 15 shows times[5] in Img and times[1] in Img1, with Img moved to x
            // 20.5. Index 3 shows redTimeCD[3] alone at x 0.
            if (index <= 3)
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = redTimeCD[index % 10];
            }
            else
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index % 10];
            }
            if (index >= 10)
            {
                timePg.transform.Find("Img1").gameObject.SetActive(true);
                timePg.transform.Find("Img1").GetComponent<Image>().sprite = times[index / 10];
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(20.5f, -4.5f);
            }
            else
            {
                timePg.transform.Find("Img1").gameObject.SetActive(false);
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -4.5f);
            }
            // Whatever exceeds one second is discarded when time resets, so each tick lasts
            // slightly longer than a second.
            if (time > 1f)
            {
                time = 0f;
                Debug.Log("当前倒计时为" + index);
                index--;
                // Plays the tick sound as index reaches 3, 2, 1 and 0.
                if (index <= 3 && index >= 0)//时间倒数第五秒
                {
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_TIME));
                }
            }
            //循环倒计时
            if (index < 0)
            {
                // After 0 the countdown stops and index is parked at 9 for the next start.
                gameStar = false;
                index = 9;
            } 
        }
    }

    /// <summary>
    /// Draws the dealing countdown from the shared index while tipsCD is set by
    /// EventHandleGameSendBnClick. For index 12, the main image takes CD[1], ImCD1 takes CD[2], and
    /// the image moves to x 37. Below 10, only CD[index] shows, at x 29.
    /// </summary>
    private void showClientCD()
    {
        //给下注筹码倒计时
        if (tipsCD)
        {
            timeCD += Time.deltaTime;
            if (index >= 10)
            {
                TimeCD.sprite = CD[index / 10];

                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
                TimeCD.transform.localPosition = new Vector3(37, 10, 0f);
            }
            else
            {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(29, 10, 0f);
            }
            // Ticks at one second or more, where TimeCountDown waits for strictly more than one
            // second.
            if (timeCD >= 1f)
            {
                timeCD = 0f;
                index--;
            }
            //循环倒计时
            if (index < 0)
            {
                // Ending the dealing countdown also hides TipsTime.
                tipsCD = false;
                index = 9;
                TipsTime.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 切换收起和开放按钮状态
    /// </summary>
    /// <param name="a">true 可以操作</param>
    private void transformButton(bool a)
    {
        // True gives the lobby button the btnDelay[2] sprite with dark text, marking the request
        // as pending. False restores btnDelay[1] with light text. Only the look changes; the
        // button stays clickable.
        if (a)
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1.000f);
        }
        else
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
        }
    }

    /// <summary>
    /// 改变站立按钮的状态
    /// </summary>
    /// <param name="a"></param>
    private void transformStandBtn(bool a)
    {
        // Same styling rule as transformButton, applied to the stand-up button.
        if (a)
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1.000f);
        }
        else
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
        }
    }

    private void transFormSameGame(bool a)
    {
        // Same styling rule as transformButton, applied to the same-game button.
        if (a)
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1.000f);
        }
        else
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
        }
    }

    /// <summary>
    /// 游戏开始按钮的状态
    /// </summary>
    /// <param name="a"></param>
    private void transformSameGameBtn(bool a)
    {
        // True is used after sitting: both buttons are enabled in the btnDelay[1] idle look. False
        // is used after standing: both are disabled and shown with btnDelay[0] and mid-grey text.
        if (a)
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
        }
        else
        {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1.000f);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1.000f);
            sameGame.enabled = false;
        }
    }


    /// <summary>
    /// 验证自己是否坐下
    /// </summary>
    private bool validateIsSit()
    {
        // Returns true when the account is not among the room members, or when the account or
        // enter body is null, and false when it is seated. Callers treat true as not seated.
        bool isBeat = true;
        //首先判断自己是否坐下  
        ClientProto.AccountBaseInfo userinfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        // Parses the room's private JSON on every call. chairStatusList is then indexed directly
        // by the member's chair, so the list must be ordered by chair number.
        BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(enterData.roomInfo.fixRoomPrivate);
        BandarQProto.ChairStatus[] chairStatus = fixRoomTexasInfo.gameStatus.chairStatusList;
        if (userinfo != null && enterData != null)
        {
            string id = userinfo.id;
            // Reset before the search, so a player missing from the member list ends up standing
            // and not playing.
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < enterData.memberlist.Length; i++)
            {
                ClientProto.RoomMember m = enterData.memberlist[i];
                if (m.id == id)
                {
                    myChair = m.chair;
                    Debug.Log("我的座位为++++++++++++++++" + myChair);
                    isBeat = false;
                    Debug.Log("当前我的筹码为" + m.jetton);
                    Debug.Log("当前我钱包的钱为" + chairStatus[m.chair].allPacketJetton);
                    // The wallet label is packet total minus chips on the table: allPacketJetton
                    // 5000 with jetton 1200 shows 3800.
                    myStakes.text = MoneyFormat.Format(chairStatus[m.chair].allPacketJetton - m.jetton);
                    myStakes_v.text = MoneyFormat.Format(chairStatus[m.chair].allPacketJetton - m.jetton);
                    tableMoney = m.jetton;
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(chairStatus[m.chair].allPacketJetton);
                    sameGameBet = chairStatus[m.chair].willSameGame;//是否勾选相同下注
                    bool yes = chairStatus[m.chair].willStandUp;//如果是玩家 可不可以站起来
                    breakRoom = chairStatus[m.chair].willLobby;
                    // isPlay mirrors the chair's isPlaying flag from the snapshot.
                    isPlay = chairStatus[m.chair].isPlaying;
                    Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom+"是否在游戏中" + isPlay);
                    // Restores the three toggle buttons from the server's pending willStandUp,
                    // willLobby and willSameGame flags after a reconnect.
                    transformStandBtn(yes);
                    transformButton(breakRoom);
                    transFormSameGame(sameGameBet);
                    break;
                }
            }
        }
        return isBeat;
    }

    /// <summary>
    /// 更新玩家坐下站起的状态
    /// </summary>
    /// <param name="isSite"></param>
    private void transformUserStates(bool isSite)
    {
        // Seated players see no sit buttons. Standing players see one on each empty chair until
        // the occupied count reaches curMaxTable; with curMaxTable 5 and five chairs taken, every
        // sit button hides.
        this.isSite = isSite;
        //当自己坐下时开启游戏
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (isSite)
            {
                Debug.Log("我是坐下的");
                curTableS[i].ShowSitButton(false);
            }
            else
            {
                Debug.Log("我没有坐下");
                if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable)
                {
                    Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
                    curTableS[i].ShowSitButton(false);
                }
                else
                {
                    curTableS[i].ShowSitButton(true);
                }
            }
        }
    }

    /// <summary>
    /// 接收站起的消息
    /// </summary>
    void EventHandleUpdateStandupEvent(int id, object data)
    {
        Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
        // Chair that LobbyManager reports for this player. It is used only to decide whether the
        // reason text below belongs to this player.
        int myReserveChairHold = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        // The logic sequence is checked before any state changes, and on a gap the method returns
        // without touching the table.
        StandUpNotify evt = (StandUpNotify)data;
        if (m_ChackLogicSeqIsJump(evt.body.logicSeq))
            return;
        int a = evt.chairId;
        ClientProto.AccountBaseInfo userinfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        curTableS[a].ShowWaiting(false);
        if (tablePeople.Contains(a))
        {
            tablePeople.Remove(a);
        }
        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + a);
        // Self is detected by comparing the account name with the name on the seat, which must
        // happen before ClearSeat wipes it.
        if (userinfo.name == curTableS[a].GetPlayerName())//判断站起来的是不是自己
        {
            Debug.Log("我站起来了++++++++++++++++++++");
            // After standing, the wallet label shows the full account coin, the stand and
            // same-game buttons are disabled, and any open stakes panel closes.
            myChair = -1; //站起来时出当前座位改为-1
            Debug.Log("当前我的钱为" + userinfo.coin);
            Debug.Log("当前桌子上的钱为" + tableMoney);
            myStakes.text = MoneyFormat.Format(userinfo.coin);
            myStakes_v.text = MoneyFormat.Format(userinfo.coin);
            transformSameGameBtn(false);
            UIManager.ClosePage(UIManager.BandarQStakes);
            isSite = false;
        }
        else
        {
            Debug.Log("别人站起来了++++++++++++++++++++");
        }
        //将所有的数据清空
        Debug.Log("座位号为" + a);
        // The seat is cleared before transformUserStates and whenGameStarTips run, so both read
        // the updated occupancy.
        curTableS[a].ClearSeat(string.Empty, a);
        transformUserStates(isSite);
        whenGameStarTips();
        // A reason code above 0 for this player's reserved chair is cast to TextKey and shown as
        // localized text. The reason must be integer text for int.Parse.
        if (evt.body.reason != null && evt.body.reason.Length > 0 && evt.body.chair == myReserveChairHold && int.Parse(evt.body.reason) > 0)
        {
            Debug.Log("坐不下去的原因" + evt.body.reason);
            ShowPromptBox(MonoSingleton<LocManager>.GetInstance().GetText((TextKey)int.Parse(evt.body.reason)));
        }
    }

    /// <summary>
    /// 检查逻辑序号是否跳号 跳号时请求回滚
    /// </summary>
    private bool m_ChackLogicSeqIsJump(int logicSeq)
    {
        Debug.LogError("ISEQ:" + logicSeq + ":" + mLogicSeq);
        // Accepts the stored value or up to two steps ahead. With mLogicSeq 10, sequences 10, 11
        // and 12 pass and become the stored value, while 9 or 13 count as a gap. On a gap,
        // mLogicSeq becomes -1, SendRevertAction gets realtimeSinceStartup plus two seconds, and
        // the connection is dropped.
        if (mLogicSeq != logicSeq && mLogicSeq != logicSeq - 1 && mLogicSeq != logicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2f);
            LMNetManager.SendDisconnect();
            return true;
        }
        mLogicSeq = logicSeq;
        return false;
    }

    public void ShowPromptBox(string str)
    {
        // Does nothing when no prompt page is assigned. The text is shown for two seconds.
        if (tipsPage != null)
        {
            tipsPage.GetComponent<UIGameBDPrompt>().ShowText(str, 2f);
        }
    }
    /// <summary>
    /// 延迟一秒后弹出下注页面
    /// </summary>
    IEnumerator OpenTimeOnClock(int c,long d)
    {
        // After one second the panel opens only if gameState is still the bet state, and it
        // receives the countdown value at that moment.
        yield return new WaitForSeconds(1f);
        if (gameState == BandarGameState.enGameState_bet)
        {
            curTableS[c].OpenStakesPage(minCoin, maxCoin, d, index);
        }
    }

    /// <summary>
    /// 把Bander标记移动到庄家的座位
    /// </summary>
    /// <param name="chair">庄家的座位号</param>
    void IamBetStar(int chair)
    {
        // Finds the seat now showing the marker, hides the marker on every seat, then places it on
        // the banker chair. The found marker transform, or null when none was shown, is handed
        // over.
        int markSeat = -1;
        Transform mark = null;
        for (int i = 0; i < curTableS.Length; i++)
        {
            mark = curTableS[i].GetShownBanderMark();
            if (mark != null)
            {
                markSeat = i;
                break;
            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].PlaceBanderMark(false, null, false);
        }
        if (markSeat >= 0)
        {
            // The empty OnComplete callback adds no behaviour.
            curTableS[chair].PlaceBanderMark(true, mark, false).OnComplete(() => { });
        }
        else
        {
            curTableS[chair].PlaceBanderMark(true, null, false).OnComplete(() => { });
        }
    }

    /// <summary>
    /// 接收坐下的消息
    /// </summary>
    void EventHandleUpdateSitdownEvent(int id, object data)
    {
        // The logic sequence is checked first, and a gap drops the notification.
        SitDownNotify evt = (SitDownNotify)data;
        if (m_ChackLogicSeqIsJump(evt.body.logicSeq))
            return;
        int a = evt.chairId;
        // A negative chair means the sit failed. Only an OK message box opens, and no seat state
        // changes.
        if (a < 0)
        {
            GameObject msgBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (msgBox != null)
            {
                UIMessageBoxPage box = msgBox.GetComponent<UIMessageBoxPage>();
                if (box != null)
                {
                    box.Init(MessageBoxType.enMessageBoxType_OK,
                        MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        onSitDownFail);
                }
            }
            return;
        }
        ClientProto.RoomMember mem = evt.body.member;
        ClientProto.AccountBaseInfo userinfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // tableMoney takes the new member's chips whether the sitter is this player or someone
        // else.
        tableMoney = mem.jetton;
        if (mem.id != userinfo.id)
        {
            Debug.Log("别人坐下了++++++++++++++++++++");
            bool isPlaying = evt.body.isPlaying;
            // Others who sit mid-round are shown waiting and greyed until their isPlaying flag is
            // true.
            curTableS[evt.chairId].ShowWaiting(!isPlaying);
            curTableS[evt.chairId].ShowGreyMask(!isPlaying);
            curTableS[evt.chairId].SetSeatMember(mem, false);
        }
        else
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            myChair = a;
            isPlay = evt.body.isPlaying;
            Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
            curTableS[evt.chairId].ShowWaiting(!isPlay);
            curTableS[evt.chairId].ShowGreyMask(!isPlay);
            // The wallet label is account coin minus the chips brought to the table; for example,
            // coin 8000 and jetton 2000 show 6000.
            myStakes.text = MoneyFormat.Format(userinfo.coin - tableMoney);
            myStakes_v.text = MoneyFormat.Format(userinfo.coin - tableMoney);
            Debug.Log("我坐下了++++++++++++++++++++");
            transformSameGameBtn(true);
            isSite = true;
            curTableS[evt.chairId].SetSeatMember(mem, true);
            // Sitting down into a round already in play sets the bet state and opens the stakes
            // panel one second later.
            if (isPlay)//中途坐下且已在游戏中时 弹出下注页面
            {
                gameState = BandarGameState.enGameState_bet;
                StartCoroutine(OpenTimeOnClock(evt.chairId, mem.jetton));
            }
        }
        // The Contains check stops a repeated sit notification for the same chair from adding a
        // duplicate.
        if (!tablePeople.Contains(a))//进来的是新玩家
        {
            tablePeople.Add(a);
        }
        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + a);
        //传出数据
        Debug.Log("座位号为" + a);
        // Shows the seat's chips with a zero bet. The first argument is this player's own isPlay
        // flag, whoever sat.
        curTableS[evt.chairId].ShowBet(isPlay, 0, tableMoney, true, false);
        transformUserStates(isSite);
        whenGameStarTips();

    }

    /// <summary>
    /// 坐下失败 关闭提示框
    /// </summary>
    void onSitDownFail(MessageBoxResult param)
    {
        // Closes the message box opened by the failed sit.
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// 站起按钮逻辑
    /// </summary>
    private void onClickStandHandler()
    {
        // Sends sub-command 5 with a zero bet body and opens the network wait page. Broadcast cmd
        // 5 is routed to EventHandleWillStandMessage, which closes that page for this player's
        // chair.
        SoundManager.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        string csStr = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "9", 5, csStr);
    }

    /// <summary>
    /// 砸牌发送的请求
    /// </summary>
    private void onClickSendHit()
    {
        // Sends sub-command 13 with a zero bet body. Broadcast cmd 13 is routed to
        // EventHandleOtherHitCadsMess for every chair, including this one.
        string csStr = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        SoundManager.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_LOST));
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "9", 13, csStr);
        Debug.Log("发送砸牌协议");
    }

    /// <summary>
    /// 点击大牌 两秒内连续点击两次时砸牌
    /// </summary>
    private void onDealHand()
    {
        // In cuopai mode, two taps within two seconds send the hit. For example, taps at 10.0 s
        // and 11.5 s are 1.5 s apart and hit, while a lone tap only plays a sound. In paizhuozi
        // mode any tap hits. The current time always becomes the previous tap, so a third quick
        // tap also counts as a second tap.
        mOnclickTimeSecond = Time.realtimeSinceStartup;
        if (enCurHandleType == enHandleType.cuopai)
        {
            if (mOnclickTimeSecond - mOnclickTimeFirst <= 2f && mOnclickTimeSecond - mOnclickTimeFirst > 0f)
            {
                Debug.Log("我要砸牌+++++++++++++");
                // Both layouts are ended before the request is sent, so neither view keeps taking
                // drags.
                HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().EndTurnOver();
                HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().ClearEvent();
                onClickSendHit();
            }
            else
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_SEE));
            }
        }
        else if (enCurHandleType == enHandleType.paizhuozi)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().EndTurnOver();
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().ClearEvent();
            onClickSendHit();
        }
        mOnclickTimeFirst = mOnclickTimeSecond;
    }

    /// <summary>
    /// 打开规则界面
    /// </summary>
    private void onClickRules()
    {
        // Plays the click sound and opens the rules page from the shared Bandar bundle.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        UIManager.OpenBundlePage(UIManager.BandarQRules, SharedKeys.BandarBundle);
    }

    /// <summary>
    /// 打开历史界面
    /// </summary>
    private void openHistory()
    {
        SoundManager.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        // The object is activated before Open is called on its history component.
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame8History>().Open();
    }

    /// <summary>
    /// 切换是否自动砸牌
    /// </summary>
    private void onClickShowCard()
    {
        // Flips cardDis and swaps the icon: See[1] when turned off, See[0] when turned on.
        if (cardDis)
        {
            cardDis = false;
            ShowCard.GetComponent<Image>().sprite = See[1];
        }
        else
        {
            cardDis = true;
            ShowCard.GetComponent<Image>().sprite = See[0];
        }
    }

    //停止下注的方法
    private void stopBet()
    {
        // Resets the per-round view: hides the win image and both big-card views, forgets who hit,
        // restores the card pose and clears every seat's round display. It runs on room entry, at
        // game start, and 5.5 s after results.
        Debug.Log("隐藏多余UI");
        ImgWin.SetActive(false);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        hitCardP.Clear();
        ResetHandCardPose();
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ClearRoundView();
        }
    }

    //恢复大牌的位置和角度
    private void ResetHandCardPose()
    {
        // Both layout copies get the same reset: card rotations cleared, the card back shown again
        // at y 5, and the second card moved back to x 76 and hidden.
        HandCard.transform.Find("BigDragCard/CardMain").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card").localRotation = new Quaternion(0, 0, 0, 0);
        Transform cardBack = HandCard.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        cardBack.gameObject.SetActive(true);
        cardBack.localPosition = new Vector3(0f, 5f, 0f);
        cardBack.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        HandCard.transform.Find("BigDragCard/CardMain/Card2").localPosition = new Vector3(76f, 0f, 0f);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);
        HandCard_v.transform.Find("BigDragCard/CardMain").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card").localRotation = new Quaternion(0, 0, 0, 0);
        Transform cardBack_v = HandCard_v.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        cardBack_v.gameObject.SetActive(true);
        cardBack_v.localPosition = new Vector3(0f, 5f, 0f);
        cardBack_v.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").localPosition = new Vector3(76f, 0f, 0f);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);
    }

    /// <summary>
    /// 横竖屏切换页面
    /// </summary>
    private void screenChange()
    {

        // isShu records the layout this button last chose, and each press switches to the other
        // one.
        if (isShu)
        {
            isShu = false;
            mWhirlMgScp.ScreenStateChange(ScreenRotateType.HorizontalScreen);
        }
        else
        {
            isShu = true;
            mWhirlMgScp.ScreenStateChange(ScreenRotateType.VerticalScreen);
            
        }
    }

    //退出房间的方法
    void backLobbyEventHandle()
    {
        // Two sounds play: the click, then the back-to-room effect.
        SoundManager.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        //退出时播放游戏声音
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.BACK_ROOM);
        StopCoroutine("BackLobby");
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        // The room type is stored before leaving, when the enter body exists.
        if (enterData != null)
            MonoSingleton<GameManager>.GetInstance().SetRoomType(enterData.roomInfo.roomtype);
        // Marks the player as leaving locally, then sends sub-command 4. Broadcast cmd 4 restyles
        // the lobby button in EventHandleWillLobby.
        breakRoom = true;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.BACK_LOBBY);
        string csStr = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "9", 4, csStr);
    }


    //请求回滚到退出前的状态
    void onEnterRoomHandle()
    {
        // Rebuilds the whole table from the stored enter body. Running coroutines (the delayed
        // stakes panel, the auto reveal, the result delay) stop first, so none of them fires
        // against the rebuilt table.
        base.StopAllCoroutines();
        TipsTime.SetActive(false);
        tipsCD = false;
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (enterData != null)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (enterData.isReconnect)
            {
                Debug.Log("显示断线重连++++");
                ShowPromptBox(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_REVERT_OVER));
            }
            ClientProto.FixRoomInfo roomInfo = enterData.roomInfo;
            // These null checks only log, and the reads that follow still run.
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null !!");
            }
            BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(fixRoomPrivate);
            if (fixRoomTexasInfo == null)
            {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }
            // The room level name is wrapped in a rich-text colour tag and followed by the room
            // id.
            roomNum.text = "<color=#FFDE00>" + GetRoomLevelText((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            roomNum_v.text = "<color=#FFDE00>" + GetRoomLevelText((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            minStakes.text = MoneyFormat.Format(fixRoomTexasInfo.minGold);
            minStakes_v.text = MoneyFormat.Format(fixRoomTexasInfo.minGold);
            minCoin = fixRoomTexasInfo.minGold;
            maxStakes.text = MoneyFormat.Format(fixRoomTexasInfo.maxGold);
            maxStakes_v.text = MoneyFormat.Format(fixRoomTexasInfo.maxGold);
            maxCoin = fixRoomTexasInfo.maxGold;
            banderBuy = fixRoomTexasInfo.bandarBuyIn;
            pGameNum.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
            pGameNum_v.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
            // Sets the baseline that later broadcasts are checked against.
            mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;
            Debug.Log("当前赋值 的数字为" + mLogicSeq);
            // countDownTime and isCountDownStart resume the bet countdown where the server has it.
            index = enterData.countDownTime;
            gameStar = enterData.isCountDownStart;
            m_LiveStream.SetUrlParams(fixRoomTexasInfo.gameStatus.vedioAddress, true);
            // Order matters here. onEnterRoom assigns curTableS and fills the seats, stopBet then
            // clears round visuals on those seats, and OnHandleGameStatus replays the current
            // phase on top.
            onEnterRoom(enterData);
            stopBet();
            Debug.LogError("isContDownStart:" + enterData.isCountDownStart);
            OnHandleGameStatus(fixRoomTexasInfo.gameStatus, enterData.isCountDownStart);
        }
    }

    /// <summary>
    /// 房间等级的文字
    /// </summary>
    private string GetRoomLevelText(enRoomType type)
    {
        // Room types other than the five listed give an empty string.
        string text = string.Empty;
        switch (type)
        {
            case enRoomType.enRoomType_Smallest:
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case enRoomType.enRoomType_Small:
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case enRoomType.enRoomType_Medium:
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case enRoomType.enRoomType_Large:
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_LARGE);
                break;
            case enRoomType.enRoomType_VIP:
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return text;
    }

    /// <summary>
    /// 回滚重连方法
    /// </summary>
    /// <param name="eventData"></param>
    void onEnterRoom(SC_CMD_ROOM_ENTER_body eventData)
    {
        // A maxmember of 5 fills only chairs 0 to 4, and any other value fills up to nine. Either
        // way, all nine tab9 seats are cleared first.
        if (eventData == null)
        {
            return;
        }

        ClientProto.FixRoomInfo roomInfo = eventData.roomInfo;
        ClientProto.RoomMember[] mem = eventData.memberlist;
        curMaxTable = roomInfo.maxmember;
        curTableS = tab9;
        if (curMaxTable == 5)
        {
            OnHandleMemberList(5, mem, roomInfo.roomId);
        }
        else
        {
            OnHandleMemberList(9, mem, roomInfo.roomId);
        }
    }
    void EventHandleEnterRoomEvent(int id, object data)
    {
        onEnterRoomHandle();
    }

    /// <summary>
    /// 断线重连 逻辑序号没有变化时不刷新
    /// </summary>
    void EventHandleReconnectEvent(int id, object data)
    {
        // Skips the rebuild when the reconnect snapshot carries a non-zero logicSeq equal to the
        // stored one. Otherwise the full onEnterRoomHandle runs.
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (enterData == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = enterData.roomInfo;
        BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        if (enterData.isReconnect && fixRoomTexasInfo.gameStatus.logicSeq != 0 && fixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        onEnterRoomHandle();
    }

    //游戏消息分发 先检查逻辑序号 再交给对应的处理方法
    void OnGM_EVTID_BROADCASTGAMEPLAYSTATUS(int id, object data)
    {
        Debug.Log(data.ToString());
        BandarQGameMessage msg = (BandarQGameMessage)data;
        // The first switch only validates the payload's logicSeq for its cmd, and the second
        // applies it. cmd 8 and cmd 13 bypass the check, and cmd 8 has no handler.
        bool isJump = false;
        switch (msg.cmd)
        {
            case 11:
                isJump = m_ChackLogicSeqIsJump(msg.addChips.logicSeq);
                break;
            case 7:
                isJump = m_ChackLogicSeqIsJump(msg.gameStart.logicSeq);
                break;
            case 1:
                isJump = m_ChackLogicSeqIsJump(msg.handCard.logicSeq);
                break;
            case 8:
                break;
            case 6:
                isJump = m_ChackLogicSeqIsJump(msg.compCards.logicSeq);
                break;
            case 4:
                isJump = m_ChackLogicSeqIsJump(msg.willLobby.logicSeq);
                break;
            case 3:
                isJump = m_ChackLogicSeqIsJump(msg.willSameGame.logicSeq);
                break;
            case 5:
                isJump = m_ChackLogicSeqIsJump(msg.willStandUp.logicSeq);
                break;
            case 2:
                isJump = m_ChackLogicSeqIsJump(msg.sendBet.logicSeq);
                Debug.Log("发送赌注后接收赌注" + isJump);
                break;
            case 9:
                isJump = m_ChackLogicSeqIsJump(msg.stopBet.logicSeq);
                break;
            case 10:
                isJump = m_ChackLogicSeqIsJump(msg.gameDealing.logicSeq);
                break;
        }
        // On a gap the message is dropped without touching the table.
        if (isJump)
        {
            return;
        }
        // Routing: 11 chip top-up, 7 game start, 1 hand cards, 10 dealing countdown, 6 compare
        // results, 4 lobby, 3 same game, 5 stand up, 2 bet, 9 stop bet, 13 card hit.
        switch (msg.cmd)
        {
            case 11:
                EventHandleUpdateCaps(msg.addChips);
                break;
            case 7:
                EventHandleGameStartMessage(msg.gameStart);
                break;
            case 1:
                EventHandleHandCardMessage(msg.handCard);
                break;
            case 10:
                EventHandleGameSendBnClick(msg.gameDealing);
                break;
            case 6:
                HandCompareCards(msg.compCards);
                break;
            case 8:
                break;
            case 4:
                EventHandleWillLobby(msg.willLobby);
                break;
            case 3:
                EventHandleWillSameGame(msg.willSameGame);
                break;
            case 5:
                EventHandleWillStandMessage(msg.willStandUp);
                break;
            case 2:
                EventHandleSendBet(msg.sendBet);
                break;
            case 9:
                EvenetHandleEchoStopBet(msg.stopBet);
                break;
            case 13:
                EventHandleOtherHitCadsMess(msg.showCard);
                break;
        }
    }

    /// <summary>
    /// 按服务器下发的游戏状态恢复桌面
    /// </summary>
    void OnHandleGameStatus(BandarQProto.SC_SUBS_GAME_STATUS status, bool isCountDownStart)
    {
        // The history strip is redrawn first. Then status.gameStatus picks what to restore: 0
        // refreshes seat masks only, 1 restarts betting, 2 deals face-down cards, 3 sets and shows
        // cards, 4 flips everything and shows results. Other values change only the history.
        ShortHistoryMsg(status.shortHistory);
        BandarQProto.ChairStatus[] chairStatus = status.chairStatusList;
        switch (status.gameStatus)
        {
            case 0:
                Debug.Log("等待下注界面");
                HandlePositionChairState(chairStatus);
                break;
            case 1:
                Debug.Log("进入下注阶段===========");
                HandCard.SetActive(false);
                HandCard_v.SetActive(false);
                // Remaining time arrives in milliseconds, so 7400 gives index 7.
                index = status.curOpRemainSec / 1000;
                Debug.Log("当前剩余时间为" + index);
                gameStar = true;
                timePg.SetActive(true);
                bandarId = status.button;
                // The stakes panel opens immediately for a seated non-banker who has not bet yet,
                // with that chair's table chips.
                if (myChair > -1 && chairStatus[myChair].bet == 0 && myChair != bandarId)
                {
                    curTableS[myChair].OpenStakesPage(minCoin, maxCoin, chairStatus[myChair].jetton, index);
                }
                HandlePositionChairState(chairStatus);
                transformSmallBetty(chairStatus, status, false);
                break;
            case 2:
                HandlePositionChairState(chairStatus);
                transformSmallBetty(chairStatus, status, false);
                Debug.Log("进入筛子转动页面");
                timePg.SetActive(false);
                // Cards are handled per seat by index, so the seat count must equal the chair
                // list. On a mismatch the phase stops after the seat states are applied.
                if (curTableS.Length != chairStatus.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }
                for (int i = 0; i < curTableS.Length; i++)
                {
                    // Every seat shows face-down hand cards and plays the deal.
                    curTableS[i].ShowHandCards(false, true);
                    curTableS[i].DealCards();
                }
                break;
            case 3:
                HandlePositionChairState(chairStatus);
                transformSmallBetty(chairStatus, status, false);
                Debug.Log("显示各个卡片的转动结果==========");
                if (curTableS.Length != chairStatus.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }
                for (int i = 0; i < curTableS.Length; i++)
                {
                    // Chairs with cards get them set. Cards already shown flip face up, and this
                    // player's own unrevealed cards reopen the big-card view with its auto-reveal
                    // timer.
                    if (chairStatus[i].cardList.Length > 0)
                    {
                        Debug.Log("当前筛子一值为" + chairStatus[i].cardList[0] + "二值为" + chairStatus[i].cardList[1]);
                        curTableS[i].SetHandCards(chairStatus[i].cardList);
                    }
                    curTableS[i].ShowHandCards(true, true);
                    if (chairStatus[i].isShowCard)
                    {
                        curTableS[chairStatus[i].charId].FlipHandCards(chairStatus[i].cardList);
                    }
                    else if (chairStatus[i].charId == myChair)
                    {
                        onShowHandCard(chairStatus[i].cardList);
                    }
                }
                break;
            case 4:
                HandlePositionChairState(chairStatus);
                transformSmallBetty(chairStatus, status, true);
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].FlipHandCards(chairStatus[i].cardList);
                }
                Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");
                // A positive winJetton shows a win with that amount. Otherwise the seat shows a
                // loss, with winJetton passed in the loss slot.
                if (status.lastResult.AllPlayerCmpRes.Length > 0)
                {
                    BandarQProto.CmpPlayer[] cmpRes = status.lastResult.AllPlayerCmpRes;
                    for (int j = 0; j < cmpRes.Length; j++)
                    {
                        if (cmpRes[j].winJetton > 0)
                        {
                            Debug.Log("当前 赢家筹码为" + cmpRes[j].feeJetton);
                            Debug.Log("当前 赢家筹码为" + cmpRes[j].bet);
                            curTableS[cmpRes[j].CharId].ShowRoundResult(true, cmpRes[j].winJetton, 0, cmpRes[j].totalJetton, cmpRes[j].bet);
                        }
                        else
                        {
                            Debug.Log("当前输家筹码为" + cmpRes[j].feeJetton);
                            Debug.Log("当前输家筹码为" + cmpRes[j].bet);
                            curTableS[cmpRes[j].CharId].ShowRoundResult(false, 0, cmpRes[j].winJetton, cmpRes[j].totalJetton, cmpRes[j].bet);
                        }
                    }
                }
                // Clears the round view 5.5 s later, unless a new start or room entry stops
                // coroutines first.
                StartCoroutine(DelayTimeOut(5.5f));
                break;
        }
    }

    /// <summary>
    /// 更新玩家信息
    /// </summary>
    /// <param name="count">玩家人数</param>
    /// <param name="roomMembers">玩家信息</param>
    /// <param name="id">房间号</param>
    private void OnHandleMemberList(int count, ClientProto.RoomMember[] roomMembers, string id)
    {
        // Every seat is cleared. Then each chair below count whose status has bIsSet is recorded
        // in tablePeople and given the room member whose chair matches chairStatus[i].charId,
        // flagged as self when the account id matches.
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(enterData.roomInfo.fixRoomPrivate);
        BandarQProto.ChairStatus[] chairStatus = fixRoomTexasInfo.gameStatus.chairStatusList;
        tablePeople.Clear();//这里要清空 重新登陆时 列表是空的
        Debug.Log("当前的椅子数为" + chairStatus.Length);
        ClientProto.AccountBaseInfo userinfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ClearSeat(id, i);
            Debug.Log("i  " + i);
            if (i < count && chairStatus[i].bIsSet)//当服务器返回这个位置的桌子有玩家的时候 将桌子的状态改为true
            {
                tablePeople.Add(i);
                for (int j = 0; j < roomMembers.Length; j++)
                {
                    if (chairStatus[i].charId == roomMembers[j].chair)//遍历数字归类
                    {
                        if (userinfo.id == roomMembers[j].id)
                        {
                            curTableS[chairStatus[i].charId].SetSeatMember(roomMembers[j], true);
                        }
                        else
                        {
                            curTableS[chairStatus[i].charId].SetSeatMember(roomMembers[j], false);
                        }
                        break;
                    }
                }
            }
        }
        Debug.Log("当前座位上的人数为" + tablePeople.Count);
        //当座位上的人数有改变时 刷新等待Bander的提示
        whenGameStarTips();
        // The wallet label starts at full account coin. validateIsSit overwrites it with the
        // packet-minus-table value when the player is seated.
        myStakes.text = MoneyFormat.Format(userinfo.coin);
        myStakes_v.text = MoneyFormat.Format(userinfo.coin);
        // True from validateIsSit means not seated: stand and same-game are disabled, and sit
        // buttons show on empty chairs. Otherwise both are enabled and every sit button hides.
        if (validateIsSit())
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1.000f);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1.000f);
            sameGame.enabled = false;
            transformUserStates(false);
        }
        else
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
            transformUserStates(true);
        }
    }

    /// <summary>
    /// 接收各个座位的筛子点数 自己在游戏中时弹出砸牌页面
    /// </summary>
    void EventHandleHandCardMessage(BandarQProto.SC_SUBS_SEND_HAND_CARD eventData)
    {
        // The stop-bet tip hides only when a banker exists, while the bet countdown page hides in
        // every case.
        if (bandarId != -1)
        {
            TipsStopBet(false, 0);
        }
        timePg.SetActive(false);
        //不管自己是否坐下了 都要给桌子赋值
        if (eventData.cardList.Length > 0)
        {
            if (eventData.charId == myChair)
            {
                Debug.Log("当前筛子一值为" + eventData.cardList[0] + "二值为" + eventData.cardList[1] + "我的座位是" + eventData.charId);
            }
            // Seat cards are set for every chair, not just this player's.
            curTableS[eventData.charId].SetHandCards(eventData.cardList);
            if (eventData.charId == myChair)//当筛子动画转动时播放声音
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_PLAYRSELF));
            }
        }
        else
        {
            Debug.LogError("筛子没收到值");
        }
        // The hit-card timer and both big-card views are loaded for this player's seat whenever
        // isPlay is set and the cards came. They only open on screen when cardDis is true.
        if (myChair == eventData.charId && isPlay && eventData.cardList.Length > 0)//是自己的座位并且在游戏中时 出现砸牌页面
        {
            TipsTime.SetActive(true);
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().ShowResult(eventData.cardList);
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().AddCards(eventData.cardList);
            if (cardDis)
            { 
                onShowHandCard(eventData.cardList);
            }
        }
    }

    /// <summary>
    /// 比牌时砸牌 自己砸牌停止转换 其他玩家砸牌也是停止转换
    /// </summary>
    private void EventHandleOtherHitCadsMess(BandarQProto.SC_SUBS_SHOW_CARD eventData)
    {
        // When the hit is this player's, the big-card views close and the auto-reveal timer stops,
        // so onShowCap does not continue.
        if (eventData.charId == myChair)
        {
            Debug.Log("已经砸过卡牌 停止继续往下走");
            HandCard.SetActive(false);
            HandCard_v.SetActive(false);
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }
        // Recording the chair lets HandCompareCards skip flipping it a second time.
        hitCardP.Add(eventData.charId);
        StartCoroutine(curTableS[eventData.charId].RevealHitCards(eventData.cardList));
    }

    /// <summary>
    /// 比牌协议时砸牌    
    /// 当有玩家砸牌但是自己没有选择砸牌时放置发扑克 变为左右手砸牌
    /// </summary>
    void HandCompareCards(BandarQProto.SC_SUBS_COMP_CARDS_RES eventData)
    {       
        // Closes the big-card views and stops the auto-reveal timer. It then flips the cards of
        // every other seat that has not hit, and shows this player's dice and hand cards at the
        // seat.
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (i != myChair && !hitCardP.Contains(i))
            {
                curTableS[i].FlipHandCards(null);
            }
            if (i == myChair)
            {
                curTableS[i].ShowPointDice();
                curTableS[i].ShowHandCards(true, false);
            }
        }
        Debug.Log("当前砸牌的人数为" + hitCardP.Count);
        Debug.Log("当前的玩家数量为" + eventData.AllPlayerCmpRes.Length);
        // A winner gets the win display. If the winner is this player, the win image and sound
        // show, tableMoney and account coin update, and continue skips the hole-card update for
        // that entry. A loser gets the loss display, and for this player tableMoney and coin
        // update too.
        if (eventData.AllPlayerCmpRes.Length > 0)
        {
            for (int j = 0; j < eventData.AllPlayerCmpRes.Length; j++)
            {
                Debug.Log("座位号为" + eventData.AllPlayerCmpRes[j].CharId+ "得的人当前下了多少注"+ eventData.AllPlayerCmpRes[j].bet + "当前赢得钱" + eventData.AllPlayerCmpRes[j].winJetton + "当前输的钱?" + eventData.AllPlayerCmpRes[j].feeJetton + "当前拿上桌子的筹码" + eventData.AllPlayerCmpRes[j].totalJetton);
                if (eventData.AllPlayerCmpRes[j].winJetton > 0)
                {
                    curTableS[eventData.AllPlayerCmpRes[j].CharId].ShowRoundResult(true, eventData.AllPlayerCmpRes[j].winJetton, 0, eventData.AllPlayerCmpRes[j].totalJetton, eventData.AllPlayerCmpRes[j].bet);
                    if (eventData.AllPlayerCmpRes[j].playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        ImgWin.SetActive(true);//自己得的时候显示图片
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_WIN));//播放赢的声音
                        tableMoney = eventData.AllPlayerCmpRes[j].totalJetton;
                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(eventData.AllPlayerCmpRes[j].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + eventData.AllPlayerCmpRes[j].allPacketJetton);
                        continue;
                    }
                    else
                    {
                        curTableS[eventData.AllPlayerCmpRes[j].CharId].ShowWinEffect(true);
                    }
                }
                else
                {
                    curTableS[eventData.AllPlayerCmpRes[j].CharId].ShowWinEffect(false);
                    curTableS[eventData.AllPlayerCmpRes[j].CharId].ShowRoundResult(false, 0, eventData.AllPlayerCmpRes[j].winJetton, eventData.AllPlayerCmpRes[j].totalJetton, eventData.AllPlayerCmpRes[j].bet);
                    if (eventData.AllPlayerCmpRes[j].playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        tableMoney = eventData.AllPlayerCmpRes[j].totalJetton;
                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(eventData.AllPlayerCmpRes[j].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + eventData.AllPlayerCmpRes[j].allPacketJetton);
                    }
                }
                if (eventData.AllPlayerCmpRes[j].holeCards.Length > 0)
                {
                    curTableS[eventData.AllPlayerCmpRes[j].CharId].SetHandCards(eventData.AllPlayerCmpRes[j].holeCards);
                }
            }
            // Only the first result is checked, and empty hole cards there raise the
            // network-problem prompt.
            if (eventData.AllPlayerCmpRes[0].holeCards.Length <= 0)
            {
                Debug.Log("没收到筛子的值");
                ShowPromptBox(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_NETPROBLEM));
            }
        }
        StartCoroutine(DelayTimeOut(5.5f));//显示结果之后等待几秒刷新页面
    }

    /*当合适的时机后 开启牌*/
    void onShowHandCard(int[] num)
    {
        // Opens the big-card view that fits the current layout and hides the small cards at the
        // seat. It then wires taps on both layouts to onDealHand in cuopai mode and starts the
        // timed auto reveal.
        if (renRoom.transform.rotation.eulerAngles.z < 45f)
        {
            HandCard.SetActive(true);
        }
        else if (renRoom.transform.rotation.eulerAngles.z >= 45f)
        {
            HandCard_v.SetActive(true);
        }
        curTableS[myChair].ShowHandCards(false, false);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().RePosition();
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().SetCustomAction(onDealHand);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().DragCard();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().AddDragClick(onDealHand);
        enCurHandleType = enHandleType.cuopai;
        // The coroutine is kept so the hit and compare handlers can stop it.
        coroutine = StartCoroutine(onShowCap(num));
    }

    //计时砸牌页面
    IEnumerator onShowCap(int[] num)
    {
        //显示砸牌的时间
        yield return new WaitForSeconds(6f);

        // After six seconds both views are forced to end their drag. Half a second later, a view
        // whose static card2 flag is still false reveals the cards itself. After 1.5 s more, both
        // close and the cards fly to the seat: eight seconds in all.
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().Clear(UIGame9DragCard.card2);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().EndTurnOver();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().SetDragBack(UIGame9DragCards.card2);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().ClearEvent();
        yield return new WaitForSeconds(0.5f);
       
        if (UIGame9DragCard.card2 == false)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().ShowResualt(num); //自动砸牌
        }
        if (UIGame9DragCards.card2 == false)
        {
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().OnDragCard2NoPlayer(num); //自动砸牌
        }
        yield return new WaitForSeconds(1.5f);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        curTableS[myChair].FlyScreenCardsToHand(num);
    }

    /// <summary>
    /// 继续游戏协议 向服务器返回我要获得的页面
    /// </summary>
    private void onClickSameGameHandler()
    {
        // Sends sub-command 3 with a zero bet body. Broadcast cmd 3 sets sameGameBet in
        // EventHandleWillSameGame.
        SoundManager.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        string csStr = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "9", 3, csStr);
    }

    /// <summary>
    /// 游戏开始  执行的步骤  赋值  播放声音
    /// </summary>
    void EventHandleGameStartMessage(BandarQProto.SC_SUBS_GAME_START eventData)  //游戏开始 对所有玩家赋值
    {
        Debug.Log("游戏开始");
        // All coroutines stop and the round view resets before the new round is drawn, so a
        // pending result delay or auto reveal from the last round cannot run.
        StopAllCoroutines();
        stopBet();
        pGameNum.text = ":" + eventData.gameUniqueId;
        pGameNum_v.text = ":" + eventData.gameUniqueId;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_START));
        ClientProto.AccountBaseInfo userinfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // waitTime is in milliseconds: 15000 starts the countdown at 15, drawn with two digits.
        index = eventData.waitTime / 1000;
        Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;
        ShortHistoryMsg(eventData.shortHistory);
        HandlePositionChairState(eventData.playerIdList);
        bandarId = eventData.button;
        // With no banker (button -1), myChair becomes -1, isPlay false, and the marker hides on
        // the first nine seats.
        if (eventData.button == -1)
        {
            Debug.Log("当前没有Bander 无人参加游戏");
            myChair = -1;  //没有Bander时将自己的座位号改成-1
            isPlay = false;
            for (int i = 0; i < 9; i++)
            {
                curTableS[i].SetBanderMarkActive(false);
            }
        }
        else
        {
            gameState = BandarGameState.enGameState_bet;//下注状态
            Debug.Log("游戏开始++++++++++++++玩家下注");
            Debug.Log("当前Bander的座位号为" + eventData.button);
            IamBetStar(eventData.button);
            Debug.Log("当前的座位有" + eventData.playerIdList.Length);
            // Bets already present in the start message are shown and recorded in betPeople.
            for (int i = 0; i < eventData.playerIdList.Length; i++)
            {
                if (eventData.playerIdList[i].bet > 0)
                {
                    betPeople.Add(eventData.playerIdList[i].charId);
                    curTableS[eventData.playerIdList[i].charId].ShowBet(true, eventData.playerIdList[i].bet, eventData.playerIdList[i].jetton, true, false);
                }
            }
            // With same-game on, myChair and isPlay are still taken from the player list below,
            // but no bet panel is opened.
            if (sameGameBet)
            {
                Debug.Log("我点击了自动下注");
            }
            // Finds this player in the list. A non-banker without same-game set gets the stakes
            // panel one second later with the chips on the table.
            for (int i = 0; i < eventData.playerIdList.Length; i++)
            {
                if (eventData.playerIdList[i].playerid == userinfo.id)//玩家里面有自己
                {
                    myChair = eventData.playerIdList[i].charId;
                    isPlay = true;  //游戏开始走玩家逻辑的时候 isPlay是真 但是没有点自动下注时需要弹下注页面
                    Debug.Log("自己的座位号为" + myChair);
                    if (!sameGameBet && eventData.button != eventData.playerIdList[i].charId)
                    {
                        Debug.Log("当前我拿上桌子的钱为" + eventData.playerIdList[i].jetton);
                        StartCoroutine(OpenTimeOnClock(eventData.playerIdList[i].charId, eventData.playerIdList[i].jetton));
                        break;
                    }
                    break;
                } 
            }
           
        }
       
    }

    //遍历玩家列表在桌子上
    void transformSmallBetty(BandarQProto.ChairStatus[] chairstatus,BandarQProto.SC_SUBS_GAME_STATUS  sc_subs_game_status, bool isClose = false)
    {
        // For seated chairs that are playing, the matching seat is unmasked. The banker chair
        // shows chips without a bet and carries the marker, while others show their bet. isClose
        // goes to ShowBet and is true only from the settlement phase.
        for (int i = 0; i < chairstatus.Length; i++)
        {
            if (chairstatus[i].bIsSet == true)
            {
                Debug.Log("当前座位" + chairstatus[i].charId + "有人+++++++++++");
                if (chairstatus[i].isPlaying)
                {
                    Debug.Log("当前座位有玩家下注 座位为" + chairstatus[i].charId);
                    for (int j = 0; j < curTableS.Length; j++)
                    {
                        if (j == chairstatus[i].charId)
                        {
                            curTableS[j].ShowWaiting(false);
                            curTableS[j].ShowGreyMask(false);
                            Debug.Log("Bander为" + sc_subs_game_status.button);
                            if (j == sc_subs_game_status.button)
                            {
                                Debug.Log("当前座位" + j + "是Bander");
                                curTableS[j].ShowBet(false, 0, chairstatus[i].jetton,true, isClose);
                                curTableS[j].SetBanderMarkActive(true);
                            }
                            else
                            {
                                curTableS[j].ShowBet(true, chairstatus[i].bet, chairstatus[i].jetton, true, isClose);//桌子为谁
                                curTableS[j].SetBanderMarkActive(false);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // This branch uses the list index i as the seat, where the playing branch
                    // matches charId.
                    curTableS[i].ShowWaiting(true);
                    curTableS[i].ShowGreyMask(true);
                    curTableS[i].SetBanderMarkActive(false);
                }
            }
        }
    }

    //牌型选择插入行数
    void ShortHistoryMsg(BandarWinShort[] sc)
    {
        // At most nine entries are drawn, and entry i sets child i of both strips; twelve entries
        // fill children 0 to 8. Children beyond the count keep their previous state.
        int num = 0;
        if (sc.Length >= 9)
        {
            num = 9;
        }
        else
        {
            num = sc.Length;
        }
        for (int i = 0; i < num; i++)
        {
            contentHis.transform.GetChild(i).gameObject.SetActive(true);
            contentHis_v.transform.GetChild(i).gameObject.SetActive(true);
            switch (sc[i])
            {
                case BandarWinShort.enWinShort_bandarWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    break;
                case BandarWinShort.enWinShort_bandarPlayerWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    break;
                case BandarWinShort.enWinShort_PlayerWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    break;
                case BandarWinShort.enWinShort_notPlay:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    break;
            }
        }
    }

    //停止下注时公布下注成功
    void EvenetHandleEchoStopBet(BandarQProto.SC_SUBS_GAME_STOP_BET enentMsg)
    {
        Debug.Log("接收所有人的赌注成功");
        UIManager.ClosePage(UIManager.BandarQStakes);
        // With a banker, Tips[2] is shown.
        if (bandarId != -1)
        {
            TipsStopBet(true, 2);
        }
        // gameState comes from the message, and OpenTimeOnClock opens its panel only if this is
        // still the bet state.
        gameState = enentMsg.gameStatus;
        Debug.Log("此时应该是停止下注状态" + gameState);
        for (int j = 0; j < curTableS.Length; j++)
        {
            // Every seat shows face-down cards and plays the deal.
            curTableS[j].ShowHandCards(false,true);
            curTableS[j].DealCards();
        }
        BandarQProto.betSure[] msg = enentMsg.chairBetSure;
        for (int i = 0; i < msg.Length; i++)
        {
            if (msg[i].bet <= 0)
            {
                Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
            }
            else
            {
                Debug.Log("其他人的赌注为" + msg[i].bet);
                // Chairs already in betPeople get ShowBet with the fourth argument false, and new
                // ones get true.
                if (!betPeople.Contains(msg[i].charId))
                {
                    curTableS[msg[i].charId].ShowBet(true, msg[i].bet, msg[i].totalJetton, true, false);
                }
                else
                {
                    curTableS[msg[i].charId].ShowBet(true, msg[i].bet, msg[i].totalJetton, false, false);
                }
                if (msg[i].charId == myChair)
                {
                    // If the chips left after the bet fall below minCoin, a top-up tip opens. For
                    // example, totalJetton 1500, bet 1000 and minCoin 1000 leave 500 and open it,
                    // passing allPacketJetton minus totalJetton as the money off the table.
                    if (msg[i].totalJetton - msg[i].bet < minCoin)//减去押注的筹码
                    {
                        GameObject mGo = UIManager.OpenBundlePage(UIManager.BandarQTip, SharedKeys.BandarBundle);
                        if (mGo != null )
                        {
                            UIBandarTip tip = mGo.GetComponent<UIBandarTip>();
                            if (tip != null)
                            {
                                tip.Init(msg[i].allPacketJetton - msg[i].totalJetton, minCoin, banderBuy, roomId1, myChair);  //将下注成功后的钱赋值
                            }
                        }
                    }
                    Debug.Log("我的座位是" + myChair + "当前下发的座位是" + msg[i].charId + "我拿上桌子的赌注" + msg[i].totalJetton + "我的押注" + msg[i].bet);//这里指得是总赌注
                    Debug.Log("接收自己的赌注成功");
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(msg[i].allPacketJetton);
                }
            }
        }
        // Cleared so the next round starts with no recorded bets.
        betPeople.Clear();
    }

    //切换图片
    public void ChangePhoto(Image image, int message)
    {
        // Only the last two decimal digits are used. 23 shows cardPoint[1] on PokerUp and
        // cardPoint[2] on PokerDown, 123 does the same, and a zero digit hides its image.
        int num = message % 10;
        int numyc = message / 10 % 10;
        if (numyc > 0)
        {
            image.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
            image.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = GetInstance().GetCardPoint(numyc - 1);
        }
        else
        {
            image.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
        }
        if (num > 0)
        {
            image.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
            image.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = GetInstance().GetCardPoint(num - 1);
        }
        else
        {
            image.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
        }
    }
    //切换图片第一张
    public void ChangePhotos(Image image, int message)
    {
        // Same digit split and sprites as ChangePhoto.
        int num = message % 10;
        int numyc = message / 10 % 10;
        if (numyc > 0)
        {
            image.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
            image.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = GetInstance().GetCardPoint(numyc - 1);
        }
        else
        {
            image.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
        }
        if (num > 0)
        {
            image.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
            image.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = GetInstance().GetCardPoint(num - 1);
        }
        else
        {
            image.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
        }
    }

    void EventHandleSendBet(BandarQProto.SC_SUBS_SEND_BET eventData)
    {
        Debug.Log("接收其他人的赌注");
        // A zero betCount or a negative chair is ignored.
        if (eventData.betCount == 0)
        {
            return;
        }
        if (eventData.iCharId > -1)
        {
            Debug.Log("当前座位ID为" + eventData.iCharId + "赌注为" + eventData.betCount + "我还剩下的钱为" + eventData.allPacketJetton);
            betPeople.Add(eventData.iCharId);
            curTableS[eventData.iCharId].ShowBet(true, eventData.betCount, eventData.totalJetton, true, false);
        }
    }

    //游戏开始的倒计时
    void EventHandleGameSendBnClick(BandarQProto.SC_SUBS_GAME_DEALING eventData)
    {
        // Starts the dealing countdown in showClientCD. waitTime is in milliseconds, so 9000 gives
        // 9.
        tipsCD = true;
        index = eventData.waitTime / 1000;
    }

    void EventHandleWillLobby(BandarQProto.SC_SUBS_WILL_LOBBY eventData)
    {
        // Only this player's own reply is applied, and it closes the network wait page opened by
        // the request.
        if (eventData.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            // Leaving pending: the lobby button takes the btnDelay[2] look, a prompt appears, and
            // the stand button returns to its idle look. Cancelled: the lobby button goes back to
            // btnDelay[1].
            if (eventData.willLobby == true)
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1.000f);
                ShowPromptBox(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_LOBBY));
                transformStandBtn(false);
            }
            else
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
            }
        }
    }

    /// <summary>
    /// 接收是否站起
    /// </summary>
    /// <param name="eventData"></param>
    void EventHandleWillStandMessage(BandarQProto.SC_SUBS_WILL_STANDUP eventData)
    {
        if (eventData.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            // Stand pending mirrors the lobby case: the stand button takes btnDelay[2], a prompt
            // shows, and the lobby button returns to idle.
            if (eventData.willStandUp == true)
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1.000f);
                ShowPromptBox(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_STANDUP));
                transformButton(false);
            }
            else
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
            }
        }
    }

    void EventHandleWillSameGame(BandarQProto.SC_SUBS_WILL_SAME_GAME eventData)
    {
        if (eventData.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            // sameGameBet is read at game start, and while it is true no stakes panel opens for
            // this player.
            if (eventData.willSameGame == true)
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1.000f);
                sameGameBet = true;
            }
            else
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1.000f);
                sameGameBet = false;
            }
        }
    }

    /// <summary>
    /// 在Bander的座位显示的时候显示提示
    /// </summary>
    /// <param name="a"></param>
    void TipsStopBet(bool a, int i = 0)
    {
        // The sprite is set even when hiding, so i matters only while a is true.
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[i];
        TipsImg.SetActive(a);
    }

    /// <summary>
    /// 游戏开始时的筹码倒计时TipsTime常驻屏幕 有Bander 出现停止下注图片 停止下注消息发出来时判断 当这时候桌子上没有五个玩家时停止下注页面消失
    /// 当桌子上的人满五人时 无论有没有Bander 停止下注页面消失 同时让下注页面消失
    /// </summary>
    void whenGameStarTips()
    {
        // Counts seats with chips and checks whether any seat holds at least banderBuy. With
        // banderBuy 10000 and seats at 3000 and 12000, there are two players and one can be
        // banker, so the tip hides and roomPlya becomes true. Two or more with no such seat show
        // Tips[0]. A single seat shows Tips[1] if it can be banker, else Tips[0]. No chips
        // anywhere hides the tip.
        int num = 0;
        bool isBander = false;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].GetJetton() > 0)
            {
                num++;
            }
        }

        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].GetJetton() >= banderBuy)
            {
                isBander = true;
                break;
            }
        }
        Debug.Log("当前玩家的人数为" + num + "当前是否有Bandar" + isBander);
        if (num >= 2 && !isBander)
        {
            TipsStopBet(true);
            Debug.Log("玩家人数》2  等待bander");
        }
        else if (num >= 2 && isBander)
        {
            TipsStopBet(false);
            roomPlya = true;
        }
        if (num == 1)
        {
            if (isBander)
            {
                TipsStopBet(true, 1);
                Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            }
            else
            {
                TipsStopBet(true);
                Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }
        }
        if (num <= 0)
        {
            TipsStopBet(false);
        }
    }

    //按椅子状态刷新坐下和下注按钮
    void HandlePositionChairState(BandarQProto.ChairStatus[] chairStatus = null)
    {
        // Greys every seat first, then ungreys seated playing chairs. Seated non-playing chairs
        // stay grey with the waiting sign, and empty chairs stay grey.
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ShowGreyMask(true);
        }
        Debug.Log("当前座位的玩家个数" + chairStatus.Length);
        for (int i = 0; i < chairStatus.Length; i++)
        {
            if (chairStatus[i].bIsSet == true)
            {
                if (chairStatus[i].isPlaying == true)
                {
                    curTableS[chairStatus[i].charId].ShowGreyMask(false);
                    curTableS[chairStatus[i].charId].ShowWaiting(false);
                }
                else
                {
                    curTableS[chairStatus[i].charId].ShowGreyMask(true);
                    curTableS[chairStatus[i].charId].ShowWaiting(true);
                }
            }
        }
    }

    /// <summary>
    /// 座位上是否已有其他玩家 座位号从1开始
    /// </summary>
    public bool IsSeatOccupied(int seat)
    {
        // seat is 1-based while tablePeople holds 0-based chairs, hence the +1: with tablePeople
        // {0, 3}, seat 4 is occupied and seat 2 is not. A seat equal to myChair, or below 0,
        // returns false.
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

    /// <summary>
    /// 只剩最后的座位 并且带入的钱不够当Bander
    /// </summary>
    public bool CheckLastSeat(long jetton)
    {
        // Applies only to a standing player before roomPlya is set. With curMaxTable 5, four
        // chairs taken, and jetton 5000 against banderBuy 10000, it returns true.
        if (myChair != -1 || roomPlya)
        {
            return false;
        }
        if (tablePeople.Count >= curMaxTable - 1 && jetton < banderBuy)
        {
            return true;
        }
        return false;
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    //游戏结果的延迟
    IEnumerator DelayTimeOut(float time)
    {
        // StopAllCoroutines at game start or room entry cancels this wait.
        yield return new WaitForSeconds(time);
        stopBet();
    }

    void EventHandleUpdateCaps(BandarQProto.SC_SUBS_ADD_CHIPS msg)
    {
        Debug.Log("接收我新添加的筹码");
        // For this player, seat chips become addToJetton minus bet, and the wallet becomes
        // allPacketJetton minus addToJetton. For example, 20000, 5000 and 1000 give 4000 at the
        // seat and 15000 in the wallet, which is also stored as account coin.
        if (myChair == msg.iCharId)
        {
            curTableS[myChair].SetJetton(msg.addToJetton - msg.bet);
            Debug.Log("当前我接收的筹码为" + msg.addToJetton + "添加前我所有的筹码" + msg.allPacketJetton + "当前我的押注为" + msg.bet);
            long a = msg.allPacketJetton - msg.addToJetton;
            myStakes.text = MoneyFormat.Format(a);
            myStakes_v.text = MoneyFormat.Format(a);
            MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(a);
        }
        // The network wait page closes for any chair's top-up message.
        UIManager.ClosePage(UIManager.NetTipsPage);
    }
}
