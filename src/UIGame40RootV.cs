/*
 * Drives a lottery betting screen. It builds a dropdown of game modes from the room status JSON,
 * creates one prefab instance per entry, and forwards keypad, bet and mask input to the active
 * entry's GameIDManager. initGameInfo is the rebuild point: Start calls it, the scene-enter event
 * calls it unless a reconnect reports the same logic sequence, and the revert event calls it. It
 * keeps options, record and allGame aligned by index. Update polls the dropdown to switch the
 * shown item, and bet replies from the server must pass a sequence check that can start a game
 * revert.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class UIGame40RootV : MonoBehaviour
{
    public Sprite[] betNums;
    [SerializeField]
    private GameObject[] AllGame;
    /// <summary>
    /// Live instances, one per dropdown entry, at the same index as options and record; destroyed
    /// and rebuilt on every initGameInfo.
    /// </summary>
    private List<GameObject> allGame = new List<GameObject>();
    [Space(10)]
    [Header("Vertical")]
    public GameObject imageMask;
    [SerializeField]
    private Text myName;//姓名
    [SerializeField]
    private Text myCoin;//金币
    [SerializeField]
    private Image myHead;//头像
    [SerializeField]
    private Button btnBack;
    [SerializeField]
    private GameObject keysObj;
    [SerializeField]
    private GameObject gamePage;
    [SerializeField]
    private Transform gameMiddle;
    [SerializeField]
    private Dropdown dropDown;
    [SerializeField]
    private GameObject imgMask;
    [SerializeField]
    private UILotteryGamePage smallGamePage;
    [HideInInspector]
    public int curGameId = -1;//玩法类型
    [HideInInspector]
    public enum keysData { down, up }
    [HideInInspector]
    public keysData keyData;
    [HideInInspector]
    public enum betData { num, bet }
    [HideInInspector]
    public betData btnData;
    private GameObject gameItem;
    /// <summary>
    /// Index into allGame, options and record of the entry on screen; starts at 0, which is always
    /// the QUICK BET entry after a rebuild.
    /// </summary>
    private int currentItem;
    [HideInInspector]
    public int curCountryId;

    private LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS();

    /// <summary>
    /// Game id for each dropdown entry, in the same order as options.
    /// </summary>
    List<int> record = new List<int>();
    List<string> options = new List<string>();
    /// <summary>
    /// Last accepted server logic sequence; -1 after a revert is triggered, until initGameInfo
    /// reloads it.
    /// </summary>
    private int mLogicSeq;

    /// <summary>
    /// Set in Awake, so GetInstance returns the most recently awakened screen, or null before any
    /// Awake.
    /// </summary>
    private static UIGame40RootV _instance;

    [HideInInspector]
    public int speace4D;

    [HideInInspector]
    public int mutily;

    public static UIGame40RootV GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        imageMask.GetComponent<Button>().onClick.AddListener(ProMaskCilick);
        MonoSingleton<GameManager>.GetInstance().EnterFunc(IDSetting.enFunc_Lottery);
        // Must be read before initGameInfo, because options_Add uses it to fill record for the 4D
        // entries.
        speace4D = PlayerPrefs.GetInt("Special4D");
        MonoSingleton<GlobalEventNotify>.GetInstance().register(GLOBAL_EVENT.CS_REVERT_SUBS_GAME, OnRevertGame);
        MonoSingleton<GlobalEventNotify>.GetInstance().register(GLOBAL_EVENT.CS_SUBS_SEND_BET_RETURN, OnCMD_Recver);
        MonoSingleton<GlobalEventNotify>.GetInstance().register(GLOBAL_EVENT.NET_SCENE_ENTER, OnEnterShopRootPage);

        initGameInfo();
    }

    private void OnDestroy()
    {
        // Unregisters only when a notifier instance already exists.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().unregister(GLOBAL_EVENT.CS_REVERT_SUBS_GAME, OnRevertGame);
            MonoSingleton<GlobalEventNotify>.GetInstance().unregister(GLOBAL_EVENT.CS_SUBS_SEND_BET_RETURN, OnCMD_Recver);
            MonoSingleton<GlobalEventNotify>.GetInstance().unregister(GLOBAL_EVENT.NET_SCENE_ENTER, OnEnterShopRootPage);
        }
        imageMask.GetComponent<Button>().onClick.RemoveListener(ProMaskCilick);
    }

    /// <summary>
    /// Maps a room type to a dropdown label and appends it to options with a matching record id.
    /// Types 3–14 get their own label. Any other type adds up to three 4D entries, all recorded
    /// with speace4D: "4D/3D/2D" (only when speace4D is 1 or 2), then the two KOMBINASI entries.
    /// The Contains check returns early once "4D/3D/2D" is in the list. With speace4D = 1, room
    /// types [1, 2] add three entries, not six.
    /// </summary>
    void options_Add(int num)
    {
        string game = " ";
        switch (num)
        {

            case 3:
                game = "COLOK JITU";
                break;
            case 4:
                game = "COLOK BEBAS";
                break;
            case 5:
                game = "COLOK BEBAS 2D";
                break;
            case 6:
                game = "COLOK NAGA";
                break;
            case 7:
                game = "SHIO";
                break;
            case 8:
                game = "TENGAH TEPI";
                break;
            case 9:
                game = "DASAR";
                break;
            case 10:
                game = "50-50";
                break;
            case 11:
                game = "SILANG HOMO";
                break;
            case 12:
                game = "KEMBANG KEMPIS";
                break;
            case 13:
                game = "KOMBINASI";
                break;
            case 14:
                game = "QUICK BET";
                break;
        }
        if (game == " " || (num == 1 && num == 2))
        {
            if (options.Contains("4D/3D/2D"))
            {
                return;
            }
            if (speace4D == 1)
            {
                options.Add("4D/3D/2D");
                record.Add(speace4D);
                Debug.Log("11111111111");
            }
            else if (speace4D == 2)
            {
                options.Add("4D/3D/2D");
                record.Add(speace4D);
                Debug.Log("222222222222");
            }
            options.Add("4D/3D/2D KOMBINASI");
            options.Add("2D KOMBINASI");
            record.Add(speace4D);
            record.Add(speace4D);
        }
        else if (game != " ")
        {
            options.Add(game);
            record.Add(num);
        }
    }

    /// <summary>
    /// Listener is added on enable and removed on disable, so toggling the object never stacks
    /// duplicate CloseGameShop handlers.
    /// </summary>
    private void OnEnable()
    {
        btnBack.GetComponent<Button>().onClick.AddListener(CloseGameShop);
    }

    private void OnDisable()
    {
        btnBack.GetComponent<Button>().onClick.RemoveListener(CloseGameShop);
    }

    // Update is called once per frame
    void Update()
    {
        // Polls the dropdown each frame instead of using an event. Code that sets dropDown.value
        // should also set currentItem to the same index, or this block will run a switch on the
        // next frame.
        if (currentItem != dropDown.value)
        {
            // The old item is hidden, cleared and the keypad retracted only when the new entry's
            // id differs, or when the current id is the 4D id. The new item is then activated
            // either way.
            if (curGameId != record[dropDown.value] || curGameId == speace4D)
            {
                allGame[currentItem].SetActive(false);
                allGame[currentItem].GetComponent<GameIDManager>().ClearAllNumber();
                PanelRetractAnim();
            }
            currentItem = dropDown.value;
            curGameId = record[dropDown.value];
            allGame[currentItem].SetActive(true);
        }
    }
    /// <summary>
    /// Slides the keypad up to y = 40 over 0.5 s, once per up state. The QUICK BET entry (index 0)
    /// also shows imgMask and switches the keypad to special 2D mode.
    /// </summary>
    public void PanelMaskAnim()
    {
        if (keyData != keysData.up)
        {
            keyData = keysData.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);
            if (currentItem == 0)
            {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().SetSpecial2D(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().SetSpecial2D(false);
            }
        }
    }
    /// <summary>
    /// Slides the keypad down to y = -195 over 0.5 s; it does nothing if the keypad is already
    /// down.
    /// </summary>
    public void PanelRetractAnim()
    {
        if (keyData != keysData.down)
        {
            keyData = keysData.down;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195, 0.5f);
        }
    }

    /// <summary>
    /// Back button: clears and hides the current game, retracts the keypad, and swaps gamePage for
    /// the small lottery page.
    /// </summary>
    private void CloseGameShop()
    {
        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().ClearAllNumber();
        PanelRetractAnim();
        smallGamePage.gameObject.SetActive(true);
        gamePage.SetActive(false);
    }

    /// <summary>
    /// Serializes a fresh CS_SUBS_SEND_BET to JSON and sends it as game message "40" with
    /// sub-command 1, after requesting the loading page.
    /// </summary>
    private void OnSubmit()
    {
        LotteryProto.CS_SUBS_SEND_BET cs = new LotteryProto.CS_SUBS_SEND_BET();
        string param = JsonUtility.ToJson(cs);
        UtilityPlugin.GetUIPublicPage(UtilityPlugin.EnUIPublicPageType.enPublicLoading, false);
        UtilityPlugin.RMCNotifyServerWithData(enMSGID.CMD_GAME_MESSAGE, "40", 1, param);
    }

    /// <summary>
    /// Creates one instance per record entry under gameMiddle. Ids above 2 use AllGame[id]. Ids of
    /// 2 or less use AllGame[i - 1], so the 4D entries at dropdown positions 1, 2, 3 get prefabs 0,
    /// 1, 2. Position 0 is QUICK BET (id 14), so it never reaches that branch.
    /// </summary>
    void CreateMoreGame()
    {
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                gameItem = Instantiate(AllGame[i - 1], gameMiddle);
            }
            else
            {
                gameItem = Instantiate(AllGame[record[i]], gameMiddle);
            }
            // Fixed local placement and unit scale, so each prefab sits at the same spot whatever
            // its own transform held.
            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45f);
            gameItem.transform.localScale = new Vector3(1f, 1f, 1f);
            allGame.Add(gameItem);
            gameItem.SetActive(false);
            // Only instances with a GameIDManager learn their game type, but later code calls
            // GetComponent<GameIDManager>() on every item without a check.
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().SetGameType(record[i]);
            }
        }
    }

    /// <summary>
    /// Scene-enter handler. It skips the rebuild only on a reconnect whose nonzero logicSeq equals
    /// the stored one; every other case reloads through initGameInfo.
    /// </summary>
    private void OnEnterShopRootPage(int nCode, object objDatan)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body _result = MonoSingleton<LobbyManager>.GetInstance().GetRoomEnterResult();
        if (_result == null)
        {
            return;
        }

        ClientProto.FixRoomInfo _para = _result.roomInfo;

        gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(_para.fixRoomPrivate);

        if (_result.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        Debug.Log("断线重连+++++++++++++");
        initGameInfo();
    }

    /// <summary>
    /// 读取当前服务器的配置信息
    /// </summary>
    void initGameInfo()
    {
        // With no room-enter result, nothing is rebuilt and the previous state stays.
        ClientProto.SC_CMD_ROOM_ENTER_body _result = MonoSingleton<LobbyManager>.GetInstance().GetRoomEnterResult();

        if (_result != null)
        {
            if (_result.isReconnect)
            {
                GameObject itemUI = UtilityPlugin.GetUIPublicPage(UtilityPlugin.EnUIPublicPageType.enPublicTips, false);
                if (itemUI != null)
                {
                    UITipsPage tipPage = itemUI.GetComponent<UITipsPage>();
                    if (tipPage != null)
                    {
                        tipPage.ShowDefindTips(MonoSingleton<LocManager>.GetInstance().GetString(Loc.KEY_GAME4_REVERT_OVER), 1f);
                    }
                }
            }

            // Status JSON comes from roomInfo.fixRoomPrivate. It supplies the sequence, country
            // and room list that the odds helpers read later.
            gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(_result.roomInfo.fixRoomPrivate);

            mLogicSeq = gameStatus.logicSeq;

            curCountryId = gameStatus.countryType;
            myCoin.text = UtilityUIHelper.GetMoneyString(MonoSingleton<LoginManager>.GetInstance().ExportPlayerData().coin);
            myName.text = MonoSingleton<LoginManager>.GetInstance().ExportPlayerData().name;

            for (int i = 0; i < allGame.Count; i++)
            {
                Destroy(allGame[i]);
            }
            // Destroy removes the objects only at the end of the frame, but clearing the lists
            // here drops their references at once, so indices start fresh.
            allGame.Clear();
            options.Clear();
            record.Clear();
            dropDown.ClearOptions();

            // QUICK BET is added first, so it is always index 0; PanelMaskAnim and the shared-room
            // init below depend on that.
            options_Add(14);
            for (int i = 0; i < gameStatus.roomLists.Length; i++)
            {
                options_Add(gameStatus.roomLists[i].roomType);
            }


            CreateMoreGame();
            dropDown.AddOptions(options);
            // Keeps the previous selection if it still exists after the rebuild, otherwise falls
            // back to 0. Setting dropDown.value to the same index keeps Update from treating it as
            // a switch.
            if (currentItem >= allGame.Count)
            {
                currentItem = 0;
            }
            dropDown.value = currentItem;
            // The selected item is shown only if the game page is already open.
            allGame[currentItem].SetActive(gamePage.activeSelf);
            for (int i = 0; i < allGame.Count; i++)
            {
                allGame[i].GetComponent<GameIDManager>().SetTxtValue(gameStatus.countryType, gameStatus.gameUniqueId, gameStatus.dateStr);

                for (int j = 0; j < gameStatus.roomLists.Length; j++)
                {
                    // Each item takes the first room whose type matches its curRoomType.
                    if (allGame[i].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[j].roomType)
                    {
                        allGame[i].GetComponent<GameIDManager>().initData(gameStatus.roomLists[j]);

                        // Rooms of type 8, 9, 10, 11 and 12 also initialize item 0 (QUICK BET), so
                        // that item receives initData once for each such room, in room-list order.
                        if (gameStatus.roomLists[j].roomType== 10|| gameStatus.roomLists[j].roomType == 8 || gameStatus.roomLists[j].roomType == 9 || gameStatus.roomLists[j].roomType == 11|| gameStatus.roomLists[j].roomType == 12)
                        {
                            allGame[0].GetComponent<GameIDManager>().initData(gameStatus.roomLists[j]);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the overlay that RandomNumber opens and tells the current item to close its option
    /// history.
    /// </summary>
    private void ProMaskCilick()
    {
        imageMask.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().OnCloseOptionHistory();
    }




    /// <summary>
    /// 是否需要回档处理
    /// </summary>
    /// <param name="iSeq"></param>
    /// <returns></returns>
    private bool ProcessNeedRevertGame(int iSeq)
    {
        Debug.LogError("ISEQ:" + iSeq + ":" + mLogicSeq);

        // Accepts iSeq when it is 0 to 2 ahead of the stored sequence. For example, with mLogicSeq
        // = 5, values 5, 6 and 7 are accepted and stored; 4 or 8 start a revert, scheduled 2 s
        // from now.
        if (mLogicSeq != iSeq && mLogicSeq != iSeq - 1 && mLogicSeq != iSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + iSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            GameRevertHelper.SetRevertTime(Time.realtimeSinceStartup + 2);
            GameRevertHelper.ProcessGameRevert();
            return true;
        }
        mLogicSeq = iSeq;
        return false;
    }
    //点击下注返回信息处理
    private void OnSCSendbetHistory(LotteryProto.SC_SUBS_SEND_BET _result)
    {
        // On success the current item's entered numbers are cleared before the bet result page is
        // shown on the top layer.
        if(_result.isOk)
        {
            allGame[currentItem].GetComponent<GameIDManager>().ClearAllNumber();
            GameObject itemUI = UtilityPlugin.ShowUIPublicPage(UtilityPlugin.EnUIPublicPageType.enPublicBet, UIPublicLayer.Top);
            if (itemUI != null)
            {
                UILotteryDetailsPage tipPage = itemUI.GetComponent<UILotteryDetailsPage>();
                if (tipPage != null)
                {
                    tipPage.SuccessBet(_result);
                }
            }
        }
        else
        {
            Debug.LogError("当前接收的错误信息为：" + _result.error);
            // Errors go through UIGame40Root's instance, not this class.
            UIGame40Root.GetInstance().ShowErrorTips(_result.error);
            
        }
      
    }

    private void OnBackLobby(LotteryProto.SC_SUBS_ROOM_BACKLOBBY _result)
    {
        if (!_result.result)
        {
            Debug.LogError("当前无法退出退出房间" + _result);
        }
        else if (MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(_result.levelPlayerId) == 0)
        {
            // Jetton values at or below -999999999 are not applied to the coin balance.
            if (_result.jetton > -999999999L)
            {
                MonoSingleton<LoginManager>.GetInstance().UpdateCoin(_result.jetton);
            }
            if (StateMachineManager.GetCurrentStateName() == "CStateGame")
            {
                StateMachineManager.ChangeState("CStateHome", false);
                // Back reason is reset first, so a stale reason never carries over. A numeric
                // reason is looked up as a Loc key; any other non-"0" text is used as-is.
                MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(_result.reason) && _result.reason != "0")
                {
                    int reasonCode = 0;
                    if (int.TryParse(_result.reason, out reasonCode))
                    {
                        MonoSingleton<LobbyManager>.GetInstance().SetBackReason(MonoSingleton<LocManager>.GetInstance().GetString((Loc)reasonCode));
                    }
                    else
                    {
                        MonoSingleton<LobbyManager>.GetInstance().SetBackReason(_result.reason);
                    }
                }
                Debug.LogError("backReason444:" + MonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
            }
        }
    }

    /// <summary>
    /// Runs in two passes. Cmd 1 is first checked with ProcessNeedRevertGame; if that starts a
    /// revert, the message is dropped. Otherwise cmd 1 goes to the bet-result handler and cmd 12 to
    /// the back-lobby handler. Cmd 12 skips the sequence check, and other cmds are ignored.
    /// </summary>
    private void OnCMD_Recver(int nCode, object objData)
    {
        SubsGameMessage message = (SubsGameMessage)objData;
        bool isProc = false;
        Debug.Log("显示当前的CMD" + message.cmd);
        switch (message.cmd)
        {
            case 1:
                isProc = ProcessNeedRevertGame(message.sendBet.logicSeq);
                break;
            case 12:
                break;
        }
        if (isProc)
        {
            return;
        }
        switch (message.cmd)
        {
            case 1:
                OnSCSendbetHistory(message.sendBet);
                break;
            case 12:
                OnBackLobby(message.backLobby);
                break;
        }
    }

    //回档的处理
    private void OnRevertGame(int nCode, object objData)
    {
        initGameInfo();
    }

    /// <summary>
    /// This method and the input methods below act on whichever item currentItem points at.
    /// </summary>
    public void SubmitAllBet()
    {
        Debug.Log("提交 所有押注");
        allGame[currentItem].GetComponent<GameIDManager>().SubmitAllBet();
    }

    public void DeleteNumber()
    {
        allGame[currentItem].GetComponent<GameIDManager>().DeleteNumber();
    }

    public void ClearKeys()
    {
        keysObj.GetComponent<UIGame40Keys>().ClearKeys();
    }

    public void OnChooseBet(int index)
    {
        allGame[currentItem].GetComponent<GameIDManager>().ChooseBet(index);
    }

    public void SetAllSelect(bool isSelect)
    {
        allGame[currentItem].GetComponent<GameIDManager>().SetAllSelect(isSelect);
    }

    /// <summary>
    /// Opens the mask overlay, then seeds System.Random with the first four bytes of a new GUID.
    /// Next(0, 9) excludes the upper bound, so the number passed on is 0 to 8.
    /// </summary>
    public void RandomNumber()
    {
        imageMask.gameObject.SetActive(true);
        byte[] buffer = Guid.NewGuid().ToByteArray();
        int number = BitConverter.ToInt32(buffer, 0);
        System.Random random = new System.Random(number);
        number = random.Next(0, 9);
        allGame[currentItem].GetComponent<GameIDManager>().SetRandomNumber(number);
    }

    public void OnKeyClick(int key)
    {
        // btnData decides whether a key press is typed into the number field or the bet field.
        if (btnData == betData.num)
        {
            allGame[currentItem].GetComponent<GameIDManager>().InputNumber(key);
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().InputBet(key);
        }
    }

    /// <summary>
    /// Ids below 3 map to the 4D id with a fallback index of 1. The first record entry with a
    /// matching id then sets both dropDown.value and currentItem, so Update sees no change. If
    /// nothing matches, currentItem stays as it was. For example, with speace4D = 1, OpenGame(2)
    /// selects index 1.
    /// </summary>
    public void OpenGame(int gameId)
    {
        if (gameId < 3)
        {
            currentItem = 1;
            curGameId = speace4D;
        }
        else
        {
            curGameId = gameId;
        }
        for (int i = 0; i < record.Count; i++)
        {
            if (curGameId == record[i])
            {
                dropDown.value = i;
                currentItem = i;
                break;
            }
        }
        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// Walks the current game's room, then the betType entry, then the detail whose specalNum
    /// matches, and scales by 1/10000 (95000 → 9.5). It returns 0 if any level has no match.
    /// </summary>
    public double GetSpecialOdds(int betType, string specialNum)
    {
        double odds = 0d;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].specailOdds[j].betType)
                    {
                        for (int k = 0; k < gameStatus.roomLists[i].specailOdds[j].detail.Length; k++)
                        {
                            if (specialNum == gameStatus.roomLists[i].specailOdds[j].detail[k].specalNum)
                            {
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

    /// <summary>
    /// Arithmetic is done in int, then converted to double. A negative rate gives money × (rate +
    /// 1) − discount; any other rate gives money − discount, e.g. 100 and 30 → 70. Money of 0 or
    /// less returns 0.
    /// </summary>
    public double GetRealMoney(int money, int rate, int discount)
    {
        if (money <= 0)
        {
            return 0d;
        }
        double realMoney = 0d;
        if (rate < 0)
        {
            realMoney = money * rate + money - discount;
        }
        else
        {
            realMoney = money - discount;
        }
        return realMoney;
    }

    /// <summary>
    /// betType is only range-checked and does not affect the result. The loop does not break, so
    /// the last room matching curGameId wins. Example: money 1000, disc_normal 2500, rate 1 → 1000
    /// × 0.25 = 250.
    /// </summary>
    public double GetDiscount(int betType, int money, int rate = 1)
    {
        if (betType <= 0 || money <= 0)
        {
            Debug.Log("钱数或者类型不正确");
            return 0d;
        }
        double discount = 0d;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                if (rate < 0)
                {
                    discount = (money * rate + money) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
                else
                {
                    discount = money * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
            }
        }
        return discount;
    }

    /// <summary>
    /// Returns a new roomOdds if curGameId or betType has no match; the search stops at the first
    /// room with the current id.
    /// </summary>
    public LotteryProto.roomOdds GetOdds(int betType)
    {
        LotteryProto.roomOdds odds = new LotteryProto.roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].odds[j].betType)
                    {
                        odds = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return odds;
    }

    public void ShowTips(string tips)
    {
        GameObject itemUI = UtilityPlugin.GetUIPublicPage(UtilityPlugin.EnUIPublicPageType.enPublicTips, false);
        if (itemUI != null)
        {
            UITipsPage tipPage = itemUI.GetComponent<UITipsPage>();
            if (tipPage != null)
            {
                tipPage.ShowDefindTips(tips, 1f);
            }
        }
    }
}
