/*
 * Handles account login and registration for the client and works out which app skin the running
 * build is, from the installed package identifier. Requests are built as ClientProto objects,
 * serialized with JsonUtility and sent through LMNetManager. Replies come back through handlers
 * that RegisterHandlers attaches and OnDestroy removes. A successful login stores account data and
 * feature switches in fields and PlayerPrefs, and the game-list reply that follows then chooses
 * between the game state, the lobby or an announcement. The skin type is detected once and cached
 * in static fields; Init or Reinitialize turn it into the public static Is* flags that other code
 * reads.
 */
using System;
using UnityEngine;
using ClientProto;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public sealed partial class LoginManager : MonoSingleton<LoginManager>
{
    /// <summary>
    /// Not read or written by any code in this class.
    /// </summary>
    public string mBackLoginReason = string.Empty;
    //------------------ Login -------------------
    public static bool IsSkin5 = false;
    public static bool IsSkin6 = false;
    public static bool IsVerticalMode = false;
    public static bool IsSkin12 = false;
    public static bool IsSkin11 = false;
    public static bool IsBankRequireRule = true;

    public static bool IsOpenDomino = false;
    public static bool IsOpen7Poker = false;
    internal bool useStorePage3;
    public static bool isGetAdUrl = false;
    public static bool isDuoMiNo = false;

    /// <summary>
    /// Sent as the version field of every login and register request.
    /// </summary>
    public static int version = 219;
    public static bool isDownLoadFromWebSite = true;

    //應用正常上架時使用
    public static string[] NORMAL_APP_ID = { "com.psnwer.nsp" };

    //直播用
    public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";

    //換皮用 (重要 要注意順序)
    private static string[] skinAppIds = new string[] {                   //類型對應 幾號機 (有改皮才新增)
        //1
        "com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
        //2
        "com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
        //3
        "com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
        //4
        "com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
        //5
        "com.tangkas.eig,com.tangkas.eig2",
        //6
        "com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
        //7
        "com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
        //8
        "com.eighter.eiger,com.eighter.eiger2",
        //9
        "com.giu.lakg,com.ggg.hong,com.ggg.hong2",
        //10
        "com.chidouzi.chi,com.chidouzi.chi2",
        //11
        "com.huifeng.sss",
        //12
        "com.sonyoutu.bbd2222",
        //13
        "com.torteno.dsfz,com.sgp.swd,com.sgp.swd2",
        //14
        "com.willfine.fun,com.willfine.fun2",
        //15
        "com.roul.ette,com.roul.tte",
        //16
        "com.sixten.spl,com.sixten.spl2",
        //17 11號機的複製機
        "com.sonyoutu.bbd",
        //18
        "com.svtm.fegw,com.svtm.fegw2",
        //19
        "com.edwcs.fced,com.edwcs.fced2",
        //20
        "net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
        //21
        "com.ttneg.fxg,com.ttneg.fxg2",
        //22
        "net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
        //23
        "com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
        //24
        "com.ecwt.begc,com.ecwt.begc2",
        //25
        "com.wtca.gctw,com.wtca.gctw2",

    };

    /// <summary>
    /// Filled only as a side effect of DetectSkinType: the matched normal or live id, or the first
    /// id of the matched skin entry. It stays empty until GetSkinType has run once.
    /// </summary>
    private static string currentAppId = string.Empty;
    //-------------
    private enum SkinType
    {
        /// <summary>
        /// Sentinel for cachedSkinType meaning detection has not run yet. DetectSkinType never
        /// returns it, because it falls back to Normal.
        /// </summary>
        None = int.MinValue,
        Normal_Live = -1,
        Normal = 0,//正常上架
        Huanpi_1 = 1,
        Huanpi_2 = 2,
        Huanpi_3 = 3,
        Huanpi_4 = 4,
        Huanpi_5 = 5,
        Huanpi_6 = 6,
        Huanpi_7 = 7,
        Huanpi_8 = 8,
        Huanpi_9 = 9,
        Huanpi_10 = 10,
        Huanpi_11 = 11,
        Huanpi_12 = 12,
        Huanpi_13 = 13,
        Huanpi_14 = 14,
        Huanpi_15 = 15,
        Huanpi_16 = 16,
        /// <summary>
        /// Value 17 comes from the seventeenth entry of skinAppIds (index 16), so from here on each
        /// name's number is one below its value.
        /// </summary>
        Huanpi_11_COPY = 17,
        /// <summary>
        /// From here each value is the skinAppIds index plus one. For example, an identifier in the
        /// eighteenth entry (index 17) gives 18, which is Huanpi_17.
        /// </summary>
        Huanpi_17 = 18,
        Huanpi_18 = 19,
        Huanpi_19 = 20,
        Huanpi_20 = 21,
        Huanpi_21 = 22,
        Huanpi_22 = 23,
        Huanpi_23 = 24,
        Huanpi_24 = 25,
        /// <summary>
        /// Equals 26, one past the last skin value. IsAnyHuanpi uses 26 as its exclusive upper
        /// bound.
        /// </summary>
        End,
    }

    /// <summary>
    /// Lazily filled by GetSkinType. Because Application.identifier does not change while the app
    /// runs, detecting once is enough.
    /// </summary>
    private static LoginManager.SkinType cachedSkinType = LoginManager.SkinType.None;
    private static bool staticFlag = false;

    /// <summary>
    /// Each of these helpers calls GetSkinType, so the first one called also runs detection and
    /// sets currentAppId.
    /// </summary>
    private static bool IsHuanpi5()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_5;
    }
    private static bool IsHuanpi6()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_6;
    }
    public static bool IsHuanpi22()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_22;
    }
    public static bool IsHuanpi22Skin()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_22;
    }
    private static bool IsHuanpi12()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_12;
    }
    private static bool IsHuanpi15()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_15;
    }
    private static bool IsHuanpi16()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_16;
    }
    private static bool IsHuanpi11()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_11;
    }

    /// <summary>
    /// Set only through SetAudioClips or StoreAudioClips. It stays null until one of them is
    /// called.
    /// </summary>
    private UnityEngine.AudioClip primaryClip;

    private UnityEngine.AudioClip secondaryClip;
    //-------------SC_CMD_GAMELIST------------
    public ClientProto.AccountBaseInfo mAccountBaseInfo;
    /// <summary>
    /// Replaced by OnGameList and OnServerList when their replies arrive. Init and Reinitialize
    /// clear them to null, so readers must expect null before those replies arrive.
    /// </summary>
    public ClientProto.SC_CMD_GAMELIST_body mGameListBody;
    public ClientProto.SC_CMD_SERVERLIST_body mServerListBody;
    //-------------
    private bool showCashier = true;
    //-------------
    private bool showChat;
    private bool showGame5Chat;
    //-------------
    private bool extraFlag;
    //-------------
    private string gameDownloadUrlBase;
    /// <summary>
    /// These game id arrays and centerGameId are copied straight from a successful login reply.
    /// Until then they are null or 0.
    /// </summary>
    private int[] gameIds;
    private int[] newIconGameIds;
    private int centerGameId;
    //-------------
    private bool isChips;
    private bool isNewSkinGroup;
    //-------------
    public float focusTime = -1;
    /// <summary>
    /// Kept from RequestRegister so that OnRegister can save and auto-login with the same
    /// credentials once the server accepts them.
    /// </summary>
    private string registerAccount;
    private string registerPassword;
    //--------------
    private string updateUrl = string.Empty;
    /// <summary>
    /// Sends a login request (cmd 1). The reply is handled by OnLogin; after a successful login the
    /// WaitTipsPage opened here is closed by OnGameList, not by OnLogin.
    /// </summary>
    public void RequestLogin(string account, string password, bool isLoginTwice = false)
    {
        Debug.LogError("APPiD:" + Application.identifier);

        // Clearing the pending room means OnGameList later goes to the lobby rather than straight
        // to CStateGame, unless something sets a room again in between.
        MonoSingleton<LobbyManager>.GetInstance().SetEnterRoomBody(null);
        UIManager.OpenPage(UIManager.WaitTipsPage, false);

        CS_CMD_LOGIN loginReq = new CS_CMD_LOGIN();
        loginReq.cmd = 1;
        loginReq.body = new CS_CMD_LOGIN_body();
        loginReq.body.account = account;
        loginReq.body.password = password;
        loginReq.body.version = LoginManager.version;
        loginReq.body.isLoginTwice = isLoginTwice;
        loginReq.body.deviceToken = Boot.GetInstance().GetDeviceId();
        // A Windows player reports the first normal app id instead of its own identifier. Every
        // other platform sends Application.identifier.
        loginReq.body.appId = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        loginReq.body.website = LoginManager.isDownLoadFromWebSite;
        loginReq.body.media = "android";
        loginReq.body.language = UIDropDown.GetSytemLanguage();

        Debug.LogError("loginReq.body.deviceToken:" + loginReq.body.deviceToken);
        // JsonUtility serializes only public fields and [Serializable] types, so fields added to
        // the request classes must follow those rules to reach the server.
        string jsonString = UnityEngine.JsonUtility.ToJson(loginReq);
        LMNetManager.SendRequest(jsonString);
    }

    /// <summary>
    /// Clears the cached login data, attaches the network handlers and turns the detected skin type
    /// into the static flags. Run it before any request whose reply this class must handle.
    /// </summary>
    public void Init()
    {
        registerAccount = null;
        registerPassword = null;
        mAccountBaseInfo = null;
        mGameListBody = null;
        mServerListBody = null;
        // Without these listeners, replies to login, register and the other commands in
        // RegisterHandlers would not reach this instance.
        RegisterHandlers();

        IsSkin5 = IsHuanpi5();
        IsSkin6 = IsHuanpi6();
        if (IsHuanpi5() || IsHuanpi6() || IsHuanpi12() || IsHuanpi15() || IsHuanpi16())
            IsVerticalMode = true;
        else
            IsVerticalMode = false;

        IsVerticalMode = true; // 目前先強制轉直式

        IsSkin12 = IsHuanpi12();
        IsSkin11 = IsHuanpi11();

        IsBankRequireRule = true;

        // The new skin group covers values 18 to 25, which are Huanpi_17 through Huanpi_24, the
        // last eight entries of skinAppIds. Value 17, the copy skin, is outside it.
        int skin = (int)GetSkinType();
        SetNewSkinGroup(18 <= skin && skin <= 25);
    }

    internal int GetCenterGameId()
    {
        return centerGameId;
    }
    public bool IsSkin11Copy()
    {
        return IsHuanpi11Copy();
    }
    public AudioClip GetPrimaryClip()
    {
        return primaryClip;
    }
    private void SetPrimaryClip(AudioClip clip)
    {
        primaryClip = clip;
    }
    public int[] ReadGameIds()
    {
        return gameIds;
    }
    private void SetSecondaryClip(AudioClip clip)
    {
        secondaryClip = clip;
    }
    /// <summary>
    /// Does the same work as StoreAudioClips.
    /// </summary>
    public void SetAudioClips(AudioClip first, AudioClip second)
    {
        SetPrimaryClip(first);
        SetSecondaryClip(second);
    }
    /// <summary>
    /// Asks the server (cmd 46) whether the player is already seated in a room of the given game.
    /// OnQueryCurrentFixRoom handles the reply and closes the WaitTipsPage opened here.
    /// </summary>
    public void QueryCurrentFixRoom(string gameId)
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        CS_CMD_QUERY_CURRENTFIXROOM req = new CS_CMD_QUERY_CURRENTFIXROOM();
        req.cmd = 46;
        req.body = new CS_CMD_QUERY_CURRENTFIXROOM_body();
        req.body.gameid = gameId;
        string jsonString = UnityEngine.JsonUtility.ToJson(req);
        LMNetManager.SendRequest(jsonString, false);
    }
    internal int ReadCenterGameId()
    {
        return centerGameId;
    }
    internal void SetGameDownloadUrlBase(string url)
    {
        gameDownloadUrlBase = url;
    }
    internal void StoreGameDownloadUrlBase(string url)
    {
        gameDownloadUrlBase = url;
    }
    internal string GetGameDownloadUrlBase()
    {
        return gameDownloadUrlBase;
    }
    internal int[] GetNewIconGameIds()
    {
        return newIconGameIds;
    }
    /// <summary>
    /// True for any skin value from 1 to 25, which means the identifier matched an entry of
    /// skinAppIds.
    /// </summary>
    public bool IsReskinBuild()
    {
        return IsAnyHuanpi();
    }
    //========================================

    public bool IsCashierShown()
    {
        // Returns showCashier as set by the last successful login. It is true before any login.
        if (showCashier && IsSkin11Copy())
        {
            return true;
        }
        else
        {
            return showCashier;
        }
    }

    /// <summary>
    /// Requests the advertising URL (cmd 83), using the same app id rule as login. OnAdUrl closes
    /// the NetTipsPage opened here.
    /// </summary>
    public void QueryAdUrl()
    {
        MonoSingleton<LobbyManager>.GetInstance().SetEnterRoomBody(null);
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        ClientProto.CS_GET_URL_AD req = new ClientProto.CS_GET_URL_AD();
        req.appId = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        req.cmd = 83;
        string jsonString = UnityEngine.JsonUtility.ToJson(req);
        LMNetManager.SendRequest(jsonString, false);
    }
    /// <summary>
    /// Opens the announcement page and passes the key to it. Missing pages or components are
    /// skipped without error.
    /// </summary>
    private void ShowAnnouncement(string key)
    {
        UnityEngine.GameObject announcement = UIManager.OpenPage(UIManager.AnnouncementPage, false);
        if (announcement != null)
        {
            var ui = announcement.GetComponent<UIAnnouncementPage>();
            if (ui != null)
            {
                ui.SetContent(key);
            }
        }
    }
    private void SetNewIconGameIds(int[] ids)
    {
        newIconGameIds = ids;
    }

    public int[] GetGameIds()
    {
        return gameIds;
    }
    private void SetCenterGameId(int id)
    {
        centerGameId = id;
    }
    /// <summary>
    /// extraFlag is never assigned in this class, so this returns false unless something else sets
    /// it.
    /// </summary>
    internal bool ShouldChangeSceneImages()
    {
        return extraFlag;
    }

    //----------------------
    public void Reinitialize()
    {
        // Does the same work as Init, written with explicit if/else instead of direct assignment.
        registerAccount = null;
        registerPassword = null;
        mAccountBaseInfo = null;
        mGameListBody = null;
        mServerListBody = null;
        RegisterHandlers();

        IsSkin5 = IsHuanpi5();
        IsSkin6 = IsHuanpi6();
        if (IsHuanpi5() || IsHuanpi6() || IsHuanpi12() || IsHuanpi15() || IsHuanpi16())
            IsVerticalMode = true;
        else
            IsVerticalMode = false;

        IsVerticalMode = true; // 目前先強制轉直式

        if (IsHuanpi12())
            IsSkin12 = true;
        else
            IsSkin12 = false;

        if (IsHuanpi11())
            IsSkin11 = true;
        else
            IsSkin11 = false;

        IsBankRequireRule = true;

        // The same 18 to 25 range as in Init.
        if (18 <= ((int)(GetSkinType())) && ((int)(GetSkinType())) <= 25)
            SetNewSkinGroup(true);
        else
            SetNewSkinGroup(false);
    }

    public ClientProto.SC_CMD_SERVERLIST_body ReadServerListBody()
    {
        return mServerListBody;
    }

    internal bool IsInNewSkinGroup()
    {
        return isNewSkinGroup;
    }

    //----------------- Loby ---------------------
    public bool GetShowCashier()
    {
        return showCashier;
    }
    public bool ReadShowCashier()
    {
        return showCashier;
    }
    //-------------
    public AudioClip ReadPrimaryClip()
    {
        return primaryClip;
    }
    public AudioClip GetSecondaryClip()
    {
        return secondaryClip;
    }
    /// <summary>
    /// showChat comes from the isShowChat field of the last successful login reply.
    /// </summary>
    public bool IsTableChatShown()
    {//牌桌聊天開關
        return showChat;
    }

    public bool IsCashierVisible()
    {
        if (showCashier && IsSkin11Copy())
        {
            return true;
        }
        else
        {
            return showCashier;
        }
    }
    /// <summary>
    /// Marks this as a first login, resets the lobby function, switches to CStateHome, then asks
    /// whether the player must rejoin a room in game "4". If so, OnQueryCurrentFixRoom enters that
    /// room on top of the lobby.
    /// </summary>
    public void GoToLobby()
    {
        MonoSingleton<GameManager>.GetInstance().SetFirstLogin(true);
        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(global::LobbyFunction.enFunc_Default);
        StateMachineManager.ChangeState("CStateHome");
        MonoSingleton<LoginManager>.GetInstance().QueryCurrentFixRoom("4");
    }

    /// <summary>
    /// Same steps as GoToLobby. OnGameList uses this method.
    /// </summary>
    public void EnterLobby()
    {
        MonoSingleton<GameManager>.GetInstance().SetFirstLogin(true);
        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(global::LobbyFunction.enFunc_Default);
        StateMachineManager.ChangeState("CStateHome");
        MonoSingleton<LoginManager>.GetInstance().QueryCurrentFixRoom("4");
    }

    /// <summary>
    /// Same request as QueryAdUrl.
    /// </summary>
    public void RequestAdUrl()
    {
        MonoSingleton<LobbyManager>.GetInstance().SetEnterRoomBody(null);
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        ClientProto.CS_GET_URL_AD req = new ClientProto.CS_GET_URL_AD();
        req.appId = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        req.cmd = 83;
        string jsonString = UnityEngine.JsonUtility.ToJson(req);
        LMNetManager.SendRequest(jsonString, false);
    }

    /// <summary>
    /// 確認字符串中是否有當前的包名在其中
    /// </summary>
    /// <param name="packageList">匹配的字符串</param>
    private static bool ContainsCurrentIdentifier(string packageList)
    {
        // The entries must match the identifier exactly. Nothing is trimmed, so a space after a
        // comma in skinAppIds would stop that id from matching.
        string[] strArr = packageList.Split(',');
        if (strArr == null)
            return false;
        for (int i = 0; i < strArr.Length; ++i)
        {
            if (strArr[i].CompareTo(Application.identifier) == 0)
            {
                return true;
            }
        }
        return false;
    }

    private void SetGameIds(int[] ids)
    {
        gameIds = ids;

    }

    /// <summary>
    /// Runs detection at most once. Detection never returns None, so from the first call on the
    /// cached value is final.
    /// </summary>
    private static LoginManager.SkinType GetSkinType()
    {
        if (cachedSkinType == LoginManager.SkinType.None)
            cachedSkinType = DetectSkinType();
        return cachedSkinType;
    }

    /// <summary>
    /// Calling GetSkinType first makes sure DetectSkinType has filled currentAppId before it is
    /// returned.
    /// </summary>
    public string GetCurrentAppId()
    {
        if (GetSkinType() == LoginManager.SkinType.None)
            return string.Empty;
        return currentAppId;
    }

    public bool IsCopyOfSkin11()
    {
        return IsHuanpi11Copy();
    }
    public void StoreAudioClips(AudioClip first, AudioClip second)
    {
        SetPrimaryClip(first);
        SetSecondaryClip(second);
    }
    public ClientProto.AccountBaseInfo GetAccountBaseInfo()
    {
        return mAccountBaseInfo;
    }

    /// <summary>
    /// Handles the register reply. WaitTipsPage is closed first so that it is gone on both the
    /// success and the failure path.
    /// </summary>
    private void OnRegister(MNetMsg message)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (message != null)
        {

            // On success, the credentials kept by RequestRegister are saved to PlayerPrefs and an
            // automatic login starts with them. If RequestRegister did not run in this session,
            // those values are null.
            ClientProto.SC_CMD_REGISTER users = message.Parse<ClientProto.SC_CMD_REGISTER>();
            if (users.body.result == true)
            {
                UnityEngine.GameObject o = UIManager.OpenPage(UIManager.GetTipsPagePath());
                if (o != null)
                {
                    UITipsPage rep = o.GetComponent<UITipsPage>();
                    if (rep != null)
                    {
                        rep.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_REGISTER_SUCCESS), 1);
                    }
                }

                UIManager.ClosePage(UIManager.RegisterPage);
                UnityEngine.PlayerPrefs.SetString(SharedKeys.LoginAccount, registerAccount);
                UnityEngine.PlayerPrefs.SetString(SharedKeys.LoginPassword, registerPassword);
                UILoginPage.Install().AutoLogin(registerAccount, registerPassword);
                UILoginPage.Install().OnPageFush();
            }
            else
            {
                // The server's errmsg is shown as is, inside a box-style notice.
                GameManager.ShowNotice(users.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);

            }
        }
    }

    public bool HasChipsAccount()
    {
        return isChips;
    }

    public bool IsChipsAccount()
    {
        return isChips;
    }

    private static bool IsHuanpi11Copy()
    {
        return GetSkinType() == LoginManager.SkinType.Huanpi_11_COPY;
    }

    public UnityEngine.AudioClip ReadSecondaryClip()
    {
        return secondaryClip;
    }

    /// <summary>
    /// Removes the listeners that RegisterHandlers added, so a destroyed instance no longer
    /// receives replies.
    /// </summary>
    private void OnDestroy()
    {
        this.UnregisterHandlers();
    }

    /// <summary>
    /// Handles the login reply. On success it only stores data and does not change state or close
    /// the wait page; the CMD_GAMELIST reply is what moves the player on.
    /// </summary>
    private void OnLogin(MNetMsg message)
    {
        if (message != null)
        {
            var msgRet = JsonUtility.FromJson<ClientProto.SC_CMD_LOGIN>(message.msgData);
            // Stored before result is checked, so the download URL base is kept even when the
            // login fails.
            this.SetGameDownloadUrlBase(msgRet.body.gameDownloadUrlBase);
            if (msgRet.body.result == true)
            {

                mAccountBaseInfo = msgRet.body.data;
                showCashier = msgRet.body.isShowCashier;

                showChat = msgRet.body.isShowChat;
                showGame5Chat = msgRet.body.isShowChat_game5;
                this.SetGameIds(msgRet.body.gameId);
                SetIsChips(msgRet.body.isChips);
                this.SetNewIconGameIds(msgRet.body.newIconGameId);
                this.SetCenterGameId(msgRet.body.centerGameId);

                PlayerPrefs.SetString(SharedKeys.LogoUrl, msgRet.body.logoUrl);
                // The store mode saved in PlayerPrefs follows isChips. A chips account stores
                // StoreModeOn, any other account stores StoreModeOff.
                PlayerPrefs.SetInt(SharedKeys.StoreMode, IsChipsAccount() == true ? SharedKeys.StoreModeOn : SharedKeys.StoreModeOff);
            }
            else
            {
                UIManager.ClosePage(UIManager.WaitTipsPage);
                UnityEngine.GameObject o = UIManager.OpenPage(UIManager.GetMessageBoxPagePath());
                if (o != null)
                {
                    UIMessageBoxPage msgbox = o.GetComponent<UIMessageBoxPage>();
                    if (msgbox != null)
                    {
                        // This one error code opens an OK box whose callback, OnUpdateConfirmed,
                        // opens the updateUrl saved on the next line. Every other error takes the
                        // else path.
                        if (msgRet.body.errmsg == "329")
                        {
                            Debug.LogError("loginRes.body.updateUrl:" + msgRet.body.updateUrl);
                            this.updateUrl = msgRet.body.updateUrl;
                            msgbox.Init(MessageBoxType.enMessageBoxType_OK
                                , MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE)
                                , MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_VERSION_IS_OLD)
                                , new MessageOnCallBack(this.OnUpdateConfirmed));
                        }
                        else
                        {
                            // The message box just opened is closed again, and the error is shown
                            // as a notice instead.
                            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                            GameManager.ShowNotice(msgRet.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
                        }
                    }
                }

                Debug.LogError("Login Account Failed !!! Error Msg : " + msgRet.body.errmsg);
            }
        }
    }

    internal string ReadGameDownloadUrlBase()
    {
        return gameDownloadUrlBase;
    }

    internal bool IsSceneImageChangeOn()
    {
        return extraFlag;
    }

    /// <summary>
    /// Opens the URL stored by OnLogin. If no such reply has arrived, updateUrl is still empty.
    /// </summary>
    private void OnUpdateConfirmed(MessageBoxResult button)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        Application.OpenURL(updateUrl);
    }

    /// <summary>
    /// Requires mAccountBaseInfo to be non-null, which is only true after a successful login.
    /// OnAssetChanged checks this before calling.
    /// </summary>
    public void SetAccountCoin(long coin)
    {
        Debug.LogError("SetAllCoin:" + coin);
        mAccountBaseInfo.coin = coin;
    }
    public string ReadCurrentAppId()
    {
        if (GetSkinType() == LoginManager.SkinType.None)
            return string.Empty;
        return currentAppId;
    }

    /// <summary>
    /// Sends the system language to the server (cmd 102). No handler for a reply is registered
    /// here.
    /// </summary>
    public void ReportLanguageChoice()
    {
        var req = new CS_LANGUAGE_CHOOSE();
        req.cmd = 102;
        req.language = UIDropDown.GetSytemLanguage();
        string jsonString = UnityEngine.JsonUtility.ToJson(req);
        LMNetManager.SendRequest(jsonString, false);
    }

    /// <summary>
    /// Maps Application.identifier to a skin type and sets currentAppId as a side effect. It checks
    /// in this order: normal ids, the live id, the skin list, then the Normal fallback.
    /// </summary>
    private static LoginManager.SkinType DetectSkinType()
    {
        LoginManager.SkinType redX = LoginManager.SkinType.None;

        string identity = Application.identifier;

        //正常上架
        for (int i = 0, iMax = LoginManager.NORMAL_APP_ID.Length; i < iMax; ++i)
        {
            // CompareTo returning 0 is used as the equality test against each normal id. The first
            // match wins.
            if (identity.CompareTo(LoginManager.NORMAL_APP_ID[i]) == 0)
            {
                redX = LoginManager.SkinType.Normal;
                currentAppId = LoginManager.NORMAL_APP_ID[i];
                break;
            }
        }

        //正常不會找到, 只會在編輯器模擬
        if (redX == LoginManager.SkinType.None
            && identity.CompareTo(LoginManager.NORMAL_APP_LIVE_ID) == 0)
        {
            redX = LoginManager.SkinType.Normal_Live;
            currentAppId = LoginManager.NORMAL_APP_LIVE_ID;
        }


        //在看是否有換皮
        if (redX == LoginManager.SkinType.None
            && LoginManager.skinAppIds != null)
        {
            // FindIndex runs ContainsCurrentIdentifier on each comma-separated entry and returns
            // -1 when none matches. The range check then skips the assignment.
            int num = System.Array.FindIndex(LoginManager.skinAppIds, ContainsCurrentIdentifier);
            if (0 <= num && num < LoginManager.skinAppIds.Length)
            {
                // Position decides the skin. A match in the first entry (index 0) gives Huanpi_1,
                // and a match in the fifth entry (index 4) gives Huanpi_5.
                redX = (LoginManager.SkinType)(1 + num);

                string[] strArr = LoginManager.skinAppIds[num].Split(',');
                // The first id of the matched entry is reported, even when the identifier matched
                // a later id in the same entry.
                currentAppId = strArr[0];
            }
        }

        // An unknown identifier falls back to Normal with the first normal id, so the result is
        // never None.
        if (redX == LoginManager.SkinType.None)
        {
            redX = LoginManager.SkinType.Normal;
            currentAppId = LoginManager.NORMAL_APP_ID[0];
        }

        Debug.Log("------get huanpi name is :::::  " + (int)redX + " " + redX.ToString());

        return redX;
    }

    /// <summary>
    /// Connects each server message id to its handler in this class. UnregisterHandlers must list
    /// the same pairs.
    /// </summary>
    private void RegisterHandlers()
    {
        LMNetManager.AddEventListener(enMSGID.CMD_REGISTER, new LMNetManager.dMessageHandler(this.OnRegister));
        LMNetManager.AddEventListener(enMSGID.CMD_LOGIN, new LMNetManager.dMessageHandler(this.OnLogin));
        LMNetManager.AddEventListener(enMSGID.CMD_GAMELIST, new LMNetManager.dMessageHandler(this.OnGameList));
        LMNetManager.AddEventListener(enMSGID.CMD_SERVERLIST, new LMNetManager.dMessageHandler(this.OnServerList));
        LMNetManager.AddEventListener(enMSGID.CMD_QUERY_CURRENTFIXROOM, new LMNetManager.dMessageHandler(this.OnQueryCurrentFixRoom));
        LMNetManager.AddEventListener(enMSGID.CMD_ASSET_CHG, new LMNetManager.dMessageHandler(this.OnAssetChanged));
        LMNetManager.AddEventListener(enMSGID.CMD_GET_URL_AD, new LMNetManager.dMessageHandler(this.OnAdUrl));
    }

    private void UnregisterHandlers()
    {
        LMNetManager.RemoveEventListener(enMSGID.CMD_REGISTER, new LMNetManager.dMessageHandler(this.OnRegister));
        LMNetManager.RemoveEventListener(enMSGID.CMD_LOGIN, new LMNetManager.dMessageHandler(this.OnLogin));
        LMNetManager.RemoveEventListener(enMSGID.CMD_GAMELIST, new LMNetManager.dMessageHandler(this.OnGameList));
        LMNetManager.RemoveEventListener(enMSGID.CMD_SERVERLIST, new LMNetManager.dMessageHandler(this.OnServerList));
        LMNetManager.RemoveEventListener(enMSGID.CMD_QUERY_CURRENTFIXROOM, new LMNetManager.dMessageHandler(this.OnQueryCurrentFixRoom));
        LMNetManager.RemoveEventListener(enMSGID.CMD_ASSET_CHG, new LMNetManager.dMessageHandler(this.OnAssetChanged));
        LMNetManager.RemoveEventListener(enMSGID.CMD_GET_URL_AD, new LMNetManager.dMessageHandler(this.OnAdUrl));
    }

    public ClientProto.SC_CMD_SERVERLIST_body GetServerListBody()
    {
        return mServerListBody;
    }

    /// <summary>
    /// Handles the advertising URL reply and closes the NetTipsPage opened by QueryAdUrl or
    /// RequestAdUrl.
    /// </summary>
    private void OnAdUrl(MNetMsg message)
    {
        UIManager.ClosePage(UIManager.NetTipsPage);
        if (message != null)
        {
            ClientProto.SC_GET_URL_AD msgRet = JsonUtility.FromJson<ClientProto.SC_GET_URL_AD>(message.msgData);
            // Set on any parsed reply, whether or not an advertisement is shown.
            LoginManager.isGetAdUrl = true;
            // The ad page opens only when the server asks for it and sends a non-empty url.
            if (msgRet.isShow && msgRet.url != null && msgRet.url != string.Empty)
            {
                UnityEngine.GameObject announcement = UIManager.OpenPage(UIManager.UrlAdsPage, false);
                if (announcement)
                    announcement.GetComponent<UIUrlAds>().SetUrl(msgRet.url);
            }
        }
    }

    public bool IsAnyHuanpi()
    {
        // Covers values 1 to 25, from Huanpi_1 up to Huanpi_24 including the copy skin. Normal
        // (0), Normal_Live (-1) and End (26) fall outside.
        if (1 <= ((int)(LoginManager.GetSkinType())) && ((int)(LoginManager.GetSkinType())) < 26)
            return true;
        return false;

    }

    /// <summary>
    /// Handles the game list that follows a login. It closes both wait pages, stores the body, then
    /// picks where to go based on showCashier, the app id, the account type and the skin.
    /// </summary>
    private void OnGameList(MNetMsg message)
    {
        UIManager.ClosePage(UIManager.NetTipsPage);
        if (message != null)
        {
            var msgRet = JsonUtility.FromJson<ClientProto.SC_CMD_GAMELIST>(message.msgData);
            if (msgRet != null)
            {
                // This is where the WaitTipsPage opened by RequestLogin is closed after a
                // successful login.
                UIManager.ClosePage(UIManager.WaitTipsPage);
                mGameListBody = msgRet.body;
                if (GetShowCashier())
                {
                    // This branch is only taken on a non-Windows build with the live identifier. A
                    // pending room sends the player to CStateGame; otherwise they go to the lobby.
                    if (Application.identifier == NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
                    {//直播地答室換皮
                        if (MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody() != null)
                        {
                            StateMachineManager.ChangeState("CStateGame");
                        }
                        else
                        {
                            MonoSingleton<LoginManager>.GetInstance().EnterLobby();
                        }
                    }
                    else
                    {
                        // Chips accounts and the listed skins skip the announcement and enter the
                        // lobby. For example, a normal build with a non-chips account lands on the
                        // announcement page instead.
                        if (IsChipsAccount()
                           || IsHuanpi12()
                            || IsHuanpi11()
                            || IsHuanpi5()
                           || IsHuanpi6()
                             || IsHuanpi15()
                             || IsHuanpi16())
                        {//直接進入大廳頁面
                            MonoSingleton<LoginManager>.GetInstance().EnterLobby();
                        }
                        else
                            ShowAnnouncement(null);
                    }
                }
                else
                {
                    // When the cashier is hidden, only a pending room decides between the game and
                    // the lobby.
                    if (MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody() != null)
                    {
                        StateMachineManager.ChangeState("CStateGame");
                    }
                    else
                    {
                        MonoSingleton<LoginManager>.GetInstance().EnterLobby();
                    }
                }

            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }
        }
    }

    public bool IsTableChatOn()
    {
        return showChat;
    }
    public bool IsGame5ChatOn()
    {
        return showGame5Chat;
    }

    internal string ReadUpdateUrl()
    {
        return updateUrl;
    }

    /// <summary>
    /// Same request as RequestLogin, with different parameter names.
    /// </summary>
    public void SendLoginRequest(string accId, string pwd, bool isTwice = false)
    {
        Debug.LogError("APPiD:" + Application.identifier);

        MonoSingleton<LobbyManager>.GetInstance().SetEnterRoomBody(null);
        UIManager.OpenPage(UIManager.WaitTipsPage, false);

        CS_CMD_LOGIN loginReq = new CS_CMD_LOGIN();
        loginReq.cmd = 1;
        loginReq.body = new CS_CMD_LOGIN_body();
        loginReq.body.account = accId;
        loginReq.body.password = pwd;
        loginReq.body.version = LoginManager.version;
        loginReq.body.isLoginTwice = isTwice;
        loginReq.body.deviceToken = Boot.GetInstance().GetDeviceId();
        loginReq.body.appId = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        loginReq.body.website = LoginManager.isDownLoadFromWebSite;
        loginReq.body.media = "android";
        loginReq.body.language = UIDropDown.GetSytemLanguage();

        Debug.LogError("loginReq.body.deviceToken:" + loginReq.body.deviceToken);
        string jsonString = UnityEngine.JsonUtility.ToJson(loginReq);
        LMNetManager.SendRequest(jsonString);
    }

    /// <summary>
    /// Sends a register request (cmd 2), using the same app id, version and language rules as
    /// login. OnRegister handles the reply.
    /// </summary>
    public void RequestRegister(string account, string password, string email, string phone)
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        // The credentials are kept before sending so that they are already in place when the reply
        // arrives.
        registerAccount = account;
        registerPassword = password;

        ClientProto.CS_CMD_REGISTER registerReq = new ClientProto.CS_CMD_REGISTER();
        registerReq.cmd = 2;
        registerReq.body = new CS_CMD_REGISTER_body();
        registerReq.body.account = account;
        registerReq.body.password = password;
        registerReq.body.email = email;
        registerReq.body.phone = phone;
        registerReq.body.website = LoginManager.isDownLoadFromWebSite;
        registerReq.body.appid = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        registerReq.body.version = LoginManager.version;
        registerReq.body.media = "android";
        registerReq.body.language = UIDropDown.GetSytemLanguage();

        string jsonString = UnityEngine.JsonUtility.ToJson(registerReq);
        LMNetManager.SendRequest(jsonString);
    }
    /// <summary>
    /// Runs every frame to keep focusTime current for OnApplicationFocus.
    /// </summary>
    private void Update()
    {
        focusTime = Time.realtimeSinceStartup;
    }
    public void SendRegisterRequest(string account, string password, string email, string phone)
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        registerAccount = account;
        registerPassword = password;

        ClientProto.CS_CMD_REGISTER registerReq = new ClientProto.CS_CMD_REGISTER();
        registerReq.cmd = 2;
        registerReq.body = new CS_CMD_REGISTER_body();
        registerReq.body.account = account;
        registerReq.body.password = password;
        registerReq.body.email = email;
        registerReq.body.phone = phone;
        registerReq.body.website = LoginManager.isDownLoadFromWebSite;
        registerReq.body.appid = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        registerReq.body.version = LoginManager.version;
        registerReq.body.media = "android";
        registerReq.body.language = UIDropDown.GetSytemLanguage();

        string jsonString = UnityEngine.JsonUtility.ToJson(registerReq);
        LMNetManager.SendRequest(jsonString);
    }

    public ClientProto.SC_CMD_GAMELIST_body ReadGameListBody()
    {
        return mGameListBody;
    }

    internal string GetUpdateUrl()
    {
        return updateUrl;
    }

    internal bool UsesNewSkinGroup()
    {
        return isNewSkinGroup;
    }

    public void UpdateAccountCoin(long coin)
    {
        Debug.LogError("SetAllCoin:" + coin);
        mAccountBaseInfo.coin = coin;
    }

    private void SetIsChips(bool value)
    {
        isChips = value;
    }

    public bool IsGame5ChatShown()
    {
        return showGame5Chat;
    }

    internal int[] ReadNewIconGameIds()
    {
        return newIconGameIds;
    }

    public void RequestCurrentFixRoom(string gameId)
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        CS_CMD_QUERY_CURRENTFIXROOM req = new CS_CMD_QUERY_CURRENTFIXROOM();
        req.cmd = 46;
        req.body = new CS_CMD_QUERY_CURRENTFIXROOM_body();
        req.body.gameid = gameId;
        string jsonString = UnityEngine.JsonUtility.ToJson(req);
        LMNetManager.SendRequest(jsonString, false);
    }
    public ClientProto.SC_CMD_GAMELIST_body GetGameListBody()
    {
        return mGameListBody;
    }

    /// <summary>
    /// Compares the time since the last Update with a 200-second limit when focus returns. For
    /// example, a last frame at 100 s and focus back at 350 s gives 250, which is over 200, so the
    /// NetTipsPage opens unless the state is CStateLogin.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        Debug.LogError("applicationFocus:" + focus + ":" + focusTime + ":" + Time.realtimeSinceStartup);
        if (focus && focusTime > 0 && (Time.realtimeSinceStartup - focusTime) > 200)
        {
            if (StateMachineManager.GetStateName() != "CStateLogin")
                UIManager.OpenPage(UIManager.NetTipsPage, false);
        }
    }

    /// <summary>
    /// Only stores the server list body. It opens and closes no pages.
    /// </summary>
    private void OnServerList(MNetMsg message)
    {
        if (message != null)
        {
            var msgRet = JsonUtility.FromJson<ClientProto.SC_CMD_SERVERLIST>(message.msgData);
            if (msgRet != null)
            {
                mServerListBody = msgRet.body;
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }

        }
    }
    public void SendLanguageChoice()
    {
        var req = new ClientProto.CS_LANGUAGE_CHOOSE();
        req.cmd = 102;
        req.language = UIDropDown.GetSytemLanguage();
        string jsonString = UnityEngine.JsonUtility.ToJson(req);
        LMNetManager.SendRequest(jsonString, false);
    }
    public ClientProto.AccountBaseInfo ReadAccountBaseInfo()
    {
        return mAccountBaseInfo;
    }

    /// <summary>
    /// Handles the reply to QueryCurrentFixRoom or RequestCurrentFixRoom. The player enters the
    /// reported room only when the body exists and isInRoom is true; otherwise nothing happens.
    /// </summary>
    private void OnQueryCurrentFixRoom(MNetMsg message)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (message != null)
        {
            var msgRet = JsonUtility.FromJson<ClientProto.SC_CMD_QUERY_CURRENTFIXROOM>(message.msgData);
            if (msgRet != null && msgRet.body != null && msgRet.body.isInRoom == true)
            {
                string gameId = msgRet.body.gameid;
                string roomId = msgRet.body.roomid;
                // The game and room ids from the server are passed to LobbyManager.EnterRoom as
                // they are, with -1 as the third argument.
                MonoSingleton<LobbyManager>.GetInstance().EnterRoom(gameId, roomId, -1);
            }
            else
            {
                // do nothing 
            }
        }
    }

    /// <summary>
    /// Applies a coin change pushed by the server and then posts UPDATE_ACCOUNT_DATA with the
    /// updated account info.
    /// </summary>
    private void OnAssetChanged(MNetMsg message)
    {
        SC_CMD_ASSET_CHG lAsset = message.Parse<SC_CMD_ASSET_CHG>();
        // Returns early before login, when mAccountBaseInfo is still null, so that SetAccountCoin
        // never dereferences null.
        if (lAsset.body == null || mAccountBaseInfo == null)
            return;
        SetAccountCoin(lAsset.body.coin);
        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(GlobalEventNotify.GAME_EVENT_KEY.UPDATE_ACCOUNT_DATA, mAccountBaseInfo);
    }

    /// <summary>
    /// Written only by Init and Reinitialize from the detected skin type.
    /// </summary>
    private void SetNewSkinGroup(bool value)
    {
        isNewSkinGroup = value;
    }
}
