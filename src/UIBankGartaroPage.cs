/*
 * Runs a bank screen with two tabs: one shows a balance and takes an amount to submit, the other
 * lists past transactions. OpenBankPage (or ShowBankPage) stores the lobby flag and code and
 * registers two global event handlers. Start then sends the first request. Tab clicks, refreshes
 * and successful submits send further requests through LobbyManager. Replies come back as global
 * events. handQueryBankEvent routes each reply to a handler that fills the balance view or
 * rebuilds the history list, and insertBackMessage handles the reply to a submitted amount. The
 * balance from the last balance reply is cached and checked before any amount is sent.
 */
using ClientProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using System;

public class UIBankGartaroPage : MonoBehaviour
{
    [SerializeField]
    protected Button mBackButton = null;

    /// <summary>
    /// Tab buttons. Each GameObject's name must parse as an int, because onTabClick turns that name
    /// into a request code. Entries 0 and 1 are indexed directly, so the array needs at least two.
    /// </summary>
    [SerializeField]
    protected Button[] mBankTapArray;

    [SerializeField]
    protected GameObject mWithdrawPage = null;
    [SerializeField]
    protected GameObject mHistoryPage = null;

    /// <summary>
    /// Number pad used to enter the amount. Its onInputOk callback is reassigned on every
    /// amount-field click.
    /// </summary>
    [SerializeField]
    protected UITakeCoinInputNumPage mInputNumPage = null;



    [SerializeField]
    protected Button mWithdrawSubmit = null;
    [SerializeField]
    protected Text mWithdrawBalance = null;
    [SerializeField]
    protected InputField mWithdrawPassword = null;
    /// <summary>
    /// Shows the chosen amount. Its parent object must carry a Button, since Start attaches the
    /// pad-opening click to that parent.
    /// </summary>
    [SerializeField]
    protected Text mWithdrawAmount = null;
    //=====================
    protected bool isLobby = true;
    protected string tbcode = string.Empty;
    protected string mDepositValueCache = string.Empty;
    protected string mWithdrawValueCache = string.Empty;
    /// <summary>
    /// Last balance reply. onClickWSubmit compares the entered amount with its body.balance, so a
    /// submit before any balance reply has arrived dereferences null.
    /// </summary>
    protected ClientProto.SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache = null;
    //=====================
    [SerializeField]
    protected GameObject mHistoryItemTemplate;
    [SerializeField]
    protected GameObject mHistoryItemContent;
    [SerializeField]
    protected Button mHistoryRefreshBtn;

    /// <summary>
    /// Minimum number of seconds between two accepted submits. CheckLimit_Interval requires the
    /// elapsed time to be strictly greater than this value.
    /// </summary>
    protected long m_LIntervalsTime = 60;

    /// <summary>
    /// The Remove calls pair with the AddEventListener calls in OpenBankPage and ShowBankPage.
    /// Nulling the button fields first is harmless here, because OnDisable, which needs them, runs
    /// before OnDestroy.
    /// </summary>
    protected virtual void OnDestroy()
    {
        mBackButton = null;
        mBankTapArray = null;
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_OUERY_BANK, new GlobalEventHandler(handQueryBankEvent));
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_INSERT_BANK_GARTARO, new GlobalEventHandler(insertBackMessage));
    }

    /// <summary>
    /// Unity calls OnEnable before Start and again on every re-enable. Hooking the back button and
    /// tabs here, and unhooking them in OnDisable, keeps exactly one subscription each while the
    /// page is active. The loop only logs the names of the ancestors.
    /// </summary>
    protected virtual void OnEnable()
    {
        Transform parent = transform.parent;
        while (parent != null)
        {
            Debug.LogError("parent:" + parent.name);
            parent = parent.parent;
        }

        mBackButton.onClick.AddListener(onClickClose);
        Debug.LogError("addClick");
        for (int i = 0; i < mBankTapArray.Length; i++)
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += this.onTabClick;
    }

    private void onClickClose()
    {
        Debug.Log("关闭银行");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(GlobalSoundDefine.SOUND_COMMON_CLICK);
        // Closes this page by its UIManager path, then asks LobbyManager to switch back to the
        // full page.
        UIManager.ClosePage(UIManager.GetBankGartaroPagePath());
        MonoSingleton<LobbyManager>.GetInstance().switchFullPage();
    }

    /// <summary>
    /// Highlights the clicked tab and requests its data. The request code is 1 plus the int parsed
    /// from the tab's name, so a tab named "1" sends 2, the same code Start sends. eventData is
    /// never read, which is why the refresh paths can pass null.
    /// </summary>
    private void onTabClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Debug.Log("银行切页");
        int iIndex = int.Parse(go.name);
        Transform root = go.transform.parent;
        // Resets every sibling under the tab bar, including the clicked one. Each child must have
        // "Image" and "Text" children, because Find(...).gameObject fails on a missing child
        // before the null check is reached.
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject underLine = root.GetChild(i).Find("Image").gameObject;
            if (underLine != null)
                underLine.SetActive(false);

            GameObject textObj = root.GetChild(i).Find("Text").gameObject;
            if (textObj != null)
            {
                Text text = textObj.GetComponent<Text>();
                if (text != null)
                    text.color = Color.black;
            }
        }

        // The clicked tab gets its underline shown and white text, after all siblings were set to
        // a hidden underline and black text above.
        GameObject currentUnderLine = go.transform.Find("Image").gameObject;
        if (currentUnderLine != null)
            currentUnderLine.SetActive(true);

        GameObject currentchildObj = go.transform.Find("Text").gameObject;
        if (currentchildObj != null)
        {
            Text text = currentchildObj.GetComponent<Text>();
            if (text != null)
                text.color = Color.white;
        }
        MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(1 + iIndex, isLobby, tbcode);
    }

    /// <summary>
    /// Returns false for null, empty or whitespace-only text. For example, "  " trims to length 0
    /// and fails.
    /// </summary>
    private bool isSafeString(string value)
    {
        if (value == null)
        {
            return false;
        }

        if (value.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Handles the reply to a submitted amount and closes the wait tip first. On success it builds
    /// a localized message and re-requests tab 1's data via onTabClick, so the view reloads. On
    /// failure it shows the server's errmsg through GameManager.ShowNotice and leaves cus_tips
    /// empty, so no second box opens. If insert_reply is null, only the wait tip is closed.
    /// </summary>
    protected virtual void insertBackMessage(int a, object b)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);

        GlobalEventNotify.GameEventTnsertBackGartaro gameEventAccout = (GlobalEventNotify.GameEventTnsertBackGartaro)b;
        string cus_tips = string.Empty;

        Debug.LogError("insertBack:" + gameEventAccout.type + ":" + gameEventAccout.cus + ":" + gameEventAccout.insert_reply);


        if (gameEventAccout.insert_reply != null)
        {
            if (gameEventAccout.insert_reply.body.result == true)
            {
                cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_DOING_WITHDRAW_OK);
                onTabClick(mBankTapArray[1].gameObject, null);
            }
            else
            {
                cus_tips = string.Empty;

                GameManager.ShowNotice(gameEventAccout.insert_reply.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
            }
        }

        if (!string.IsNullOrEmpty(cus_tips))
        {
            GameObject uiObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (uiObj != null)
            {
                UIMessageBoxPage uiD = uiObj.GetComponent<UIMessageBoxPage>();
                if (uiD != null)
                    uiD.Init(MessageBoxType.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_NOTICE_TITLE), cus_tips, OnMessageBoxClose);
            }
        }
    }

    /// <summary>
    /// Routes a bank reply to one handler by checking fields in a fixed order: query_withdraw, then
    /// query_status, then query_support. A reply carrying several of these only gets the first one
    /// handled. server_msg and insert_support are only logged.
    /// </summary>
    protected void handQueryBankEvent(int a, object b)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);

        GlobalEventNotify.GameHandleBankGartaro gameEventAccout = (GlobalEventNotify.GameHandleBankGartaro)b;
        Debug.LogError("handQueryBankEvent" + (gameEventAccout.server_msg != null) + ":" + (gameEventAccout.insert_support != null) + ":" + (gameEventAccout.query_withdraw != null) + ":" + (gameEventAccout.query_status != null) + ":" + (gameEventAccout.query_support != null));
        if (gameEventAccout.query_withdraw != null)
            handQueryBankWithdraw(gameEventAccout.query_withdraw);
        else if (gameEventAccout.query_status != null)
            handQueryBankHistory(gameEventAccout.query_status);
        else if (gameEventAccout.query_support != null)
            handQueryBankSupport(gameEventAccout.query_support);
    }

    /// <summary>
    /// Runs once per component lifetime, unlike OnEnable, so these three button listeners are added
    /// only once. It then sends request code 2 with the lobby flag and code stored by OpenBankPage,
    /// and initializes the number pad.
    /// </summary>
    protected virtual void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(onClickHistoryRefreshBtnEvent);
        // The click is attached to the amount Text's parent, so tapping the amount field opens the
        // pad.
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(onClickWAmount);
        mWithdrawSubmit.onClick.AddListener(onClickWSubmit);

        MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(2, isLobby, tbcode);
        mInputNumPage.Init();
    }

    /// <summary>
    /// Number-pad callback. It writes the formatted amount back into mWithdrawAmount, which
    /// onClickWSubmit later parses again with convertAmount.
    /// </summary>
    private void OnAmountChanged(long a) //金额改变
    {
        mWithdrawAmount.text = MoneyFormat.Format(a);
    }

    /// <summary>
    /// Mirrors OnEnable's subscriptions, so a disable/enable cycle does not stack tab or
    /// back-button handlers.
    /// </summary>
    protected virtual void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(onClickClose);
        for (int i = 0; i < mBankTapArray.Length; i++)
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= this.onTabClick;
    }

    private void removeAllEvent()
    {

    }

    /// <summary>
    /// Throttles a button using a timestamp stored in PlayerPrefs under key: seconds since a fixed
    /// epoch, in local time. With the default "0" the elapsed time is huge, so the first click
    /// passes. If the stored value is 1000, a click at 1061 passes (61 &gt; 60) and stores 1061,
    /// while a click at 1060 is refused (60 is not &gt; 60) and shows a "Please wait" box. The
    /// stamp is saved when the check passes, before any amount validation, so a click later
    /// rejected as invalid still starts a new wait.
    /// </summary>
    private bool CheckLimit_Interval(string key)
    {
        // long.Parse throws if the stored string is not an integer. Only this method and
        // CheckClickInterval write these keys, and they store integers.
        long oldTime = long.Parse(PlayerPrefs.GetString(key, "0"));
        DateTime oldDataTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(oldTime);
        TimeSpan ts = DateTime.Now - oldDataTime;
        if (Convert.ToInt64(ts.TotalSeconds) > m_LIntervalsTime)
        {
            DateTime unixTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            TimeSpan toNow = DateTime.Now - unixTime;
            long currentTime = Convert.ToInt64(toNow.TotalSeconds);

            PlayerPrefs.SetString(key, currentTime.ToString());
            return true;
        }
        else
        {
            string cus_tips = "The interval between two clicks of the button is one minute.";
            GameObject uiTips = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (uiTips)
            {
                UIMessageBoxPage uiD = uiTips.GetComponent<UIMessageBoxPage>();
                if (uiD != null)
                    uiD.Init(MessageBoxType.enMessageBoxType_OK, "Please wait", cus_tips, OnMessageBoxClosePleaseWait);
            }

            return false;
        }
    }

    /// <summary>
    /// True only if the string is one or more ASCII digits from start to end. For example, "12000"
    /// matches, while "12,000", "" and "-5" do not.
    /// </summary>
    private bool isAllNumber(string value)
    {
        string pattern = "^[0-9]+$";
        Regex qr = new Regex(pattern);
        return qr.IsMatch(value);
    }

    /// <summary>
    /// Exact length match. For example, a 6-character value with a = 6 passes, and 5 or 7
    /// characters fail.
    /// </summary>
    private bool isSafeLength(string value, int a)
    {
        if (value.Length == a)
        {
            return true;
        }
        return false;
    }

    private bool isSafeStringNeed(string a, int b)
    {
        if (a.Length == b)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trims the input and removes commas before parsing. For example, " 12,500 " becomes "12500"
    /// and returns 12500. Characters other than commas and surrounding whitespace are not stripped,
    /// so any other grouping symbol makes the parse fail.
    /// </summary>
    private long convertAmount(string inputValue)
    {
        string tmpRetS = inputValue.Trim().Replace(",", string.Empty);

        long tmpRet = -1;
        if (long.TryParse(tmpRetS, out tmpRet))
        {
            return tmpRet;
        }
        return tmpRet;
    }

    /// <summary>
    /// Returns a yyyy-MM-dd string only when DateTime.TryParse succeeds (using the current culture)
    /// and the input also contains a d/d/dddd pattern. The regex is not anchored, so it only needs
    /// to appear somewhere. Input with dashes, or that fails to parse, returns null.
    /// </summary>
    public string convertDateToNeedStr(string inputValue)
    {
        DateTime converteTime;
        if (DateTime.TryParse(inputValue, out converteTime))
        {
            string dateRegex = @"(\d{1,2})/(\d{1,2})/(\d{4})";  //DateTime.TryParse: MM/dd/yyyy ⇒ yyyy-MM-dd
            Regex reg = new Regex(dateRegex);
            if (reg.IsMatch(inputValue))
            {
                return converteTime.ToString("yyyy-MM-dd");
            }
            else
                return null;
        }
        else
        {
            return null;
        }
    }

    private void OnMessageBoxClose(MessageBoxResult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// Refreshing history simply replays a click on tab 1, so it sends the same request code as
    /// that tab.
    /// </summary>
    private void onClickHistoryRefreshBtnEvent()
    {
        onTabClick(mBankTapArray[1].gameObject, null);
    }

    /// <summary>
    /// The callback is reassigned and the display reset to zero on each opening, so the pad always
    /// starts from zero and reports to OnAmountChanged.
    /// </summary>
    private void onClickWAmount()
    {
        mInputNumPage.onInputOk = OnAmountChanged;
        mInputNumPage.ResetShowTextToZero();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// The interval check runs first, so even an invalid or excessive amount uses up the 60-second
    /// window. Validation then goes from empty text, to a negative parse result, to amount above
    /// the cached balance. Only a request that passes all three is sent through nsBankInsertSocket.
    /// Any failure shows one tip through UITipsPage.
    /// </summary>
    private void onClickWSubmit()
    {
        if (!CheckLimit_Interval("TIME_CLICL_WITHDRAW_GARTARO"))
        {
            return;
        }

        string cus_tips = null;
        if (!isSafeString(mWithdrawAmount.text))
            cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_CHECK_STRING_NOT_NULL);
        else if (convertAmount(mWithdrawAmount.text) < 0)
            cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_CHECK_STRING_MUST_NUMBER);

        if (cus_tips == null)
        {
            long amout = convertAmount(mWithdrawAmount.text);
            // For example, with a cached balance of 500, an amount of 600 shows the "amount >
            // balance" tip, while 500 is sent, because equality passes.
            if (amout > mQueryWithdrawCache.body.balance)
            {
                cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                MonoSingleton<LobbyManager>.GetInstance().nsBankInsertSocket(amout);
            }
        }

        if (cus_tips != null)
        {
            GameObject uiTips = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (uiTips != null)
            {
                UITipsPage uiTisD = uiTips.GetComponent<UITipsPage>();
                if (uiTisD != null)
                    uiTisD.OpenTipsPage(cus_tips, 1.0f);
            }
        }
    }

    /// <summary>
    /// Clears the balance, password and amount fields. handQueryBankWithdraw calls it before
    /// filling in a fresh reply.
    /// </summary>
    private void refreshUI()
    {
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }

    /// <summary>
    /// Same trim, comma removal and parse as convertAmount. For example, "1,000" gives 1000.
    /// </summary>
    private long covertAmount(string inputValue)
    {
        string tmpRetS = inputValue.Trim().Replace(",", string.Empty);

        long tmpRet = -1;
        if (long.TryParse(tmpRetS, out tmpRet))
        {
            return tmpRet;
        }
        return tmpRet;
    }

    /// <summary>
    /// Destroys every row under the history content. Unity's Destroy takes effect at the end of the
    /// frame, so childCount stays stable while the loop runs, and the old rows stay present until
    /// then.
    /// </summary>
    private void clearHistoryList()
    {
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Same test as isSafeString: false for null or whitespace-only text, true otherwise.
    /// </summary>
    private bool isNeedStr(string a)
    {
        if (a == null)
        {
            return false;
        }

        if (a.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same conversion as convertDateToNeedStr: the input must both parse and contain a d/d/dddd
    /// pattern, otherwise the result is null.
    /// </summary>
    public string convertDateTimeToNeedStr(string value)
    {
        DateTime converteTime;
        if (DateTime.TryParse(value, out converteTime))
        {
            string dateRegex = @"(\d{1,2})/(\d{1,2})/(\d{4})";  //DateTime.TryParse: MM/dd/yyyy ⇒ yyyy-MM-dd
            Regex reg = new Regex(dateRegex);
            if (reg.IsMatch(value))
            {
                return converteTime.ToString("yyyy-MM-dd");
            }
            else
                return null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Opens the shared message box with the localized notice title and msg as its body. Closing it
    /// goes through OnMessageBoxClose, which closes the box by path.
    /// </summary>
    private void handleMessage(string msg)
    {
        string cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_NOTICE_TITLE);

        //静态UI弹窗口
        GameObject uiObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (uiObj != null)
        {
            UIMessageBoxPage uiD = uiObj.GetComponent<UIMessageBoxPage>();
            if (uiD != null)
                uiD.Init(MessageBoxType.enMessageBoxType_OK, cus_tips, msg, OnMessageBoxClose);
        }
    }

    private static void OnMessageBoxCancelClose(MessageBoxResult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// Caches the reply for the balance check in onClickWSubmit, shows its balance, clears the
    /// inputs and switches the view to the balance page. The input clears repeat what refreshUI
    /// already did.
    /// </summary>
    private void handQueryBankWithdraw(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW cmd)
    {
        refreshUI();
        mQueryWithdrawCache = cmd;

        mWithdrawBalance.text = MoneyFormat.Format(cmd.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;

        mWithdrawPage.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the list from cmd.body.trans, one cloned row per entry. An empty array leaves the
    /// list empty, but the view still switches to history.
    /// </summary>
    private void handQueryBankHistory(ClientProto.SC_CMD_QUERY_BANK_STATUS cmd)
    {
        clearHistoryList();

        GameObject tempObj = null;
        for (int i = 0; i < cmd.body.trans.Length; i++)
        {
            tempObj = Instantiate<GameObject>(mHistoryItemTemplate);
            tempObj.SetActive(true);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset afterwards to place the clone normally inside the content.
            tempObj.transform.SetParent(mHistoryItemContent.transform);
            tempObj.transform.localScale = new Vector3(1, 1, 1);
            tempObj.transform.localPosition = Vector3.zero;

            tempObj.transform.Find("time").GetComponent<Text>().text = cmd.body.trans[i].time;
            tempObj.transform.Find("depositWithdraw").GetComponent<Text>().text = cmd.body.trans[i].ket;
            tempObj.transform.Find("amount").GetComponent<Text>().text = cmd.body.trans[i].nominal;
            tempObj.transform.Find("status").GetComponent<Text>().text = cmd.body.trans[i].status;
        }

        mWithdrawPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);
    }


    /// <summary>
    /// Must be called for replies to arrive, because it registers both global handlers. With
    /// isOnlyHistory, both tab buttons, the tab bar's Image and the submit button are hidden,
    /// leaving only the history refresh path. The flags it sets feed Start's first request only if
    /// it runs before Start.
    /// </summary>
    public virtual void OpenBankPage(bool isOnlyHistory, bool iaLobby = true, string code = "")
    {
        Debug.LogError("OpenBankPage");
        isLobby = iaLobby;
        tbcode = code;

        if (isOnlyHistory)
        {
            mBankTapArray[0].gameObject.SetActive(false);
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }


        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_OUERY_BANK, new GlobalEventHandler(handQueryBankEvent));
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_INSERT_BANK_GARTARO, new GlobalEventHandler(insertBackMessage));
    }

    private void OnMessageBoxCloseKickouts(MessageBoxResult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    private static void OnMessageBoxClosePleaseWait(MessageBoxResult a)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// Acts only on failure: it closes the wait tip and shows errmsg. A successful reply changes
    /// nothing on screen.
    /// </summary>
    private void handQueryBankSupport(ClientProto.SC_CMD_QUERY_BANK cmd)
    {
        if (!cmd.body.result)
        {
            UIManager.ClosePage(UIManager.WaitTipsPage);
            GameManager.ShowNotice(cmd.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
        }
    }

    /// <summary>
    /// Same failure-only handling as handQueryBankSupport: close the wait tip and show errmsg when
    /// result is false.
    /// </summary>
    private void handQueryBankSupportResult(ClientProto.SC_CMD_QUERY_BANK a)
    {
        if (!a.body.result)
        {
            UIManager.ClosePage(UIManager.WaitTipsPage);
            GameManager.ShowNotice(a.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
        }
    }

    /// <summary>
    /// Same steps as onTabClick: reset all sibling tabs, highlight this one, and request code 1
    /// plus the int in the tab's name. It has the same need for "Image" and "Text" children.
    /// </summary>
    private void onTabSwitch(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Debug.Log("银行切页");
        int iIndex = int.Parse(go.name);
        Transform root = go.transform.parent;
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject underLine = root.GetChild(i).Find("Image").gameObject;
            if (underLine != null)
                underLine.SetActive(false);

            GameObject textObj = root.GetChild(i).Find("Text").gameObject;
            if (textObj != null)
            {
                Text text = textObj.GetComponent<Text>();
                if (text != null)
                    text.color = Color.black;
            }
        }

        GameObject currentUnderLine = go.transform.Find("Image").gameObject;
        if (currentUnderLine != null)
            currentUnderLine.SetActive(true);

        GameObject currentchildObj = go.transform.Find("Text").gameObject;
        if (currentchildObj != null)
        {
            Text text = currentchildObj.GetComponent<Text>();
            if (text != null)
                text.color = Color.white;
        }
        MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(1 + iIndex, isLobby, tbcode);
    }

    /// <summary>
    /// Same flow as onClickWSubmit and the same PlayerPrefs key. Because the key is shared, both
    /// paths share one 60-second window, and a pass in one blocks the other.
    /// </summary>
    private void onClickWithdrawSubmit()
    {
        if (!CheckLimit_Interval("TIME_CLICL_WITHDRAW_GARTARO"))
        {
            return;
        }

        string cus_tips = null;

        if (!isSafeString(mWithdrawAmount.text))
            cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_CHECK_STRING_NOT_NULL);
        else if (convertAmount(mWithdrawAmount.text) < 0)
            cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_CHECK_STRING_MUST_NUMBER);

        if (cus_tips == null)
        {
            long amout = convertAmount(mWithdrawAmount.text);
            if (amout > mQueryWithdrawCache.body.balance)
            {
                cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                MonoSingleton<LobbyManager>.GetInstance().nsBankInsertSocket(amout);
            }
        }

        if (cus_tips != null)
        {
            GameObject uiTips = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (uiTips != null)
            {
                UITipsPage uiTisD = uiTips.GetComponent<UITipsPage>();
                if (uiTisD != null)
                    uiTisD.OpenTipsPage(cus_tips, 1.0f);
            }
        }
    }

    /// <summary>
    /// Same reverse-order destroy of every history row as clearHistoryList.
    /// </summary>
    private void clearHistoryItems()
    {
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Same handling as insertBackMessage. On success it shows the localized message and
    /// re-requests tab 1, and on failure it shows the server's errmsg.
    /// </summary>
    protected virtual void insertBankMessage(int a, object b)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);

        GlobalEventNotify.GameEventTnsertBackGartaro gameEventAccout = (GlobalEventNotify.GameEventTnsertBackGartaro)b;
        string cus_tips = string.Empty;

        Debug.LogError("insertBack:" + gameEventAccout.type + ":" + gameEventAccout.cus + ":" + gameEventAccout.insert_reply);


        if (gameEventAccout.insert_reply != null)
        {
            if (gameEventAccout.insert_reply.body.result == true)
            {
                cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_BANK_DOING_WITHDRAW_OK);
                onTabClick(mBankTapArray[1].gameObject, null);
            }
            else
            {
                cus_tips = string.Empty;

                GameManager.ShowNotice(gameEventAccout.insert_reply.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
            }
        }

        if (!string.IsNullOrEmpty(cus_tips))
        {
            GameObject uiObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (uiObj != null)
            {
                UIMessageBoxPage uiD = uiObj.GetComponent<UIMessageBoxPage>();
                if (uiD != null)
                    uiD.Init(MessageBoxType.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_NOTICE_TITLE), cus_tips, OnMessageBoxClose);
            }
        }
    }

    /// <summary>
    /// Same routing as handQueryBankEvent, in the same priority order: query_withdraw,
    /// query_status, then query_support.
    /// </summary>
    protected void handleQueryBankEvent(int a, object b)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);

        GlobalEventNotify.GameHandleBankGartaro gameEventAccout = (GlobalEventNotify.GameHandleBankGartaro)b;
        Debug.LogError("handQueryBankEvent" + (gameEventAccout.server_msg != null) + ":" + (gameEventAccout.insert_support != null) + ":" + (gameEventAccout.query_withdraw != null) + ":" + (gameEventAccout.query_status != null) + ":" + (gameEventAccout.query_support != null));
        if (gameEventAccout.query_withdraw != null)
            handQueryBankWithdraw(gameEventAccout.query_withdraw);
        else if (gameEventAccout.query_status != null)
            handQueryBankHistory(gameEventAccout.query_status);
        else if (gameEventAccout.query_support != null)
            handQueryBankSupport(gameEventAccout.query_support);
    }

    /// <summary>
    /// Same formatting as OnAmountChanged, writing the value into the amount field.
    /// </summary>
    private void OnWithdrawAmountChanged(long a)
    {
        mWithdrawAmount.text = MoneyFormat.Format(a);
    }

    /// <summary>
    /// Same unsubscriptions as OnDisable, removing onTabClick, the handler that OnEnable and
    /// addClickEvents add.
    /// </summary>
    protected virtual void removeClickEvents()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(onClickClose);
        for (int i = 0; i < mBankTapArray.Length; i++)
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= this.onTabClick;
    }

    /// <summary>
    /// Replays a click on tab 1, like onClickHistoryRefreshBtnEvent.
    /// </summary>
    private void onClickRefreshHistory()
    {
        onTabClick(mBankTapArray[1].gameObject, null);
    }

    /// <summary>
    /// Same rebuild as handQueryBankHistory, and it clears rows through clearHistoryList.
    /// </summary>
    private void showHistoryList(ClientProto.SC_CMD_QUERY_BANK_STATUS cmd)
    {
        clearHistoryList();

        GameObject tempObj = null;
        for (int i = 0; i < cmd.body.trans.Length; i++)
        {
            tempObj = Instantiate<GameObject>(mHistoryItemTemplate);
            tempObj.SetActive(true);
            tempObj.transform.SetParent(mHistoryItemContent.transform);
            tempObj.transform.localScale = new Vector3(1, 1, 1);
            tempObj.transform.localPosition = Vector3.zero;

            tempObj.transform.Find("time").GetComponent<Text>().text = cmd.body.trans[i].time;
            tempObj.transform.Find("depositWithdraw").GetComponent<Text>().text = cmd.body.trans[i].ket;
            tempObj.transform.Find("amount").GetComponent<Text>().text = cmd.body.trans[i].nominal;
            tempObj.transform.Find("status").GetComponent<Text>().text = cmd.body.trans[i].status;
        }

        mWithdrawPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps as handQueryBankWithdraw. It also replaces mQueryWithdrawCache, which the submit
    /// checks compare against.
    /// </summary>
    private void showWithdrawInfo(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW cmd)
    {
        refreshUI();
        mQueryWithdrawCache = cmd;

        mWithdrawBalance.text = MoneyFormat.Format(cmd.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;

        mWithdrawPage.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same throttle as CheckLimit_Interval, using the same PlayerPrefs format. For example, a
    /// stamp of 1000 lets a click through at 1061 but refuses one at 1060.
    /// </summary>
    private bool CheckClickInterval(string key)
    {
        long oldTime = long.Parse(PlayerPrefs.GetString(key, "0"));
        DateTime oldDataTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(oldTime);
        TimeSpan ts = DateTime.Now - oldDataTime;
        if (Convert.ToInt64(ts.TotalSeconds) > m_LIntervalsTime)
        {
            DateTime unixTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            TimeSpan toNow = DateTime.Now - unixTime;
            long currentTime = Convert.ToInt64(toNow.TotalSeconds);

            PlayerPrefs.SetString(key, currentTime.ToString());
            return true;
        }
        else
        {
            string cus_tips = "The interval between two clicks of the button is one minute.";
            GameObject uiTips = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (uiTips)
            {
                UIMessageBoxPage uiD = uiTips.GetComponent<UIMessageBoxPage>();
                if (uiD != null)
                    uiD.Init(MessageBoxType.enMessageBoxType_OK, "Please wait", cus_tips, OnMessageBoxClosePleaseWait);
            }

            return false;
        }
    }

    /// <summary>
    /// Removes handQueryBankEvent and insertBackMessage, the handlers OpenBankPage and ShowBankPage
    /// add. It also nulls the button fields, after which OnDisable and removeClickEvents would
    /// dereference null.
    /// </summary>
    protected virtual void releasePage()
    {
        mBackButton = null;
        mBankTapArray = null;
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_OUERY_BANK, new GlobalEventHandler(handQueryBankEvent));
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_INSERT_BANK_GARTARO, new GlobalEventHandler(insertBackMessage));
    }

    /// <summary>
    /// Repeats Start's setup. UnityEvent listeners accumulate, so calling this when Start has
    /// already run attaches each button action a second time, and it sends request code 2 again.
    /// </summary>
    protected virtual void initPage()
    {
        mHistoryRefreshBtn.onClick.AddListener(onClickHistoryRefreshBtnEvent);
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(onClickWAmount);
        mWithdrawSubmit.onClick.AddListener(onClickWSubmit);
        MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(2, isLobby, tbcode);
        mInputNumPage.Init();
    }

    /// <summary>
    /// Same message box as handleMessage: notice title, msg as body, closed through
    /// OnMessageBoxClose.
    /// </summary>
    private void showNoticeMessage(string msg)
    {
        string cus_tips = MonoSingleton<LocManager>.GetInstance().GetText(ZXC.KEY_NOTICE_TITLE);

        GameObject uiObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (uiObj != null)
        {
            UIMessageBoxPage uiD = uiObj.GetComponent<UIMessageBoxPage>();
            if (uiD != null)
                uiD.Init(MessageBoxType.enMessageBoxType_OK, cus_tips, msg, OnMessageBoxClose);
        }
    }

    /// <summary>
    /// Digits-only test like isAllNumber. An empty string or one with commas fails.
    /// </summary>
    private bool isNumberString(string value)
    {
        string pattern = "^[0-9]+$";
        Regex qr = new Regex(pattern);
        return qr.IsMatch(value);
    }

    /// <summary>
    /// Clears the same three fields as refreshUI.
    /// </summary>
    private void clearWithdrawInput()
    {
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }

    /// <summary>
    /// Same steps as onClickWAmount: route pad output to OnAmountChanged, reset it to zero and show
    /// it.
    /// </summary>
    private void onClickWithdrawAmount()
    {
        mInputNumPage.onInputOk = OnAmountChanged;
        mInputNumPage.ResetShowTextToZero();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same as OpenBankPage: it stores the flag and code, hides the tabs and submit in history-only
    /// mode, and registers the two global handlers.
    /// </summary>
    public virtual void ShowBankPage(bool isOnlyHistory, bool iaLobby = true, string code = "")
    {
        Debug.LogError("OpenBankPage");
        isLobby = iaLobby;
        tbcode = code;

        if (isOnlyHistory)
        {
            mBankTapArray[0].gameObject.SetActive(false);
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }

        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_OUERY_BANK, new GlobalEventHandler(handQueryBankEvent));
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_INSERT_BANK_GARTARO, new GlobalEventHandler(insertBackMessage));
    }

    /// <summary>
    /// Same subscriptions as OnEnable. Pairing it with OnEnable on one object would add the back
    /// and tab handlers twice.
    /// </summary>
    protected virtual void addClickEvents()
    {
        Transform parent = base.transform.parent;
        while (parent != null)
        {
            Debug.LogError("parent:" + parent.name);
            parent = parent.parent;
        }

        mBackButton.onClick.AddListener(onClickClose);
        Debug.LogError("addClick");
        for (int i = 0; i < mBankTapArray.Length; i++)
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += this.onTabClick;
    }

    /// <summary>
    /// Same close path as onClickClose: click sound, close this page by path, then switch
    /// LobbyManager back to the full page.
    /// </summary>
    private void onClickBack()
    {
        Debug.Log("关闭银行");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(GlobalSoundDefine.SOUND_COMMON_CLICK);
        UIManager.ClosePage(UIManager.GetBankGartaroPagePath());
        MonoSingleton<LobbyManager>.GetInstance().switchFullPage();
    }
}
