/*
 * Holds app-wide state for the singleton GameManager and turns message keys into on-screen
 * notices. Most regions are plain field holders, each with two or four accessors that read or
 * overwrite one field, with no checks on set. Init and Reinitialize set up the localization, login
 * and lobby managers. They then pick the local game id list by matching Application.identifier
 * against arrays of nc and nd, so the id lookups return null or throw until one of them has run.
 * ShowNotice and PopupNotice resolve a key or literal into text through LocManager, close the
 * target page if it is on top, and open either the message box page or the tips page through
 * UIManager.
 */
using ZyGames.Framework.Model;
using System;
using UnityEngine;
using DG.Tweening;
using ZyGames.Framework.AssetBundles;

public partial class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// Selects where ShowNotice and PopupNotice send their text: enType_Box opens the message box
    /// page with the localized notice title, and enType_Tip opens the tips page with the text
    /// alone. Any other value cast to this enum skips both the close step and the display.
    /// </summary>
    public enum BOXTIPTYPE
    {
        enType_Box = 0,
        enType_Tip = 1
    }

    /// <summary>
    /// Public, and also reached through IsFirstLogin, GetFirstLogin, SetFirstLogin and
    /// StoreFirstLogin; it stays false until a setter or a direct write changes it.
    /// </summary>
    public bool mFirstLogin = false;

    #region   测试游戏
    /// <summary>
    /// Empty until StoreGameTestUrl or SetGameTestUrl sets it; both getters return this same field.
    /// </summary>
    string _gameTestUrl = "";

    public string ReadGameTestUrl()
    {
        return _gameTestUrl;
    }

    public void StoreGameTestUrl(string jal)
    {
        _gameTestUrl = jal;
    }

    public string GetGameTestUrl()
    {
        return _gameTestUrl;
    }

    public void SetGameTestUrl(string a)
    {
        _gameTestUrl = a;
    }
    #endregion

    #region 配置文件
    /// <summary>
    /// Null until SetJsonConfig or StoreJsonConfig is called; the two getters return it as it is
    /// and load nothing themselves.
    /// </summary>
    private JosnConfigData jsonConfig;

    public JosnConfigData GetJsonConfig()
    {
        return jsonConfig;
    }

    public void SetJsonConfig(JosnConfigData a)
    {
        jsonConfig = a;
    }

    public void StoreJsonConfig(JosnConfigData jao)
    {
        jsonConfig = jao;
    }

    public JosnConfigData ReadJsonConfig()
    {
        return jsonConfig;
    }
    #endregion


    #region   GameManager 初始化
    /// <summary>
    /// setGameCateg runs after the three manager Init calls and is what fills gameLanguage; until
    /// Init or Reinitialize has run, GetLocalGameIds returns null and HasLocalGame throws.
    /// </summary>
    public void Init()
    {
        LocManager.GetInstance().Init();
        LoginManager.GetInstance().Init();
        LobbyManager.GetInstance().Init();
        setGameCateg();
    }

    /// <summary>
    /// Runs the same four steps in the same order as Init, so each call re-runs every manager's
    /// Init and recomputes gameLanguage from the current Application.identifier.
    /// </summary>
    public void Reinitialize()
    {
        LocManager.GetInstance().Init();
        LoginManager.GetInstance().Init();
        LobbyManager.GetInstance().Init();
        setGameCateg();
    }
    #endregion

    #region    GameCateg
    /// <summary>
    /// Null until SetLobbyFunction or StoreLobbyFunction assigns it; Init does not touch it.
    /// </summary>
    LobbyFunction gCateg;

    public LobbyFunction GetLobbyFunction()
    {
        return gCateg;
    }


    public void SetLobbyFunction(LobbyFunction a)
    {
        gCateg = a;
    }
    
    public LobbyFunction ReadLobbyFunction()
    {
        return gCateg;
    }

    public void StoreLobbyFunction(LobbyFunction jam)
    {
        gCateg = jam;
    }
    #endregion

    #region  Resolution type
    /// <summary>
    /// Starts at 2 until SetRoomType or StoreRoomType sets another value.
    /// </summary>
    int rateType = 2;

    /// <summary>
    /// All four accessors share rateType, so a value stored through StoreRoomType is returned by
    /// GetRoomType, and the reverse.
    /// </summary>
    public int GetRoomType()
    {
        return rateType;
    }

    public void SetRoomType(int a)
    {
        rateType = a;
    }

    public int ReadRoomType()
    {
        return rateType;
    }

    public void StoreRoomType(int jan)
    {
        rateType = jan;
    }
    #endregion

    #region  下载的游戏信息
    /// <summary>
    /// Null until set; each setter replaces the previous value outright.
    /// </summary>
    private AssetBundleJson assetJson;

    public void SetAssetJson(AssetBundleJson a)
    {
        assetJson = a;
    }

    public void StoreAssetJson(AssetBundleJson jap)
    {
        assetJson = jap;
    }

    public AssetBundleJson GetAssetJson()
    {
        return assetJson;
    }

    public AssetBundleJson ReadAssetJson()
    {
        return assetJson;
    }
    #endregion

    #region   是否第一次进游戏 
    /// <summary>
    /// 是否第一次进游戏 
    /// </summary>
    public bool IsFirstLogin()
    {
        return this.mFirstLogin;
    }

    public void SetFirstLogin(bool a)
    {
        this.mFirstLogin = a;
    }

    public bool GetFirstLogin()
    {
        return mFirstLogin;
    }

    public void StoreFirstLogin(bool jak)
    {
        this.mFirstLogin = jak;
    }
    #endregion

    #region   游戏是否开启 
    /// <summary>
    /// True by default, so IsGameOpen and GetGameOpenStatus report open until SetGameOpen or
    /// StoreGameOpen stores false.
    /// </summary>
    private bool _gameopenStatu = true;

    public bool IsGameOpen()
    {
        return _gameopenStatu;
    }

    public void SetGameOpen(bool a)
    {
        _gameopenStatu = a;
    }

    public bool GetGameOpenStatus()
    {
        return _gameopenStatu;
    }

    public void StoreGameOpen(bool jaq)
    {
        _gameopenStatu = jaq;
    }
    #endregion

    #region   游戏语言
    /// <summary>
    /// Holds the row chosen by setGameCateg, which is a reference to a row of nc.bgi or nd.bgi and
    /// not a copy; it is null before then.
    /// </summary>
    private string[] gameLanguage;
    private string[] gameLanguageList;

    /// <summary>
    /// Returns true only when some entry of the current id list equals a under ordinal,
    /// case-sensitive string equality; a null list, as before Init, gives false rather than an
    /// error.
    /// </summary>
    internal bool IsLocalGame(string a)
    {
        string[] gLanguage = GetLocalGameIds();

        bool healthyRequire = false;
        if (gLanguage != null) {
            for (int i = 0; i < gLanguage.Length; i++)
            {
                if (gLanguage[i].Equals(a))
                {
                    healthyRequire = true;
                    break;
                }
            }
        }
        return healthyRequire;
    }

    /// <summary>
    /// Same test as IsLocalGame, including the guard that turns a null list into false.
    /// </summary>
    internal bool IsGameLocal(string jbb)
    {
        string[] gLanguage = GetLocalGameIds();

        bool healthyRequire = false;
        if (gLanguage != null) {
            for (int i = 0; i < gLanguage.Length; i++)
            {
                if (gLanguage[i].Equals(jbb))
                {
                    healthyRequire = true;
                    break;
                }
            }
        }
        return healthyRequire;
    }

    /// <summary>
    /// Matches with CompareTo, which is culture-sensitive, so its rule can differ from the ordinal
    /// Equals in IsLocalGame. gameLanguage is read without a null check, so calling this before
    /// Init or Reinitialize throws. The result is also written to the Unity log.
    /// </summary>
    internal bool HasLocalGame(string a)
    {
        bool haveGame = false;
        for (int i = 0; i < gameLanguage.Length; i++)
        {
            if (gameLanguage[i].CompareTo(a) == 0)
            {
                haveGame = true;
                break;
            }
        }
        Debug.Log("----------------have game --------" + haveGame);
        return haveGame;
    }

    /// <summary>
    /// Same search and log output as HasLocalGame, with the same need for gameLanguage to be set
    /// first.
    /// </summary>
    internal bool ContainsLocalGame(string jav)
    {
        bool haveGame = false;
        for (int i = 0; i < gameLanguage.Length; i++)
        {
            if (gameLanguage[i].CompareTo(jav) == 0)
            {
                haveGame = true;
                break;
            }
        }
        Debug.Log("----------------have game --------" + haveGame);
        return haveGame;
    }


    /// <summary>
    /// Searches four arrays in fixed order (nc.bej, nc.bgl, nd.bej, nd.bgo) for an entry equal to
    /// Application.identifier, and the first hit wins. The hit's index picks the row of nc.bgi for
    /// the first two arrays and of nd.bgi for the last two; for example, a match at nd.bgo[2]
    /// stores nd.bgi[2].
    /// </summary>
    void setGameCateg()
    {
        string identifier = Application.identifier;
        for (int i = 0; i < nc.bej.Length; i++)
        {
            if (nc.bej[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nc.bgi);
                return;
            }
        }
        for (int i = 0; i < nc.bgl.Length; i++)
        {
            if (nc.bgl[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nc.bgi);
                return;
            }
        }

        for (int i = 0; i < nd.bej.Length; i++)
        {
            if (nd.bej[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nd.bgi);
                return;
            }
        }

        for (int i = 0; i < nd.bgo.Length; i++)
        {
            if (nd.bgo[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nd.bgi);
                return;
            }
        }

        // Fallback when no array holds the identifier; it needs nd.bgi to have at least one row.
        setGameLanguage(0, nd.bgi);
    }

    /// <summary>
    /// Stores the referenced row itself, so b must have an entry at index a or the indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    void setGameLanguage(int a, string[][] b)
    {
        gameLanguage = b[a];
    }

    /// <summary>
    /// Returns the stored array reference, null before setGameCateg has run; changing its entries
    /// changes the stored list.
    /// </summary>
    internal string[] GetLocalGameIds()
    {
        return gameLanguage;
    }
    // 获取多语言 
    internal string[] ReadLocalGameIds()
    {
        return gameLanguage;
    }
    #endregion

    /// <summary>
    /// Turns a key or literal into display text. Null, empty and "0" all give an empty string. Text
    /// that int.TryParse accepts, such as "105", is cast to LanguageId and looked up through
    /// LocManager. Anything else, such as "Retry", is returned unchanged.
    /// </summary>
    public static string ResolveText(string a) {
        if (string.IsNullOrEmpty(a))
        {
            return string.Empty;
        }

        string ret = string.Empty;

        if (a != "0")
        {
            int temp = 0;
            if (int.TryParse(a, out temp))
            {
                ret = LocManager.GetInstance().GetText((LanguageId)temp);
            }
            else
            {
                ret = a;
            }
        }
        return ret;
    }

    /// <summary>
    /// Same rules and results as ResolveText.
    /// </summary>
    public static string ResolveKeyOrText(string jar) {
        if (string.IsNullOrEmpty(jar))
        {
            return string.Empty;
        }

        string ret = string.Empty;

        if (jar != "0")
        {
            int temp = 0;
            if (int.TryParse(jar, out temp))
            {
                ret = LocManager.GetInstance().GetText((LanguageId)temp);
            }
            else
            {
                ret = jar;
            }
        }
        return ret;
    }

    /// <summary>
    /// 显示提示消息
    /// </summary>
    public static void ShowNotice(string a, GameManager.BOXTIPTYPE b, string c = "")
    {
        // Steps run in this order: close the matching page if it is on top, resolve the text, add
        // the prefix c, then open the page chosen by b.
        switch (b)
        {
            case GameManager.BOXTIPTYPE.enType_Box:   
                // If the target page is the one currently reported by UIManager.GetTopPageName, it is passed to
                // UIManager.ClosePage first, before the notice is shown again on it.
                if (UIManager.GetTopPageName().CompareTo(UIManager.GetMessageBoxPagePath()) == 0)
                {
                    UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                }
                break;
            case GameManager.BOXTIPTYPE.enType_Tip:
                // For tips this check is the only close, since ShowTip opens the tips page without
                // closing it first.
                if (UIManager.GetTopPageName().CompareTo(UIManager.GetTipsPagePath()) == 0)
                {
                    UIManager.ClosePage(UIManager.GetTipsPagePath());
                }               
                break;
            default:
                break;
        }

        // The title is looked up even for enType_Tip, where it goes unused.
        string tipTitle = LocManager.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE);
        string tipMsg = string.Empty;

        // Same rule as ResolveText: "0" leaves the message empty, integer text is a localization key and
        // other text is shown as given. Unlike ResolveText, null is not checked here, and int.TryParse
        // fails on null, so null falls through as the message itself.
        if (a != "0")
        {
            int type = 0;
            if (int.TryParse(a, out type))
            {
                tipMsg = LocManager.GetInstance().GetText((LanguageId)type);
            }
            else
            {
                tipMsg = a;
            }
        }

        // c is placed before the resolved text with no separator: c = "Error: " and a = "Retry"
        // give "Error: Retry". When a is "0", the message is c alone.
        if (!string.IsNullOrEmpty(c))
        {
            tipMsg = c + tipMsg;
        }

        switch (b)
        {
            case GameManager.BOXTIPTYPE.enType_Box:
                PopupMessageBox(tipTitle, tipMsg);
                break;
            case GameManager.BOXTIPTYPE.enType_Tip:        
                ShowTip(tipMsg);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same behaviour as ShowNotice.
    /// </summary>
    public static void PopupNotice(string jas, GameManager.BOXTIPTYPE jat, string jau = "")
    {
        // Each step matches ShowNotice, with jas as the key, jat as the target and jau as the
        // prefix.
        switch (jat)
        {
            case GameManager.BOXTIPTYPE.enType_Box:
                if (UIManager.GetTopPageName().CompareTo(UIManager.GetMessageBoxPagePath()) == 0)
                {
                    UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                }
                break;
            case GameManager.BOXTIPTYPE.enType_Tip:
                if (UIManager.GetTopPageName().CompareTo(UIManager.GetTipsPagePath()) == 0)
                {
                    UIManager.ClosePage(UIManager.GetTipsPagePath());
                }
                break;
            default:
                break;
        }

        string tipTitle = LocManager.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE);
        string tipMsg = string.Empty;

        if (jas != "0")
        {
            int type = 0;
            if (int.TryParse(jas, out type))
            {
                tipMsg = LocManager.GetInstance().GetText((LanguageId)type);
            }
            else
            {
                tipMsg = jas;
            }
        }

        // jau is prepended without a separator, as in ShowNotice.
        if (!string.IsNullOrEmpty(jau))
        {
            tipMsg = jau + tipMsg;
        }

        switch (jat)
        {
            case GameManager.BOXTIPTYPE.enType_Box:
                PopupMessageBox(tipTitle, tipMsg);
                break;
            case GameManager.BOXTIPTYPE.enType_Tip:
                ShowTip(tipMsg);
                break;
            default:
                break;
        }
    }

        /// <summary>
        /// Opens the message box the same way as PopupMessageBox, closing the page first and
        /// passing OnMessageBoxClosed as the close callback.
        /// </summary>
        private static void ShowMessageBox(string a, string b)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
            UnityEngine.GameObject ax;
            ax = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (ax != null)
            {
                UIMessageBoxPage ay = ax.GetComponent<UIMessageBoxPage>();
                if (ay != null)
                {
                    ay.Init(MessageBoxType.BOX_OK, a, b, OnMessageBoxClosed);
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// The result value is ignored, so the page is closed the same way whichever button
        /// dismisses the box.
        /// </summary>
        private static void OnMessageBoxClosed(MessageBoxResult a)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }

        /// <summary>
        /// Same body as OnMessageBoxClosed; it closes the message box page whatever jbc holds.
        /// </summary>
        private static void OnMessageBoxResult(MessageBoxResult jbc)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    /// <summary>
    /// 消息提示文本框
    /// </summary>
    private static void PopupMessageBox(string title, string context)
    {
        // The page passed to UIManager.ClosePage here is then fetched with UIManager.OpenPage. If the page or its
        // UIMessageBoxPage component is missing, nothing is shown and no error is raised.
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        UnityEngine.GameObject gameObject;
        gameObject = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (gameObject != null)
        {
            UIMessageBoxPage uimessageBox = gameObject.GetComponent<UIMessageBoxPage>();
            if (uimessageBox != null)
            {
                // The close callback passes the same page to UIManager.ClosePage once the box is dismissed.
                uimessageBox.Init(MessageBoxType.BOX_OK, title, context, OnMessageBoxClosed);
            }
        }                  
        return;
    }

    /// <summary>
    /// Same steps as ShowTip: it opens the tips page without closing it first and shows jay with a
    /// duration argument of 1.
    /// </summary>
    private static void ShowTipText(string jay)
    {
        UnityEngine.GameObject ax;
        ax = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (ax != null)
        {
            UITipsPage ay = ax.GetComponent<UITipsPage>();
            if (ay != null)
            {
                ay.OpenTipsPage(jay, 1f);
                return;
            }
        }
        return;
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    private static void ShowTip(string tip)
    {
        // A missing tips page or UITipsPage component ends the call without showing anything or
        // raising an error.
        UnityEngine.GameObject uiTips;
        uiTips = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (uiTips != null)
        {
            UITipsPage uitips = uiTips.GetComponent<UITipsPage>();
            if (uitips != null)
            {
                // The tip is shown with a duration argument of 1; unlike the message box, UIManager.ClosePage
                // is not called first.
                uitips.OpenTipsPage(tip, 1.0f);
            }
        }
        return;
    }

    /// <summary>
    /// Same lookup order, index mapping and row-0 fallback as setGameCateg, writing gameLanguage
    /// through setGameLanguage.
    /// </summary>
    private void initGameCateg()
    {
        string identifier = Application.identifier;
        for (int i = 0; i < nc.bej.Length; i++)
        {
            if (nc.bej[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nc.bgi);
                return;
            }
        }
        for (int i = 0; i < nc.bgl.Length; i++)
        {
            if (nc.bgl[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nc.bgi);
                return;
            }
        }

        for (int i = 0; i < nd.bej.Length; i++)
        {
            if (nd.bej[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nd.bgi);
                return;
            }
        }

        for (int i = 0; i < nd.bgo.Length; i++)
        {
            if (nd.bgo[i].CompareTo(identifier) == 0)
            {
                setGameLanguage(i, nd.bgi);
                return;
            }
        }

        setGameLanguage(0, nd.bgi);
    }

    /// <summary>
    /// Same assignment as setGameLanguage: jba must have a row at index jaz or the indexing throws.
    /// </summary>
    private void applyGameLanguage(int jaz, string[][] jba)
    {
        gameLanguage = jba[jaz];
    }
}
