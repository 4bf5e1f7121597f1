/*
 * Drives the room screen of a lottery game and keeps a horizontal and a vertical copy of every
 * widget in step, choosing between them by PlayerPrefs "Screen" (1 is horizontal). MyStart
 * registers for global events 6, 9 and 14 and calls InitData. InitData parses the room status
 * JSON, fills the parallel options and record lists through showgamekind, builds one page per
 * entry once through showgame/showgameS, and hands each page its room data. Update then watches
 * the drop-down and swaps the active page. Server replies arrive in ReceiveSendBet, which checks
 * the logic sequence through ProcessNeedRevertGame before dispatching to the balance, bet-result
 * or leave-room handlers.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIGame40Root : MonoBehaviour {
    /// <summary>
    /// The list every other method indexes with currentItem. InitData points it at allGameS or
    /// allGameH depending on the screen mode, so it refers to the same list object, not a copy.
    /// </summary>
    List<GameObject> allGame = new List<GameObject>();
    /// <summary>
    /// Vertical pages built by showgameS under gameMiddleS, one per record entry and in the same
    /// order.
    /// </summary>
    List<GameObject> allGameS = new List<GameObject>();
    /// <summary>
    /// Horizontal pages built by showgame under gameMiddle, one per record entry and in the same
    /// order.
    /// </summary>
    List<GameObject> allGameH = new List<GameObject>();

    public Sprite[] betNums;

    /// <summary>
    /// 所有动物对应的图标
    /// </summary>
    public Sprite[] animalSprite;

    /// <summary>
    /// Horizontal page prefabs. showgame indexes them by game id, or by list position minus one for
    /// 4D/3D/2D entries (id 2 or less).
    /// </summary>
    [SerializeField]
    private GameObject[] AllGame; //所有的游戏引用

    /// <summary>
    /// Vertical page prefabs, indexed the same way as AllGame by showgameS.
    /// </summary>
    [SerializeField]
    private GameObject[] AllGameS; //所有的游戏引用

    /// <summary>
    /// Watermark sprites picked by an index 0 to 3 that InitData derives from countryType, so at
    /// least four entries are needed.
    /// </summary>
    [SerializeField]
    private Sprite[] Watermark; //所有水印

    [SerializeField]
    public Sprite[] shioName;

    // 玩家名称
    [SerializeField]
    private Text myName;

    // 玩家金币
    [SerializeField]
    private Text myCoin;

    // 玩家头像
    [SerializeField]
    private Image myHead;

    // 返回按钮
    [SerializeField]
    private Button btnBack;

    /// <summary>
    /// Horizontal keypad panel. DownKeys and UpKeys slide it, and it carries a UIGame40Keys
    /// component.
    /// </summary>
    [SerializeField]
    private GameObject keysObj;

    /// <summary>
    /// Holds the page just instantiated inside showgame and showgameS; both loops reuse it.
    /// </summary>
    private GameObject gameItem;

    private GameObject gameItemS;

    // 游戏页面
    [SerializeField]
    private GameObject gamePage;

    // 游戏内容
    [SerializeField]
    private Transform gameMiddle;

    // 游戏下拉框
    [SerializeField]
    private Dropdown dropDown;

    // 遮罩
    [SerializeField]
    private GameObject imgMask;

    // 键盘状态
    [HideInInspector]
    public UIGame40Root.KeysState keyData;

    // 点击数字还是下注
    [HideInInspector]
    public UIGame40Root.BtnMode btnData;

    //上半部分
    [Space(10)]
    [Header("Horizontal")]
    public GameObject imageMask;

    /// <summary>
    /// -1 until the first InitData picks a page. Values of 3 and above are room types; the 4D/3D/2D
    /// group is stored as speace4D.
    /// </summary>
    [HideInInspector]
    public int curGameId = -1;

    /// <summary>
    /// Copied from gameStatus.countryType and written into every bet built by GetBetData.
    /// </summary>
    [HideInInspector]
    public int curCountryId;

    [HideInInspector]
    public int mutily;

    /// <summary>
    /// Index shared by record, options, allGame and both drop-downs. Index 0 is always the QUICK
    /// BET entry, because InitData lists it first.
    /// </summary>
    [HideInInspector]
    public int currentItem;

    /// <summary>
    /// 1 in play mode A, otherwise 2, and -1 before InitData. It is the game id recorded for every
    /// 4D/3D/2D drop-down entry.
    /// </summary>
    [HideInInspector]
    public int speace4D = -1;

    // 等待中
    [SerializeField]
    private GameObject rotary;

    [HideInInspector]
    public readonly int betCount = 5;

    /// <summary>
    /// Localized bet title. MyStart turns its {CM} placeholders into commas.
    /// </summary>
    [HideInInspector]
    public string sendText = string.Empty;

    //下注提交
    [SerializeField]
    public Button ButtonConbet;

    // 4D 3D 2D
    [SerializeField]
    private UILotteryGamePage smallGamePage;

    // 侧边直播
    [SerializeField]
    private UILotteryLiveStream m_LiveStream;

    [SerializeField]
    private Button closeVideo;

    [SerializeField]
    private Button openVideo;

    [SerializeField]
    private GameObject videoObj;

    [SerializeField]
    private Image[] waterMark;

    [SerializeField]
    private GameObject china4Dimag;

    [SerializeField]
    private GameObject indoImage;

    [SerializeField]
    private Button refershCoin;

    [SerializeField]
    public Button btnReturnScend;

    //竖屏
    [Space(10)]
    [Header("Vertical")]
    public GameObject imageMaskS;

    [SerializeField]
    private Text myNameS;

    [SerializeField]
    private Text myCoinS;

    [SerializeField]
    private Image myHeadS;

    [SerializeField]
    private Button btnBackS;

    [SerializeField]
    private GameObject keysObjS;

    [SerializeField]
    private GameObject gamePageS;

    [SerializeField]
    private Transform gameMiddleS;

    [SerializeField]
    private Dropdown dropDownS;

    [SerializeField]
    private GameObject imgMaskS;

    [SerializeField]
    private GameObject rotaryS;

    //下注提交
    [SerializeField]
    public Button ButtonConbetS;

    [SerializeField]
    private UILotteryGamePage smallGamePageS;

    //点击按钮关闭或打开视频
    [SerializeField]
    private Button closeVideoS;

    [SerializeField]
    private Button openVideoS;

    [SerializeField]
    private GameObject videoObjS;

    [SerializeField]
    private UILotteryLiveStream m_LiveStreamS;

    [SerializeField]
    private Image[] waterMarkS;

    [SerializeField]
    private GameObject china4DimagS;

    [SerializeField]
    private GameObject indoImageS;

    [SerializeField]
    private Button refershCoinS;

    [SerializeField]
    public Button btnReturnScendS;

    /// <summary>
    /// Room status parsed from roomInfo.fixRoomPrivate by InitData and ReceiveEnterIn. Its
    /// roomLists feed every odds and discount lookup below.
    /// </summary>
    LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS();

    /// <summary>
    /// Game id for each drop-down entry, kept parallel to options: showgamekind adds to both in
    /// step. Cleared and refilled on each InitData.
    /// </summary>
    List<int> record = new List<int>();

    List<string> options = new List<string>();

    /// <summary>
    /// Room types 8 to 12 found by InitData. Each is passed to the quick-bet page's
    /// InitAllUIWithRoomType.
    /// </summary>
    List<int> quickBet = new List<int>();

    /// <summary>
    /// Set when showgamekind meets a second id-less room while "2D KOMBINASI" is already listed,
    /// then passed to both small pages by InitData.
    /// </summary>
    bool oneAndTwo;

    /// <summary>
    /// Last server sequence accepted by ProcessNeedRevertGame. It is -1 after a revert has been
    /// requested, and InitData resets it from the room status.
    /// </summary>
    private int mLogicSeq;

    /// <summary>
    /// Toggles both video containers together. When hiding, it pauses only the stream of the
    /// current orientation.
    /// </summary>
    private void ChangeVideo(bool show) {
        videoObj.SetActive(show);
        videoObjS.SetActive(show);
        if(!show) {
            // Throughout this class, "Screen" equal to 1 selects the horizontal widgets. Any other
            // value, including the 0 GetInt returns for a missing key, selects the vertical ones.
            if (PlayerPrefs.GetInt("Screen") == 1) {
                m_LiveStream.OnApplicationPause(true);
            } else {
                m_LiveStreamS.OnApplicationPause(true);
            }
        }
    }

    /// <summary>
    /// Entry point that InitListener also reaches. It registers the mask and global-event
    /// listeners, starts both side live streams and builds the room UI through InitData.
    /// </summary>
    public void MyStart() {
        // 初始化
        string destext = MonoSingleton<LocManager>.GetInstance().GetText(LotteryTextKey.KEY_SENDBETTITLE_);
        sendText = destext.Replace("{CM}", ",");
        // Starts the background sound effect, passing true as the second argument.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_LOST_BG), true);
        // 背景按钮
        imageMask.GetComponent<Button>().onClick.AddListener(OnClickMaskBall);

        //背景按钮
        imageMaskS.GetComponent<Button>().onClick.AddListener(OnClickMaskBallS);

        // Event 6 rebuilds through InitData, event 9 carries bet, balance and leave-room replies,
        // and event 14 reports a room enter or reconnect. OnDestroy removes the same three.
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, OnReturnEnter);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, ReceiveSendBet);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, ReceiveEnterIn);

        //btnReturnScend 再次返回
        btnReturnScend.gameObject.SetActive(false);
        btnReturnScendS.gameObject.SetActive(false);

        // 侧边直播
        m_LiveStream.MyStart();
        m_LiveStreamS.MyStart();

        // InitData needs the enter-room body from LobbyManager. If that body is null, it only
        // closes the wait page.
        InitData();

    }

    public void InitListener() {
        MyStart();
    }

    /// <summary>
    /// Sets the static instance read by GetInstance and GetRoot. Both return null until an Awake
    /// has run, and afterwards return the most recently awakened object.
    /// </summary>
    private void Awake() {
        _instance = this;
    }

    private static UIGame40Root _instance;

    public static UIGame40Root GetInstance() {
        return _instance;
    }

    public static UIGame40Root GetRoot() {
        return _instance;
    }

    /// <summary>
    /// Both this method and SetKeysYPS act on the vertical keypad keysObjS.
    /// </summary>
    public void SetKeysYP(bool flag) {
        keysObjS.GetComponent<UIGame40Keys>().SetAddSlipEnabled(flag);
    }

    public void SetKeysYPS(bool flag) {
        keysObjS.GetComponent<UIGame40Keys>().SetAddSlipEnabled(flag);
    }

    /// <summary>
    /// Mirrors OnEnable. The video buttons use RemoveAllListeners, which clears every runtime
    /// listener on them, not just the ones OnEnable added.
    /// </summary>
    private void OnDisable() {
        //水平显示
        btnBack.GetComponent<Button>().onClick.RemoveListener(OnClickBack);

        //竖屏
        btnBackS.GetComponent<Button>().onClick.RemoveListener(OnClickBack);

        //打开或关闭视频
        closeVideo.onClick.RemoveAllListeners();

        openVideo.onClick.RemoveAllListeners();

        //竖屏显示
        //打开或关闭视频
        closeVideoS.onClick.RemoveAllListeners();

        openVideoS.onClick.RemoveAllListeners();

        //刷新金币
        refershCoin.onClick.RemoveListener(OnClickRefresh);

        refershCoinS.onClick.RemoveListener(OnClickRefresh);
    }

    private void RemoveButtonListeners() {
        OnDisable();
    }

    private void SetInstance() {
        _instance = this;
    }

    /// <summary>
    /// Tweens both keypads down over 0.5 s, to y -195 for horizontal and -251 for vertical. The
    /// keyData guard stops a second call from restarting the tween while they are already down.
    /// </summary>
    public void DownKeys() {
        if (keyData != UIGame40Root.KeysState.down) {
            keyData = UIGame40Root.KeysState.down;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(-251, 0.5f);
        }
    }

    /// <summary>
    /// Tweens both keypads up, to y 40 and 129. On the QUICK BET entry (index 0) it also shows both
    /// masks and the pay panels; on any other entry it hides the pay panels.
    /// </summary>
    public void UpKeys() {
        if (keyData != UIGame40Root.KeysState.up) {
            keyData = UIGame40Root.KeysState.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(129, 0.5f);
            if (currentItem == 0) {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().ShowPay(true);
                imgMaskS.gameObject.SetActive(true);
                keysObjS.GetComponent<UIGame40Keys>().ShowPay(true);
            } else {
                keysObj.GetComponent<UIGame40Keys>().ShowPay(false);
                keysObjS.GetComponent<UIGame40Keys>().ShowPay(false);
            }
        }
    }

    private void ReConnect() {
        ChangeVideo(false);
    }

    private void HideVideo() {
        ChangeVideo(false);
    }

    private void ShowVideo() {
        ChangeVideo(true);
    }

    private void ShowVideoS() {
        ChangeVideo(true);
    }

    private void OnIdle() {
    }

    private void OnIdleS() {
    }

    /// <summary>
    /// Both back buttons share OnClickBack and both refresh buttons share OnClickRefresh. Adding
    /// listeners here and removing them in OnDisable keeps one registration per enable.
    /// </summary>
    private void OnEnable() {
        //水平显示
        btnBack.GetComponent<Button>().onClick.AddListener(OnClickBack);

        //竖屏
        btnBackS.GetComponent<Button>().onClick.AddListener(OnClickBack);

        //打开或关闭视频
        closeVideo.onClick.AddListener(CloseVideo);

        openVideo.onClick.AddListener(OpenVideo);

        //竖屏显示
        //打开或关闭视频
        closeVideoS.onClick.AddListener(CloseVideoS);

        openVideoS.onClick.AddListener(OpenVideoS);

        //刷新金币
        refershCoin.onClick.AddListener(OnClickRefresh);

        refershCoinS.onClick.AddListener(OnClickRefresh);
    }

    private void AddButtonListeners() {
        OnEnable();
    }

    /// <summary>
    /// All four video button handlers go through ChangeVideo, so both orientations always switch
    /// together.
    /// </summary>
    private void CloseVideo() {
        ChangeVideo(false);
    }

    private void OpenVideo() {
        ChangeVideo(true);
    }

    private void CloseVideoS() {
        ChangeVideo(false);
    }

    private void OpenVideoS() {
        ChangeVideo(true);
    }

    /// <summary>
    /// Both variants forward to the current page of allGame, which already points at the active
    /// orientation's list.
    /// </summary>
    public void SetButtonSelect(bool boolS) {
        allGame[currentItem].GetComponent<GameIDManager>().SetButtonSelect(boolS);
    }

    public void SetButtonSelectS(bool boolS) {
        allGame[currentItem].GetComponent<GameIDManager>().SetButtonSelect(boolS);
    }

    void OnReturnEnter(int id, object data) {
        InitData();
    }

    void OnReturnEnterS(int id, object data) {
        InitData();
    }

    /// <summary>
    /// Re-reads the room status on enter or reconnect. A reconnect carrying the same non-zero
    /// sequence as mLogicSeq returns early, for example 7 against 7. Any other case, such as 9
    /// against 7, rebuilds through InitData. gameStatus is replaced before the check in both cases.
    /// </summary>
    void ReceiveEnterIn(int id, object data) {
        ClientProto.SC_CMD_ROOM_ENTER_body enterB = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if(enterB == null) {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = enterB.roomInfo;
        gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(roomInfo.fixRoomPrivate);
        //断线重连显示
        if (enterB.isReconnect&& gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq) {
            return ;
        }
        Debug.Log("断线重连+++++++++++++");
        InitData();
    }

    void ReceiveEnterInS(int id, object data) {
        ReceiveEnterIn(id, data);
    }

    /// <summary>
    /// Returns a discount amount in money: sum times disc_normal/10000 for the room whose roomType
    /// matches. For example, sum 1000 with disc_normal 500 gives 50. A negative type uses
    /// sum*type+sum as the base, so type -1 gives 0. No match gives 0, and the loop does not stop,
    /// so the last matching room wins. rt is only range-checked.
    /// </summary>
    public double GetSpacialRatio(int rt, long sum, int type = 1, int roomType = -1) {
        if (rt <= 0 || sum <= 0) {
            Debug.Log("钱数或者类型不正确");
            return 0;
        }

        double dt = 0;
        for (int i = 0; i < gameStatus.roomLists.Length; i++) {
            if (roomType == gameStatus.roomLists[i].roomType) {

                if (type < 0) {
                    dt = (sum * type + sum) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                } else {
                    dt = (sum) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }

            }
        }
        return dt;
    }

    public double GetSpacialRatioS(int rt, long sum, int type = 1, int roomType = -1) {
        return GetSpacialRatio(rt, sum, type, roomType);
    }

    /// <summary>
    /// Hides both masks and lets the current page react through btnMask. CloseAllMask does the same
    /// steps.
    /// </summary>
    public void OnClickMaskBall() {
        imageMask.SetActive(false);
        imageMaskS.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().btnMask();
    }

    public void CloseAllMask() {
        imageMask.SetActive(false);
        imageMaskS.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().btnMask();
    }

    /// <summary>
    /// Removes the three global listeners only when GetInstanceWithoutCreate reports that the
    /// notifier exists, then detaches the mask buttons and drops the live-stream references.
    /// </summary>
    private void OnDestroy() {
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, OnReturnEnter);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, ReceiveSendBet);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, ReceiveEnterIn);
        }
        imageMask.GetComponent<Button>().onClick.RemoveListener(OnClickMaskBall);
        imageMaskS.GetComponent<Button>().onClick.RemoveListener(OnClickMaskBallS);
        m_LiveStream = null;
        m_LiveStreamS = null;
    }

    private void RemoveEventListeners() {
        OnDestroy();
    }

    /// <summary>
    /// Accepts a sequence equal to mLogicSeq or up to two ahead of it, and stores that sequence.
    /// For example, from 10 the values 10, 11 and 12 are accepted, while 13 or 9 is not. On a
    /// rejection it sets mLogicSeq to -1, requests a revert stamped two seconds past
    /// realtimeSinceStartup and returns true so the caller drops the message.
    /// </summary>
    private bool ProcessNeedRevertGame(int iSEQ) {
        Debug.LogError("ISEQ:" + iSEQ + ":" + mLogicSeq);
        if (mLogicSeq != iSEQ && mLogicSeq != iSEQ - 1 && mLogicSeq != iSEQ - 2) {
            Debug.LogError("ProcessNeedRevertGame:" + iSEQ + ":" + mLogicSeq);
            mLogicSeq = -1;
            LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2f);
            LMNetManager.UpdateRevert();
            return true;
        } else {
            mLogicSeq = iSEQ;
        }
        return false;
    }

    private bool CheckNeedRevertGame(int iSEQ) {
        return ProcessNeedRevertGame(iSEQ);
    }

    //水平显示
    public void SetKeysYC(bool flag) {
        // Both this method and SetKeysYCS act on the vertical keypad keysObjS.
        keysObjS.GetComponent<UIGame40Keys>().SetLastAmountEnabled(flag);
    }

    public void SetKeysYCS(bool flag) {
        keysObjS.GetComponent<UIGame40Keys>().SetLastAmountEnabled(flag);
    }

    /// <summary>
    /// An empty list hides go. Otherwise it sums the stakes (betJetton) and the discounted amounts
    /// (betActualJetton) and writes the total, the discount and the subtotal. For example, stakes
    /// 100 and 200 with actual 95 and 190 show 300, 15 and 285. The children TextNum, TextDis and
    /// TextSubtotal must exist.
    /// </summary>
    public void SetAllBet(GameObject go, List<LotteryProto.oneBet> ba) {
        if(ba.Count == 0) {
            go.SetActive(false);
            return;
        }
        long allCoin = 0;
        long allDCoin = 0;
        if (ba.Count > 0) {
            for (int i = 0; i < ba.Count; i++) {
                allCoin += ba[i].betJetton;
                allDCoin += ba[i].betActualJetton;
            }
        }
        go.SetActive(true);
        go.transform.Find("TextNum").GetComponent<Text>().text = MoneyFormat.Format(allCoin);
        go.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(allCoin - allDCoin);
        go.transform.Find("TextSubtotal").GetComponent<Text>().text = MoneyFormat.Format(allDCoin);
        // All three labels get their font size from the total, so they share one size.
        FormatBigInt642(go.transform.Find("TextNum").GetComponent<Text>(), allCoin);
        FormatBigInt642(go.transform.Find("TextDis").GetComponent<Text>(), allCoin);
        FormatBigInt642(go.transform.Find("TextSubtotal").GetComponent<Text>(), allCoin);
    }

    public void ShowAllBetInfo(GameObject go, List<LotteryProto.oneBet> ba) {
        SetAllBet(go, ba);
    }

    /// <summary>
    /// Runs in two passes. Sub commands 1 (bet result) and 14 (balance) first pass the sequence
    /// check. Sub command 12 (leave room) skips that check. Only if no revert was started does the
    /// second switch hand the payload to its handler.
    /// </summary>
    void ReceiveSendBet(int id, object data) {
        LotteryEventData receiveData = (LotteryEventData)data;
        bool isRevert = false;
        Debug.Log("显示当前的CMD" + receiveData.subCmd);
        switch (receiveData.subCmd) {
            case 1:
                isRevert = ProcessNeedRevertGame(receiveData.sendBet.logicSeq);
                break;
            case 12:
                break;
            case 14:
                isRevert = ProcessNeedRevertGame(receiveData.refreshBalance.logicSeq);
                break;
        }
        if (isRevert) {
            return;
        }

        switch (receiveData.subCmd) {
            case 1:
                ReceiveErrorJson(receiveData.sendBet);
                break;
            case 12:
                ReceiveBackLobby(receiveData.backLobby);
                break;
            case 14:
                ReceiveRefreshBall(receiveData.refreshBalance);
                break;
        }
    }

    public void UpKeysS() {
        if (keyData != UIGame40Root.KeysState.up) {
            keyData = UIGame40Root.KeysState.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(129, 0.5f);
            if (currentItem == 0) {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().ShowPay(true);
                imgMaskS.gameObject.SetActive(true);
                keysObjS.GetComponent<UIGame40Keys>().ShowPay(true);
            } else {
                keysObj.GetComponent<UIGame40Keys>().ShowPay(false);
                keysObjS.GetComponent<UIGame40Keys>().ShowPay(false);
            }
        }
    }

    /// <summary>
    /// Hides only the vertical mask. In num mode the page gets btnMask; in bet mode it gets
    /// RevertNumbet.
    /// </summary>
    public void OnClickMaskBallS() {
        imageMaskS.SetActive(false);
        if(btnData == BtnMode.num) {
            allGame[currentItem].GetComponent<GameIDManager>().btnMask();
        } else {
            allGame[currentItem].GetComponent<GameIDManager>().RevertNumbet();
        }
    }

    public void CloseMaskS() {
        OnClickMaskBallS();
    }

    void ReceiveSendBetS(int eventId, object data) {
        LotteryEventData receiveData = (LotteryEventData)data;
        bool isRevert = false;
        Debug.Log("显示当前的CMD" + receiveData.subCmd);

        switch (receiveData.subCmd) {
            case 1:
                isRevert = ProcessNeedRevertGame(receiveData.sendBet.logicSeq);
                break;
            case 12:
                break;
            case 14:
                isRevert = ProcessNeedRevertGame(receiveData.refreshBalance.logicSeq);
                break;
        }
        if (isRevert) {
            return;
        }

        switch (receiveData.subCmd) {
            case 1: //核心的押注功能
                ReceiveErrorJson(receiveData.sendBet);
                break;
            case 12: //收到退出房间的协议
                ReceiveBackLobby(receiveData.backLobby);
                break;
            case 14:
                ReceiveRefreshBall(receiveData.refreshBalance);
                break;
        }
    }

    /// <summary>
    /// Shows both masks and passes the current page a random value from 0 to 8, since Next's upper
    /// bound is exclusive. The generator is seeded from the first four bytes of a new GUID.
    /// </summary>
    public void SetAllCoin() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        imageMask.gameObject.SetActive(true);
        imageMaskS.gameObject.SetActive(true);
        byte[] buffer = Guid.NewGuid().ToByteArray();
        int iSeed = BitConverter.ToInt32(buffer, 0);
        System.Random r = new System.Random(iSeed);
        iSeed = r.Next(0, 9);
        allGame[currentItem].GetComponent<GameIDManager>().SetAllCoin(iSeed);
    }

    public void SetAllCoinRandom() {
        SetAllCoin();
    }

    /// <summary>
    /// Shrinks the font as the amount grows: above 10,000,000 it uses 28, above 1,000,000 it uses
    /// 34, otherwise 40. For example, 5,000,000 gives 34, and exactly 1,000,000 gives 40.
    /// </summary>
    public void FormatBigInt642(Text tex, long count) {
        if (count > 10000000) {
            tex.fontSize = 28;
            tex.fontSize = 28;
            tex.fontSize = 28;
        } else if (count > 1000000) {
            tex.fontSize = 34;
            tex.fontSize = 34;
            tex.fontSize = 34;
        } else {
            tex.fontSize = 40;
            tex.fontSize = 40;
            tex.fontSize = 40;
        }
    }

    public void FormatBigInt642S(Text tex, long count) {
        FormatBigInt642(tex, count);
    }

    /// <summary>
    /// Ignores a failed result and any player other than the logged-in account. The stored coin is
    /// updated only for jetton above -999999999. The state changes to home only from CStateGame. A
    /// numeric reason is looked up as a TextKey, other text is used as is, and "0" or an empty
    /// reason leaves the back reason empty. The exit sound plays in every matching case.
    /// </summary>
    void ReceiveBackLobby(LotteryProto.SC_SUBS_ROOM_BACKLOBBY leaveJson) {
        if (!leaveJson.result) {
            Debug.LogError("当前无法退出退出房间"+ leaveJson);
            return;
        }

        if (MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(leaveJson.levelPlayerId) == 0) {
            if(leaveJson.jetton > -999999999) {
                MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(leaveJson.jetton);
            }
            if (StateMachineManager.GetStateName() == "CStateGame") {
                StateMachineManager.ChangeState("CStateHome", false);
                MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(leaveJson.reason) && leaveJson.reason != "0") {
                    int reason = 0;
                    if (int.TryParse(leaveJson.reason, out reason)) {
                        MonoSingleton<LobbyManager>.GetInstance().SetBackReason(MonoSingleton<LocManager>.GetInstance().GetText((TextKey)reason));
                    } else {
                        MonoSingleton<LobbyManager>.GetInstance().SetBackReason(leaveJson.reason);
                    }
                }
                Debug.LogError("backReason444:" + MonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
            }
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SevenPokerAudio.SevenPoker_GAME_OUT));
        }
    }

    void ReceiveBackLobbyS(LotteryProto.SC_SUBS_ROOM_BACKLOBBY leaveJson) {
        ReceiveBackLobby(leaveJson);
    }

    /// <summary>
    /// In num mode the current page gets showAllBetNum; in bet mode it gets ShowAllBet.
    /// </summary>
    public void ShowAllBet(int value) {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        if(btnData == BtnMode.num) {
            allGame[currentItem].GetComponent<GameIDManager>().showAllBetNum(value);
        } else {
            allGame[currentItem].GetComponent<GameIDManager>().ShowAllBet(value);
        }
    }

    public void ShowAllBetS(int value) {
        ShowAllBet(value);
    }

    /// <summary>
    /// Polls the drop-down of the active orientation every frame. When its value differs from
    /// currentItem, the old page is hidden and reset and the keypads drop if the new entry's game
    /// id differs or the old id is the 4D group value. Both checks use the previous curGameId,
    /// because currentItem and curGameId update only afterwards. record is indexed with the
    /// drop-down value, so it must have at least as many entries as the drop-down options.
    /// </summary>
    private void Update() {
        if(PlayerPrefs.GetInt("Screen") == 1) {
            if (currentItem != dropDown.value) {
                Debug.Log("当前的current:" + currentItem);
                Debug.Log("当前的valeue:" + dropDown.value);
                btnReturnScend.gameObject.SetActive(false);
                if (curGameId != record[dropDown.value] || curGameId == speace4D) {
                    allGame[currentItem].SetActive(false);
                    allGame[currentItem].GetComponent<GameIDManager>().EnterSmallPage();
                    DownKeys();
                }
                if(curGameId != speace4D || curGameId == 2 || curGameId == 1) {
                    ButtonConbet.gameObject.SetActive(true);
                }
                currentItem = dropDown.value;
                curGameId = record[dropDown.value];
                allGame[currentItem].SetActive(true);
                Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
            }
        } else {
            if (currentItem != dropDownS.value) {
                btnReturnScendS.gameObject.SetActive(false);
                // The vertical branch also disables the vertical keypad's last-amount and add-slip
                // buttons on every switch.
                SetKeysYC(false);
                SetKeysYP(false);
                if (curGameId != record[dropDownS.value] || curGameId == speace4D) {
                    allGame[currentItem].SetActive(false);
                    allGame[currentItem].GetComponent<GameIDManager>().EnterSmallPage();
                    DownKeys();
                }
                if (curGameId != speace4D || curGameId == 1 || curGameId == 2) {
                    ButtonConbetS.gameObject.SetActive(true);
                }
                currentItem = dropDownS.value;
                curGameId = record[dropDownS.value];
                allGame[currentItem].SetActive(true);
            }
        }
    }

    private void CheckDropDown() {
        Update();
    }

    /// <summary>
    /// Same as DownKeys: tweens both keypads and is guarded by keyData.
    /// </summary>
    public void DownKeysS() {
        if (keyData != UIGame40Root.KeysState.down) {
            keyData = UIGame40Root.KeysState.down;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(-251, 0.5f);
        }
    }

    /// <summary>
    /// Closes the wait page and writes allPacketJetton to both coin labels.
    /// </summary>
    void ReceiveRefreshCoinS(LotteryProto.SC_SUBS_REFRESH_BALANCE refreshBalance) {
        // 请求数据已刷新
        UIManager.ClosePage(UIManager.WaitTipsPage);
        myCoin.text = MoneyFormat.Format(refreshBalance.allPacketJetton);
        myCoinS.text = MoneyFormat.Format(refreshBalance.allPacketJetton);
    }

    /// <summary>
    /// Ignores results for other players and closes the wait page. On success it shows both
    /// spinners and masks, drops the keys, updates the coin labels and starts the three-second
    /// MaxMinBet sequence. On failure it shows the server's error text as a tip.
    /// </summary>
    void ReceiveErrorJson(LotteryProto.SC_SUBS_SEND_BET errorJson) {
        if (errorJson.playerid != MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) {
            Debug.Log("当前押注结果不是我押注的");
            return;
        }
        Debug.Log("接收到押注信息,开始等待三秒显示转盘：" + Time.realtimeSinceStartup);
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (errorJson.isOk) {
            rotary.SetActive(true);
            rotary.GetComponent<UISpriteAnimation>().Play(true);
            rotaryS.SetActive(true);
            rotaryS.GetComponent<UISpriteAnimation>().Play(true);
            imageMask.gameObject.SetActive(true);
            imageMaskS.gameObject.SetActive(true);
            DownKeys();
            StartCoroutine(MaxMinBet(errorJson));
            myCoin.text = MoneyFormat.Format(errorJson.totalJetton);
            myCoinS.text = MoneyFormat.Format(errorJson.totalJetton);
        } else {
            Debug.LogError("当前接收的错误信息为：" + errorJson.error);
            ReceiveErrorTips(errorJson.error);
        }
    }

    void ReceiveErrorJsonS(LotteryProto.SC_SUBS_SEND_BET errorJson) {
        ReceiveErrorJson(errorJson);
    }

    /// <summary>
    /// After a three-second WaitForSeconds, which follows scaled time, it hides the spinners and
    /// masks and resets the current page. It then opens the LotterySendBet page and passes the bet
    /// to its UILotteryDetailsPage, if that page and component are present.
    /// </summary>
    IEnumerator MaxMinBet(LotteryProto.SC_SUBS_SEND_BET sendBet) {
        yield return new WaitForSeconds(3f);
        imageMask.gameObject.SetActive(false);
        imageMaskS.gameObject.SetActive(false);
        rotary.SetActive(false);
        rotary.GetComponent<UISpriteAnimation>().Stop();
        rotaryS.SetActive(false);
        rotaryS.GetComponent<UISpriteAnimation>().Stop();
        allGame[currentItem].GetComponent<GameIDManager>().EnterSmallPage();
        GameObject go = UIManager.OpenPage(UIManager.LotterySendBet, false);
        if (go != null) {
            UILotteryDetailsPage page = go.GetComponent<UILotteryDetailsPage>();
            if (page != null) {
                page.setBetMsg(sendBet);
            }
        }
    }

    IEnumerator MaxMinBetS(LotteryProto.SC_SUBS_SEND_BET sendBet) {
        return MaxMinBet(sendBet);
    }

    /// <summary>
    /// Opens the tips page and, if it has a UITipsPage, shows the text with 1f as the second
    /// argument.
    /// </summary>
    public void ReceiveErrorTips(string text) {
        GameObject go = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (go != null) {
            UITipsPage comp = go.GetComponent<UITipsPage>();
            if (comp != null) {
                comp.OpenTipsPage(text, 1f);
            }
        }
    }

    public void ShowErrorTips(string text) {
        ReceiveErrorTips(text);
    }

    /// <summary>
    /// Reply to OnClickRefresh, reached through ReceiveSendBet's sub command 14. It closes the wait
    /// page and shows the new balance in both coin labels.
    /// </summary>
    void ReceiveRefreshBall(LotteryProto.SC_SUBS_REFRESH_BALANCE refreshBalance) {
        // 请求数据已刷新
        UIManager.ClosePage(UIManager.WaitTipsPage);
        myCoin.text = MoneyFormat.Format(refreshBalance.allPacketJetton);
        myCoinS.text = MoneyFormat.Format(refreshBalance.allPacketJetton);
    }

    /// <summary>
    /// Plays the click sound and refreshes the lucky button on both keypads.
    /// </summary>
    public void OnClickDrop() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        keysObj.GetComponent<UIGame40Keys>().RefreshLuckyButton();
        keysObjS.GetComponent<UIGame40Keys>().RefreshLuckyButton();
    }

    public void OnClickDropS() {
        OnClickDrop();
    }

    /// <summary>
    /// Always closes the wait page. With an enter-room body it clears record, options and quickBet,
    /// parses the status, picks the watermark and play mode, fills the player labels, lists the
    /// entries and initializes the pages. Pages and drop-down options are created only while both
    /// page lists are empty, so later calls reuse them.
    /// </summary>
    public void InitData() {
        ClientProto.SC_CMD_ROOM_ENTER_body enterB = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if(enterB != null) {
            record.Clear();
            options.Clear();
            quickBet.Clear();
            oneAndTwo = false;
            // A reconnect shows the localized revert-over tip before the rebuild.
            if (enterB.isReconnect) {
                GameObject go = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
                if (go != null) {
                    UITipsPage comp = go.GetComponent<UITipsPage>();
                    if (comp != null) {
                        comp.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME4_REVERT_OVER), 1f);
                    }
                }
            }

            //获取水印
            gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(enterB.roomInfo.fixRoomPrivate);
            // Maps countryType to a watermark index: 2 gives 1, 3 gives 2, and 4 or 5 gives 3.
            // Type 1, type 6 and any unlisted value keep 0.
            int num = 0;
            switch (gameStatus.countryType) {
                case 1:
                    break;
                case 2:
                    num = 1;
                    break;
                case 3:
                    num = 2;
                    break;
                case 4: case 5:
                    num = 3;
                    break;
                case 6:
                    break;
            }
            for (int i = 0; i < waterMark.Length; i++) {
                waterMark[i].sprite = Watermark[num];
            }
            for (int i = 0; i < waterMarkS.Length; i++) {
                waterMarkS[i].sprite = Watermark[num];
            }

            // 游戏玩法模式
            if (gameStatus.isPlayModeA) {
                PlayerPrefs.SetInt("1and2", 1);
                PlayerPrefs.SetInt("Special4D", 1);
                speace4D = 1;
            } else {
                PlayerPrefs.SetInt("1and2", 2);
                PlayerPrefs.SetInt("Special4D", 2);
                speace4D = 2;
            }
            // Resetting from the server status is what clears a pending -1 left by
            // ProcessNeedRevertGame.
            mLogicSeq = gameStatus.logicSeq;
            curCountryId = gameStatus.countryType;
            // Uses the first member's jetton, so memberlist must not be empty.
            myCoin.text = MoneyFormat.Format(enterB.memberlist[0].jetton);
            myCoinS.text = MoneyFormat.Format(enterB.memberlist[0].jetton);
            myName.text = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;
            myNameS.text = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;
            // The account icon is parsed as a head-sprite index. A null or empty icon keeps 0, and
            // a non-numeric icon makes int.Parse throw.
            int index = 0;
            string icon = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().icon;
            if (icon != null && (icon == null || icon.Length != 0))
            {
                index = int.Parse(icon);
            }
             
            Sprite bpd = UIManager.GetHeadSprite(index);
            if (bpd != null) {
                myHead.sprite = bpd;
                myHeadS.sprite = bpd;
            }

            // 所有游戏的游戏数据（游戏种类）
            showgamekind(14);
            for (int i = 0; i < gameStatus.roomLists.Length; i++) {
                showgamekind(gameStatus.roomLists[i].roomType);
            }

            if (allGame.Count <= 0 && allGame.Count == 0 && allGameS.Count == 0) {
                dropDown.ClearOptions();
                dropDownS.ClearOptions();
                //哪个游戏类型对应哪个游戏
                showgame();
                dropDown.AddOptions(options);
                showgameS();
                dropDownS.AddOptions(options);
            }

            // Only the vertical layout fills its title labels here. The horizontal pages receive
            // the same data through InitIdData below.
            if (PlayerPrefs.GetInt("Screen") != 1) {
                gamePageS.transform.Find("GameM/TitleData/TextPool").GetComponent<Text>().text = WriteAllCoinData.GetTurnNumPeriod(gameStatus.countryType);
                gamePageS.transform.Find("GameM/TitleData/TextDate").GetComponent<Text>().text = gameStatus.gameUniqueId;
                gamePageS.transform.Find("GameM/TitleData/pID").GetComponent<Text>().text = "PERIODE:" + gameStatus.dateStr;
                allGame = allGameS;
            } else {
                allGame = allGameH;
            }

            // Each page is initialized with the first room whose roomType equals the page's
            // curRoomType. Rooms of type 8 to 12 are also fed to page 0 and queued in quickBet.
            for (int i = 0; i < allGame.Count; i++) {
                if (PlayerPrefs.GetInt("Screen") == 1) {
                    allGame[i].GetComponent<GameIDManager>().InitIdData(gameStatus.countryType, gameStatus.gameUniqueId, gameStatus.dateStr);
                }
                for (int j = 0; j < gameStatus.roomLists.Length; j++) {
                    if (allGame[i].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[j].roomType) {
                        allGame[i].GetComponent<GameIDManager>().init(gameStatus.roomLists[j]);
                        if (gameStatus.roomLists[j].roomType == 10 || gameStatus.roomLists[j].roomType == 8 || gameStatus.roomLists[j].roomType == 9 || gameStatus.roomLists[j].roomType == 11 || gameStatus.roomLists[j].roomType == 12) {
                            allGame[0].GetComponent<GameIDManager>().init(gameStatus.roomLists[j]);
                            quickBet.Add(gameStatus.roomLists[j].roomType);
                        }
                        break;
                    }
                }
            }
            // Page 0 must carry a Game16QuickBet component. It is reset before the queued room
            // types are added.
            allGame[0].GetComponent<Game16QuickBet>().InitAllgameUIObj();
            if(quickBet.Count > 0) {
                Debug.Log("当前quick有多少："+ quickBet.Count);
                for (int j = 0; j < quickBet.Count; j++) {
                    allGame[0].GetComponent<Game16QuickBet>().InitAllUIWithRoomType(quickBet[j]);
                }
            }
            // the first build shows the page of the drop-down's entry (QUICK BET), as its caption says
            if (curGameId == -1) {
                curGameId = record[currentItem];
                allGame[currentItem].SetActive(true);
            }

            // 游戏种类（简单显示游戏种类：下注总数，赔率）
            for (int j = 0; j < gameStatus.roomLists.Length; j++) {
                smallGamePage.setSomeGameInfo(j, gameStatus.roomLists[j].roomType, oneAndTwo);
                smallGamePageS.setSomeGameInfo(j, gameStatus.roomLists[j].roomType, oneAndTwo);
            }
        }
    }

    private void InitDataS() {
        InitData();
    }

    /// <summary>
    /// Snaps both keypads to the down positions at once, without a tween, and records keyData as
    /// down. The vertical keypad's x is taken from the horizontal keypad. It then returns from the
    /// detail page to the summary pages and hides both submit buttons.
    /// </summary>
    void OnClickBack() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));

        //水平显示
        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().EnterSmallPage();
        keyData = UIGame40Root.KeysState.down;
        keysObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(keysObj.GetComponent<RectTransform>().anchoredPosition.x, -195);
        keysObjS.GetComponent<RectTransform>().anchoredPosition = new Vector2(keysObj.GetComponent<RectTransform>().anchoredPosition.x, -251);
        smallGamePage.gameObject.SetActive(true);
        smallGamePageS.gameObject.SetActive(true);
        gamePage.gameObject.SetActive(false);

        gamePageS.SetActive(false);
        ButtonConbet.gameObject.SetActive(false);
        ButtonConbetS.gameObject.SetActive(false);
    }

    void OnClickBackS() {
        OnClickBack();
    }

    //设置回到初始页面按钮
    public void SetPlayReturn() {
        // currentItem is set before the drop-down values, so Update then finds them equal and does
        // not run its page switch.
        currentItem = 0;
        dropDown.value = currentItem;
        dropDownS.value = currentItem;
        InitData();
    }

    public void SetPlayReturnS() {
        SetPlayReturn();
    }

    /// <summary>
    /// Ids below 3 mean the 4D/3D/2D group: curGameId becomes speace4D and currentItem defaults to
    /// 1. Otherwise the id is used as is. The first record entry with that id selects the index.
    /// For example, record [14, 3, 1, 1, 1] with speace4D 1 and id 0 selects index 2. Without a
    /// match, currentItem stays as it was.
    /// </summary>
    public void ShowGameById(int id) {
        if (id < 3) {
            currentItem = 1;
            curGameId = speace4D;
        } else {
            curGameId = id;
        }
        for (int i = 0; i < record.Count; i++) {
            if (curGameId == record[i]) {
                dropDown.value = i;
                dropDownS.value = i;
                currentItem = i;
                break;
            }
        }
        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
        gamePageS.SetActive(true);
        ButtonConbet.gameObject.SetActive(true);
        ButtonConbetS.gameObject.SetActive(true);
    }

    public void SelectGame(int id) {
        ShowGameById(id);
    }

    /// <summary>
    /// Returns the last accepted sequence, or -1 while a revert is pending.
    /// </summary>
    public int GetLogicSeq() {
        return mLogicSeq;
    }

    public int GetLogicSeqS() {
        return mLogicSeq;
    }

    /// <summary>
    /// Maps a room type to its drop-down label. Types 3 to 14 have labels. Types 0 to 2 and any
    /// unknown value, such as 15, keep the single-space label and go down the 4D/3D/2D path.
    /// </summary>
    void showgamekind(int gameid) {
        string name = " ";
        switch (gameid) {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                name = "COLOK JITU";
                break;
            case 4:
                name = "COLOK BEBAS";
                break;
            case 5:
                name = "COLOK BEBAS 2D";
                break;
            case 6:
                name = "COLOK NAGA";
                break;
            case 7:
                name = "SHIO";
                break;
            case 8:
                name = "TENGAH TEPI";
                break;
            case 9:
                name = "DASAR";
                break;
            case 10:
                name = "50-50";
                break;
            case 11:
                name = "SILANG HOMO";
                break;
            case 12:
                name = "KEMBANG KEMPIS";
                break;
            case 13:
                name = "KOMBINASI";
                break;
            case 14:
                name = "QUICK BET";
                break;
        }
        // The first id-less room adds the mode label (only when speace4D is 1 or 2) plus the two
        // KOMBINASI labels, each recorded as speace4D. Any later id-less room finds "2D KOMBINASI"
        // already listed and only sets oneAndTwo.
        if (name == " " || gameid == 1 && gameid == 2) {
            if (options.Contains("2D KOMBINASI")) {
                oneAndTwo = true;
                return;
            }
            if (speace4D == 1) {
                options.Add("4D/3D/2D");
                record.Add(speace4D);
                Debug.Log("11111111111");
            } else if (speace4D == 2) {
                options.Add("4D/3D/2D SPECIAL");
                record.Add(speace4D);
                Debug.Log("222222222222");
            }
            options.Add("4D/3D/2D KOMBINASI");
            options.Add("2D KOMBINASI");
            record.Add(speace4D);
            record.Add(speace4D);
        } else if (name != " ") {
            options.Add(name);
            record.Add(gameid);
        }
    }

    void showgamekindS(int gameid) {
        showgamekind(gameid);
    }

    /// <summary>
    /// Creates one hidden horizontal page per record entry at (-1.5, -45) with unit scale. A page
    /// for entry id 2 or less takes AllGame[i-1], so those entries are expected right after QUICK
    /// BET: record [14, 1, 1, 1, 3] uses prefabs 0, 1 and 2 for indices 1 to 3, and AllGame[3] for
    /// index 4. GameIDManager, when present, gets speace4D for group entries and the room type for
    /// the rest.
    /// </summary>
    void showgame()
    {
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                // 4D/3D\2D\生成
                gameItem = Instantiate(AllGame[i - 1], gameMiddle);
            }
            else
            {
                gameItem = Instantiate(AllGame[record[i]], gameMiddle);
            }
            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGameH.Add(gameItem);
            gameItem.SetActive(false);
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().init(record[i] <= 2 ? speace4D : record[i]);
            }
        }
    }

    void rebuildGame()
    {
        showgame();
    }

    /// <summary>
    /// Vertical counterpart of showgame: it uses AllGameS, gameMiddleS and y 0, and adds to
    /// allGameS.
    /// </summary>
    void showgameS()
    {
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                // 4D/3D\2D\生成
                gameItem = Instantiate(AllGameS[i - 1], gameMiddleS);
            }
            else
            {
                gameItem = Instantiate(AllGameS[record[i]], gameMiddleS);
            }
            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, 0);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGameS.Add(gameItem);
            gameItem.SetActive(false);
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().init(record[i] <= 2 ? speace4D : record[i]);
            }
        }
    }

    void rebuildGameS()
    {
        showgameS();
    }

    //水平显示
    public void SetAllCoinS() {
        imageMaskS.gameObject.SetActive(true);
        allGame[currentItem].GetComponent<GameIDManager>().SetAllCoinS();
    }

    public void OpenAllCoinS() {
        SetAllCoinS();
    }

    /// <summary>
    /// Finds the first odds entry with betType betId in the first room whose type matches. With no
    /// room or no entry found it returns a new default roomOdds, not null. getOdds1 does the same
    /// with its arguments in that order.
    /// </summary>
    public LotteryProto.roomOdds getOdds(int betId,int roomType) {
        LotteryProto.roomOdds odds = new LotteryProto.roomOdds();
        for(int i = 0; i < gameStatus.roomLists.Length; i++) {
            if(roomType == gameStatus.roomLists[i].roomType) {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++) {
                    if (betId == gameStatus.roomLists[i].odds[j].betType) {
                        odds = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return odds;
    }

    public LotteryProto.roomOdds getOdds1(int cs, int Di) {
        LotteryProto.roomOdds odds = new LotteryProto.roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++) {
            if (Di == gameStatus.roomLists[i].roomType) {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++) {
                    if (cs == gameStatus.roomLists[i].odds[j].betType) {
                        odds = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return odds;
    }

    /// <summary>
    /// The room is matched by curGameId, so 4D/3D/2D pages look up the room whose type is speace4D.
    /// Odds are stored scaled by 10000, so 19500 returns 1.95. Any missing room, bet type or number
    /// returns 0.
    /// </summary>
    public double GetSpecialOdds(int betType, string specalNum) {
        double odds = 0;
        for (int i = 0; i < gameStatus.roomLists.Length; i++) {
            if (curGameId == gameStatus.roomLists[i].roomType) {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++) {
                    if (betType == gameStatus.roomLists[i].specailOdds[j].betType) {
                        for (int k = 0; k < gameStatus.roomLists[i].specailOdds[j].detail.Length; k++) {
                            if (specalNum == gameStatus.roomLists[i].specailOdds[j].detail[k].specalNum) {
                                odds = gameStatus.roomLists[i].specailOdds[j].detail[k].odds / 10000f;
                                break;
                            }
                        }
                        break;
                    }
                }
                break;
            }
        }
        return odds;
    }

    public double GetSpecialOddsS(int betType, string specalNum) {
        return GetSpecialOdds(betType, specalNum);
    }

    /// <summary>
    /// disc is an amount of money, not a rate, as returned by GetSpacialRatio. With coin 100,
    /// type 0 and disc 0 the result is 100. With type -1 the base becomes 0.
    /// </summary>
    public double GetRealBet(int coin, int type, int disc) {
        if (coin <= 0) {
            return 0;
        }
        double real = 0;
        if (type < 0) {
            real = coin * type + coin - disc;
        } else {
            real = coin - disc;
        }
        return real;
    }

    public double GetRealBetS(int coin, int type, int disc) {
        return GetRealBet(coin, type, disc);
    }

    /// <summary>
    /// Shows the wait page and sends a default refresh-balance body as sub command 14 for game
    /// "40". The reply reaches ReceiveRefreshBall through ReceiveSendBet, which closes the wait
    /// page.
    /// </summary>
    public void OnClickRefresh() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        LotteryProto.SC_SUBS_REFRESH_BALANCE refreshBalance = new LotteryProto.SC_SUBS_REFRESH_BALANCE();
        string jsonS = JsonUtility.ToJson(refreshBalance);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 14, jsonS);
    }

    public void OnClickRefreshS() {
        OnClickRefresh();
    }

    /// <summary>
    /// Sends a default bet body as sub command 1 behind the wait page. The reply is handled by
    /// ReceiveErrorJson.
    /// </summary>
    private void SendBet() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        LotteryProto.CS_SUBS_SEND_BET sendBet = new LotteryProto.CS_SUBS_SEND_BET();
        string jsonS = JsonUtility.ToJson(sendBet);
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, jsonS);
    }

    private void SendBetS() {
        SendBet();
    }

    /// <summary>
    /// Builds one bet for the server. For room types 3 and above the discount is disc_normal. For
    /// the 4D group it depends on the bet type: 1 or 21 uses disc_4d, 2 or 22 uses disc_3d, 3 to 5
    /// or 23 to 25 uses disc_2d, and any other type gets 0. Odds come from the regular table, then
    /// a special-odds entry for the same number overrides odds.
    /// </summary>
    public LotteryProto.oneBet GetBetData(LotteryProto.oneRoom room, string key, string clo, int me,int me1 = 0) {
        LotteryProto.oneBet oneB = new LotteryProto.oneBet();
        oneB.countryType = curCountryId;
        int discD = 0;
        if (curGameId >= 3) {
            oneB.roomType = room.roomType;
            discD = room.disc.disc_normal;
        } else {
            oneB.roomType = speace4D;
            switch (me) {
                case 1:
                case 21:
                    discD = room.disc.disc_4d;
                    break;
                case 2:
                case 22:
                    discD = room.disc.disc_3d;
                    break;
                case 3:
                case 4:
                case 5:
                case 23:
                case 24:
                case 25:
                    discD = room.disc.disc_2d;
                    break;
            }
        }
        for (int i = 0; i < room.odds.Length; i++) {
            if (room.odds[i].betType == me) {
                oneB.odds = room.odds[i].odds;
                oneB.odds_1 = room.odds[i].odds_1;
                oneB.odds_2 = room.odds[i].odds_2;
                break;
            }
        }
        for (int i1 = 0; i1 < room.specailOdds.Length; i1++) {
            if (room.specailOdds[i1].betType == me) {
                for (int j = 0; j < room.specailOdds[i1].detail.Length; j++) {
                    if (room.specailOdds[i1].detail[j].specalNum == key) {
                        oneB.odds = room.specailOdds[i1].detail[j].odds;
                        break;
                    }
                }
                break;
            }
        }
        oneB.betType = me;
        oneB.betNumber = key;
        oneB.disc = discD;
        // The stake is clo times room.multiple, and clo must be numeric or the Parse calls throw.
        // The actual amount subtracts stake*disc/10000 in float and truncates. For example, clo
        // "10", multiple 100 and disc 2500 give stake 1000 and actual 750.
        oneB.betJetton = long.Parse(clo) * room.multiple;
        oneB.betType_2 = me1;
        float ss = int.Parse(clo) * room.multiple - (int.Parse(clo) * room.multiple) * (discD / 10000f);
        oneB.betActualJetton = (long)ss;
        Debug.Log("当前传入服务器真实的钱数为：" + ss);
        return oneB;
    }

    public LotteryProto.oneBet GetBetDataS(LotteryProto.oneRoom room, string key, string clo, int me, int me1 = 0) {
        return GetBetData(room, key, clo, me, me1);
    }

    /// <summary>
    /// Both SetAllCoinS(int) and SetAllCoin(int) play the click sound and pass the id to the
    /// current page's showallBet.
    /// </summary>
    public void SetAllCoinS(int id) {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        allGame[currentItem].GetComponent<GameIDManager>().showallBet(id);
    }

    public void SetAllCoin(int id) {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        allGame[currentItem].GetComponent<GameIDManager>().showallBet(id);
    }

    /// <summary>
    /// Same steps as ChangeVideo: both containers toggle, and hiding pauses only the active
    /// orientation's stream.
    /// </summary>
    void SwitchVideo(bool show) {
        videoObj.SetActive(show);
        videoObjS.SetActive(show);
        if (!show) {
            if(PlayerPrefs.GetInt("Screen") == 1) {
                m_LiveStream.OnApplicationPause(true);
            } else {
                m_LiveStreamS.OnApplicationPause(true);
            }
        }
    }

    /// <summary>
    /// Submission is left to the current page through Submit4D. This method adds the click sound
    /// and a timestamped log line.
    /// </summary>
    public void SubmitBet() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        UnityEngine.Debug.Log("提交 所有押注：" + Time.realtimeSinceStartup);
        allGame[currentItem].GetComponent<GameIDManager>().Submit4D();
    }

    public void SubmitBetS() {
        SubmitBet();
    }

    /// <summary>
    /// Clears the current page's pending bets. ClearBetS does the same steps.
    /// </summary>
    public void ClearBet() {
        allGame[currentItem].GetComponent<GameIDManager>().ClearBet();
    }

    public void ClearBetS() {
        allGame[currentItem].GetComponent<GameIDManager>().ClearBet();
    }

    /// <summary>
    /// Tracked in keyData so DownKeys and UpKeys only start a tween when the keypads actually
    /// change position.
    /// </summary>
    [HideInInspector]
    public enum KeysState {
        down = 0,
        up = 1,
    }

    /// <summary>
    /// Stored in btnData. It decides whether the mask and ShowAllBet calls go to the number or the
    /// bet behaviour of the current page.
    /// </summary>
    [HideInInspector]
    public enum BtnMode {
        num = 0,
        bet = 1,
    }

    public struct ResultInfo {
        public string date;
        public string title;
        public int pool;
        public int round;
        public string periode;
        public int mode;
        public string prize1;
        public string prize2;
        public string prize3;
    }

    public enum ScreenMode {
        Horizontal = 0,
        vertical = 1,
    }
}
