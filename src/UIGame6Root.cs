/*
 * Drives the client view of one seven-card poker seat, whether the local account plays it or only
 * watches it. MyStart registers the global event listeners and the buttons, wires the
 * result-control callbacks, and draws the room snapshot through GetDefaultRoomData. After that,
 * each server push enters HandleUpdateGameDataEvent. There its logic sequence is checked by
 * NeedRevertGame, and it is then dispatched to a handler that redraws two card views, the chips
 * panel and the user bar in step. Outgoing requests are serialized to JSON and sent with a
 * sub-command number, and bet requests advance CurLogicSeq so that the next push can be matched.
 * Coroutine handles are kept in fields so that ClearGame can stop every running animation before a
 * new state is drawn.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using Game6;
using Poker7Proto;

public partial class UIGame6Root : MonoBehaviour
{
    /// <summary>
    /// Role of the local client at the seat, found by comparing the seat's playerid with the
    /// logged-in account id. A match gives Player and a different id gives Watcher. NoPlayer is set
    /// only by GetDefaultRoomData, when the seat has no playerid.
    /// </summary>
    public enum GameMode
    {
        NoPlayer = 0,
        Player,
        Watcher
    }

    /// <summary>
    /// Sub-command numbers passed to UIManager.SendGameMessage. The receiver tells requests apart
    /// only by these values, so each must stay paired with its request.
    /// </summary>
    private const int SUB_CMD_CALL_IN = 1;
    private const int SUB_CMD_CALL_OUT = 2;
    private const int SUB_CMD_SET_FULL = 3;
    private const int SUB_CMD_SEND_BET = 4;
    private const int SUB_CMD_SEND_SAVE = 8;
    private const int SUB_CMD_STOP_WIN = 14;
    private const int SUB_CMD_REFRESH_BALANCE = 15;

    /// <summary>
    /// Event ids registered in MyStart and removed in OnDestroy. Both places must pass the same
    /// handler methods, or removal leaves the listener attached.
    /// </summary>
    private const int EVENT_ROOM_UPDATE = 6;
    private const int EVENT_GAME_UPDATE = 9;
    private const int EVENT_ROOM_RECONNECT = 14;

    /// <summary>
    /// Placeholders in the localized scale tip. MyStart replaces them with CurCoin2Cash and with
    /// the literal "1".
    /// </summary>
    private readonly string INFO_CASH = "{CASH}";
    private readonly string INFO_CHIPS = "{CHIPS}";

    /// <summary>
    /// Last full value shown. ShowFulVal keeps it at 1 or above, and OpenEditFulPage hands it to
    /// the edit page as the starting value.
    /// </summary>
    private int CurFulVal = 1;

    /// <summary>
    /// IsStart gates HandleCallCoin: a nonzero call-in re-shows the bet/fold buttons only while it
    /// is true. IsPlayBGEffectSound is the effect toggle read by PlayEffectClip, SwitchPlayBGEffect
    /// and UpdateEffectSound.
    /// </summary>
    private bool IsStart = true;
    private bool IsPlayBGEffectSound = true;

    [SerializeField] private Button mRulerButton;
    [SerializeField] private Button mExitButton;
    [SerializeField] private Button mSprotButton;
    [SerializeField] private Button mWinEffectButton;
    [SerializeField] private Button mCashierButton;
    [SerializeField] private Button mStopWinButoon;
    [SerializeField] private Text mRoomIdText;
    [SerializeField] private Text mPlayerNameText;
    [SerializeField] private Text mUniqueIdText;
    [SerializeField] private Text mTishiText;
    [SerializeField] private Text mViewModeText;
    [SerializeField] private Animator mExitAni;
    [SerializeField] private UIGame6Poker mCardPoker;
    [SerializeField] private UIGame6Poker mSprotPoker;
    [SerializeField] private GameObject mCardPokerRoot;
    [SerializeField] private GameObject mSprotPokerRoot;
    [SerializeField] private UIGame6Chips mGameChips;
    [SerializeField] private UIGame6UserBar mUserBar;
    [SerializeField] private UIGame6ResultControl mGameResulet;
    /// <summary>
    /// Sprite tables indexed by ShowSportInfoByCout. An index outside a table yields a null sprite
    /// instead of an exception.
    /// </summary>
    [SerializeField] private Sprite[] mLYMNumAry;
    [SerializeField] private Sprite[] mLYMManAry;
    [SerializeField] private Sprite mLYMBtnCardSpt;
    [SerializeField] private Sprite mLYMBtnManSpt;
    [SerializeField] AudioSource mEffectAudioSource;
    [SerializeField] AudioClip m4kAudioClip;
    [SerializeField] AudioClip m5kAudioClip;
    [SerializeField] AudioClip mRoyalFlushAudioClip;
    [SerializeField] AudioClip mStrFlushAudioClip;
    [SerializeField] Sprite mWinEffectBGPlaySprite;
    [SerializeField] Sprite mWinEffectBGMuteSprite;

    [SerializeField] Sprite[] mAllCardsSpt;
    private long mCurBonusCount;
    private int mCurState;
    public UIGame6Root.GameMode mCurGameState = GameMode.Player;
    /// <summary>
    /// Seconds before the first HandWait step and between its later steps.
    /// </summary>
    private float waitTime = 1f;
    /// <summary>
    /// Card counts that HandWait shows in turn: one, two and so on up to seven, then none, then it
    /// wraps. Each step copies that many leading entries, so the card array needs at least seven.
    /// </summary>
    private int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };
    /* 等待动画*/
    Coroutine WaitAniCor = null;
    Coroutine ShowCardCor = null;
    Coroutine ShowCardCor2 = null;
    Coroutine SelecCardCor = null;
    Coroutine SelecCardCor2 = null;
    Coroutine EndWinCor = null;

    /// <summary>
    /// Set by ResultGame when the total win is zero or less, and by CompCard in every case. Cleared
    /// by ResetGameView, SendHandCard and ResultGame. FullPokers sends the stop-win request only
    /// while it is true and the client is the Player.
    /// </summary>
    bool IsCountWin = false;

    /// <summary>
    /// Seat snapshot read by ResetGameView and SendHandCard for the playerid and hole cards.
    /// GetDefaultRoomData or GameStart(response) must have filled it before those run.
    /// </summary>
    private ChairStatus CurPlayerInfo;

    /// <summary>
    /// CashMaxValue holds the latest allPacketJetton from the server, with the account coin as a
    /// fallback when the snapshot gives 0. CurBetCount is the credit on the table, and SendBet
    /// refuses to send while it is below BaseVal.
    /// </summary>
    public long CashMaxValue { get; set; }
    public long CurBetCount { get; set; }
    public int BaseVal { get; private set; }
    public int CurCoin2Cash { get; private set; }
    public int CanCallInVal { get; private set; }
    /// <summary>
    /// Sequence that NeedRevertGame compares with each incoming push. AfterSendRequest raises it by
    /// one, and a revert sets it to -1.
    /// </summary>
    public int CurLogicSeq { get; private set; }
    public int CurGameUniqueID { get; private set; }
    public int[] CurJappyValue { get; private set; }
    public int[] BetList { get; private set; }
    public int[] CurShowCards { get; private set; }
    public string CurGameId { get; private set; }
    public string CurServerCfgId { get; private set; }

    /// <summary>
    /// Read-only access to the card sprite table serialized on this component.
    /// </summary>
    public Sprite[] AllCardsSpt
    {
        get { return mAllCardsSpt; }
    }

    /// <summary>
    /// Cards currently on the seat. Depending on the state it holds the hole cards, the dealt cards
    /// or the result cards, and ResultGame re-initialises both card views from it.
    /// </summary>
    public int[] CurCard;

    /// <summary>
    /// Assigned in Awake. GetInstance therefore returns null before the first Awake, and the most
    /// recently awoken instance if there are several.
    /// </summary>
    private static UIGame6Root _instance;

    public static UIGame6Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Records the singleton and sets a starting orientation; MyStart later switches to
    /// auto-rotation limited to the two landscape sides.
    /// </summary>
    void Awake()
    {
        _instance = this;


        if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }

    }

    /// <summary>
    /// Setup that Awake leaves undone. Listeners and buttons are bound before GetDefaultRoomData
    /// draws the snapshot, and the mGameResulet callbacks are assigned before any result can play
    /// through them.
    /// </summary>
    public void MyStart()
    {
        IsPlayBGEffectSound = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
        // The background track is started as a looping effect, followed by the one-shot entry
        // sound.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_BG), true);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_GAME_IN));
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_ROOM_UPDATE, HandleUpdateRoomDataEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_GAME_UPDATE, HandleUpdateGameDataEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_ROOM_RECONNECT, HandleReconnectGameEvent);
        BindButton();
        mGameResulet.mMurniWin = this.HandleMurniWinHint;
        mGameResulet.mJpWin = this.HandleJappyWin;
        mGameResulet.mFullWin = this.HandleFullWin;
        mGameResulet.mOnlyWin = HandleOnlyWin;
        mGameResulet.OnShowCard = HandleShowCard;
        mGameResulet.mShadowWin = HandleShadowWin;

        // The cashier button follows the login setting, but chips accounts always end up with it
        // hidden because the second check runs after the first.
        mCashierButton.gameObject.SetActive(LoginManager.GetInstance().GetShowCashier());
        if (LoginManager.GetInstance().IsChipsAccount())
        {
            mCashierButton.gameObject.SetActive(false);
        }
        GetDefaultRoomData();
        // The lobby's cached message list is cleared only after the snapshot has been read.
        LobbyManager.GetInstance().GetCacheMsgList().Clear();

        ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, CurCoin2Cash.ToString()).Replace(INFO_CHIPS, "1"));
        // Setting SPROT and then calling ChangeCard flips the view to CARD. The card view is
        // therefore shown first, with the man sprite on the switch button.
        CurGameType = ROOMTYPE.SPROT;
        ChangeCard();
    }

    /// <summary>
    /// Maps a card code to a sprite loaded from Resources under "Poker/". Codes 1-13, 17-29, 33-45
    /// and 49-61 become ranks 1-13 with suit letters D, H, C and S. For example, 20 gives rank 4
    /// with H and loads "Poker/4H". Any code outside these ranges, such as 0, 14 or 62, returns
    /// null without loading anything.
    /// </summary>
    public static Sprite GetPoker(int index)
    {
        Sprite mCurCardSpt = null;
        int CurNum = 0;
        string CurType = string.Empty;

        if (index >= 1 && index <= 13)  //方块
        {
            CurNum = index;
            CurType = "D";
        }
        else if (index >= 17 && index <= 29)   //红桃
        {
            CurNum = index - 16;
            CurType = "H";
        }
        else if (index >= 33 && index <= 45)   //梅花
        {
            CurNum = index - 32;
            CurType = "C";
        }
        else if (index >= 49 && index <= 61)   //黑桃
        {
            CurNum = index - 48;
            CurType = "S";
        }

        if (CurNum == 0 || CurType.Length == 0)
            return null;

        mCurCardSpt = Resources.Load("Poker/" + CurNum + CurType, typeof(Sprite)) as Sprite;
        return mCurCardSpt;
    }

    #region  UIGame6Root 方法
    /// <summary>
    /// Opens the prompt page and forwards the arguments to it. If the page has no UIGame6TishiPage
    /// component, nothing is shown and okfunc is never called.
    /// </summary>
    private void ShowMessageBox(enMessageBoxType boxtype, string content, string strTitle, MessageOnCallBack okfunc)
    {
        GameObject obj = UIManager.OpenPage(UIGame6Config.S_GAME6_TISHIPAGE, false);
        UIGame6TishiPage uD = obj.GetComponent<UIGame6TishiPage>();
        if (uD != null)
        {
            uD.OpenMessageBox(boxtype, content, strTitle, okfunc);
        }
    }

    /// <summary>
    /// Closes any open tip first, so the new text replaces it instead of opening a second page.
    /// </summary>
    public void ShowTips(string strTips)
    {
        UIManager.ClosePage(UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject tips = UIManager.OpenPage(UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (tips != null)
        {
            UIGame6TipsPage tip = tips.GetComponent<UIGame6TipsPage>();
            if (tip != null)
            {
                tip.OpenTipsPage(strTips);
            }
        }
    }
    #endregion

    #region 游戏界面相关方法
    /// <summary>
    /// 点击退出按钮
    /// </summary>
    void ClickExitButton()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CLICK));
        // The lobby function and the last server id are recorded before the question is asked, so
        // both are set whether or not the player confirms.
        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_SevenPage);
        MonoSingleton<GameManager>.GetInstance().SetLastGameServerId(CurGameId);

        string content = MonoSingleton<LocManager>.GetInstance().GetText(LocTextKey.KEY_ESCAPE_TABLE);
        string strTitle = MonoSingleton<LocManager>.GetInstance().GetText(LocTextKey.KEY_NOTICE_TITLE);

        ShowMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, strTitle, content, OnExitMessageBoxResult);
    }

    /// <summary>
    /// The prompt closes for either answer. Only OK shows the wait page and sends the back-to-lobby
    /// request with cmd 32. UserLeaveRoom, handling event 13, closes that wait page when a reply
    /// reports failure.
    /// </summary>
    void OnExitMessageBoxResult(enMessageBoxResult type)
    {
        UIManager.ClosePage(UIGame6Config.S_GAME6_TISHIPAGE);
        if (type == enMessageBoxResult.enMessageBoxResult_OK)
        {
            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_SevenPage);
            MonoSingleton<GameManager>.GetInstance().SetLastGameServerId(CurGameId);

            UIManager.OpenPage(UIManager.WaitTipsPage, false);
            CS_CMD_ROOM_BACKLOBBY request = new CS_CMD_ROOM_BACKLOBBY();
            request.cmd = 32;
            string json = JsonUtility.ToJson(request);
            LMNetManager.SendRequest(json, false);
        }
    }

    void ClickRulerButton()
    {
        UIManager.OpenPage(UIGame6Config.S_GAME6_RULERPAGE, false);
    }

    /// <summary>
    /// Listeners are removed before UnBindButton nulls the button fields and ClearCoroutine stops
    /// the animations. GetInstanceWithoutCreate is checked first, so teardown calls GetInstance
    /// only on managers that already exist.
    /// </summary>
    private void OnDestroy()
    {
        if (MonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<SoundManager>.GetInstance().ResumeBGSound();
        }

        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EVENT_ROOM_UPDATE, HandleUpdateRoomDataEvent);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EVENT_GAME_UPDATE, HandleUpdateGameDataEvent);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EVENT_ROOM_RECONNECT, HandleReconnectGameEvent);
        }

        UnBindButton();
        ClearGameScene();
        ClearCoroutine();
    }

    /// <summary>
    /// 绑定按钮
    /// </summary>
    void BindButton()
    {
        mRulerButton.onClick.AddListener(ClickRulerButton);
        mSprotButton.onClick.AddListener(ChangeCard);
        mWinEffectButton.onClick.AddListener(SwitchPlayBGEffect);
        mExitButton.onClick.AddListener(ClickExitButton);
        mCashierButton.onClick.AddListener(ClickCashierButton);
        mStopWinButoon.onClick.AddListener(FullPokers);
    }

    /// <summary>
    /// 解绑定数据
    /// </summary>
    void UnBindButton()
    {
        mRulerButton.onClick.RemoveListener(ClickRulerButton);
        mRulerButton = null;

        mSprotButton.onClick.RemoveListener(ChangeCard);
        mSprotButton = null;

        mWinEffectButton.onClick.RemoveListener(SwitchPlayBGEffect);
        mWinEffectButton = null;

        mExitButton.onClick.RemoveListener(ClickExitButton);
        mExitButton = null;

        mCashierButton.onClick.RemoveListener(ClickCashierButton);
        mCashierButton = null;

        mStopWinButoon.onClick.RemoveListener(FullPokers);
        mStopWinButoon = null;
    }

    /// <summary>
    /// Drops the info-text references at teardown. ResetGameView and GetDefaultRoomData write to
    /// these fields and must not run after this.
    /// </summary>
    void ClearGameScene()
    {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }
    /// <summary>
    /// Same coroutine shutdown as ClearGame, plus dropping the exit animator. Unlike ClearGame, it
    /// leaves the result control and the chips panel untouched.
    /// </summary>
    void ClearCoroutine()
    {
        mExitAni = null;
        if (WaitAniCor != null)
            StopCoroutine(WaitAniCor);
        WaitAniCor = null;

        if (ShowCardCor != null)
            StopCoroutine(ShowCardCor);
        ShowCardCor = null;

        if (ShowCardCor2 != null)
            StopCoroutine(ShowCardCor2);
        ShowCardCor2 = null;

        if (SelecCardCor != null)
            StopCoroutine(SelecCardCor);
        SelecCardCor = null;

        if (SelecCardCor2 != null)
            StopCoroutine(SelecCardCor2);
        SelecCardCor2 = null;

        if (EndWinCor != null)
            StopCoroutine(EndWinCor);
        EndWinCor = null;
    }
    void ClearGameData()
    {
        mCardPoker = null;
        mSprotPoker = null;
        mGameChips = null;
    }
    /// <summary>
    /// Chooses the bank page by build. A build whose identifier differs from the live id, or any
    /// Windows player, gets the store-or-bank page, in vertical or normal form depending on
    /// LoginManager.IsBankRequireRule. The live build on other platforms gets the Gartaro bank
    /// page. Every variant is opened with CurServerCfgId.
    /// </summary>
    void ClickCashierButton()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CLICK));
        print("cashier button click");
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankForm = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
            if (bankForm != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical uI = bankForm.GetComponent<UIBankPageForVertical>();
                    if (uI != null)
                    {
                        uI.OpenBankPage(true, false, CurServerCfgId, false);
                    }
                }
                else
                {
                    UIBankPage uI = bankForm.GetComponent<UIBankPage>();
                    if (uI != null)
                    {
                        uI.OpenBankPage(true, false, CurServerCfgId);
                    }
                }
            }
        }
        else
        {
            GameObject bankForm = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
            if (bankForm != null)
            {
                UIBankGartaroPage uI = bankForm.GetComponent<UIBankGartaroPage>();
                if (uI != null)
                {
                    uI.OpenBankPage(true, false, CurServerCfgId);
                }
            }
        }
    }
    /// <summary>
    /// Flips between the two card views so that only one root is active. The switch button's second
    /// Image gets the sprite of the view that the next click would show.
    /// </summary>
    void ChangeCard()
    {
        if (CurGameType == ROOMTYPE.CARD)
        {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
            CurGameType = ROOMTYPE.SPROT;
        }
        else if (CurGameType == ROOMTYPE.SPROT)
        {
            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
            CurGameType = ROOMTYPE.CARD;
        }
    }

    /// <summary>
    /// Active card view; only MyStart and ChangeCard change it.
    /// </summary>
    private ROOMTYPE CurGameType;
    private enum ROOMTYPE
    {
        CARD = 0,
        SPROT = 1,
    }

    /// <summary>
    /// Toggles the win-effect sound. Muting keeps the clip playing silently. Background music is
    /// paused or resumed here only while a clip is playing, and UpdateEffectSound adjusts it again
    /// every frame.
    /// </summary>
    void SwitchPlayBGEffect()
    {
        if (IsPlayBGEffectSound) //关闭
        {
            IsPlayBGEffectSound = false;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying)
            {
                MonoSingleton<SoundManager>.GetInstance().ResumeBGSound();
            }
        }
        else //开启
        {
            IsPlayBGEffectSound = true;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false;
            if (mEffectAudioSource.isPlaying)
            {
                MonoSingleton<SoundManager>.GetInstance().PauseBGSound();
            }
        }
    }
    //开始游戏
    void GameStart()
    {
        MonoSingleton<SoundManager>.GetInstance().StopEffectSound();
        ResetGameView();
        mGameChips.SetTFCrditValue(CurBetCount, false, true, false, 0f, -1f, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0L);
    }
    //戳牌
    void AllIn()
    {
        MonoSingleton<SoundManager>.GetInstance().StopEffectSound();
        ResetGameView();
        ShowWaitAni(new int[0]);
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// 重置游戏界面
    /// </summary>
    void ResetGameView()
    {
        ClearGame(true);
        ClearCard();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = CurPlayerInfo.holeCards;
        mRoomIdText.text = MonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_ROOM) + " " + CurServerCfgId;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(CurGameUniqueID);
        if (CurPlayerInfo.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = GameMode.Player;
            mViewModeText.gameObject.SetActive(false);
        }
        else
        {
            mCurGameState = GameMode.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }
        mGameChips.SetJappyValue(CurJappyValue);
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);
        // ShowFulVal turns a fullSet of 0 into 1 before showing it.
        ShowFulVal(CurPlayerInfo.fullSet);
    }

    /// <summary>
    /// The threshold is strict: 100001 plays the big-win sound, while 100000 and below, including
    /// zero or negative totals, play the normal one.
    /// </summary>
    void PlayWinEffect(long winValue)
    {
        bool isBigWin = winValue > 100000;
        if (isBigWin)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_GAME_WIN_BIG));
        }
        else
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_GAME_WIN));
        }
    }

    /// <summary>
    /// Plays a hand clip on the dedicated source. Background music is paused only while effects are
    /// enabled. A muted clip still plays, so isPlaying stays true for UpdateEffectSound.
    /// </summary>
    void PlayEffectClip(AudioClip clip)
    {
        if (IsPlayBGEffectSound)
        {
            MonoSingleton<SoundManager>.GetInstance().PauseBGSound();
        }

        mEffectAudioSource.clip = clip;
        mEffectAudioSource.Play();
    }

    /// <summary>
    /// Resumes background music regardless of the toggle, then stops and unloads the clip.
    /// </summary>
    void StopEffectClip()
    {
        MonoSingleton<SoundManager>.GetInstance().ResumeBGSound();
        mEffectAudioSource.Stop();
        mEffectAudioSource.clip = null;
    }

    /// <summary>
    /// Only the four bonus hand types have clips; any other value plays nothing.
    /// </summary>
    void PlayJappyEffectClip(Game6.UIGame6Chips.enJoppyType type)
    {
        if (type == Game6.UIGame6Chips.enJoppyType.RoyalFlush)
        {
            PlayEffectClip(mRoyalFlushAudioClip);
        }
        else if (type == Game6.UIGame6Chips.enJoppyType.FiveOfKind)
        {
            PlayEffectClip(m5kAudioClip);
        }
        else if (type == Game6.UIGame6Chips.enJoppyType.StraightFlush)
        {
            PlayEffectClip(mStrFlushAudioClip);
        }
        else if (type == Game6.UIGame6Chips.enJoppyType.FourOfKind)
        {
            PlayEffectClip(m4kAudioClip);
        }
    }

    /// <summary>
    /// Hand codes are matched exactly and case-sensitively. Royal, straight and four-of-a-kind
    /// accept an "m" prefix and an "f" suffix, while 5K has only the "f" form. Null, empty or
    /// unknown codes play nothing.
    /// </summary>
    internal void PlayCardTypeEffect(string cardType)
    {
        if (string.IsNullOrEmpty(cardType))
        {
            return;
        }
        if (cardType.CompareTo("mROYAL") == 0 || cardType.CompareTo("mROYALf") == 0 || cardType.CompareTo("ROYAL") == 0 || cardType.CompareTo("ROYALf") == 0)
        {
            PlayJappyEffectClip(Game6.UIGame6Chips.enJoppyType.RoyalFlush);
        }
        else if (cardType.CompareTo("5K") == 0 || cardType.CompareTo("5Kf") == 0)
        {
            PlayJappyEffectClip(Game6.UIGame6Chips.enJoppyType.FiveOfKind);
        }
        else if (cardType.CompareTo("mSTR") == 0 || cardType.CompareTo("mSTRf") == 0 || cardType.CompareTo("STR") == 0 || cardType.CompareTo("STRf") == 0)
        {
            PlayJappyEffectClip(Game6.UIGame6Chips.enJoppyType.StraightFlush);
        }
        else if (cardType.CompareTo("m4K") == 0 || cardType.CompareTo("m4Kf") == 0 || cardType.CompareTo("4K") == 0 || cardType.CompareTo("4Kf") == 0)
        {
            PlayJappyEffectClip(Game6.UIGame6Chips.enJoppyType.FourOfKind);
        }
    }

    /// <summary>
    /// Only type decides the request: 2 sends a call-out and any other value sends a call-in, each
    /// for a count of 1. The coin arguments do not affect what is sent.
    /// </summary>
    void CallCoin(int coin2Cash, int callInVal, long coin, int type)
    {
        if (type == 2)
        {
            CallOut(1);
        }
        else
        {
            CallIn(1);
        }
    }

    /// <summary>
    /// / 展示荷官手牌
    /// </summary>
    public void HandCards(float animatorTime, params int[] cardShow)
    {
        CurCard = cardShow;
        if (ShowCardCor != null)
            StopCoroutine(ShowCardCor);
        ShowCardCor = null;

        if (ShowCardCor2 != null)
            StopCoroutine(ShowCardCor2);
        ShowCardCor2 = null;

        if (cardShow.Length != 7)
        {
            mUserBar.ShowBetFoldButtonAfterSendCard();
        }

        ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, animatorTime, () =>
        {
            if (cardShow.Length != 7)
            {
                return;
            }
            mCardPoker.SetHandCard(cardShow);
            mCardPoker.ShowLastThreeCard(true);
        }));

        ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, animatorTime, () =>
        {
            if (cardShow.Length != 7)
            {
                return;
            }
            mSprotPoker.SetHandCard(cardShow);
            mSprotPoker.ShowLastThreeCard(true);
        }));
    }

    /// <summary>
    /// 荷官手牌，关闭监听和手牌箭头提示
    /// </summary>
    void ShowServerCards(params int[] cardList)
    {
        ClearGame(true);
        mCardPoker.GetPokerFromServer(cardList, true);
        mSprotPoker.GetPokerFromServer(cardList, true);
        mUserBar.ShowBetFoldButton(false, true, true, true);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// 对局中，按键倒计时，可以请求弃牌和发牌
    /// </summary>
    void AutoHandCards()
    {
        // Re-enables the bet/fold buttons with the same flags as ShowServerCards.
        mUserBar.ShowBetFoldButton(false, true, true, true);
    }

    /// <summary>
    /// The prompt closes for either answer; OK sends a call-out for a count of 1.
    /// </summary>
    void OnShowTishi(enMessageBoxResult type)
    {
        UIManager.ClosePage(UIGame6Config.S_GAME6_TISHIPAGE);
        if (type == enMessageBoxResult.enMessageBoxResult_OK)
        {
            CallOut(1);
        }
    }

    /// <summary>
    /// / 倒计时中允许上传保险金
    /// </summary>
    public void Save()
    {
        mUserBar.ShowSaveButton();
    }

    /// <summary>
    /// Result-control callback: plays the full-win sound, marks both card views, and passes the
    /// amount to the chips panel.
    /// </summary>
    void HandleFullWin(long win)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_FUL_GOLD));
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(win);
    }

    void HandleShadowWin(long win)
    {
        mGameChips.SetShadowWin(win);
    }

    /// <summary>
    /// Both card views mark the win before the chips panel shows the amount and the hand type.
    /// </summary>
    void HandleMurniWinHint(long win, int cardType, long winJetton)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurinWin(win, cardType, winJetton);
    }

    /// <summary>
    /// A cardType of 0 is treated as 1, and both types are then converted as 10 minus the value.
    /// The chips animation runs from the hand's type to the bonus type, and the matching clip plays
    /// only when that animation calls back. For example, cardType 0 with jpCardType 9 gives enum
    /// values 9 and 1.
    /// </summary>
    void HandleJappyWin(int cardType, int jpCardType, long win)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        print("jppy win");
        cardType = cardType == 0 ? 1 : cardType;
        Game6.UIGame6Chips.enJoppyType start = (Game6.UIGame6Chips.enJoppyType)(10 - cardType);
        Game6.UIGame6Chips.enJoppyType end = (Game6.UIGame6Chips.enJoppyType)(10 - jpCardType);
        mGameChips.PlayJappyBonus(start, end, win, () =>
        {
            PlayJappyEffectClip(end);
        });
    }

    /// <summary>
    /// Picks the sound from 10 minus cardType: 10 gives 0 and the royal flush sound, 9 gives five
    /// of a kind, 8 the straight flush and 7 four of a kind. Other types get no sound. The clip
    /// call uses the same converted value.
    /// </summary>
    void HandleOnlyWin(long win, int cardType)
    {
        if (10 - cardType == 0)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CARDTYPE_ROYALFLUSH));
        }
        else if (10 - cardType == 1)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CARDTYPE_5OFKIND));
        }
        else if (10 - cardType == 2)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
        }
        else if (10 - cardType == 3)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CARDTYPE_4OFKIND));
        }
        PlayJappyEffectClip((Game6.UIGame6Chips.enJoppyType)(10 - cardType));
        mGameChips.SetOnlyWin(win, cardType);
    }

    /// <summary>
    /// Uses ClearGame(false) so the result control that calls this keeps running. Other animations
    /// are stopped before both views are redrawn and the key cards highlighted.
    /// </summary>
    void HandleShowCard(int[] cards, int[] keyCards)
    {
        ClearGame(false);
        mCardPoker.GetPokerFromServer(cards, false);
        mSprotPoker.GetPokerFromServer(cards, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        ShowCard(keyCards);
    }

    /// <summary>
    /// The page starts from CurFulVal, which is at least 1.
    /// </summary>
    void OpenEditFulPage()
    {
        GameObject obj = UIManager.OpenPage(UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (obj != null)
        {
            UIGame6EditFULPage page = obj.GetComponent<UIGame6EditFULPage>();
            if (page != null)
            {
                page.OpenEidtFULPage(CurFulVal);
            }
        }
    }

    public void ShowEditFul()
    {
        OpenEditFulPage();
    }

    #endregion

    #region 请求
    /// <summary>
    /// Call-in and call-out build the same request with CurBetCount as nowCoin; they differ only in
    /// the sub-command number.
    /// </summary>
    public void CallIn(int count)
    {
        CS_SUBS_CALL_IN request = new CS_SUBS_CALL_IN();
        request.nowCoin = CurBetCount;
        request.callCoinCount = count;
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_CALL_IN, json);
        print("call in + " + json);
    }

    public void CallOut(int count)
    {
        CS_SUBS_CALL_IN request = new CS_SUBS_CALL_IN();
        request.nowCoin = CurBetCount;
        request.callCoinCount = count;
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_CALL_OUT, json);
        print("call out + " + json);
    }

    /// <summary>
    /// The chosen full value comes back as event 3, which SetFull turns into the displayed value.
    /// </summary>
    public void SendFullVal(int card)
    {
        CS_SUBS_SET_FULL request = new CS_SUBS_SET_FULL();
        request.card = card;
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_SET_FULL, json);
    }

    /// <summary>
    /// Returns false without sending when the table credit is below the blind; for example, BaseVal
    /// 10 with CurBetCount 5 sends nothing. On success AfterSendRequest hides bet/fold and advances
    /// CurLogicSeq.
    /// </summary>
    public bool SendBet(int betType)
    {
        if (CurBetCount < BaseVal)
        {
            return false;
        }
        print(DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        CS_SUBS_SEND_BET request = new CS_SUBS_SEND_BET();
        request.betType = betType;
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_SEND_BET, json);
        AfterSendRequest();
        return true;
    }

    /// <summary>
    /// Same request and bookkeeping as SendBet, without the blind check.
    /// </summary>
    public bool SendBetDirect(int betType)
    {
        CS_SUBS_SEND_BET request = new CS_SUBS_SEND_BET();
        request.betType = betType;
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_SEND_BET, json);
        AfterSendRequest();
        return true;
    }

    /// <summary>
    /// Sends sub-command 8 with a default request body.
    /// </summary>
    public void SendSave()
    {
        print("----------------------------send save-----------------------------");
        CS_SUBS_SEND_BET request = new CS_SUBS_SEND_BET();
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_SEND_SAVE, json);
    }

    /// <summary>
    /// The wait page stays open until RefreshGame, handling event 15, closes it.
    /// </summary>
    public void GameRefreshRequest()
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        SC_SUBS_REFRESH_BALANCE request = new SC_SUBS_REFRESH_BALANCE();
        string json = JsonUtility.ToJson(request);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_REFRESH_BALANCE, json);
    }

    /// <summary>
    /// Raising CurLogicSeq here lets NeedRevertGame accept the push that this request triggers. The
    /// heartbeat time is reset to now.
    /// </summary>
    void AfterSendRequest()
    {
        mUserBar.HideBFButton();
        CurLogicSeq = CurLogicSeq + 1;
        LMNetManager.SetLastSendHeartBeatTime(Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Accepts a push whose sequence is CurLogicSeq, one more or two more, and adopts it. With
    /// CurLogicSeq 5, pushes 5, 6 and 7 pass; 4 or 8 set the sequence to -1, push the heartbeat 2
    /// seconds later, send a revert and return true so the caller drops the push. After a revert
    /// only -1, 0 or 1 pass until a snapshot reload sets the sequence again.
    /// </summary>
    bool NeedRevertGame(int logicSeq)
    {
        Debug.LogError("ISEQ:" + logicSeq + ":" + CurLogicSeq);
        if (CurLogicSeq != logicSeq && CurLogicSeq != logicSeq - 1 && CurLogicSeq != logicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + CurLogicSeq);
            CurLogicSeq = -1;
            LMNetManager.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
            LMNetManager.SendRevertGame();
            return true;
        }
        CurLogicSeq = logicSeq;
        return false;
    }
    #endregion

    #region 游戏逻辑相关处理
    /// <summary>
    /// 接受更新信息
    /// </summary>
    /// <param name="eventid"></param>
    /// <param name="data"></param>
    void HandleUpdateRoomDataEvent(int eventid, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        InitGameData();
    }


    /// <summary>
    /// Stops the result and animations, closes the pages, then redraws everything from the lobby's
    /// room snapshot.
    /// </summary>
    void InitGameData()
    {
        ClearGame(true);
        ClearCard();
        GetDefaultRoomData();
    }

    /// <summary>
    /// Works in two passes. The first checks the sequence for events 1, 3, 4, 6, 7, 8, 9, 10 and
    /// 15, while events 2, 5 and 13 skip the check. A revert stops all handling. Event 10 has no
    /// handler, so it only advances the sequence. Events 2 and 5 reuse the handlers of 1 and 4.
    /// </summary>
    void HandleUpdateGameDataEvent(int eventid, object data)
    {
        NotifyCallBackParam cbParam = (NotifyCallBackParam)data;
        bool needCheck = false;
        switch (cbParam.wRoomEvent)
        {
            case 1:
                needCheck = NeedRevertGame(cbParam.callInData.logicSeq);
                break;
            case 3:
                needCheck = NeedRevertGame(cbParam.setFullData.logicSeq);
                break;
            case 4:
                needCheck = NeedRevertGame(cbParam.sendBetData.logicSeq);
                break;
            case 6:
                needCheck = NeedRevertGame(cbParam.handCardData.logicSeq);
                break;
            case 7:
                needCheck = NeedRevertGame(cbParam.resultData.logicSeq);
                break;
            case 9:
                needCheck = NeedRevertGame(cbParam.gameStartData.logicSeq);
                break;
            case 10:
                needCheck = NeedRevertGame(cbParam.seqData.logicSeq);
                break;
            case 8:
                needCheck = NeedRevertGame(cbParam.endWinData.logicSeq);
                break;
            case 15:
                needCheck = NeedRevertGame(cbParam.refreshBalanceData.logicSeq);
                break;
        }
        if (needCheck)
        {
            return;
        }

        switch (cbParam.wRoomEvent)
        {
            case 1:
                HandleCallCoin(cbParam.callInData);
                break;
            case 2:
                HandleCallCoin(cbParam.callInData);
                break;
            case 3:
                SetFull(cbParam.setFullData);
                break;
            case 4:
                ContinueGame(cbParam.sendBetData);
                break;
            case 5:
                ContinueGame(cbParam.sendBetData);
                break;
            case 6:
                SendHandCard(cbParam.handCardData);
                break;
            case 7:
                ResultGame(cbParam.resultData, false);
                break;
            case 9:
                GameStart(cbParam.gameStartData);
                break;
            case 13:
                UserLeaveRoom(cbParam.backLobbyData);
                break;
            case 8:
                CompCard(cbParam.endWinData);
                break;
            case 15:
                RefreshGame(cbParam.refreshBalanceData);
                break;
        }
    }

    /// <summary>
    /// The branch follows the game status. Wait-restart shows the waiting deal with zero credit,
    /// wait-bet draws the betting state, and any other status reloads the full snapshot.
    /// </summary>
    void GameStart(SC_SUBS_GAME_START response)
    {
        CurPlayerInfo = response.nowPlayer;
        CurBetCount = response.nowPlayer.totalJetton;/**金额需要刷新*/
        CurGameUniqueID = response.gameUniqueId;
        mGameChips.SetChipsPrize(response.murniWinGet);
        if (response.gameStatus == GameStatus.enGameState_waitRestart_0)
        {
            AllIn();//初始化数据
            mGameChips.SetTFCrditValue(0L, false, true, false, 0f, -1f, false);
        }
        else if (response.gameStatus == GameStatus.enGameState_waitBet_1)
        {
            IsStart = true;
            GameStart();
        }
        else
        {
            IsStart = true;
            CurPlayerInfo = response.nowPlayer;
            InitGameData();
        }
    }

    /// <summary>
    /// Stores the bet list for CompCard, stops animations and closes the wait page. Only betType 5
    /// refreshes credit, cash, chip counts and prize; other types change nothing further.
    /// </summary>
    void ContinueGame(SC_SUBS_SEND_BET response)
    {
        BetList = new int[response.betLists.Length];
        for (int i = 0; i < BetList.Length; ++i)
        {
            BetList[i] = response.betLists[i];
        }
        ClearGame(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (response.betType == 5)
        {
            CurBetCount = response.totalJetton;
            CashMaxValue = response.allPacketJetton;
            mGameChips.SetTFCrditValue(response.totalJetton, true, true, false, 0f, -1f, false);
            mGameChips.SetCash(response.allPacketJetton, false);
            mGameChips.SetChipsCount((GameStatus)response.mGameState, true, response.betLists);
            mGameChips.SetChipsPrize(response.murniWinGet);
        }
    }

    /// <summary>
    /// The total win is the sum of five parts, while the credit is taken directly from the server's
    /// totalJetton. A total of zero or less sets IsCountWin immediately. bBackInfoReq is true when
    /// the call comes from the reconnect snapshot.
    /// </summary>
    void ResultGame(SC_SUBS_COMP_CARDS_RES response, bool bBackInfoReq = false)
    {
        ClearGame(true);
        ClearCard();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long win = response.nowPlayer.jpWin + response.nowPlayer.murniWin + response.nowPlayer.winJetton + response.nowPlayer.fullWin + response.nowPlayer.shadowWin;
        CurBetCount = response.nowPlayer.totalJetton;
        IsCountWin = false;
        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        if (win <= 0)
        {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }
        mGameResulet.SetResultData(response, this, bBackInfoReq);
    }

    /// <summary>
    /// Unlike ResultGame, this adds the total win to the local credit. For example, CurBetCount
    /// 1000 with murniWin 50 and winJetton 200 becomes 1250. The stop-win button is shown only to
    /// the Player. The staged win display then runs in EndWin.
    /// </summary>
    void CompCard(SC_SUBS_COMP_CARDS_RES response)
    {
        if (mCurGameState == GameMode.Player)
        {
            mStopWinButoon.gameObject.SetActive(true);
        }
        ClearGame(true);
        ClearCard();
        MonoSingleton<SoundManager>.GetInstance().StopEffectSound();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long win = response.nowPlayer.jpWin + response.nowPlayer.murniWin + response.nowPlayer.winJetton + response.nowPlayer.fullWin + response.nowPlayer.shadowWin;
        CurBetCount = CurBetCount + win;
        IsCountWin = true;
        mGameChips.Init(false);
        mGameChips.SetChipsCount(GameStatus.enGameState_sendCard_4, false, BetList);
        mUserBar.Init(GameMode.Watcher, false);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        ShowCard(response.ShowKeyCard);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        // Each nonzero win part marks its own row on the chips panel before the staged display
        // begins.
        if (response.nowPlayer.jpWin > 0)
        {
            mGameChips.SetJappyValue(10 - response.cardType);
        }
        if (response.nowPlayer.shadowWin > 0)
        {
            mGameChips.SetShadowBonusValue(response.nowPlayer.shadowWin);
        }
        if (response.nowPlayer.murniWin > 0)
        {
            mGameChips.SetMurinWin(response.nowPlayer.murniWin, response.cardType, response.nowPlayer.winJetton);
        }
        if (response.nowPlayer.winJetton > 0)
        {
            mGameChips.SetValueRed(10 - response.cardType, response.nowPlayer.winJetton);
        }
        MonoSingleton<SoundManager>.GetInstance().StopEffectSound();
        PlayWinEffect(win);
        EndWinCor = StartCoroutine(EndWin(response));
    }

    /// <summary>
    /// Closes the wait page opened by GameRefreshRequest and shows the new balance.
    /// </summary>
    void RefreshGame(SC_SUBS_REFRESH_BALANCE response)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        CashMaxValue = response.allPacketJetton;
        mGameChips.SetCash(response.allPacketJetton, false);
    }
    /// <summary>
    /// The role is recomputed from CurPlayerInfo, which this event does not update. Cards animate
    /// over 6.5 seconds on both views.
    /// </summary>
    void SendHandCard(SC_SUBS_SEND_HAND_CARD response)
    {
        ClearGame(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        ClearCard();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = response.cardList;
        if (CurPlayerInfo.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = GameMode.Player;
        }
        else
        {
            mCurGameState = GameMode.Watcher;
        }
        IsStart = true;
        HandCards(6.5f, response.cardList);
        mUserBar.ShowFulButton(false);
        // with the seventh card the player may save: the hand is shown and paid
        if (response.cardList.Length == 7 && mCurGameState == GameMode.Player)
        {
            Save();
        }
    }

    /// <summary>
    /// A nowCoin of 0 plays the take-out sound. A nonzero amount re-shows bet/fold only while
    /// IsStart is set. Credit and cash are updated in both cases.
    /// </summary>
    void HandleCallCoin(SC_SUBS_CALL_IN response)
    {
        if (response.nowCoin == 0)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_CHIPS_TAKEOUT));
        }
        else
        {
            if (IsStart)
                mUserBar.ShowBFButton();
        }

        UIManager.ClosePage(UIManager.WaitTipsPage);
        CurBetCount = response.nowCoin;
        CashMaxValue = response.allPacketJetton;
        mGameChips.SetTFCrditValue(response.nowCoin, true, true, false, 0f, -1f, false);

        mGameChips.SetCash(response.allPacketJetton, true);
    }

    /// <summary>
    /// Closes the wait and edit pages and shows the confirmed full value.
    /// </summary>
    void SetFull(SC_SUBS_SET_FULL response)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        UIManager.ClosePage(UIGame6Config.S_GAME6_EDITFULPAGE);
        ShowFulVal(response.card);
    }

    /// <summary>
    /// On failure it closes the wait page and shows the reason. On success it acts only when the
    /// leaving id is the local account. The coin is written only when jetton is above -999999999,
    /// and the home state is entered only from "CStateGame". In vertical mode the orientation
    /// follows the current layout.
    /// </summary>
    void UserLeaveRoom(SC_SUBS_ROOM_BACKLOBBY response)
    {
        if (!response.result)
        {
            UIManager.ClosePage(UIManager.WaitTipsPage);
            GameManager.ShowNotice(response.reason, GameManager.BOXTIPTYPE.enType_Tip, string.Empty);
        }
        else if (MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(response.levelPlayerId) == 0)
        {
            if (response.jetton > -999999999L)
            {
                MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(response.jetton);
            }
            if (StateMachineManager.GetStateName() == "CStateGame")
            {
                StateMachineManager.ChangeState("CStateHome", false);
                MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                MonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.ResolveText(response.reason));
                Debug.LogError("backReason444:" + MonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                if (LoginManager.IsVerticalMode)
                {
                    if (MonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen)
                    {
                        if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                        {
                            Screen.orientation = ScreenOrientation.LandscapeLeft;
                        }
                    }
                    else
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }
                }
            }
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BGSoundName.SevenPoker_GAME_OUT));
        }
    }

    /***************************推送********************************/
    //推送开始数据；
    void HandleReconnectGameEvent(int eventid, object data)
    {
        SC_CMD_ROOM_ENTER_body param = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (param == null)
        {
            return;
        }
        if (param.isReconnect)
        {
            FixRoomInfo roomData = param.roomInfo;
            PveRoomPoker7Info pokerInfo = JsonUtility.FromJson<PveRoomPoker7Info>(roomData.fixRoomPrivate);
            if (pokerInfo.gameStatus.logicSeq != 0 && pokerInfo.gameStatus.logicSeq == CurLogicSeq)
            {
                return;
            }
        }
        InitGameData();
    }

    /// <summary>
    /// Stop-win button handler; it sends sub-command 14 only after the win is counted and only for
    /// the Player.
    /// </summary>
    void FullPokers()
    {
        if (IsCountWin && mCurGameState == GameMode.Player)
        {
            CS_SUBS_SET_FULL request = new CS_SUBS_SET_FULL();
            string json = JsonUtility.ToJson(request);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, CurGameId, SUB_CMD_STOP_WIN, json);
        }
    }
    #endregion

    #region 界面相关处理
    /// <summary>
    /// 显示最大的FULL值
    /// </summary>
    /// <param name="val"></param>
    void ShowFulVal(int val)
    {
        val = val == 0 ? 1 : val;
        CurFulVal = val;
        mGameChips.SetFulShow(val);
    }

    /// <summary>
    /// 游戏结束后，显示手牌
    /// </summary>
    void ShowCard(params int[] cards)
    {
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
    }

    /// <summary>
    /// 等待时播放发牌动画
    /// </summary>
    void ShowWaitAni(params int[] cardShow)
    {
        if (cardShow.Length == 0)
        {
            cardShow = new int[] { 66, 1, 65, 2, 13, 61, 45 };
        }
        WaitAniCor = StartCoroutine(HandWait(cardShow));
    }

    /// <summary>
    /// Stops the result control only when clearResult is true, then stops every stored coroutine
    /// and resets the shadow bonus. HandleShowCard passes false because the result control calls
    /// it.
    /// </summary>
    void ClearGame(bool clearResult = true)
    {
        if (mGameResulet != null && clearResult)
        {
            mGameResulet.Stop();
        }
        if (WaitAniCor != null)
            StopCoroutine(WaitAniCor);
        WaitAniCor = null;

        if (ShowCardCor != null)
            StopCoroutine(ShowCardCor);
        ShowCardCor = null;

        if (ShowCardCor2 != null)
            StopCoroutine(ShowCardCor2);
        ShowCardCor2 = null;

        if (SelecCardCor != null)
            StopCoroutine(SelecCardCor);
        SelecCardCor = null;

        if (SelecCardCor2 != null)
            StopCoroutine(SelecCardCor2);
        SelecCardCor2 = null;

        if (EndWinCor != null)
            StopCoroutine(EndWinCor);
        EndWinCor = null;
        if (mGameChips != null)
        {
            mGameChips.SetShadowBonusValue(0L);
        }
    }

    /// <summary>
    /// Closes the tip, full-edit, chips and wait pages.
    /// </summary>
    void ClearCard()
    {
        UIManager.ClosePage(UIGame6Config.S_GAME6_TIPSPAGE);
        UIManager.ClosePage(UIGame6Config.S_GAME6_EDITFULPAGE);
        UIManager.ClosePage(UIGame6Config.S_GAME6_CHIPSPAGE);
        UIManager.ClosePage(UIManager.WaitTipsPage);
    }
    #endregion

    #region lua调用
    /// <summary>
    /// Type 2 passes CurBetCount and other types pass CashMaxValue, but CallCoin decides only from
    /// the type.
    /// </summary>
    public void MoneySprite2Server(int type)
    {
        if (type == 2)
        {
            CallCoin(CurCoin2Cash, CanCallInVal, CurBetCount, type);
        }
        else
        {
            CallCoin(CurCoin2Cash, CanCallInVal, CashMaxValue, type);
        }
    }

    public int GetCurLogicSeq()
    {
        return CurLogicSeq;
    }
    #endregion

    /// <summary>
    /// Escape opens the exit prompt. Off Windows, a tilt past 0.8 on x selects the vertical layout
    /// and on y the horizontal one; if both pass in the same frame, the y check runs last. Effect
    /// sound is synced every frame.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickExitButton();
        }
        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
            {
                MonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
            {
                MonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
            }
        }
        UpdateEffectSound();
    }

    /// <summary>
    /// While effects are on, background music is paused during a clip and resumed otherwise. While
    /// effects are off, it is resumed whenever it has stopped.
    /// </summary>
    void UpdateEffectSound()
    {
        if (mEffectAudioSource == null)
        {
            return;
        }
        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (MonoSingleton<SoundManager>.GetInstance().IsBGSoundPlaying())
                {
                    MonoSingleton<SoundManager>.GetInstance().PauseBGSound();
                }
            }
            else if (!MonoSingleton<SoundManager>.GetInstance().IsBGSoundPlaying())
            {
                MonoSingleton<SoundManager>.GetInstance().ResumeBGSound();
            }
        }
        else if (!MonoSingleton<SoundManager>.GetInstance().IsBGSoundPlaying())
        {
            MonoSingleton<SoundManager>.GetInstance().ResumeBGSound();
        }
    }

    /// <summary>
    /// Plays sound names one after another, starting at GAME_IN and moving to the next enum value
    /// every 5 seconds. It ends after playing JIPPY_LOOP.
    /// </summary>
    IEnumerator DelayShowWaitSound()
    {
        BGSoundName voiceName = BGSoundName.SevenPoker_GAME_IN;
        while (true)
        {
            string CurSoundPath = MonoSingleton<LocManager>.GetInstance().GetSoundName(voiceName);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(CurSoundPath);
            print("cur sound is " + CurSoundPath);
            yield return new WaitForSeconds(5f);
            if (voiceName == BGSoundName.SevenPoker_JIPPY_LOOP)
            {
                break;
            }
            voiceName++;
        }
        Debug.LogError("sound end");
    }

    /// <summary>
    /// Waits one step first, then loops until stopped through WaitAniCor. Each step shows 1, 2 and
    /// so on up to 7 leading cards, then an empty hand, then starts again at 1. With waitTime 1,
    /// one cycle takes 8 seconds.
    /// </summary>
    IEnumerator HandWait(int[] cardIndexs)
    {
        int[] showCards = null;
        int index = 0;
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            int count = tempIndex[index++];
            index = index % tempIndex.Length;
            showCards = new int[count];
            Array.Copy(cardIndexs, showCards, count);
            mCardPoker.ShowPokerAni(showCards);
            mSprotPoker.ShowPokerAni(showCards);
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Plays the win stages in a fixed order: jackpot, full, murni, shadow and plain win. Each
    /// stage waits for the duration returned by the chips panel, and any part at zero is skipped.
    /// </summary>
    IEnumerator EndWin(SC_SUBS_COMP_CARDS_RES response)
    {
        float theRealWaitTime = 0;
        if (response.nowPlayer.jpWin > 0)
        {
            print("jppy win");
            // A cardType of 0 is replaced by 1 on the response itself, so the later murni and
            // plain-win stages see the changed value.
            response.cardType = response.cardType == 0 ? 1 : response.cardType;
            Game6.UIGame6Chips.enJoppyType start = (Game6.UIGame6Chips.enJoppyType)(10 - response.cardType);
            Game6.UIGame6Chips.enJoppyType end = (Game6.UIGame6Chips.enJoppyType)(10 - response.jPCardType);

            theRealWaitTime = mGameChips.EndJappyWin(start, end, response.nowPlayer.jpWin + response.nowPlayer.winJetton);
            // The plain win is added into the jackpot amount and then zeroed. For example, jpWin
            // 500 with winJetton 200 shows 700, and the last stage is skipped.
            response.nowPlayer.winJetton = 0;
            yield return new WaitForSeconds(theRealWaitTime);
        }

        if (response.nowPlayer.fullWin > 0)
        {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            theRealWaitTime = mGameChips.EndFullWIn(response.nowPlayer.fullWin);
            yield return new WaitForSeconds(theRealWaitTime);
        }

        if (response.nowPlayer.murniWin > 0)
        {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            theRealWaitTime = mGameChips.EndMurinWin(response.nowPlayer.murniWin, response.cardType, response.nowPlayer.winJetton);
            yield return new WaitForSeconds(theRealWaitTime);
        }

        if (response.nowPlayer.shadowWin > 0)
        {
            theRealWaitTime = mGameChips.EndShadowWin(response.nowPlayer.shadowWin);
            yield return new WaitForSeconds(theRealWaitTime);
        }

        if (response.nowPlayer.winJetton > 0)
        {
            theRealWaitTime = mGameChips.EndOnlyWin(response.nowPlayer.winJetton, response.cardType);
            yield return new WaitForSeconds(theRealWaitTime);
        }

        yield return null;
    }

    /// <summary>
    /// Rebuilds all fields and the UI from the lobby's room snapshot. It returns early if the body,
    /// the room info or the private JSON is null. After the common setup, the branch follows the
    /// game status, and the two compare states replay their result through ResultGame or CompCard.
    /// </summary>
    void GetDefaultRoomData()
    {
        //解释房间数据

        SC_CMD_ROOM_ENTER_body param = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (param == null)
        {
            return;
        }
        FixRoomInfo roomData = param.roomInfo;

        if (roomData == null)
        {
            Debug.LogError("RoomInfo is null !!");
            return;
        }
        string privateStr = roomData.fixRoomPrivate;

        if (privateStr == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
            return;
        }
        PveRoomPoker7Info pokerInfo = JsonUtility.FromJson<PveRoomPoker7Info>(privateStr);
        BaseVal = pokerInfo.blind;
        CurCoin2Cash = pokerInfo.coinToCash;
        CanCallInVal = pokerInfo.callInCoin;
        CurLogicSeq = pokerInfo.gameStatus.logicSeq;
        CurPlayerInfo = pokerInfo.gameStatus.nowPlayer;
        CurGameUniqueID = pokerInfo.gameStatus.gameUniqueId;
        CurGameId = param.gameid;
        CurServerCfgId = param.roomInfo.roomId;
        CurCard = CurPlayerInfo.holeCards;
        CurBetCount = CurPlayerInfo.totalJetton;
        // An allPacketJetton of 0 falls back to the account coin.
        if (CurPlayerInfo.allPacketJetton == 0)
        {
            CashMaxValue = LoginManager.GetInstance().mAccountBaseInfo.coin;
        }
        else
        {
            CashMaxValue = CurPlayerInfo.allPacketJetton;
        }
        CurJappyValue = new int[pokerInfo.gameStatus.mWinGet.Length];/**小玛丽*/
        for (int i = 0; i < pokerInfo.gameStatus.mWinGet.Length; ++i)
        {
            CurJappyValue[i] = pokerInfo.gameStatus.mWinGet[i];
        }
        // When the snapshot has no bet list, BetList keeps its previous value.
        if (pokerInfo.gameStatus.nowPlayer.betLists != null)
        {
            BetList = new int[pokerInfo.gameStatus.nowPlayer.betLists.Length];/**小玛丽*/
            for (int i = 0; i < BetList.Length; ++i)
            {
                BetList[i] = pokerInfo.gameStatus.nowPlayer.betLists[i];/**小玛丽*/
            }
        }


        mStopWinButoon.gameObject.SetActive(false);
        mTishiText.gameObject.SetActive(false);
        mViewModeText.gameObject.SetActive(false);
        mRoomIdText.text = MonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_ROOM) + " " + CurServerCfgId;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(CurGameUniqueID);
        // A null playerid means an empty seat. It shows the hint text, hides the cash and skips
        // the id comparison.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = GameMode.Player;
            mGameChips.ShowCash();
        }
        else if (CurPlayerInfo.playerid == null)
        {
            mCurGameState = GameMode.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mGameChips.HideCash();
        }
        else
        {
            mGameChips.HideCash();
            mCurGameState = GameMode.Watcher;
            mViewModeText.gameObject.SetActive(true);
            ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_PALYING));
        }
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(pokerInfo.gameStatus);
        mGameChips.SetTFBetValue(CurCoin2Cash.ToString());
        mUserBar.Init(mCurGameState, true);

        //重连,比较逻辑
        if (pokerInfo.gameStatus.gameStatus == GameStatus.enGameState_waitRestart_0)
        {
            IsStart = false;
            ShowWaitAni(new int[0]);
            mGameChips.HideCash();
            mUserBar.ShowCoinButton(false, false, 1);
            mUserBar.ShowBetFoldButton(true, false, false, false);
            mUserBar.ShowFulButton(false);
        }
        else if (pokerInfo.gameStatus.gameStatus == GameStatus.enGameState_waitBet_1)
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, true, 2);
            mUserBar.ShowBetFoldButton(false, true, true, false);
            mUserBar.ShowFulButton(true);
            mCardPoker.ShowLogo(true);
            mSprotPoker.ShowLogo(true);
        }
        else if (pokerInfo.gameStatus.gameStatus == GameStatus.enGameState_CompareCard)
        {
            // Both compare states take the cards and credit from the stored result before
            // replaying it.
            CurCard = pokerInfo.gameStatus.gameResult.cardList;
            CurBetCount = pokerInfo.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS point = pokerInfo.gameStatus;
            mGameChips.SetChipsCount(GameStatus.enGameState_waitBet_3, false, point.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(point.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            ResultGame(point.gameResult, true);
        }
        else if (pokerInfo.gameStatus.gameStatus == GameStatus.enGameState_CompareCard_2)
        {
            CurCard = pokerInfo.gameStatus.gameResult.cardList;
            CurBetCount = pokerInfo.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS point = pokerInfo.gameStatus;
            mGameChips.SetChipsCount(GameStatus.enGameState_waitBet_3, false, point.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(point.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            CompCard(point.gameResult);
        }
        else
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, false, 3);
            mUserBar.ShowBFButton();
            mUserBar.ShowFulButton(false);
        }
        if (param.isReconnect)
        {
            ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_REVERT_OVER));
            // The reconnect flag is cleared so that a later reload does not show the finished tip
            // again.
            param.isReconnect = false;
        }

        // With no player, the full value comes from the game status; otherwise it comes from the
        // seat.
        if (CurPlayerInfo.playerid == null)
        {
            ShowFulVal(pokerInfo.gameStatus.fullSet);
        }
        else
        {
            ShowFulVal(CurPlayerInfo.fullSet);
        }
    }

    /// <summary>
    /// Asks UIGame6Config for indices and a colour for the count. Each sprite is taken from its
    /// table only when its index is in range, otherwise it stays null.
    /// </summary>
    public void ShowSportInfoByCout(int count, out Sprite words, out Sprite num, out UnityEngine.Color color)
    {
        words = null;
        num = null;
        int CurNUm;
        int CurType;


        UIGame6Config.GetSportModeImage(count, out CurNUm, out CurType, out color);
        if (CurNUm >= 0 && CurNUm < mLYMNumAry.Length)
        {
            num = mLYMNumAry[CurNUm];
        }

        if (CurType >= 0 && CurType < mLYMManAry.Length)
        {
            words = mLYMManAry[CurType];
        }
    }
}
