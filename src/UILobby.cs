/*
 * Runs the lobby screen as a Unity component. Awake records the singleton, OnEnable and OnDisable
 * attach and detach the button handlers, and Start sets up the game icons, their download state,
 * the layout, the lobby buttons and the server event listeners. Start then either asks for a
 * player name, reopens the room list the player came from, or queries unread mail. The
 * room-opening methods keep references to the room pages they open. Update reads those references
 * to decide what Escape closes and whether to keep polling the jackpot, and it polls the player's
 * balance on its own timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.Networking;
using DG.Tweening;

public partial class UILobby : MonoBehaviour
{

    /// <summary>
    /// Hidden in Awake for the live app id on non-iPhone platforms, and in Start for chips
    /// accounts.
    /// </summary>
    [SerializeField]
    private Button mMailButton;

    [SerializeField]
    private Button mTutorialButton;

    [SerializeField]
    private Button mSettingButton;//设置界面

    [SerializeField]
    private Button mHistoryButton;

    [SerializeField]
    private Button mJackpotButton;

    [SerializeField]
    private Button mCashierButton;

    [SerializeField]
    private Button mTransactionButton;

    [SerializeField]
    private Button mShareInviteCodeButton;

    /// <summary>
    /// Hidden whenever a room page is opened or the room pages are reset.
    /// </summary>
    [SerializeField]
    private GameObject mBroadcast;//广播
    /// <summary>
    /// Set when the Texas room list opens and cleared by CloseAllRoomPages and ResetSelectDone;
    /// Update tests it to choose what Escape does and whether to poll the jackpot.
    /// </summary>
    [SerializeField]
    private GameObject mRoomPage;
    [SerializeField]
    private GameObject mDuononoRoomPage;//Domino房间界面
    [SerializeField]
    private GameObject mSevenRoomPage;//7 room
    [SerializeField]
    private GameObject mNumberGamePage;
    [SerializeField]
    private GameObject mBandarDaDuPage;

    [SerializeField]
    private Text mJackpotNameText;

    [SerializeField]
    private Text mJackpotVlaueText;

    /// <summary>
    /// Assigned in the Inspector but not read anywhere in this class.
    /// </summary>
    [SerializeField]
    private GameObject mOpenRoomBtnFather;

    [SerializeField]
    private GameObject mOpenRoomJustOneFather;

    /// <summary>
    /// Shown when the cashier is enabled or the account is a chips account, and hidden otherwise.
    /// </summary>
    [SerializeField]
    GameObject mCachierFather;

    /// <summary>
    /// Destroyed in Start when the game list has no entry with game id "1000".
    /// </summary>
    [SerializeField]
    GameObject mLiveStreamGameBtn;

    /// <summary>
    /// These icon roots are also passed to ioLobbyBtnOpenSelectItem for their visuals.
    /// InitGameLayout destroys the icons whose game id is not in the login game ids.
    /// </summary>
    [SerializeField]
    GameObject mDominoSelectGo;
    [SerializeField]
    GameObject mSevenSelectGo;
    [SerializeField]
    GameObject mTexasSelectGo;
    [SerializeField]
    GameObject mNumberSelectGO;
    [SerializeField]
    GameObject mBandarDaDuSelectGo;

    /// <summary>
    /// Together with mCVP, InitGameLayout sets the icon spacing and the starting page from how many
    /// icons were removed.
    /// </summary>
    [SerializeField]
    HorizontalLayoutGroup mHLG;
    [SerializeField]
    CenterViewPanel mCVP;
    /// <summary>
    /// Index 0 is used when there are no game ids and index 1 when exactly one icon was removed, so
    /// the array needs at least two entries.
    /// </summary>
    [SerializeField]
    int[] mSpacing;

    [SerializeField]
    Image mNumbergameDownloadBtnImg;
    [SerializeField]
    Image mNumbergameProgressBarImg;
    [SerializeField]
    Text mNumbergameProgressBarText;
    /// <summary>
    /// Set by the progress callback once any progress has been reported for the number game.
    /// </summary>
    bool IsNumberGameLoading;

    DownloadProgress DownloadProgressNumberGame;

    [SerializeField]
    Image mSevenDownloadBtnImg;
    [SerializeField]
    Image mSevenProgressBarImg;
    [SerializeField]
    Text mSevenProgressBarText;
    bool IsSevenPokerLoading;
    DownloadProgress DownloadProgressSevenPoker;

    [SerializeField]
    GameObject mGameIconRoot;

    /// <summary>
    /// Time.time deadlines: the jackpot query repeats every 10 seconds and the balance query every
    /// 11 seconds, both starting from Start.
    /// </summary>
    private float mNextQueryJeackPotTime;
    private float mNextCheckBalanceTime;
    /// <summary>
    /// Holds the confirm box opened by Escape, so a second Escape press does not open another box
    /// while this reference is still set.
    /// </summary>
    private GameObject mEscapeMessageBox;

    /// <summary>
    /// Set only by CheckLocalGames and never reset there; RefreshDownloadButtons uses them to
    /// decide whether each download button is kept.
    /// </summary>
    private bool isHaveNumberGame;
    private bool isHaveSevenPoker;

    /// <summary>
    /// Overwritten by OpenLiveStreamGame with the package id parsed from the game list, and later
    /// read by OnOpenOldAppClick to launch that app.
    /// </summary>
    private static string oldApkPackageName = "com.example.legacygame";

    /// <summary>
    /// The last UILobby to run Awake; GetInstance returns it.
    /// </summary>
    private static UILobby _instance;

    /// <summary>
    /// These three flags are never changed in this class. They control the icon visuals in Start
    /// and gate the Domino and Bandar room openers.
    /// </summary>
    bool isShowDomino = true;
    bool isShowSeven = true;
    bool isShowNumberGame = true;

    /// <summary>
    /// All four are reset to false and then set again from the login game ids in InitGameLayout,
    /// but only when the id list is non-empty.
    /// </summary>
    bool isShowTexas2 = true;
    bool isShowSeven2 = true;
    bool isShowDomin2 = true;
    bool isShowNumberGame2 = true;

    #region 内部
    /// <summary>
    /// Handler for global event 25, registered in Start. It prompts only when the server reports
    /// unread mail, and puts the unread count into the localized message.
    /// </summary>
    private void OnUnreadMailNotify(int eventId, object arg)
    {
        UnreadMailNotify mailArg = (UnreadMailNotify)arg;
        if (mailArg.body.isHaveUnreadMail)
        {
            GameObject messageBoxGo = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (messageBoxGo)
            {
                UIMessageBoxPage messageBox = messageBoxGo.GetComponent<UIMessageBoxPage>();
                messageBox.Init(enMessageBoxType.enMessageBoxType_READ_CLOSE, LocManager.GetInstance().GetText(LanguageId.KEY_UNREAD_MESSAGE_TITLE), String.Format(LocManager.GetInstance().GetText(LanguageId.KEY_UNREAD_MESSAGE_CONTENT), mailArg.body.unreadMailCount), OnUnreadMailMessageBoxClick);
            }
        }
    }
    /// <summary>
    /// Handler for global event 4, registered in Start. The coin value is capped at 999999999
    /// before formatting, so a push of 1500000000 is shown as if it were 999999999. Either text
    /// field may be unassigned and is then skipped.
    /// </summary>
    private void OnJackpotPush(int eventId, object arg)
    {
        JackPotPushNotify pushArg = (JackPotPushNotify)arg;
        ClientProto.SC_CMD_JACKPOT_PUSH jackpotPush = pushArg.proto;
        long coin = jackpotPush.body.coin;
        if (coin > 999999999L)
        {
            coin = 999999999L;
        }
        string coinText = MoneyFormat.Format(coin);
        string winnerName = jackpotPush.body.name;
        if (mJackpotNameText != null)
        {
            mJackpotNameText.text = winnerName;
        }
        if (mJackpotVlaueText != null)
        {
            mJackpotVlaueText.text = coinText;
        }
    }
    /// <summary>
    /// OK first opens the mail page and then closes this box; Cancel only closes the box. Any other
    /// click type leaves the box open.
    /// </summary>
    private void OnUnreadMailMessageBoxClick(enMessageBoxClickType clickType)
    {
        switch (clickType)
        {
            case enMessageBoxClickType.OK:
                OnMailButton();
                UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                break;
            case enMessageBoxClickType.CANCEL:
                UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The returned object is kept in mEscapeMessageBox before Init, which is what Update checks to
    /// avoid opening a second box.
    /// </summary>
    private void ShowEscapeMessageBox()
    {
        mEscapeMessageBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        UIMessageBoxPage messageBox = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (messageBox != null)
        {
            messageBox.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE), LocManager.GetInstance().GetText(LanguageId.KEY_ESCAPE_LOBBY), OnEscapeMessageBoxClick);
        }
    }
    /// <summary>
    /// The box is closed on every click, and only OK goes on to switch to the login state.
    /// </summary>
    private void OnEscapeMessageBoxClick(enMessageBoxClickType clickType)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());

        if (clickType == enMessageBoxClickType.OK)
        {
            StateMachineManager.ChangeState("CStateLogin", false);
        }
    }
    /// <summary>
    /// Asks the Android package manager for a launch intent for the package, and treats a non-null
    /// intent as installed. Any exception from the Java bridge, including one from the intent
    /// lookup itself, is swallowed and yields false. The second parameter is not used.
    /// </summary>
    public static bool IsAppInstalled(string packageName, string activityName)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject jo1 = jo.Call<AndroidJavaObject>("getPackageManager"))
                    {
                        AndroidJavaObject jo2 = null;
                        try
                        {
                            jo2 = jo1.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
                        }
                        catch (Exception)
                        {
                        }
                        if (jo2 == null)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Finds the game-list entry with game id "1000" and splits its name at the first colon. For
    /// example, a name "a.b.c:link" gives the package "a.b.c" and the link "link". The package is
    /// stored in the static oldApkPackageName, and a single-OK message box is then shown. If that
    /// package is installed, the box offers to launch it. Otherwise the link is put into the text
    /// and the box offers the download.
    /// </summary>
    public void OpenLiveStreamGame()
    {

        ClientProto.SC_CMD_GAMELIST_body Data = LoginManager.GetInstance().GetGameListBody();
        string urlPath = string.Empty;

        if (Data != null)
        {
            for (int i = 0; i < Data.gamelist.Length; i++)
            {
                if (Data.gamelist[i].gameid == "1000")
                {
                    int endIndex = Data.gamelist[i].name.IndexOf(':');

                    string appId = Data.gamelist[i].name.Substring(0, endIndex);
                    string appLink = Data.gamelist[i].name.Substring(endIndex + 1);

                    Debug.LogError("DOwnLinK:" + appId + ":" + appLink);
                    oldApkPackageName = appId;
                    urlPath = appLink;
                    break;
                }
            }
        }


        // When the game list is missing or has no "1000" entry, the previous package name and an
        // empty link are used.
        Debug.LogError("appId:" + oldApkPackageName + ":LINK:" + urlPath);

        GameObject messageBoxGo = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        UIMessageBoxPage messageBox = messageBoxGo.GetComponent<UIMessageBoxPage>();
        bool isHaveOldApp = IsAppInstalled(oldApkPackageName, oldApkPackageName);

        if (messageBox != null)
        {
            // Relabels the OK button's localized text to match the action that OK will take.
            UGUILocText okText = messageBox.mSingleOkButton.transform.Find("Text").GetComponent<UGUILocText>();
            okText.SetLocType(isHaveOldApp ? LanguageId.KEY_GO_TO_OLD_APP : LanguageId.KEY_DOWNLOAD_LATEST_APPLICATION);


            string showString = LocManager.GetInstance().GetText(isHaveOldApp ? LanguageId.KEY_NOTICE_OLD_GAME_EXIST : LanguageId.KEY_NOTICE_OLD_GAME_NOT_EXIST);
            if (!isHaveOldApp)
            {
                // The localized "not installed" text carries a {LINK} placeholder that receives
                // the parsed download link.
                showString = showString.Replace("{LINK}", urlPath);
            }


            if (isHaveOldApp)
            {
                messageBox.Init(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE), showString, OnOpenOldAppClick);
            }
            else
            {
                messageBox.Init(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE), showString, OnDownloadLiveAppClick);
            }
        }
    }
    /// <summary>
    /// Reads the game list again and opens the part of the "1000" entry's name after the first
    /// colon as a URL. Only OK does this.
    /// </summary>
    private void OnDownloadLiveAppClick(enMessageBoxClickType clickType)
    {

        ClientProto.SC_CMD_GAMELIST_body Data = LoginManager.GetInstance().GetGameListBody();

        if (clickType != enMessageBoxClickType.OK)
            return;


        if (Data != null)
        {
            for (int i = 0; i < Data.gamelist.Length; i++)
            {
                if (Data.gamelist[i].gameid == "1000")
                {
                    int endIndex = Data.gamelist[i].name.IndexOf(':');

                    string appLink = Data.gamelist[i].name.Substring(endIndex + 1);
                    Application.OpenURL(appLink);
                    return;
                }
            }
        }
    }
    private void OnOpenOldAppClick(enMessageBoxClickType clickType)
    {
        if (clickType == enMessageBoxClickType.OK)
        {
            LaunchApp(oldApkPackageName);
        }
    }
    /// <summary>
    /// Launches the package through its launch intent on the current Android activity. Nothing
    /// happens if the package has no launch intent.
    /// </summary>
    public void LaunchApp(string str)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject jo1 = jo.Call<AndroidJavaObject>("getPackageManager"))
                {
                    using (AndroidJavaObject jo2 = jo1.Call<AndroidJavaObject>("getLaunchIntentForPackage", str))
                    {
                        if (jo2 != null)
                            jo.Call("startActivity", jo2);
                    }
                }
            }
        }
    }
    #endregion

    #region 外部
    private void Awake()
    {
        // The mail button is hidden only when both conditions hold, which is the same condition
        // under which OnCashierBtnClick opens the Gartaro bank page.
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            mMailButton.gameObject.SetActive(false);
        }
        _instance = this;
    }

    /// <summary>
    /// Every listener added here is removed in OnDisable, so enabling and disabling repeatedly does
    /// not stack handlers. The share button is optional in the scene and is null-checked in both
    /// places.
    /// </summary>
    private void OnEnable()
    {
        mMailButton.onClick.AddListener(OnMailButton);
        mTutorialButton.onClick.AddListener(OnTutorialButton);
        mSettingButton.onClick.AddListener(OnSettingButton);
        mHistoryButton.onClick.AddListener(OnHistoryButton);
        mJackpotButton.onClick.AddListener(OnJackpotButton);
        mCashierButton.onClick.AddListener(OnCashierBtnClick);

        mTransactionButton.onClick.AddListener(OnTransactionBtnClick);
        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.AddListener(OnShareInviteCodeBtnClick);
        }
    }
    private void OnDisable()
    {
        mMailButton.onClick.RemoveListener(OnMailButton);
        mTutorialButton.onClick.RemoveListener(OnTutorialButton);
        mSettingButton.onClick.RemoveListener(OnSettingButton);
        mHistoryButton.onClick.RemoveListener(OnHistoryButton);
        mJackpotButton.onClick.RemoveListener(OnJackpotButton);
        mCashierButton.onClick.RemoveListener(OnCashierBtnClick);
        mTransactionButton.onClick.RemoveListener(OnTransactionBtnClick);
        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.RemoveListener(OnShareInviteCodeBtnClick);
        }
    }

    /// <summary>
    /// Removes the icons of games 4, 5, 6 and 7 that are not in the login game ids and counts the
    /// removals. If exactly one was removed, it uses mSpacing[1] and starts on page 0; otherwise it
    /// uses spacing 0 and starts at the middle of the id list. For example, ids {4,5,6} remove only
    /// the number-game icon, so the spacing is mSpacing[1] and the page is 0. Ids {4,5,6,7} remove
    /// none, so the page is 4/2 = 2.
    /// </summary>
    void InitGameLayout()
    {
        // With no id list nothing is destroyed, and the layout falls back to mSpacing[0] with page
        // 1.
        if (LoginManager.GetInstance().GetGameIds() == null || LoginManager.GetInstance().GetGameIds().Length < 1)
        {
            mHLG.spacing = mSpacing[0];
            mCVP.initPageIndex = 1;
            return;
        }
        isShowTexas2 = false;
        isShowDomin2 = false;
        isShowSeven2 = false;
        isShowNumberGame2 = false;
        for (int i = 0; i < LoginManager.GetInstance().GetGameIds().Length; i++)
        {
            if (LoginManager.GetInstance().GetGameIds()[i] == 4)
            {
                isShowTexas2 = true;
            }
            else if (LoginManager.GetInstance().GetGameIds()[i] == 5)
            {
                isShowDomin2 = true;
            }
            else if (LoginManager.GetInstance().GetGameIds()[i] == 6)
            {
                isShowSeven2 = true;
            }
            else if (LoginManager.GetInstance().GetGameIds()[i] == 7)
            {
                isShowNumberGame2 = true;
            }
        }

        int num = 0;
        if (!isShowTexas2)
        {
            Destroy(mTexasSelectGo);
            num++;
        }
        if (!isShowDomin2)
        {
            Destroy(mDominoSelectGo);
            num++;
        }

        if (!isShowSeven2)
        {
            Destroy(mSevenSelectGo);
            num++;
        }

        if (!isShowNumberGame2)
        {
            Destroy(mNumberSelectGO);
            num++;
        }




        if (num == 1)
        {
            mHLG.spacing = mSpacing[1];
            mCVP.initPageIndex = 0;
        }
        else
        {
            mHLG.spacing = 0f;

            // Integer division over the full id list, including ids other than 4–7, so {4,5} gives
            // page 1.
            mCVP.initPageIndex = LoginManager.GetInstance().GetGameIds().Length / 2;
        }
    }



    /// <summary>
    /// 本地直接确认是否包含
    /// </summary>
    void CheckLocalGames()
    {
        // Only ids "7" and "6" are recognised; other local ids are logged and ignored.
        string[] haveGames = GameManager.GetInstance().GetLocalGameIds();
        for (int i = 0; i < haveGames.Length; i++)
        {
            Debug.Log("!!!!!!game have " + haveGames[i]);
            switch (haveGames[i])
            {
                case "7":
                    isHaveNumberGame = true;
                    break;
                case "6":
                    isHaveSevenPoker = true;
                    break;

            }
        }
    }





    /// <summary>
    /// isdo means the game is already present locally. In that case the download icon and the
    /// progress bar's parent are destroyed and the icon's particle effect is played. Otherwise the
    /// download icon is shown, the progress bar is hidden and the particles are stopped.
    /// </summary>
    void RefreshDownloadButton(bool isdo, Image image, Image progressbar, GameObject panelgo)
    {
        if (!isdo)
        {

            image.gameObject.SetActive(true);
            progressbar.transform.parent.gameObject.SetActive(false);
            ParticleSystem particleSystem = panelgo.GetComponentInChildren<ParticleSystem>();
            if (particleSystem && !particleSystem.isStopped)
            {
                particleSystem.Stop();
            }
        }
        else
        {
            Destroy(image.gameObject);
            Destroy(progressbar.transform.parent.gameObject);
            ParticleSystem particleSystem = panelgo.GetComponentInChildren<ParticleSystem>();
            if (particleSystem && particleSystem.isStopped)
            {
                particleSystem.Play();
            }
        }
    }
    void RefreshDownloadButtons()
    {

        // Each pair is refreshed only while its download icon still exists. After a game is
        // present the icon is destroyed, and Unity's null check then skips it.
        if (mNumbergameDownloadBtnImg)
        {
            RefreshDownloadButton(isHaveNumberGame, mNumbergameDownloadBtnImg, mNumbergameProgressBarImg, mNumberSelectGO);
        }
        if (mSevenDownloadBtnImg)
        {
            RefreshDownloadButton(isHaveSevenPoker, mSevenDownloadBtnImg, mSevenProgressBarImg, mSevenSelectGo);
        }
    }

    /// <summary>
    /// Expects progress in the range 0 to 1. The label is rounded up, so 0.423 gives
    /// CeilToInt(42.3) = 43 and "43%". The log line fires only on every 30th frame to limit output.
    /// </summary>
    protected void OnNumberGameDownloadProgress(float progress)
    {
        if (mNumbergameProgressBarImg == null || mNumbergameProgressBarText == null)
        {
            return;
        }
        if (Time.frameCount % 30 == 0)
            Debug.Log("<color=#00ff00ff>dowload process count is </color>" + progress);

        mNumbergameProgressBarImg.fillAmount = progress;
        mNumbergameProgressBarText.text = Mathf.CeilToInt(progress * 100) + "%";
        IsNumberGameLoading = true;
    }
    /// <summary>
    /// Same handling as the number-game callback, applied to the seven-poker bar and label.
    /// </summary>
    protected void OnSevenPokerDownloadProgress(float progress)
    {
        if (mSevenProgressBarImg == null || mSevenProgressBarText == null)
        {
            return;
        }
        if (Time.frameCount % 30 == 0)
            Debug.Log("dowload process count is " + progress);

        mSevenProgressBarImg.fillAmount = progress;
        mSevenProgressBarText.text = Mathf.CeilToInt(progress * 100) + "%";
        IsSevenPokerLoading = true;
    }

    /// <summary>
    /// The order matters. Icon visuals and download state are set up while all icons still exist,
    /// and InitGameLayout runs last because it may destroy icons that those earlier steps touch.
    /// </summary>
    void Start()
    {
        SoundManager.GetInstance().PlayEffect(AudioConfig.Sound_bgm, true);

        ioLobbyBtnOpenDominoSelectItem(isShowDomino);
        ioLobbyBtnOpenSevenSelectItem(isShowSeven);
        ioLobbyBtnOpenNumberSelectItem(isShowNumberGame);

        CheckLocalGames();
        RefreshDownloadButtons();

        InitNumberGameDownload();
        InitSevenPokerDownload();

        InitDownloadItems();
        InitGameLayout();

        // Guest accounts and the two skins all hide the jackpot and tutorial buttons.
        if (LoginManager.GetInstance().IfGuestAccount() || LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            if (mJackpotButton != null)
            {
                mJackpotButton.gameObject.SetActive(false);
            }

            if (mTutorialButton != null)
            {
                mTutorialButton.gameObject.SetActive(false);
            }
        }

        if (LoginManager.GetInstance().IsCashierShown())
        {
            mCachierFather.gameObject.SetActive(true);
        }
        else
        {
            mCachierFather.gameObject.SetActive(false);
        }

        // A chips account shows the cashier even when the cashier flag above hid it.
        if (LoginManager.GetInstance().IsChipsAccount())
        {
            mCachierFather.gameObject.SetActive(true);
        }
        ClientProto.SC_CMD_GAMELIST_body Data = LoginManager.GetInstance().GetGameListBody();
        // The live-stream button is removed only when a game list exists and has no "1000" entry;
        // with no game list it is left as it is.
        if (Data != null)
        {
            bool isHaveLiveGame = false;
            for (int i = 0; i < Data.gamelist.Length; i++)
            {
                if (Data.gamelist[i].gameid == "1000")
                {
                    isHaveLiveGame = true;
                    break;
                }
            }

            if (!isHaveLiveGame)
            {
                if (mLiveStreamGameBtn != null)
                {
                    Destroy(mLiveStreamGameBtn);
                }
            }
        }

        ClientProto.AccountBaseInfo playerData = LoginManager.GetInstance().GetAccountBaseInfo();
        GlobalEventNotify.GetInstance().AddEventListener(4, OnJackpotPush);
        GlobalEventNotify.GetInstance().AddEventListener(25, OnUnreadMailNotify);
        // The first jackpot query is sent immediately; after that Update repeats it on the 10- and
        // 11-second deadlines set here.
        mNextQueryJeackPotTime = Time.time + 10;
        mNextCheckBalanceTime = Time.time + 11;
        LobbyManager.GetInstance().QueryJackPotInfo();

        Debug.Log("<color=#00ff00> is show store is " + LoginManager.GetInstance().IsChipsAccount() + "</color>");

        if (LoginManager.GetInstance().IsChipsAccount())
        {
            mTransactionButton.gameObject.SetActive(false);
            mMailButton.gameObject.SetActive(false);
            mTutorialButton.gameObject.SetActive(false);
            mJackpotButton.gameObject.SetActive(false);
        }

        // A player with a null or empty name is sent to the name input page. The early return
        // skips reopening a room list, the mail query, the back-reason tip and clearing the
        // entered-room ids.
        if (playerData != null)
        {
            if (playerData.name == null || playerData.name.Equals(string.Empty))
            {
                Debug.LogError("startPage");
                GameObject go = UIManager.OpenPage(UIManager.InputNamePage, false);
                if (go != null)
                {
                    UIInputNamePage comp = go.GetComponent<UIInputNamePage>();
                    if (comp != null)
                    {
                        comp.RefreshData();
                    }
                }
                return;
            }
        }
        // Reopens the room list the lobby was left from, passing the stored room type minus 2 as
        // the limit id. With no stored page, it queries unread mail instead.
        if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_RoomPage)
        {
            OnTexasRoomClick(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_DominoPage)
        {
            OnDominoRoomClick(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SevenPage)
        {
            OnSevenRoomClick(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_NumbergamePage)
        {
            OnNumberGameClick(GameManager.GetInstance().GetRoomType() - 2);
        }
        else
        {
            ReqQueryIsHaveUnreadMail();
        }


        Debug.LogError("backReason:" + LobbyManager.GetInstance().GetBackReason());
        // The back reason is shown once as a tip for one second and then cleared, so a later Start
        // does not show it again.
        if (LobbyManager.GetInstance().GetBackReason() != null && string.Empty != LobbyManager.GetInstance().GetBackReason())
        {
            GameObject TipsPagego = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (TipsPagego != null)
            {
                UITipsPage comp = TipsPagego.GetComponent<UITipsPage>();
                if (comp != null)
                {
                    Debug.LogError("backReason222:" + LobbyManager.GetInstance().GetBackReason());
                    comp.OpenTipsPage(LobbyManager.GetInstance().GetBackReason(), 1f);
                }
            }
            LobbyManager.GetInstance().SetBackReason(string.Empty);
        }

        // Clears the list of game ids for entered rooms each time the lobby starts.
        LobbyManager.GetInstance().GetMEnterRoomGameID().Clear();
    }
    #endregion

    /// <summary>
    /// Runs Init on every download item under the icon root; GetComponentsInChildren skips inactive
    /// children.
    /// </summary>
    void InitDownloadItems()
    {
        if (mGameIconRoot != null)
        {
            UIDoItemDownScp[] tabs = mGameIconRoot.GetComponentsInChildren<UIDoItemDownScp>();
            foreach (var item in tabs)
            {
                item.Init();
            }
        }
    }

    /// <summary>
    /// The first target that has a UIDoItemDownScp decides whether an update tip is shown. When the
    /// user confirms the tip, the remaining targets run BtnDoneDoLogic. At least one target must
    /// have the component. It returns true when the update tip is shown, so callers do not open the
    /// room.
    /// </summary>
    private bool CheckNeedDownload(string gameId, string gameName, params GameObject[] targets)
    {
        if (targets != null)
        {
            List<UIDoItemDownScp> downItemScp = new List<UIDoItemDownScp>();
            for (int i = 0; i < targets.Length; i++)
            {
                UIDoItemDownScp comp = targets[i].GetComponent<UIDoItemDownScp>();
                if (comp != null)
                {
                    downItemScp.Add(comp);
                }
            }

            // TryDownload is reached only when the first item NeedsDownload, because &&
            // short-circuits. Its callback runs Setup on the other collected items. The method
            // returns true only when both calls return true.
            if (downItemScp[0].NeedsDownload() && downItemScp[0].TryDownload(gameName, () =>
            {
                for (int i = 1; i < downItemScp.Count; i++)
                {
                    downItemScp[i].Setup();
                }
            }))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Skipped for chips accounts. Otherwise the request object is serialized with JsonUtility and
    /// sent through LMNetManager.
    /// </summary>
    private void ReqQueryIsHaveUnreadMail()
    {
        if (!LoginManager.GetInstance().IsChipsAccount())
        {
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD req = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD() { cmd = 92 };
            string json = JsonUtility.ToJson(req);
            LMNetManager.SendRequest(json, false);
        }
    }

    public static UILobby GetInstance()
    {
        return _instance;
    }

    #region UI相关
    /// <summary>
    /// Each button handler stops the button sound, opens its page through UIManager and initialises
    /// the page's component only when both the page and the component exist.
    /// </summary>
    private void OnTutorialButton()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("教程");
        GameObject TutorialPagego = UIManager.OpenPage(UIManager.TutorialPage, false);
        if(TutorialPagego != null) {
            UITutorialPage comp = TutorialPagego.GetComponent<UITutorialPage>();
            if(comp != null) {
                comp.OpenTutorialPage();
            }
        }
    }

    private void OnHistoryButton()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("历史回放");
        GameObject historyPage = UIManager.OpenPage(UIManager.HistoryPage, false);
        if(historyPage != null) {
            UIHistoryPage comp = historyPage.GetComponent<UIHistoryPage>();
            if(comp != null) {
                comp.UpdateUI();
            }
        }
    }
    private void OnSettingButton()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("设置");
        GameObject settingpage = UIManager.OpenPage(UIManager.GetSettingPagePath(), false);
        if(settingpage != null) {
            UISettingPage comp = settingpage.GetComponent<UISettingPage>();
            if(comp != null) {
                comp.AddEventAndInit();
            }
        }
    }
    private void OnJackpotButton()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("Jackpot");
        GameObject shoppage = UIManager.OpenPage(UIManager.JackpotPage, false);
        if(shoppage != null) {
            UIJackpotPage comp = shoppage.GetComponent<UIJackpotPage>();
            if(comp != null) {
                comp.ShowTexasPage();
            }
        }
    }
    //银行存取记录
    private void OnTransactionBtnClick()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("银行存取记录");
        GameObject historyPage = UIManager.OpenPage(UIManager.GetBankRecordPagePath(), false);
        if(historyPage != null) {
            UIBankRecordPage comp = historyPage.GetComponent<UIBankRecordPage>();
            if(comp != null) {
                comp.OpenBankRecordPage(UIBankRecordPageWlClick.eClickType.Lobby);
            }
        }
    }

    /// <summary>
    /// Vertical mode uses a different mail page component, which opens through OpenMailPage instead
    /// of ShowInbox.
    /// </summary>
    private void OnMailButton()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("邮件");
        GameObject goe_mail = UIManager.OpenPage(UIManager.GetMailPagePath(), false);
        if (goe_mail != null)
        {
            if (LoginManager.IsVerticalMode)
            {
                UIMailPageForVertical comp = goe_mail.GetComponent<UIMailPageForVertical>();
                if (comp != null)
                {
                    comp.OpenMailPage();
                }
            }
            else
            {
                UIMailPage comp = goe_mail.GetComponent<UIMailPage>();
                if (comp != null)
                {
                    comp.ShowInbox();
                }
            }
        }
    }


    /// <summary>
    /// This is the inverse of the condition in Awake. The live app id on a non-iPhone platform gets
    /// the Gartaro bank page; every other case gets the store-or-bank page. There,
    /// IsBankRequireRule chooses between the vertical and the standard bank component.
    /// </summary>
    private void OnCashierBtnClick()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("现金兑换");

        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameObject bankPageGo = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
            if (bankPageGo != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical comp = bankPageGo.GetComponent<UIBankPageForVertical>();
                    if (comp != null)
                    {
                        comp.OpenBankPage(false, true);
                    }
                }
                else
                {
                    UIBankPage comp = bankPageGo.GetComponent<UIBankPage>();
                    if (comp != null)
                    {
                        comp.OpenBankPage(false, true);
                    }
                }
            }
        }
        else
        {
            GameObject bankPageGo = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
            if (bankPageGo != null)
            {
                UIBankGartaroPage comp = bankPageGo.GetComponent<UIBankGartaroPage>();
                if (comp != null)
                {
                    comp.OpenBankPage(false, true);
                }
            }
        }
    }

    private void OnShareInviteCodeBtnClick()
    {
        SoundManager.GetInstance().StopSound(AudioConfig.Sound_btn);
        Debug.Log("分享邀请码");
        GameObject bonusPageGo = UIManager.OpenPage(UIManager.BonusPage, false);
        if (bonusPageGo != null)
        {
            UIBonusPage comp = bonusPageGo.GetComponent<UIBonusPage>();
            if (comp != null)
            {
                comp.UpdateUI();
            }
        }
    }

    /// <summary>
    /// Closes every room page type and clears the stored references. Update therefore treats the
    /// lobby as having no open room and resumes the jackpot polling. The unread mail check runs
    /// again afterwards.
    /// </summary>
    public void CloseAllRoomPages()
    {
        if (mBroadcast != null)
        {
            mBroadcast.SetActive(false);
        }
        UIManager.ClosePage(UIManager.GetRoomPagePath());
        UIManager.ClosePage(UIManager.GetDuominoRoomPagePath());
        UIManager.ClosePage(UIManager.GetSevenPokerRoomPagePath());
        UIManager.ClosePage(UIManager.NumberGameRoomPage);
        UIManager.ClosePage(UIManager.BandarDaDuRoomPage);
        UIManager.ClosePage(UIManager.BandarQRoomPage);
        UIManager.ClosePage(UIManager.GetRoomPagePath());
        UIManager.ClosePage(UIManager.GetDuominoRoomPagePath());
        UIManager.ClosePage(UIManager.Big2RoomPage);
        UIManager.ClosePage(UIManager.UIRoomSlotMachineInLobby);
        mRoomPage = null;
        mDuononoRoomPage = null;
        mSevenRoomPage = null;
        mNumberGamePage = null;
        mBandarDaDuPage = null;

        ReqQueryIsHaveUnreadMail();
    }
    #region 点击开房间处理
    /// <summary>
    /// Maps a game id to its room opener, passing -10 as the limit id. The broadcast is hidden and
    /// unread mail is queried only when a room page was opened. The "100" live-stream path leaves
    /// isOpened false, so neither happens there.
    /// </summary>
    public void OnGameItemClick(string gameId)
    {
        bool isOpened = false;
        if (gameId == "4")
        {
            isOpened = OnTexasRoomClick(-10);
        }
        else if (gameId == "5")
        {
            isOpened = OnDominoRoomClick(-10);
        }
        else if (gameId == "100")
        {
            OpenLiveStreamGame();
        }
        else if (gameId == "6")
        {
            isOpened = OnSevenRoomClick(-10);
        }
        else if (gameId == "7")
        {
            isOpened = OnNumberGameClick(-10);
        }
        else if (gameId == "8")
        {
            isOpened = OnBandarDaDuRoomClick(-10);
        }
        if (isOpened)
        {
            if (mBroadcast != null)
            {
                mBroadcast.SetActive(false);
            }
            ReqQueryIsHaveUnreadMail();
        }
    }

    /// <summary>
    /// Both Bandar openers are gated by isShowNumberGame and check the download state of the Bandar
    /// icon. While the download prompt is shown they return false and open nothing. Otherwise they
    /// open the page from the Bandar bundle and push their own mode id, "9" here and "8" in the
    /// next method.
    /// </summary>
    public bool OnBandarQRoomClick(int LimitId)
    {
        if (!isShowNumberGame)
        {
            return false;
        }
        string mold = LocManager.GetInstance().GetText(LanguageEx.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARQ);
        if (CheckNeedDownload(SharedKeys.BandarBundle, mold, mBandarDaDuSelectGo))
        {
            return false;
        }

        mBandarDaDuPage = UIManager.OpenBundlePage(UIManager.BandarQRoomPage, SharedKeys.BandarBundle);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderQPage>().PushBanderQRoomPage("9");
            return true;
        }
        return false;
    }
    public bool OnBandarDaDuRoomClick(int LimitId)
    {
        if (!isShowNumberGame)
        {
            return false;
        }
        string mold = LocManager.GetInstance().GetText(LanguageEx.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU);
        if (CheckNeedDownload(SharedKeys.BandarBundle, mold, mBandarDaDuSelectGo))
        {
            return false;
        }

        mBandarDaDuPage = UIManager.OpenBundlePage(UIManager.BandarDaDuRoomPage, SharedKeys.BandarBundle);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderDaDuPage>().PushBanderQRoomPage("8");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the Texas room list with no download check and always reports success.
    /// </summary>
    public bool OnTexasRoomClick(int LimitId)
    {
        mRoomPage = UIManager.OpenPage(UIManager.GetRoomPagePath(), false);
        mRoomPage.GetComponent<UIRoomPage>().PushRoomPage("4", LimitId);
        return true;
    }
    public bool OnDominoRoomClick(int LimitId)
    {
        if (!isShowDomino)
        {
            return false;
        }

        mDuononoRoomPage = UIManager.OpenPage(UIManager.GetDuominoRoomPagePath(), false);
        mDuononoRoomPage.GetComponent<UIRoomDuominoPage>().PushRoomPage("5");
        return true;
    }
    #endregion

    /// <summary>
    /// Unlike CloseAllRoomPages, this closes and clears only the Texas, Domino and seven-poker room
    /// pages.
    /// </summary>
    public void ResetSelectDone()
    {
        if (mBroadcast != null)
        {
            mBroadcast.SetActive(false);
        }
        UIManager.ClosePage(UIManager.GetRoomPagePath());
        UIManager.ClosePage(UIManager.GetDuominoRoomPagePath());
        UIManager.ClosePage(UIManager.GetSevenPokerRoomPagePath());
        mRoomPage = null;
        mDuononoRoomPage = null;
        mSevenRoomPage = null;

        ReqQueryIsHaveUnreadMail();
    }

    #region  按键操作
    /// <summary>
    /// 设置按键动画
    /// </summary>
    public void ioLobbyBtnOpenDominoSelectItem(bool shiofg)
    {
        ioLobbyBtnOpenSelectItem(mDominoSelectGo, shiofg);
    }

    public void ioLobbyBtnOpenSevenSelectItem(bool shiofg)
    {
        ioLobbyBtnOpenSelectItem(mSevenSelectGo, shiofg);
    }

    public void ioLobbyBtnOpenNumberSelectItem(bool shiofg)
    {
        ioLobbyBtnOpenSelectItem(mNumberSelectGO, shiofg);
    }


    /// <summary>
    /// 所有选中闭关控制
    /// </summary>
    /// <param name="go"></param>
    /// <param name="shiofg"></param>
    void ioLobbyBtnOpenSelectItem(GameObject go, bool shiofg)
    {

        try
        {
            if (go.GetComponentsInChildren<Image>().Length >= 2)
            {
                go.GetComponentsInChildren<Image>()[0].enabled = shiofg;
                go.GetComponentsInChildren<Image>()[1].enabled = !shiofg;
            }
            if (shiofg)
            {
                ParticleSystem particleSystem = go.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null)
                {
                    particleSystem.Play();
                }
            }
            else
            {
                ParticleSystem particleSystem = go.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null)
                {
                    particleSystem.Stop();
                }
            }

            if (shiofg)
            {
                Text[] tetts = go.GetComponentsInChildren<Text>();
                if (tetts == null || tetts.Length < 2)
                {
                    // The early return skips the Title refresh at the end of the method.
                    return;
                }

                tetts[1].enabled = false;
                if (go.name == "5")
                {
                    go.GetComponentInChildren<UGUILocText>().locType = LanguageId.KEY_GAME5_GAME_NAME_UP;
                }
                else if (go.name == "6")
                {
                    go.GetComponentInChildren<UGUILocText>().locType = LanguageId.KEY_GAME6_GAMENAME;
                    tetts[1].enabled = true;
                    tetts[1].GetComponent<UGUILocText>().locType = LanguageId.KEY_GAME6_GAMENAME_DOWN;
                }
                else if(go.name == "7")
                {
                    go.GetComponentInChildren<UGUILocText>().locType = LanguageId.KEY_GAME7_GAME_NAME;
                }
               
            }
            else
            {
                Text comtext = go.transform.Find("Title").GetComponent<Text>();
                comtext.GetComponent<UGUILocText>().locType = LanguageId.KEY_LOBBY_COME_SOON_UP;
                comtext.transform.GetChild(0).GetComponent<Text>().enabled = true;
                comtext.transform.GetChild(0).GetComponent<UGUILocText>().locType = LanguageId.KEY_LOBBY_COME_SOON_DOWN;
            }

            // Both localized texts under Title are refreshed so the new keys take effect.
            go.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[0].Refresh();
            go.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[1].Refresh();
        }
        catch (Exception ex)
        {
            Debug.LogError("set text error at lobby " + go.name + " " + ex.Message);
        }
    }
    #endregion

    #endregion
    private void Update()
    {
        // While a Texas, Domino or seven-poker room page is open, Escape closes any bank or store
        // pages above it and then resets the room selection. Otherwise Escape asks whether to
        // leave the lobby.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mRoomPage)
            {
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetBankGartaroPagePath());
                ResetSelectDone();
            }
            else if (mDuononoRoomPage)
            {
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetBankGartaroPagePath());
                ResetSelectDone();
            }
            else if (mSevenRoomPage)
            {
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetStoreOrBankPagePath());
                UIManager.ClosePage(UIManager.GetBankGartaroPagePath());
                ResetSelectDone();
            }
            else
            {
                if (mEscapeMessageBox == null)
                {
                    ShowEscapeMessageBox();
                }

            }

        }
        // The balance query runs every 11 seconds whether or not a room page is open.
        if (Time.time > mNextCheckBalanceTime)
        {
            mNextCheckBalanceTime = Time.time + 11;
            LobbyManager.GetInstance().QueryPlayerBasicInfo();
        }
        // The jackpot query is paused while the Texas or Domino room page is open; Unity's object
        // test treats a destroyed page as absent.
        if (Time.time > mNextQueryJeackPotTime && !mRoomPage && !mDuononoRoomPage)
        {
            mNextQueryJeackPotTime = Time.time + 10;
            LobbyManager.GetInstance().QueryJackPotInfo();
        }
    }
}
