/*
 * Drives the table screen of a two-dice banker game. It listens to global events for seating,
 * stand-ups, reconnects and a game-message channel, and routes each game message by its cmd code
 * to a handler once a sequence check passes. RefreshRoom builds the screen from the room-enter
 * snapshot: it lays out the seats, restores this player's seat and replays the current phase. Live
 * messages then update the seat views in curTableS, the shared countdown index and the bet
 * bookkeeping. Update runs both countdowns and the dice input: OnDealing shows large dice, a
 * swipe, shake or timeout flips them, and a later tap, click or shake sends a pause request whose
 * reply, OnSendHandCard, sets the shown points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;


public partial class UIGame8Root : MonoBehaviour {
    [SerializeField]
    private Text tableNum;//桌子号

    [SerializeField]
    private Text minStakes;
    [SerializeField]
    private Text maxStakes;

    [SerializeField]
    private Text pGameNum;//此局游戏的局数
    [SerializeField]
    private Text myStakes;//我的押注
    [SerializeField]
    private Text tableNum_v;//桌子号
    [SerializeField]
    private Text minStakes_v;
    [SerializeField]
    private Text maxStakes_v;
    [SerializeField]
    private Button renRoom;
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
    /// <summary>
    /// Result icons for the short history strips. ShowShortHistory uses slot 0 for not-played
    /// rounds, 1 for enWinShort_bandarPlayerWin, 2 for bandar wins and 3 for player wins.
    /// </summary>
    [SerializeField]
    private Sprite[] hisRecord;

    /// <summary>
    /// Digit sprites for the betting countdown, indexed directly by index. They must cover 0
    /// through 9, the largest value that the caps in OnGameStart, ShowGameStatus and RefreshRoom
    /// allow.
    /// </summary>
    [SerializeField]
    private Sprite[] times;
    /// <summary>
    /// Digit sprites for the dealing countdown. UpdateDealCountdown indexes them by single digits
    /// and splits two-digit values into tens and ones.
    /// </summary>
    [SerializeField]
    private Sprite[] CD;
    [SerializeField]
    private Image TimeCD;

    [SerializeField]
    private Sprite Sieves;
    [SerializeField]
    private GameObject table8;

    /// <summary>
    /// Seat views for the table. SetupTable assigns this same array to curTableS for both five- and
    /// eight-seat rooms, and OnGameStart clears the bandar mark on eight of its entries.
    /// </summary>
    [SerializeField]
    private UIGame8Player[] tab8;
    /// <summary>
    /// Hint images chosen by ShowTipImage. UpdateWaitTips uses slots 0 and 1, and OnStopBet shows
    /// slot 2 whenever a bandar seat exists.
    /// </summary>
    [SerializeField]
    private Sprite[] Tips;
    [SerializeField]
    private GameObject timePg;
    [SerializeField]
    private GameObject timePgMid;

    /// <summary>
    /// Button background sprites shared by the lobby, stand-up and auto-rebet buttons. Slot 0 pairs
    /// with grey text (0.3804) for disabled, slot 1 with light text (0.651) for the idle look, and
    /// slot 2 with dark text (0.165) once a request is confirmed.
    /// </summary>
    [SerializeField]
    private Sprite[] btnDelay;
    /// <summary>
    /// Holds the large two-dice animation under its Anima child. Its two dice animators read an
    /// integer Point parameter, which is set to 7 before results arrive and to the dealt values
    /// afterwards.
    /// </summary>
    [SerializeField]
    private GameObject tableSieveAni;
    [SerializeField]
    private GameObject contentHis;
    [SerializeField]
    private GameObject contentHis_v;
    [SerializeField]
    private GameObject ImgWin;
    [SerializeField]
    private GameObject TipsImg;
    [SerializeField]
    private GameObject TipsTime;
    [SerializeField]
    private UIBandarLiveStream m_LiveStream;

    //单个筛子界面是否显示
    [SerializeField]
    private Button showDice;
    /// <summary>
    /// Eye-button sprites: slot 0 while diceShow is on, slot 1 while it is off.
    /// </summary>
    [SerializeField]
    private Sprite[] See;
    /// <summary>
    /// When false, OnDealing skips the large dice and the shake-to-flip flow, and only the per-seat
    /// dice are shown. OnShowDiceClick toggles it.
    /// </summary>
    private bool diceShow = true;
    /// <summary>
    /// Last accepted server sequence number. IsStaleMessage advances it and sets it to -1 on a gap,
    /// and RefreshRoom reloads it from the room snapshot.
    /// </summary>
    private int mLogicSeq;

    [SerializeField]
    private UIGameWhirlManager mWhirlMgScp;

    //房间坐下的人数

    private List<int> tablePeople = new List<int>();
    /// <summary>
    /// Seats whose bet has already been shown during the current betting phase, filled by
    /// OnGameStart and OnSendBet. OnStopBet uses it to choose the last showAddMoney argument and
    /// then clears it. tablePeople, declared just above, holds the zero-based occupied seat numbers
    /// without duplicates.
    /// </summary>
    private List<int> betPeople = new List<int>();

    /// <summary>
    /// The active seat views, indexed by the zero-based chair id from server messages. SetupTable
    /// assigns it, so every handler that indexes it depends on RefreshRoom having run first.
    /// </summary>
    private UIGame8Player[] curTableS;

    //游戏是否开始
    private bool gameStar;



    [SerializeField]
    public GameObject mHistoryObj;

    [SerializeField]
    private Button SHSwitch;


    /// <summary>
    /// Remaining seconds, shared by the betting countdown (UpdateBetCountdown) and the dealing
    /// countdown (UpdateDealCountdown). Whichever handler ran last sets it, and both reset it to 9
    /// once it drops below zero. ShowBetPanelDelayed and ShowGameStatus also pass it to the stake
    /// buttons as the time left.
    /// </summary>
    public int index = 9;
    /// <summary>
    /// One-second accumulator advanced by UpdateBetCountdown, by the swipe-wait branch of Update
    /// and by CheckDicePause. Each of them resets it, so they share one timer whenever more than
    /// one is active in a frame.
    /// </summary>
    private float time;
    /// <summary>
    /// Separate accumulator used only by UpdateDealCountdown, so the dealing countdown is not
    /// affected by resets of time.
    /// </summary>
    private float timeCD;
    /// <summary>
    /// Chips the local player has on the table. Sit-down, seat restore and compare results set it,
    /// and it is subtracted from account coin for the myStakes label.
    /// </summary>
    private long tableMoney;
    //是否自动续投
    private bool sameGameBet;
    private bool breakRoom;

    //房间最低最高下注
    private int minCoin;
    private int maxCoin;

    //庄家上庄的钱
    private int banderBuy;
    private int roomId1;
    //能坐下的最大桌位
    private int curMaxTable;

    //自己是否在坐位上
    private bool isSite;
    //自己是否可以玩游戏
    private bool isPlay;

    //玩家自己所在的桌子号
    private int myChair = -1;

    //庄家自己所在的桌子号
    private int bandarId = -1;
    /// <summary>
    /// UpdateWaitTips sets it to true once two or more seats hold chips and a bandar exists. While
    /// it is true, IsBelowBandarBuyIn returns false.
    /// </summary>
    private bool roomPlya;

    //筛子动画的状态
    private bool bigSieves;
    //筛子是否可以翻动
    private bool bigSievesTrun;

    //倒计时计时器
    private bool tipsCD;

    //手机摇科获取筛子的值
    private bool bigDiceStop;

    /// <summary>
    /// Alternates the Escape handling while seated: the first press sends stand-up and the next
    /// sends back-to-lobby.
    /// </summary>
    private bool btnState;
    /// <summary>
    /// Tracks the layout chosen by OnScreenSwitchClick; it is true after switching to
    /// VerticalScreen.
    /// </summary>
    private bool isShu;
    /// <summary>
    /// Current phase as this client sees it. ShowBetPanelDelayed opens the stake buttons only if
    /// this is still the bet state after its one-second wait, and OnStopBet overwrites it from the
    /// server.
    /// </summary>
    private BandarGameState gameState;
    /// <summary>
    /// Set by each Awake, so the last instance to wake is the one GetInstance returns.
    /// </summary>
    private static UIGame8Root _instance;

    private void Awake() {
        _instance = this;
    }

    /// <summary>
    /// Opens the shared tips page with a message, and does nothing if the page or its UITipsPage
    /// component cannot be obtained.
    /// </summary>
    public void ShowTips(string message) {

        GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath());
        if (tipsObj != null) {
            UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
            if (tipsPage != null) {

                tipsPage.OpenTipsPage(message);


            }


        }
    }


    /// <summary>
    /// 最后的结果要显示在自己的筛子上
    /// </summary>
    /// <param name="chairs"></param>

    private void ShowMyDice(DaduProto.ChairStatus[] chairs = null) {
        // Applies only when this client is seated and playing. Both large dice get Point 7 first,
        // then the loop overwrites them with this seat's cardList values. Otherwise the large dice
        // are hidden and chairs is never read.
        if (myChair != -1 && isPlay) {
            tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", 7);
            tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", 7);

            Debug.Log("我在游戏中显示我的筛子");

        } else {
            tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);

            return;
        }
        // chairs must be non-null on this path. If this seat's cardList is empty, the method
        // returns with Point left at 7, and a non-empty list needs at least two entries.
        for (int i = 0; i < chairs.Length; i++) {
            if (myChair == chairs[i].charId) {
                if (chairs[i].cardList.Length <= 0) {
                    Debug.Log("当前玩家筛子没有值");
                    return;
                }

                tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", chairs[i].cardList[0]);
                tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", chairs[i].cardList[1]);



            }
        }
    }

    /// <summary>
    /// True gives the back-to-lobby button the slot 2 sprite with dark text, and false restores
    /// slot 1 with light text. RefreshMySeatState feeds it the snapshot's willLobby flag.
    /// </summary>
    private void SetLobbyButtonState(bool active) {
        if (active) {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f);
        } else {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
        }


    }


    /// <summary>
    /// Settles a round from the comparison result. Each player with a positive winJetton gets a
    /// winning chip flight; every other player gets a losing flight that passes winJetton as the
    /// amount. For the local player, tableMoney and account coin are taken from totalJetton and
    /// allPacketJetton.
    /// </summary>
    private void OnCompareResult(DaduProto.SC_SUBS_COMP_CARDS_RES result) {

        Debug.Log("进入筛子比较页面");
        Debug.Log("当前的玩家数量为" + result.AllPlayerCmpRes.Length);
        if (result.AllPlayerCmpRes.Length > 0) {

            foreach (DaduProto.CmpPlayer player in result.AllPlayerCmpRes) {
                Debug.Log("座位号为" + player.CharId + "得的人当前下了多少注" + player.bet + "当前赢得钱" + player.winJetton + "当前输的钱?" + player.feeJetton + "当前拿上桌子的筹码" + player.totalJetton);
                if (player.winJetton > 0) {
                    curTableS[player.CharId].playFlyEffect(true, player.winJetton, 0, player.totalJetton, player.bet);
                    if (player.playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) {
                        ImgWin.SetActive(true);

                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_WIN));

                        tableMoney = player.totalJetton;

                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(player.allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + player.allPacketJetton);
                        // A winning local player skips the hole-card display below, so that seat's
                        // dice are not redrawn here.
                        continue;
                    } else {
                        // Other winners get the seat win mark, while the local winner gets ImgWin
                        // and the win sound instead.
                        curTableS[player.CharId].SetWinOrLoss(true);
                    }

                } else {
                    curTableS[player.CharId].SetWinOrLoss(false);
                    curTableS[player.CharId].playFlyEffect(false, 0, player.winJetton, player.totalJetton, player.bet);
                    if (player.playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) {
                        tableMoney = player.totalJetton;

                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(player.allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + player.allPacketJetton);
                    }

                }
                // Draws the seat dice stopped at both hole values, so a non-empty holeCards needs
                // at least two entries.
                if (player.holeCards.Length > 0) {

                    curTableS[player.CharId].ShowSieveAmination(false, player.holeCards[0], player.holeCards[1]);


                }
            }

            // Checks only the first player's hole cards; an empty list there is reported with the
            // network-problem tip.
            if (result.AllPlayerCmpRes[0].holeCards.Length <= 0) {

                Debug.Log("没收到筛子的值");
                GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath());
                if (tipsObj != null) {
                    UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                    if (tipsPage != null) {

                        tipsPage.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_NETPROBLEM));


                    }
                }
            }


        }

        // The large dice are hidden at once. The seat results stay up for 5.5 seconds before
        // HideExtraUi clears them, and OnGameStart or RefreshRoom cancels that delay if either
        // runs sooner.
        tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);
        StartCoroutine(HideExtraUiDelayed(5.5f));

    }

    /// <summary>
    /// Returns true only when this client has no seat, roomPlya is false, at most one seat is left
    /// (tablePeople.Count &gt;= curMaxTable - 1) and coin is below banderBuy. Example: with
    /// curMaxTable 8, 7 seated, banderBuy 1000 and coin 600 it returns true; with only 6 seated it
    /// returns false.
    /// </summary>
    public bool IsBelowBandarBuyIn(long coin) {
        if (myChair != -1 || roomPlya) {
            return false;
        }

        if (tablePeople.Count >= curMaxTable - 1) {
            if (coin < banderBuy) {
                return true;

            }
        }

        return false;
    }

    /// <summary>
    /// Starts the live stream and the looping background sound and marks the lobby function. It
    /// then subscribes the five global event handlers that OnDestroy removes, and finally builds
    /// the table from the room snapshot.
    /// </summary>
    public void MyStart() {
        m_LiveStream.MyStart();
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_BG), true);

        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_BanderDaDu);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, OnBetMessage);//下注协议
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);  //接收游戏状态

        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(12, OnSitDown);  //成功坐下

        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, OnStandUp);//成功站起


        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, OnReconnect);//重连

        // The lobby button starts in the same idle look that SetLobbyButtonState(false) gives.
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
        RefreshRoom();
    }


    /// <summary>
    /// Activates the history object before calling Open on its UIGame8History component.
    /// </summary>
    private void OnHistoryClick() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame8History>().Open();
    }
    /// <summary>
    /// Compares seat against each stored zero-based seat plus one, so seat is read as one-based:
    /// with tablePeople holding 2, IsSeatTaken(3) returns true. A seat equal to myChair, a negative
    /// seat or a null list returns false.
    /// </summary>
    public bool IsSeatTaken(int seat) {

        if (seat == myChair) {
            return false;
        }

        if (seat < 0) {
            return false;
        }

        if (tablePeople == null) {
            return false;
        }
        for (int i = 0; i < tablePeople.Count; i++) {
            if (tablePeople[i] + 1 == seat && tablePeople[i] + 1 > 0) {
                return true;
            }

        }
        return false;

    }

    /// <summary>
    /// Second step of the shake flow that OnDealing starts. It waits until Update sets
    /// bigSievesTrun through a swipe, a shake or the two-second timeout. It then ends that input
    /// branch, sets Point 7 on both large dice and sets bigDiceStop, which hands input over to
    /// CheckDicePause.
    /// </summary>
    IEnumerator WaitDiceFlip() {



        yield return new WaitUntil(() => bigSievesTrun == true);
        Debug.Log("进入筛子转动");
        bigSieves = false;
        bigSievesTrun = false;
        tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", 7);
        tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", 7);
        bigDiceStop = true;





    }

    private void ShowTipImage(bool show, int tipIndex = 0) {

        // The sprite is replaced even when the image is being hidden, so tipIndex must stay within
        // Tips on every call.
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[tipIndex];
        TipsImg.SetActive(show);

    }

    /// <summary>
    /// Fills at most the first nine icons in both the horizontal and vertical strips. Icons beyond
    /// records.Length are left as they were, and an unlisted enum value activates its icon without
    /// changing the sprite. Both containers need at least that many children.
    /// </summary>
    private void ShowShortHistory(BandarWinShort[] records) {
        int count = 0;
        if (records.Length >= 9) {
            count = 9;
        } else {
            count = records.Length;
        }
        for (int i = 0; i < count; i++) {
            contentHis.transform.GetChild(i).gameObject.SetActive(true);
            contentHis_v.transform.GetChild(i).gameObject.SetActive(true);
            switch (records[i]) {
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

    /// <summary>
    /// While bigDiceStop is set, sends a pause request in three cases. These are a mouse press held
    /// more than one second after the last send, any new touch, or a shake with sqrMagnitude above
    /// 8 (about 2.8 g) more than 0.6 seconds after the last send. Each send resets time, so a held
    /// button repeats about once a second.
    /// </summary>
    private void CheckDicePause() {
        if (bigDiceStop) {
            time += Time.deltaTime;


            if (time > 1) {
                if (Input.GetMouseButton(0)) {
                    SendDicePause();
                    time = 0;
                }
            }

            if (Input.touchCount >= 1) {
                if (Input.touches[0].phase == TouchPhase.Began) {
                    SendDicePause();
                    time = 0;
                }
            }

            if (time > 0.6f) {
                if (Input.acceleration.sqrMagnitude > 8) {
                    SendDicePause();
                    time = 0;
                    Handheld.Vibrate();

                }
            }



        }


    }


    /// <summary>
    /// 接收发牌消息
    /// </summary>
    private void OnSendHandCard(DaduProto.SC_SUBS_SEND_HAND_CARD card) {

        // Handles one seat's dealt dice. The bandar hint and both bet timers are hidden, the
        // seat's dice animate to the two values, and the own-dice sound plays for the local seat.
        // A non-empty cardList must hold two entries.
        Debug.Log("开始接收筛子的值并停止动画");
        if (bandarId != -1) {
            ShowTipImage(false);
        }


        timePg.SetActive(false);
        timePgMid.SetActive(false);

        if (card.cardList.Length > 0) {
            Debug.Log("当前座椅位置为" + card.charId + "当前筛子一值为" + card.cardList[0] + "二值为" + card.cardList[1]);
            curTableS[card.charId].ShowSieveAmination(true, card.cardList[0], card.cardList[1]);
            if (card.charId == myChair) {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_PLAYRSELF));
            }
        } else {
            Debug.Log("+++++++++++++++++筛子没收到值");
        }


        #region 手摇筛子

        //如果当前是翻筛子玩家
        if (myChair == card.charId && isPlay && card.cardList.Length > 0) {
            // Clearing bigDiceStop stops CheckDicePause from sending further pauses. The large
            // dice then take the dealt values and are hidden 4.1 seconds later.
            bigDiceStop = false;
            time = 0;

            Debug.Log("当前我的座位号为" + myChair);
            Debug.Log("左边筛子数为" + card.cardList[0]);
            #region  点数
            tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", card.cardList[0]);
            tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", card.cardList[1]);
            #endregion


            StartCoroutine(HideDiceAnimDelayed());
        }

        #endregion
    }


    /// <summary>
    /// Hides the large dice 4.1 seconds after the dealt points are set. A StopAllCoroutines call
    /// from OnGameStart or RefreshRoom cancels it.
    /// </summary>
    private IEnumerator HideDiceAnimDelayed() {
        yield return new WaitForSeconds(4.1f);

        tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);

    }

    /// <summary>
    /// Sends the auto-rebet request as code 3 with a zero-bet payload. The net tip opened here
    /// stays up until OnWillSameGame, dispatched from cmd 3, closes it for this seat.
    /// </summary>
    private void OnSameGameClick() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        string json = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET() {
            betCount = 0
        });

        UIManager.OpenBundlePage(UIManager.NetTipsPage, SharedKeys.BandarBundle);

        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "8", 3, json);

    }

    /// <summary>
    /// Maps a room type to its localized tab text; any other value gives an empty string.
    /// </summary>
    private string GetRoomTypeName(enRoomType roomType) {
        string name = string.Empty;
        switch (roomType) {
            case enRoomType.enRoomType_Smallest:
                name = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case enRoomType.enRoomType_Small:
                name = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case enRoomType.enRoomType_Medium:
                name = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case enRoomType.enRoomType_Large:
                name = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_LARGE);
                break;
            case enRoomType.enRoomType_VIP:
                name = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return name;
    }
    private IEnumerator HideExtraUiDelayed(float delay) {
        yield return new WaitForSeconds(delay);
        HideExtraUi();
    }

    /// <summary>
    /// Handles a stand-up notice for any seat once the sequence check passes. The seat is removed
    /// from tablePeople and its view is cleared. If the name on that seat matches this account,
    /// myChair and isSite are reset, the seat buttons are disabled and the stakes page closes.
    /// </summary>
    private void OnStandUp(int eventId, object data) {
        Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
        int lobbyChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();


        StandUpNotify standUpMsg = (StandUpNotify)data;
        if (IsStaleMessage(standUpMsg.body.logicSeq)) {
            return;
        }
        int seat = standUpMsg.chairId;

        AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        curTableS[seat].SetShowGrey(false);
        if (tablePeople.Contains(seat)) {
            tablePeople.Remove(seat);
        }


        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + seat);
        // The local player is recognised by display name, not by id, and this check must run
        // before ClearChairData below empties the seat.
        if (account.name == curTableS[seat].PlayerName) {
            Debug.Log("我站起来了++++++++++++++++++++");


            myChair = -1;
            Debug.Log("当前我的钱为" + account.coin);
            Debug.Log("当前桌子上的钱为" + tableMoney);
            myStakes.text = MoneyFormat.Format(account.coin);

            SetSeatButtonsEnabled(false);
            UIManager.ClosePage(UIManager.BandarStakes);

            isSite = false;

        } else {
            Debug.Log("别人站起来了++++++++++++++++++++");
        }


        Debug.Log("座位号为" + seat);
        curTableS[seat].ClearChairData(string.Empty, seat);

        // Sit buttons and wait hints are recomputed from the updated tablePeople.
        SetSitButtons(isSite);

        UpdateWaitTips();

        // A non-empty reason for the lobby's own chair is parsed as an integer, and values above
        // zero are shown as the localized text with that LanguageId.
        if (standUpMsg.body.reason != null && standUpMsg.body.reason.Length > 0 && standUpMsg.body.chair == lobbyChair) {
            if (int.Parse(standUpMsg.body.reason) > 0) {
                Debug.Log("坐不下去的原因" + standUpMsg.body.reason);

                ShowTips(MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)int.Parse(standUpMsg.body.reason)));
            }
        }


    }


    /// <summary>
    /// Server reply to the auto-rebet request, applied only for the local seat. It closes the net
    /// tip and sets the button look and sameGameBet; OnGameStart reads sameGameBet to skip the bet
    /// panel.
    /// </summary>
    private void OnWillSameGame(DaduProto.SC_SUBS_WILL_SAME_GAME msg) {
        if (msg.iCharId == myChair) {
            UIManager.ClosePage(UIManager.NetTipsPage);
            Debug.Log("当前自动下注的状态为");
            if (msg.willSameGame) {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f);
                sameGameBet = true;
            } else {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
                sameGameBet = false;
            }
        }
    }


    /// <summary>
    /// Same look mapping as SetLobbyButtonState, applied to the auto-rebet button;
    /// RefreshMySeatState feeds it the snapshot's willSameGame flag.
    /// </summary>
    private void SetSameGameButtonState(bool active) {
        if (active) {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f);
        } else {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
        }


    }

    #region 倒计时显示

    /// <summary>
    /// Shows or hides both timer panels according to gameStar.
    /// </summary>
    public void ShowBetCountdown() {

        timePgMid.SetActive(gameStar);
        timePg.SetActive(gameStar);
    }

    #endregion
    public int GetLogicSeq() {
        return mLogicSeq;
    }
    /// <summary>
    /// Marks every seat as waiting first. Each set chair that is playing is then un-waited and
    /// un-greyed, and each set but idle chair is greyed. Seats missing from chairs keep their grey
    /// state, and chairs must be non-null.
    /// </summary>
    private void UpdatePlayingChairs(DaduProto.ChairStatus[] chairs = null) {
        for (int i = 0; i < curTableS.Length; i++) {
            curTableS[i].SetShouldWait(true);
        }

        Debug.Log("当前座位的玩家个数" + chairs.Length);
        for (int i = 0; i < chairs.Length; i++) {
            if (chairs[i].bIsSet) {
                if (chairs[i].isPlaying) {
                    curTableS[chairs[i].charId].SetShouldWait(false);

                    //当前是否空座位
                    curTableS[chairs[i].charId].SetShowGrey(false);



                } else {
                    curTableS[chairs[i].charId].SetShouldWait(true);

                    curTableS[chairs[i].charId].SetShowGrey(true);
                }
            }


        }
    }

    /// <summary>
    /// Each frame while gameStar is set, shows times[index] on both panels. Each time the
    /// accumulator passes one second, index drops by one and the tick sound plays for 3 down to 0.
    /// Example: from index 2 it shows 2, 1 and 0, and the next second stops the countdown and
    /// resets index to 9 without drawing -1.
    /// </summary>
    private void UpdateBetCountdown() {
        if (gameStar) {
            time += Time.deltaTime;
            Debug.Log("当前倒计时为" + index);
            timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index];


            timePgMid.transform.Find("Img").GetComponent<Image>().sprite = times[index];


            if (time > 1f) {
                time = 0;
                index--;

                if (index <= 3 && index >= 0) {
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_TIME));
                }
            }

            if (index < 0) {
                gameStar = false;
                index = 9;


            }
        }
    }

    /// <summary>
    /// Zero bets are ignored. Any other bet for a valid seat is shown at once and the seat is added
    /// to betPeople, so OnStopBet later passes false as the last showAddMoney argument for it.
    /// </summary>
    private void OnSendBet(DaduProto.SC_SUBS_SEND_BET bet) {
        if (bet.betCount == 0) {
            return;
        }

        if (bet.iCharId > -1) {
            Debug.Log("当前座位ID为" + bet.iCharId + "赌注为" + bet.betCount + "我还剩下的钱为" + bet.allPacketJetton);
            betPeople.Add(bet.iCharId);
            curTableS[bet.iCharId].showAddMoney(true, bet.betCount, bet.totalJetton, true);



        }

    }



    /// <summary>
    /// Any event on channel 6 rebuilds the whole view from the room snapshot; the event data is not
    /// read.
    /// </summary>
    private void OnBetMessage(int eventId, object data) {
        RefreshRoom();
    }
    /// <summary>
    /// Runs both countdowns, then the swipe-wait phase of the large dice, the pause input check and
    /// the keyboard shortcuts, in that order every frame.
    /// </summary>
    private void Update() {
        UpdateBetCountdown();
        UpdateDealCountdown();

        //动画控制
        if (bigSieves) {

            // While bigSieves is set by OnDealing, any of three events flags bigSievesTrun, which
            // releases WaitDiceFlip. These are a touch move, a shake above sqrMagnitude 8, or two
            // seconds on the shared time accumulator.
            if (Input.touchCount >= 1) {
                if (Input.touches[0].phase == TouchPhase.Moved) {
                    Debug.Log("手指 或者鼠标滑动屏幕");
                    bigSievesTrun = true;
                }

            }

            if (Input.acceleration.sqrMagnitude > 8f) {
                Debug.Log("当前手机移动的加速度" + Input.acceleration.sqrMagnitude);
                Debug.Log("当前移动的距离为  x" + Input.acceleration.x + " y " + Input.acceleration.y + "z" + Input.acceleration.z);

                bigSievesTrun = true;
                Handheld.Vibrate();

            }

            time += Time.deltaTime;

            if (time > 2) {
                Debug.Log("当前时间超过了 2秒了");
                time = 0;
                bigSievesTrun = true;
            }
        }

        CheckDicePause();

        // Q and W force vertical and horizontal layouts. They do not update isShu, which
        // OnScreenSwitchClick reads.
        if (Input.GetKeyDown(KeyCode.Q)) {
            mWhirlMgScp.SetSceneState(SmGameState.VerticalScreen);
        }

        if (Input.GetKeyDown(KeyCode.W)) {
            mWhirlMgScp.SetSceneState(SmGameState.HorizontalScreen);
        }

        // Escape while seated alternates between the stand-up and lobby requests through btnState;
        // when not seated it always requests the lobby.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (isSite) {
                if (!btnState) {
                    OnStandUpClick();
                    btnState = true;
                } else {
                    OnBackLobbyClick();
                    btnState = false;
                }

            } else {
                OnBackLobbyClick();
            }
        }
    }

    /// <summary>
    /// Closes betting. It records the server phase and shows each nonzero bet; the last
    /// showAddMoney argument is true only for seats not already shown by OnSendBet or OnGameStart.
    /// For this seat it also updates account coin and may open the top-up tip, and betPeople is
    /// cleared at the end.
    /// </summary>
    private void OnStopBet(DaduProto.SC_SUBS_GAME_STOP_BET msg) {

        Debug.Log("接收所有人的赌注成功");
        if (bandarId != -1) {
            ShowTipImage(true, 2);
        }


        gameState = msg.gameStatus;
        Debug.Log("此时应该是停止下注状态" + gameState);
        DaduProto.betSure[] bets = msg.chairBetSure;

        for (int i = 0; i < bets.Length; i++) {
            if (bets[i].bet <= 0) {
                Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
                continue;
            }


            Debug.Log("其他人的赌注为" + bets[i].bet);
            Debug.Log("当前下注的人数为" + betPeople.Count);
            if (!betPeople.Contains(bets[i].charId)) {
                curTableS[bets[i].charId].showAddMoney(true, bets[i].bet, bets[i].totalJetton, true);
            } else {
                curTableS[bets[i].charId].showAddMoney(true, bets[i].bet, bets[i].totalJetton, false);
            }


            if (bets[i].charId == myChair) {
                #region  弹出界面让用户拿出更多的钱
                //如果当前最小下注的钱不够
                if ((bets[i].totalJetton - bets[i].bet) < minCoin) {
                    // Chips left after the bet below minCoin open the top-up tip. Example:
                    // totalJetton 300 and bet 250 leave 50, so with minCoin 100 the tip opens,
                    // offering allPacketJetton minus totalJetton from the pocket.
                    GameObject tipObj = UIManager.OpenBundlePage(UIManager.BandarTip, SharedKeys.BandarBundle);

                    if (tipObj != null) {
                        UIBandarTip bandarTip = tipObj.GetComponent<UIBandarTip>();
                        if (bandarTip != null) {

                            bandarTip.Init(bets[i].allPacketJetton - bets[i].totalJetton, minCoin, banderBuy, roomId1, myChair);

                        }


                    }

                    #endregion

                }
                Debug.Log("我的座位是" + myChair + "当前下发的座位是" + bets[i].charId + "我拿上桌子的赌注" + bets[i].totalJetton + "我的押注" + bets[i].bet);
                Debug.Log("接收自己的赌注成功");

                MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(bets[i].allPacketJetton);

            }
        }

        betPeople.Clear();



    }

    /// <summary>
    /// Starts a round. It stops pending delayed hides and bet panels, clears leftovers and shows
    /// the round id. The bet countdown starts at waitTime divided by 1000 and capped at 9: 15000
    /// gives 9, 7500 gives 7. A button value of -1 means no bandar this round.
    /// </summary>
    private void OnGameStart(DaduProto.SC_SUBS_GAME_START start) {
        Debug.Log("游戏开始");
        StopAllCoroutines();
        HideExtraUi();
        pGameNum.text = ":" + start.gameUniqueId;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_START));
        AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        index = start.waitTime / 1000 > 9 ? 9 : start.waitTime / 1000;
        Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;
        ShowShortHistory(start.shortHistory);
        UpdatePlayingChairs(start.playerIdList);
        bandarId = start.button;

        if (start.button == -1) {
            Debug.Log("当前没有Bander 无人参加游戏");
            myChair = -1;
            isPlay = false;
            // Expects curTableS to have at least eight entries, since tab8 serves both room sizes.
            for (int i = 0; i < 8; i++) {
                curTableS[i].SetBanderActive(false);
            }
        } else {
            gameState = BandarGameState.enGameState_bet;
            Debug.Log("游戏开始++++++++++++++玩家下注");
            Debug.Log("当前Bander的座位号为" + start.button);
            PlayBandarAnimation(start.button);
            Debug.Log("当前的座位有" + start.playerIdList.Length);

            // Bets already placed are shown and recorded in betPeople, so OnStopBet passes false
            // for those seats.
            for (int i = 0; i < start.playerIdList.Length; i++) {
                if (start.playerIdList[i].bet > 0) {
                    betPeople.Add(start.playerIdList[i].charId);
                    curTableS[start.playerIdList[i].charId].showAddMoney(true, start.playerIdList[i].bet, start.playerIdList[i].jetton, true);
                }
            }

            // With auto-rebet on, the client still finds its own seat below (myChair and isPlay
            // for this round) but opens no bet panel.
            if (sameGameBet) {
                Debug.Log("我点击了自动下注");
            }

            for (int i = 0; i < start.playerIdList.Length; i++) {
                if (start.playerIdList[i].playerid == account.id) {
                    myChair = start.playerIdList[i].charId;
                    isPlay = true;
                    Debug.Log("自己的座位号为" + myChair);
                    // The delayed bet panel opens only for a non-bandar seat without auto-rebet,
                    // and only if gameState is still the bet state one second later.
                    if (!sameGameBet && start.button != start.playerIdList[i].charId) {
                        Debug.Log("当前我拿上桌子的钱为" + start.playerIdList[i].jetton);
                        StartCoroutine(ShowBetPanelDelayed(start.playerIdList[i].charId, start.playerIdList[i].jetton));
                    }
                    break;
                }
            }
        }
    }

    #region 消息池
    /// <summary>
    /// Works in two passes. The first checks the logicSeq of the sub-message selected by cmd and
    /// drops the whole message if it is stale; the second dispatches it. cmd 8 skips the check and
    /// has no handler, and unlisted codes pass the check and are then ignored.
    /// </summary>
    private void OnGameMessage(int eventId, object data) {
        Debug.Log(data.ToString());
        DaduGameMessage message = (DaduGameMessage)data;
        bool isStale = false;
        Debug.Log("显示当前的CMD" + message.cmd);
        switch (message.cmd) {
            case 11:
                isStale = IsStaleMessage(message.addChips.logicSeq);
                break;
            case 7:
                isStale = IsStaleMessage(message.gameStart.logicSeq);
                break;
            case 1:
                isStale = IsStaleMessage(message.handCard.logicSeq);
                break;
            case 8:
                break;
            case 6:
                isStale = IsStaleMessage(message.compCards.logicSeq);
                break;
            case 4:
                isStale = IsStaleMessage(message.willLobby.logicSeq);
                break;
            case 3:
                isStale = IsStaleMessage(message.willSameGame.logicSeq);
                break;
            case 5:
                isStale = IsStaleMessage(message.willStandUp.logicSeq);
                break;
            case 2:
                isStale = IsStaleMessage(message.sendBet.logicSeq);
                Debug.Log("发送赌注后接收赌注" + isStale);
                break;
            case 9:
                isStale = IsStaleMessage(message.stopBet.logicSeq);
                break;
            case 10:
                isStale = IsStaleMessage(message.gameDealing.logicSeq);
                break;
        }
        if (isStale) {
            return;
        }
        switch (message.cmd) {
            case 11:
                OnAddChips(message.addChips);
                break;
            case 7:
                OnGameStart(message.gameStart);
                break;
            case 1:
                OnSendHandCard(message.handCard);
                break;
            case 10:
                OnDealing(message.gameDealing);
                break;
            case 6:
                OnCompareResult(message.compCards);
                break;
            case 8:
                break;
            case 4:
                OnWillLobby(message.willLobby);
                break;
            case 3:
                OnWillSameGame(message.willSameGame);
                break;
            case 5:
                OnWillStandUp(message.willStandUp);
                break;
            case 2:
                OnSendBet(message.sendBet);
                break;
            case 9:
                OnStopBet(message.stopBet);
                break;


        }
    }
    #endregion
    /// <summary>
    /// Same look mapping as SetLobbyButtonState, applied to the stand-up button.
    /// </summary>
    private void SetStandUpButtonState(bool active) {
        if (active) {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f);

        } else {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
        }
    }

    /// <summary>
    /// 返回大厅 
    /// </summary>
    private void OnBackLobbyClick() {
        // Sends the back-to-lobby request as code 4, after recording the room type from the enter
        // snapshot and setting breakRoom. OnWillLobby, dispatched from cmd 4, closes the net tip
        // opened here.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");



        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xs);
        StopCoroutine("BackLobby");
        SC_CMD_ROOM_ENTER_body roomEnter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (roomEnter != null) {
            MonoSingleton<GameManager>.GetInstance().SetRoomType(roomEnter.roomInfo.roomtype);
        }




        breakRoom = true;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);

        string json = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET() {
            betCount = 0
        });

        UIManager.OpenBundlePage(UIManager.NetTipsPage, SharedKeys.BandarBundle);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "8", 4, json);

    }

    private void OnStandUpClick() {
        // Sends the stand-up request as code 5. OnWillStandUp, dispatched from cmd 5, confirms it
        // and closes the net tip.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        string json = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET() {
            betCount = 0
        });

        UIManager.OpenBundlePage(UIManager.NetTipsPage, SharedKeys.BandarBundle);

        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "8", 5, json);
    }

    /// <summary>
    /// Removes the same click listeners that OnEnable adds, so repeated enable and disable cycles
    /// do not stack handlers.
    /// </summary>
    private void OnDisable() {
        renRoom.onClick.RemoveListener(OnBackLobbyClick);
        rules.onClick.RemoveListener(OnRulesClick);
        history.onClick.RemoveListener(OnHistoryClick);
        history_v.onClick.RemoveListener(OnHistoryClick);

        sameGame.onClick.RemoveListener(OnSameGameClick);
        standUp.onClick.RemoveListener(OnStandUpClick);
        showDice.onClick.RemoveListener(OnShowDiceClick);
        SHSwitch.onClick.RemoveListener(OnScreenSwitchClick);
    }

    /// <summary>
    /// Uses the first seat that still reports a bandar transform as the animation origin, or null
    /// when none does. Bandar state is then cleared on every seat before bandarSeat is animated
    /// from that origin. BanderBuy(true, ...) must return a tween.
    /// </summary>
    private void PlayBandarAnimation(int bandarSeat) {
        int sourceSeat = -1;
        Transform source = null;
        for (int i = 0; i < curTableS.Length; i++) {
            source = curTableS[i].GetBanderTransform();
            if (source != null) {
                sourceSeat = i;

                break;

            }
        }

        for (int i = 0; i < curTableS.Length; i++) {
            curTableS[i].BanderBuy(false);
        }

        //解决另一端播放动画 另一端不播放
        if (sourceSeat >= 0) {
            Tween tween = curTableS[bandarSeat].BanderBuy(true, source);

            tween.OnComplete(delegate {

            });

        } else {
            Tween tween = curTableS[bandarSeat].BanderBuy(true, null);
            tween.OnComplete(delegate {


            });
        }


    }

    public static UIGame8Root GetInstance() {
        return _instance;
    }

    /// <summary>
    /// Replays a snapshot phase; the switch handles gameStatus values 0 to 4. The short history is
    /// redrawn first in every case, and case 0 only refreshes which seats are playing.
    /// </summary>
    private void ShowGameStatus(DaduProto.SC_SUBS_GAME_STATUS status, bool countDownStarted) {

        BandarWinShort[] records = status.shortHistory;
        ShowShortHistory(records);

        DaduProto.ChairStatus[] chairs = status.chairStatusList;

        switch (status.gameStatus) {
            case 0:
                Debug.Log("等待下注界面");
                UpdatePlayingChairs(chairs);
                break;
            case 1:
                Debug.Log("进入下注阶段===========");
                // curOpRemainSec is divided by 1000 and capped at 9: 4200 gives 4, 12000 gives 9.
                index = status.curOpRemainSec / 1000 > 9 ? 9 : status.curOpRemainSec / 1000;

                Debug.Log("当前剩余时间为" + index);

                gameStar = true;
                timePg.SetActive(true);
                bandarId = status.button;

                // chairs is indexed by seat here, so it must list one entry per seat in seat
                // order. The stake buttons open immediately for a non-bandar seat with no bet yet.
                if ((myChair > -1 && chairs[myChair].bet == 0) && (myChair != bandarId)) {
                    curTableS[myChair].SetDeskBtnForStake(minCoin, maxCoin, chairs[myChair].jetton, this.index);
                }

                UpdatePlayingChairs(chairs);
                ShowChairStates(chairs, status);
                break;
            case 2:
                UpdatePlayingChairs(chairs);
                ShowChairStates(chairs, status);
                ShowMyDice(chairs);
                Debug.Log("进入筛子转动页面");

                timePg.SetActive(false);
                timePgMid.SetActive(false);
                // The dealing countdown resumes from the remaining time divided by 1000, without
                // the cap of 9; values of 10 or more show as two digits.
                index = status.curOpRemainSec / 1000;
                tipsCD = true;


                // The per-seat dice below need one chair per seat view. On a mismatch the error is
                // logged and the rest of this phase is skipped, after the timers have already been
                // reset.
                if (curTableS.Length != chairs.Length) {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }

                // Seats with values show stopped dice, and seats without values keep spinning with
                // 0 and 0.
                for (int i = 0; i < curTableS.Length; i++) {
                    if (chairs[i].cardList.Length > 0) {
                        Debug.Log("当前筛子一值为" + chairs[i].cardList[0] + "二值为" + chairs[i].cardList[1]);
                        curTableS[i].ShowSieveAmination(false, chairs[i].cardList[0], chairs[i].cardList[1]);
                    } else {
                        Debug.Log("筛子一直转动 但是目前还没有值");
                        curTableS[i].ShowSieveAmination(true, 0, 0);
                    }

                }

                break;
            case 3:
                UpdatePlayingChairs(chairs);
                ShowChairStates(chairs, status);
                ShowMyDice(chairs);
                Debug.Log("显示各个筛子的转动结果==========");
                timePg.SetActive(false);
                timePgMid.SetActive(false);
                index = status.curOpRemainSec / 1000;
                tipsCD = true;
                if (curTableS.Length != chairs.Length) {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }

                for (int i = 0; i < curTableS.Length; i++) {
                    if (chairs[i].cardList.Length > 0) {

                        Debug.Log("当前筛子一值为" + chairs[i].cardList[0] + "二值为" + chairs[i].cardList[1]);
                        curTableS[i].ShowSieveAmination(false, chairs[i].cardList[0], chairs[i].cardList[1]);
                    } else {
                        Debug.Log("筛子一直转动 但是目前还没有值");
                        curTableS[i].ShowSieveAmination(true, 0, 0);
                    }

                }
                break;
            case 4:
                // Settlement passes isSettle to the seat displays, replays the last result's chip
                // flights and hides everything 5.5 seconds later. Unlike OnCompareResult, it does
                // not change account coin, tableMoney or ImgWin.
                UpdatePlayingChairs(chairs);
                ShowChairStates(chairs, status, true);
                ShowMyDice(chairs);
                for (int i = 0; i < curTableS.Length; i++) {
                    if (chairs[i].cardList.Length > 0) {

                        Debug.Log("当前筛子一值为" + chairs[i].cardList[0] + "二值为" + chairs[i].cardList[1]);
                        curTableS[i].ShowSieveAmination(false, chairs[i].cardList[0], chairs[i].cardList[1]);
                    } else {
                        Debug.Log("需要筛子的值2");
                    }

                }


                Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");

                if (status.lastResult.AllPlayerCmpRes.Length > 0) {
                    foreach (DaduProto.CmpPlayer player in status.lastResult.AllPlayerCmpRes) {
                        if (player.winJetton > 0) {
                            Debug.Log("当前 赢了为" + player.winJetton + "桌子上的钱为" + player.totalJetton);

                            Debug.Log("当前 赢家筹码为" + player.bet);
                            curTableS[player.CharId].playFlyEffect(true, player.winJetton, 0, player.totalJetton, player.bet);
                        } else {
                            Debug.Log("当前输了为" + player.winJetton + "桌子上的钱为" + player.totalJetton);

                            Debug.Log("当前输家筹码为" + player.bet);
                            curTableS[player.CharId].playFlyEffect(false, 0, player.winJetton, player.totalJetton, player.bet);
                        }


                    }
                }



                StartCoroutine(HideExtraUiDelayed(5.5f));
                break;
        }

    }






    #region 当前座位桌子上的玩家index

    /// <summary>
    /// Counts the seats holding chips and checks for a bandar mark, then picks the hint. Two or
    /// more players without a bandar show tip 0, and with a bandar the hint hides and roomPlya is
    /// set. A lone player sees tip 1 if a bandar exists, otherwise tip 0, and no players hides the
    /// hint.
    /// </summary>
    private void UpdateWaitTips() {
        int playerCount = 0;
        bool hasBandar = false;
        for (int i = 0; i < curTableS.Length; i++) {
            if (curTableS[i].CurChairJeeton > 0) {
                playerCount++;
            }
        }

        for (int i = 0; i < curTableS.Length; i++) {
            if (curTableS[i].isBander) {
                hasBandar = true;
                break;
            }
        }

        Debug.Log("当前玩家的人数为" + playerCount + "当前是否有Bandar" + hasBandar);

        if (playerCount >= 2 && !hasBandar) {
            ShowTipImage(true, 0);
            Debug.Log("玩家人数》2  等待bander");
        } else if (playerCount >= 2 && hasBandar) {
            ShowTipImage(false, 0);
            roomPlya = true;
        }

        if (playerCount == 1) {
            if (hasBandar) {
                ShowTipImage(true, 1);

                Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            } else {
                ShowTipImage(true, 0);
                Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }
        }

        if (playerCount <= 0) {
            ShowTipImage(false, 0);
        }





    }

    #endregion


    /// <summary>
    ///游戏进行中 是否显示筛子和点数信息
    /// </summary>
    private void ShowChairStates(DaduProto.ChairStatus[] chairs, DaduProto.SC_SUBS_GAME_STATUS status, bool isSettle = false) {

        // For each set chair that is playing, the seat matching its charId is un-greyed and shows
        // chips. The bandar seat shows only its chips and the bandar mark; other seats show their
        // bet as well. An idle set chair greys the seat at list position i, which matches its seat
        // only when chairs is in seat order.
        for (int i = 0; i < chairs.Length; i++) {
            if (chairs[i].bIsSet) {
                #region 游戏阶段是否显示坐下下注等
                Debug.Log("当前座位" + chairs[i].charId + "有人+++++++++++");
                if (chairs[i].isPlaying) {

                    Debug.Log("当前座位有玩家下注 座位为" + chairs[i].charId);
                    for (int seat = 0; seat < curTableS.Length; seat++) {
                        if (seat == chairs[i].charId) {
                            curTableS[seat].SetShowGrey(false);



                            curTableS[seat].SetShouldWait(false);
                            Debug.Log("Bander为" + status.button);
                            if (seat == status.button) {
                                Debug.Log("当前座位" + seat + "是Bander");
                                curTableS[seat].showAddMoney(false, 0, chairs[i].jetton, true, isSettle);
                                curTableS[seat].SetBanderActive(true);
                            } else {
                                curTableS[seat].showAddMoney(true, chairs[i].bet, chairs[i].jetton, true, isSettle);
                                curTableS[seat].SetBanderActive(false);
                            }

                            break;

                        }
                    }
                } else {
                    curTableS[i].SetShowGrey(true);
                    curTableS[i].SetShouldWait(true);
                    curTableS[i].SetBanderActive(false);
                }




                #endregion


            }


        }
    }



    /// <summary>
    /// Server reply to the lobby request, applied for the local seat. It closes the net tip. When
    /// willLobby is true it sets the confirmed look, shows the lobby tip and returns the stand-up
    /// button to its idle look.
    /// </summary>
    private void OnWillLobby(DaduProto.SC_SUBS_WILL_LOBBY msg) {
        if (msg.iCharId == myChair) {
            UIManager.ClosePage(UIManager.NetTipsPage);

            if (msg.willLobby) {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f);

                GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath());
                if (tipsObj != null) {
                    UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                    if (tipsPage != null) {

                        tipsPage.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_LOBBY));


                    }
                }
                SetStandUpButtonState(false);
            } else {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
            }
        }
    }


    #region 隐藏多余UI界面
    /// <summary>
    /// Clears what a round leaves behind: the win image, the large dice and each seat's extra
    /// display through Hide.
    /// </summary>
    private void HideExtraUi() {

        Debug.Log("隐藏多余UI");

        ImgWin.SetActive(false);
        tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);


        for (int i = 0; i < curTableS.Length; i++) {

            curTableS[i].Hide();

        }

    }




    #endregion

    /// <summary>
    /// Plays the click sound and opens the rules page from the shared bundle.
    /// </summary>
    private void OnRulesClick() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        UIManager.OpenBundlePage(UIManager.BandarRules, SharedKeys.BandarBundle);
    }

    /// <summary>
    /// 检查过期消息
    /// </summary>
    /// <param name="logicSeq"></param>
    /// <returns></returns>
    private bool IsStaleMessage(int logicSeq) {
        // Accepts a sequence equal to mLogicSeq or one or two ahead of it, and stores it. Example:
        // with 10 stored, 10, 11 and 12 pass, while 9 or 13 fail. A failure sets mLogicSeq to -1,
        // requests a revert two seconds ahead and disconnects, then returns true so the caller
        // drops the message. Until RefreshRoom reloads the sequence, only -1, 0 or 1 can pass.
        Debug.LogError("ISEQ:" + logicSeq + ":" + mLogicSeq);
        if (mLogicSeq != logicSeq && mLogicSeq != (logicSeq - 1) && mLogicSeq != (logicSeq - 2)) {
            Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2);
            LMNetManager.SendDisconnect();
            return true;
        }

        mLogicSeq = logicSeq;

        return false;
    }

    /// <summary>
    /// Removes the global handlers that MyStart added, but only if the notifier already exists, so
    /// shutdown does not create one.
    /// </summary>
    private void OnDestroy() {
        renRoom = null;
        rules = null;
        history = null;
        history_v = null;
        m_LiveStream = null;
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, OnBetMessage);//下注协议
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnGameMessage);

            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(12, OnSitDown);

            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(13, OnStandUp);

            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, OnReconnect);
        }

    }


    /// <summary>
    /// Applies a top-up for this seat. The table chips become addToJetton minus bet, and the pocket
    /// becomes allPacketJetton minus addToJetton. Example: allPacketJetton 5000, addToJetton 1000
    /// and bet 200 give 800 on the table and 4000 shown and stored as account coin. The buy page
    /// closes for any seat.
    /// </summary>
    private void OnAddChips(DaduProto.SC_SUBS_ADD_CHIPS chips) {
        Debug.Log("接收我新添加的筹码");
        if (myChair == chips.iCharId) {
            curTableS[myChair].SetCurChairJeeton(chips.addToJetton - chips.bet);
            Debug.Log("当前我接收的筹码为" + chips.addToJetton + "添加前我所有的筹码" + chips.allPacketJetton + "当前我的押注为" + chips.bet);

            long pocket = chips.allPacketJetton - chips.addToJetton;

            this.myStakes.text = MoneyFormat.Format(pocket);
            MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(pocket);
        }
        UIManager.ClosePage(UIManager.BandarBuy);
    }

    /// <summary>
    /// Wires the button clicks each time the object is enabled; OnDisable undoes exactly these.
    /// </summary>
    private void OnEnable() {
        renRoom.onClick.AddListener(OnBackLobbyClick);
        rules.onClick.AddListener(OnRulesClick);
        history.onClick.AddListener(OnHistoryClick);
        history_v.onClick.AddListener(OnHistoryClick);

        sameGame.onClick.AddListener(OnSameGameClick);
        standUp.onClick.AddListener(OnStandUpClick);
        showDice.onClick.AddListener(OnShowDiceClick);
        SHSwitch.onClick.AddListener(OnScreenSwitchClick);
    }
    /// <summary>
    /// Closes the message box opened by a failed sit-down in OnSitDown.
    /// </summary>
    private void OnSitFailConfirm(MessageBoxResult result) {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    #region 断线重连显示
    /// <summary>
    /// Rebuilds the screen from the room-enter snapshot. It stops all coroutines, shows the
    /// reconnect tip when flagged, and parses the room-private JSON for stakes, bandar buy-in and
    /// game status. It then lays out the seats, clears leftovers, replays the current phase and
    /// points the live stream at the snapshot's video address.
    /// </summary>
    private void RefreshRoom() {

        //退出之前要把协程全部关闭

        base.StopAllCoroutines();
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (roomEnter != null) {

            UIManager.ClosePage(UIManager.BandarBuy);
            if (roomEnter.isReconnect) {
                GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath());
                if (tipsObj != null) {
                    UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                    if (tipsPage != null) {
                        Debug.Log("显示断线重连++++");
                        tipsPage.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_REVERT_OVER));
                    }
                }
            }

            FixRoomInfo roomInfo = roomEnter.roomInfo;
            if (roomInfo == null) {
                Debug.LogError("RoomInfo is null !!");
            }

            string roomPrivate = roomInfo.fixRoomPrivate;
            if (roomPrivate == null) {
                Debug.LogError("fixRoomPrivate is null !!");
            }

            DaduProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(roomPrivate);
            if (texasInfo == null) {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }


            // Both orientation labels show the localized room type in highlight colour followed by
            // the room id.
            tableNum.text = "<color=#FFDE00>" + GetRoomTypeName((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            tableNum_v.text = "<color=#FFDE00>" + GetRoomTypeName((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            minStakes.text = MoneyFormat.Format(texasInfo.minGold);
            minStakes_v.text = MoneyFormat.Format(texasInfo.minGold);
            minCoin = texasInfo.minGold;
            maxStakes.text = MoneyFormat.Format(texasInfo.maxGold);
            maxStakes_v.text = MoneyFormat.Format(texasInfo.maxGold);
            maxCoin = texasInfo.maxGold;
            banderBuy = texasInfo.bandarBuyIn;
            timePg.SetActive(false);//倒计时显示
            pGameNum.text = ":" + texasInfo.gameStatus.gameUniqueId;//显示当前局数

            // Reloading the sequence here is what lets IsStaleMessage accept messages again after
            // it set -1.
            this.mLogicSeq = texasInfo.gameStatus.logicSeq;
            Debug.Log("当前赋值 的数字为" + mLogicSeq);
            // The bet countdown comes from the enter body and is capped at 9 like the other entry
            // points; ShowGameStatus may then overwrite index.
            index = roomEnter.countDownTime > 9 ? 9 : roomEnter.countDownTime;
            gameStar = roomEnter.isCountDownStart;

            SetupTable(roomEnter);

            HideExtraUi();
            Debug.LogError("isContDownStart:" + roomEnter.isCountDownStart);
            ShowGameStatus(texasInfo.gameStatus, roomEnter.isCountDownStart);


            m_LiveStream.SetUrlParams(texasInfo.gameStatus.vedioAddress, true);

        }

    }
    #endregion

    /// <summary>
    /// Server reply to the stand-up request, applied for the local seat. When willStandUp is true
    /// it sets the confirmed look, shows the stand-up tip and returns the lobby button to its idle
    /// look.
    /// </summary>
    private void OnWillStandUp(DaduProto.SC_SUBS_WILL_STANDUP msg) {
        if (msg.iCharId == myChair) {
            UIManager.ClosePage(UIManager.NetTipsPage);

            if (msg.willStandUp) {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f);

                GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath());
                if (tipsObj != null) {
                    UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                    if (tipsPage != null) {

                        tipsPage.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_STANDUP));


                    }
                }
                SetLobbyButtonState(false);
            } else {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
            }
        }
    }


    /// <summary>
    /// Also stores seated in isSite. A seated player sees no sit buttons; otherwise a seat offers
    /// one only if it is free and fewer than curMaxTable seats are taken. Example: with curMaxTable
    /// 5 and five seats taken, all sit buttons are hidden.
    /// </summary>
    private void SetSitButtons(bool seated) {
        isSite = seated;

        for (int i = 0; i < curTableS.Length; i++) {
            if (seated) {
                Debug.Log("我是坐下的");
                curTableS[i].SetSitState(false);

            } else {
                Debug.Log("我没有坐下");
                if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable) {
                    Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
                    curTableS[i].SetSitState(false);
                } else {
                    curTableS[i].SetSitState(true);
                }

            }
        }
    }

    /// <summary>
    /// Enabling gives the stand-up and auto-rebet buttons their idle slot 1 look. Disabling greys
    /// them with slot 0 and turns off their Button components, so clicks stop reaching
    /// OnStandUpClick and OnSameGameClick.
    /// </summary>
    private void SetSeatButtonsEnabled(bool enabled) {
        if (enabled) {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);

            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);
        } else {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f);
            standUp.enabled = false;

            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f);
            sameGame.enabled = false;
        }
    }


    /// <summary>
    /// 倒计时显示UI
    /// </summary>
    private void UpdateDealCountdown() {
        // While tipsCD is set, draws index with the CD digits. At 10 or more, the tens digit goes
        // on TimeCD and the ones on its ImCD1 child at x 76, so 15 gives CD[1] and CD[5]. Below
        // 10, ImCD1 is hidden and one digit shows at x 85.3. CD needs an entry for index / 10.
        if (tipsCD) {
            timeCD += Time.deltaTime;
            if (index >= 10) {
                TimeCD.sprite = CD[index / 10];
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
                TimeCD.transform.localPosition = new Vector3(76.0f, 2, 0);
            } else {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(85.3f, 2, 0);
            }

            // Each full second lowers index. Below zero the countdown ends, index resets to 9 and
            // TipsTime is hidden.
            if (timeCD >= 1f) {
                timeCD = 0;
                index--;

            }

            if (index < 0) {
                tipsCD = false;
                index = 9;

                //倒计时显示
                TipsTime.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 别人坐下或者自己坐下的时候会发送坐下消息
    /// </summary>

    private void OnSitDown(int eventId, object data) {
        // Handles a sit notice once the sequence check passes; a negative chair means the sit
        // failed, and only a message box is shown. Otherwise the member is restored into the seat,
        // marked as a possible bandar when its jetton exceeds banderBuy, and added to tablePeople
        // once.
        SitDownNotify sitMsg = (SitDownNotify)data;
        if (IsStaleMessage(sitMsg.body.logicSeq)) {
            return;
        }
        int seat = sitMsg.chairId;
        if (seat < 0) {

            GameObject boxObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath());
            if (boxObj != null) {
                UIMessageBoxPage messageBox = boxObj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null) {
                    messageBox.Init(MessageBoxType.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_TITLE), MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_CONTENT), new MessageOnCallBack(OnSitFailConfirm));
                }
            }

            return;
        }
        RoomMember member = sitMsg.body.member;
        AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // tableMoney takes the chips of whoever sits, and the code below uses it for both the
        // local stakes label and the seat's chip display.
        tableMoney = member.jetton;


        bool canBeBandar = false;
        if (member.jetton > banderBuy) {//筹码大于上庄筹码
            canBeBandar = true;
        }
        if (member.id != account.id) {
            Debug.Log("别人坐下了++++++++++++++++++++");

            curTableS[sitMsg.chairId].Restore(member, false, canBeBandar);


            bool otherPlaying = sitMsg.body.isPlaying;
            Debug.Log("当前坐下时是否可以加入游戏" + otherPlaying);
            curTableS[sitMsg.chairId].SetShowGrey(!otherPlaying);

            curTableS[sitMsg.chairId].SetShouldWait(!otherPlaying);

        } else {
            UIManager.ClosePage(UIManager.BandarBuy);
            myChair = seat;

            // Example: with account coin 5000 and 1000 brought to the table, the label shows 4000.
            myStakes.text = MoneyFormat.Format(account.coin - tableMoney);

            Debug.Log("我坐下了++++++++++++++++++++");
            isPlay = sitMsg.body.isPlaying;

            SetSeatButtonsEnabled(true);

            isSite = true;

            curTableS[sitMsg.chairId].Restore(member, true, canBeBandar);

            // A player who joins while playing is set to the bet state and gets the stake buttons
            // after one second, if the phase is still bet by then.
            if (isPlay) {

                gameState = BandarGameState.enGameState_bet;
                StartCoroutine(ShowBetPanelDelayed(sitMsg.chairId, member.jetton));

            }

            Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
            curTableS[sitMsg.chairId].SetShowGrey(!isPlay);
            curTableS[sitMsg.chairId].SetShouldWait(!isPlay);





        }

        if (!tablePeople.Contains(seat)) {
            tablePeople.Add(seat);
        }


        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + seat);

        Debug.Log("座位号为" + seat);

        #region  当前是否等待下一局
        // Passes this client's own isPlay flag, whichever player took the seat.
        curTableS[sitMsg.chairId].showAddMoney(isPlay, 0, tableMoney, true);
        #endregion

        SetSitButtons(isSite);
        UpdateWaitTips();
    }


    /// <summary>
    /// Skips the rebuild when the snapshot is a reconnect whose nonzero sequence equals mLogicSeq,
    /// meaning the view is already at that sequence; otherwise RefreshRoom rebuilds everything.
    /// </summary>
    private void OnReconnect(int eventId, object data) {


        ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (roomEnter == null) {
            return;
        }

        FixRoomInfo roomInfo = roomEnter.roomInfo;

        DaduProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        if (roomEnter.isReconnect && texasInfo.gameStatus.logicSeq != 0 && texasInfo.gameStatus.logicSeq == mLogicSeq) {
            return;
        }
        RefreshRoom();

    }
    #region 横竖屏转换




    /// <summary>
    /// Flips isShu and switches to the matching layout, starting from horizontal on the first click
    /// after load.
    /// </summary>
    private void OnScreenSwitchClick() {
        if (isShu) {
            isShu = false;
            mWhirlMgScp.SetSceneState(SmGameState.HorizontalScreen);
        } else {
            isShu = true;
            mWhirlMgScp.SetSceneState(SmGameState.VerticalScreen);
        }
    }


    #endregion

    /// <summary>
    /// 筛子的暂停
    /// </summary>
    private void SendDicePause() {

        // Sends the pause request as code 13 with a zero-bet payload. CheckDicePause may send it
        // again and again until OnSendHandCard clears bigDiceStop for the local seat.
        string json = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET() {
            betCount = 0
        });
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "8", 13, json);
        Debug.Log("发送筛子暂停协议");
    }


    /// <summary>
    /// A maxmember of 5 lays out five seats, and any other value lays out eight. Both use the same
    /// tab8 views, and curMaxTable also caps sitting in SetSitButtons and IsBelowBandarBuyIn.
    /// </summary>
    private void SetupTable(SC_CMD_ROOM_ENTER_body roomEnter) {
        if (roomEnter == null) {
            return;
        }

        FixRoomInfo roomInfo = roomEnter.roomInfo;



        RoomMember[] members = roomEnter.memberlist;
        curMaxTable = roomInfo.maxmember;
        if (curMaxTable == 5) {
            table8.SetActive(true);
            curTableS = tab8;



            LayoutChairs(5, members, roomInfo.roomId);





        } else {
            table8.SetActive(true);
            curTableS = tab8;



            LayoutChairs(8, members, roomInfo.roomId);
        }
    }


    /// <summary>
    /// 是否显示翻筛子动画
    /// </summary>
    private void OnShowDiceClick() {
        // Toggles whether OnDealing shows the large dice, swapping the eye sprite to match.
        if (diceShow) {
            diceShow = false;
            showDice.GetComponent<Image>().sprite = See[1];

        } else {
            diceShow = true;
            showDice.GetComponent<Image>().sprite = See[0];
        }
    }
    #region 桌面布局

    /// <summary>
    ///设置椅子的布局
    /// </summary>
    /// <param name="maxMember"></param>
    /// <param name="members"></param>
    /// <param name="roomId"></param>
    private void LayoutChairs(int maxMember, RoomMember[] members, string roomId) {
        // Re-reads the snapshot and clears every seat view and tablePeople. For each set chair
        // below maxMember, it records the seat and restores the member whose chair matches,
        // marking the own seat and the snapshot's bandar flag. It then refreshes the wait hints
        // and, through RefreshMySeatState, the local seat buttons.
        SC_CMD_ROOM_ENTER_body roomEnter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();

        DaduProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(roomEnter.roomInfo.fixRoomPrivate);
        DaduProto.ChairStatus[] chairs = texasInfo.gameStatus.chairStatusList;
        tablePeople.Clear();
        AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        for (int seat = 0; seat < curTableS.Length; seat++) {
            curTableS[seat].ClearChairData(roomId, seat);
            // Indexes chairs by seat, assuming the snapshot lists one chair per seat in seat
            // order; a five-seat room lists five.
            if (seat < maxMember && chairs[seat].bIsSet) {
                tablePeople.Add(seat);
                for (int m = 0; m < members.Length; m++) {
                    if (chairs[seat].charId == members[m].chair) {
                        if (account.id == members[m].id) {
                            curTableS[chairs[seat].charId].Restore(members[m], true, chairs[seat].isBandarSit);
                        } else {
                            curTableS[chairs[seat].charId].Restore(members[m], false, chairs[seat].isBandarSit);
                        }
                        break;
                    }
                }
            }
        }
        Debug.Log("当前座位上的人数为" + tablePeople.Count);

        UpdateWaitTips();

        myStakes.text = MoneyFormat.Format(account.coin);

        // When not seated, the stand-up and auto-rebet buttons are disabled in slot 0 grey and sit
        // buttons are offered. When seated, both buttons are enabled in slot 1 and the sit buttons
        // are hidden.
        if (RefreshMySeatState()) {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f);
            standUp.enabled = false;

            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f);
            sameGame.enabled = false;
            SetSitButtons(false);


        } else {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);

            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f);

            SetSitButtons(true);
        }
    }

    /// <summary>
    /// 读取自己的座位状态，没有坐下时返回true
    /// </summary>
    private bool RefreshMySeatState() {
        // Resets myChair and isPlay, then looks for this account in the member list. On a match it
        // restores the seat, chips, pocket label, account coin and the three pending-request flags
        // from chairs[member.chair]. Example: allPacketJetton 5000 with 1000 on the table shows
        // 4000. Returns true when no member matches.
        bool notSeated = true;
        AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        SC_CMD_ROOM_ENTER_body roomEnter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();




        DaduProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(roomEnter.roomInfo.fixRoomPrivate);
        DaduProto.ChairStatus[] chairs = texasInfo.gameStatus.chairStatusList;
        if (account != null && roomEnter != null) {
            string myId = account.id;
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < roomEnter.memberlist.Length; i++) {
                RoomMember member = roomEnter.memberlist[i];
                if (member.id == myId) {
                    myChair = member.chair;
                    Debug.Log("我的座位为++++++++++++++++" + myChair);
                    notSeated = false;
                    Debug.Log("当前我的筹码为" + member.jetton);
                    Debug.Log("当前我钱包的钱为" + chairs[member.chair].allPacketJetton);
                    myStakes.text = MoneyFormat.Format(chairs[member.chair].allPacketJetton - member.jetton);
                    tableMoney = member.jetton;
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(chairs[member.chair].allPacketJetton);

                    sameGameBet = chairs[member.chair].willSameGame;

                    bool willStandUp = chairs[member.chair].willStandUp;

                    breakRoom = chairs[member.chair].willLobby;

                    isPlay = chairs[member.chair].isPlaying;

                    Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom + "是否在游戏中" + isPlay);
                    SetStandUpButtonState(willStandUp);
                    SetLobbyButtonState(breakRoom);
                    SetSameGameButtonState(sameGameBet);
                    break;
                }
            }
        }

        return notSeated;
    }

    #endregion




    /// <summary>
    /// Starts the dice phase with the dealing countdown at waitTime divided by 1000 (uncapped) and
    /// spinning dice on every seat. For a seated, playing client with diceShow on, it also shows
    /// the large dice with the Sieves sprite and the timer, and starts WaitDiceFlip.
    /// </summary>
    private void OnDealing(DaduProto.SC_SUBS_GAME_DEALING dealing) {

        Debug.Log("进入筛子转动页面");
        index = dealing.waitTime / 1000;
        tipsCD = true;
        for (int i = 0; i < curTableS.Length; i++) {
            curTableS[i].ShowSieveAmination(true, 0, 0);
        }


        Debug.Log("当前我的座位为" + myChair + "当前我在游戏中的状态为" + isPlay);

        if (myChair != -1 && isPlay) {
            if (diceShow) {

                Debug.Log("显示中间的大筛子");

                bigSieves = true;

                tableSieveAni.transform.Find("Anima").gameObject.SetActive(true);
                tableSieveAni.transform.Find("Anima/70025").GetComponent<SpriteRenderer>().sprite = Sieves;
                tableSieveAni.transform.Find("Anima/70026").GetComponent<SpriteRenderer>().sprite = Sieves;
                //点数倒计时
                TipsTime.SetActive(true);
                ShowTipImage(false);



                StartCoroutine(WaitDiceFlip());


            }
        }

    }



    /// <summary>
    /// Waits one second, then opens the stake buttons on seat with the min and max stakes, the
    /// given chips and the current index as time left. This happens only if gameState is still the
    /// bet state, so a stop-bet message inside that second cancels it.
    /// </summary>
    private IEnumerator ShowBetPanelDelayed(int seat, long jetton) {
        yield return new WaitForSeconds(1f);
        if (gameState == BandarGameState.enGameState_bet) {
            curTableS[seat].SetDeskBtnForStake(minCoin, maxCoin, jetton, this.index);
        }
    }






}
