/*
 * Drives a bank page that keeps two parallel sets of widgets in step: the base class's fields and
 * the V-suffixed ones declared here, so every input, tab highlight and result is written to both.
 * Tab clicks and page start send requests through LobbyManager's nsBankOpenSocket, and replies
 * arrive as GlobalEventNotify events 20 and 21, which OpenBankPage or ShowBankPage registers and
 * releasePage or OnDestroy removes. Event 20 goes to the withdraw form, the history list or an
 * error notice. ShowWithdraw caches its reply so a later submit can check the amount against that
 * balance, and a submit must pass a PlayerPrefs-based click interval and input checks before
 * nsBankInsertSocket is called.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBankGartaroPageForVertical : UIBankGartaroPage
{
    [Header("Vertical")]
    [SerializeField]
    private UnityEngine.UI.Button mBackButtonV;

    /// <summary>
    /// Must match the base mBankTapArray index for index: tab clicks, highlighting and event
    /// registration index both arrays with the same i, so this array needs at least as many
    /// entries.
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Button[] mBankTapArrayV;

    [SerializeField]
    private GameObject mWithdrawPageV;

    [SerializeField]
    private GameObject mHistoryPageV;

    [SerializeField]
    private UnityEngine.UI.Button mWithdrawSubmitV;

    [SerializeField]
    private Text mWithdrawBalanceV;

    [SerializeField]
    private InputField mWithdrawPasswordV;

    /// <summary>
    /// Shown amount text; its parent object must carry a Button, because initPage and Start hook
    /// OnWithdrawAmountClick onto that parent.
    /// </summary>
    [SerializeField]
    private Text mWithdrawAmountV;

    /// <summary>
    /// Row prototype cloned once per history record; it must have children named time,
    /// depositWithdraw, amount and status, each holding a Text.
    /// </summary>
    [SerializeField]
    private GameObject mHistoryItemTemplateV;

    [SerializeField]
    private GameObject mHistoryItemContentV;

    [SerializeField]
    private UnityEngine.UI.Button mHistoryRefreshBtnV;

        /// <summary>
        /// Highlights one tab by walking all siblings under the same parent, hiding each child
        /// named Image and turning each child Text black, then showing the Image and whitening the
        /// Text of the chosen tab. Every sibling is expected to have both an Image and a Text
        /// child.
        /// </summary>
        private void HighlightTab(GameObject _tapSelectedObj)
        {
            Transform parent = _tapSelectedObj.transform.parent;
            for (int i = 0; i < parent.childCount; i++)
            {
                GameObject gameObject = parent.GetChild(i).Find("Image").gameObject;
                if (gameObject != null)
                {
                    gameObject.SetActive(false);
                }
                GameObject gameObject2 = parent.GetChild(i).Find("Text").gameObject;
                if (gameObject2 != null)
                {
                    Text component = gameObject2.GetComponent<Text>();
                    if (component != null)
                    {
                        component.color = Color.black;
                    }
                }
            }
            GameObject gameObject3 = _tapSelectedObj.transform.Find("Image").gameObject;
            if (gameObject3 != null)
            {
                gameObject3.SetActive(true);
            }
            GameObject gameObject4 = _tapSelectedObj.transform.Find("Text").gameObject;
            if (gameObject4 != null)
            {
                Text component2 = gameObject4.GetComponent<Text>();
                if (component2 != null)
                {
                    component2.color = Color.white;
                }
            }
        }

        /// <summary>
        /// Drops the button references and unregisters the two bank event handlers, matching what
        /// OpenBankPage or ShowBankPage registered. releasePage does the same work.
        /// </summary>
        protected override void OnDestroy()
        {
            this.mBackButton = null;
            this.mBackButtonV = null;
            this.mBankTapArray = null;
            this.mBankTapArrayV = null;
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(20, new GlobalEventHandler(this.OnQueryBankEvent));
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(21, new GlobalEventHandler(this.insertBackMessage));
        }

        /// <summary>
        /// Walks up the transform chain and logs every ancestor name, then wires the back buttons
        /// and every tab in both sets to shared handlers. It has the same body as OnEnable.
        /// </summary>
        protected override void addClickEvents()
        {
            Transform transform = base.transform.parent;
            while (transform != null)
            {
                Debug.LogError("parent:" + transform.name);
                transform = transform.parent;
            }
            this.mBackButton.onClick.AddListener(new UnityAction(this.OnBackClick));
            this.mBackButtonV.onClick.AddListener(new UnityAction(this.OnBackClick));
            Debug.LogError("addClick");
            for (int i = 0; i < this.mBankTapArray.Length; i++)
            {
                EventTriggerListener.Get(this.mBankTapArray[i].gameObject).onClick += new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
                EventTriggerListener.Get(this.mBankTapArrayV[i].gameObject).onClick += new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
            }
        }

        /// <summary>
        /// Strips surrounding spaces and commas before parsing, so "1,250" gives 1250. Any text
        /// long.TryParse rejects returns -1. Negative input such as "-5" parses to -5, which
        /// OnWithdrawAmountClick's submit path also treats as invalid because it is below zero.
        /// </summary>
        private long ParseAmount(string _strValue)
        {
            string s = _strValue.Trim().Replace(",", string.Empty);
            long result = -1;
            if (long.TryParse(s, out result))
            {
                return result;
            }
            return -1;
        }

        /// <summary>
        /// _isLobby hides the first two tabs, the tab strip background and the submit button in
        /// both widget sets. The separate isLobby and tbcode values are stored for later
        /// nsBankOpenSocket calls. Events 20 and 21 are registered between the two hiding blocks,
        /// and the body is identical to ShowBankPage.
        /// </summary>
        public override void OpenBankPage(bool _isLobby, bool isLobby = true, string tbcode = "")
        {
            this.isLobby = isLobby;
            this.tbcode = tbcode;
            if (_isLobby)
            {
                this.mBankTapArray[0].gameObject.SetActive(false);
                this.mBankTapArray[1].gameObject.SetActive(false);
                this.mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
                this.mWithdrawSubmit.gameObject.SetActive(false);
            }
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(20, new GlobalEventHandler(this.OnQueryBankEvent));
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(21, new GlobalEventHandler(this.insertBackMessage));
            if (_isLobby)
            {
                this.mBankTapArrayV[0].gameObject.SetActive(false);
                this.mBankTapArrayV[1].gameObject.SetActive(false);
                this.mBankTapArrayV[0].transform.parent.GetComponent<Image>().enabled = false;
                this.mWithdrawSubmitV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hooks the refresh, amount and submit buttons of both sets, then asks for request code 2
        /// using the stored isLobby and tbcode, so OpenBankPage or ShowBankPage should have set
        /// those first. Start has the same body.
        /// </summary>
        protected override void initPage()
        {
            this.mHistoryRefreshBtn.onClick.AddListener(new UnityAction(this.OnHistoryRefreshClick));
            this.mHistoryRefreshBtnV.onClick.AddListener(new UnityAction(this.OnHistoryRefreshClick));
            this.mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnWithdrawAmountClick));
            this.mWithdrawAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnWithdrawAmountClick));
            this.mWithdrawSubmit.onClick.AddListener(new UnityAction(this.OnWithdrawSubmitClick));
            this.mWithdrawSubmitV.onClick.AddListener(new UnityAction(this.OnWithdrawSubmitClick));
            MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(2, this.isLobby, this.tbcode);
            this.mInputNumPage.Init();
        }

        private void ClearWithdrawFields()
        {
            this.mWithdrawBalance.text = string.Empty;
            this.mWithdrawBalanceV.text = string.Empty;
            this.mWithdrawPassword.text = string.Empty;
            this.mWithdrawPasswordV.text = string.Empty;
            this.mWithdrawAmount.text = string.Empty;
            this.mWithdrawAmountV.text = string.Empty;
        }

        /// <summary>
        /// Rebuilds the history list from the status reply. Old rows are cleared, then one row per
        /// trans record is cloned into each container with the same four text fields. Scale and
        /// local position are reset after SetParent because reparenting keeps world placement by
        /// default. The withdraw pages are hidden last. An empty trans array still switches pages,
        /// just with no rows.
        /// </summary>
        private void ShowHistory(ClientProto.SC_CMD_QUERY_BANK_STATUS ret)
        {
            this.ClearHistoryItems();
            GameObject gameObject = null;
            for (int i = 0; i < ret.body.trans.Length; i++)
            {
                gameObject = UnityEngine.Object.Instantiate<GameObject>(this.mHistoryItemTemplate);
                gameObject.SetActive(true);
                gameObject.transform.SetParent(this.mHistoryItemContent.transform);
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.Find("time").GetComponent<Text>().text = ret.body.trans[i].time;
                gameObject.transform.Find("depositWithdraw").GetComponent<Text>().text = ret.body.trans[i].ket;
                gameObject.transform.Find("amount").GetComponent<Text>().text = ret.body.trans[i].nominal;
                gameObject.transform.Find("status").GetComponent<Text>().text = ret.body.trans[i].status;
            }
            for (int j = 0; j < ret.body.trans.Length; j++)
            {
                gameObject = UnityEngine.Object.Instantiate<GameObject>(this.mHistoryItemTemplateV);
                gameObject.SetActive(true);
                gameObject.transform.SetParent(this.mHistoryItemContentV.transform);
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.Find("time").GetComponent<Text>().text = ret.body.trans[j].time;
                gameObject.transform.Find("depositWithdraw").GetComponent<Text>().text = ret.body.trans[j].ket;
                gameObject.transform.Find("amount").GetComponent<Text>().text = ret.body.trans[j].nominal;
                gameObject.transform.Find("status").GetComponent<Text>().text = ret.body.trans[j].status;
            }
            this.mWithdrawPage.gameObject.SetActive(false);
            this.mWithdrawPageV.gameObject.SetActive(false);
            this.mHistoryPage.gameObject.SetActive(true);
            this.mHistoryPageV.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the wait indicator, logs which reply parts are present, and handles only the
        /// first non-null part in the order withdraw, status, support. A reply carrying both
        /// withdraw and status data shows only the withdraw form. data must be a
        /// GameHandleBankGartaro, or the cast throws.
        /// </summary>
        protected void OnQueryBankEvent(int type, object data)
        {
            UIManager.ClosePage(UIManager.WaitTipsPage);
            GlobalEventNotify.GameHandleBankGartaro queryEvent = (GlobalEventNotify.GameHandleBankGartaro)data;
            Debug.LogError(string.Concat(new string[]
            {
                "handQueryBankEvent",
                (queryEvent.server_msg != null).ToString(),
                ":",
                (queryEvent.insert_support != null).ToString(),
                ":",
                (queryEvent.query_withdraw != null).ToString(),
                ":",
                (queryEvent.query_status != null).ToString(),
                ":",
                (queryEvent.query_support != null).ToString()
            }));
            if (queryEvent.query_withdraw != null)
            {
                this.ShowWithdraw(queryEvent.query_withdraw);
                return;
            }
            if (queryEvent.query_status != null)
            {
                this.ShowHistory(queryEvent.query_status);
                return;
            }
            if (queryEvent.query_support != null)
            {
                this.HandleQueryBank(queryEvent.query_support);
            }
        }
        /// <summary>
        /// Same steps as OpenBankPage: hide lobby-only widgets when _isLobby is set, store isLobby
        /// and tbcode, and register events 20 and 21.
        /// </summary>
        public override void ShowBankPage(bool _isLobby, bool isLobby = true, string tbcode = "")
        {
            this.isLobby = isLobby;
            this.tbcode = tbcode;
            if (_isLobby)
            {
                this.mBankTapArray[0].gameObject.SetActive(false);
                this.mBankTapArray[1].gameObject.SetActive(false);
                this.mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
                this.mWithdrawSubmit.gameObject.SetActive(false);
            }
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(20, new GlobalEventHandler(this.OnQueryBankEvent));
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(21, new GlobalEventHandler(this.insertBackMessage));
            if (_isLobby)
            {
                this.mBankTapArrayV[0].gameObject.SetActive(false);
                this.mBankTapArrayV[1].gameObject.SetActive(false);
                this.mBankTapArrayV[0].transform.parent.GetComponent<Image>().enabled = false;
                this.mWithdrawSubmitV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rate-limits a button by storing the last accepted click in PlayerPrefs as whole seconds
        /// since 1970, under the given key. A missing key reads as "0", so the first click always
        /// passes. With a stored value of 1000 and a current value of 1030, 30 is not above
        /// m_LIntervalsTime when that is 60, so the click is refused and a message box opens. Only
        /// an accepted click updates the stored time.
        /// </summary>
        private bool CheckClickInterval(string _ClickButtonName)
        {
            long num = long.Parse(PlayerPrefs.GetString(_ClickButtonName, "0"));
            // The epoch is built with DateTime.Now's Kind, so both sides of the subtraction use
            // the same local clock.
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(num);
            if (Convert.ToInt64((DateTime.Now - dateTime).TotalSeconds) > m_LIntervalsTime)
            {
                DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
                long value = Convert.ToInt64((DateTime.Now - d).TotalSeconds);
                PlayerPrefs.SetString(_ClickButtonName, value.ToString());
                return true;
            }
            string text = "The interval between two clicks of the button is one minute.";
            GameObject gameObject = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (gameObject)
            {
                UIMessageBoxPage component = gameObject.GetComponent<UIMessageBoxPage>();
                component.Init(MessageBoxType.enMessageBoxType_OK, "Please wait", text, delegate (MessageBoxResult data)
                {
                    UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                });
            }
            return false;
        }

        /// <summary>
        /// Returns the date as yyyy-MM-dd only when DateTime.TryParse accepts the text under the
        /// current culture and the text also contains a slash-separated pattern of 1-2 digits, 1-2
        /// digits and 4 digits. A dash-separated input that parses still returns null because it
        /// fails the pattern.
        /// </summary>
        public string ToIsoDate(string content)
        {
            DateTime value = default(DateTime);
            if (DateTime.TryParse(content, out value))
            {
                string pattern = "(\\d{1,2})/(\\d{1,2})/(\\d{4})";
                Regex regex = new Regex(pattern);
                if (regex.IsMatch(content))
                {
                    return value.ToString("yyyy-MM-dd");
                }
                return null;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same logic and result as ToIsoDate.
        /// </summary>
        public string blco(string content)
        {
            DateTime value = default(DateTime);
            if (DateTime.TryParse(content, out value))
            {
                string pattern = "(\\d{1,2})/(\\d{1,2})/(\\d{4})";
                Regex regex = new Regex(pattern);
                if (regex.IsMatch(content))
                {
                    return value.ToString("yyyy-MM-dd");
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Destroys rows in both history containers using the child count of the base container
        /// only. Both containers must therefore hold the same number of rows, which ShowHistory
        /// keeps by adding one row to each per record. Destroy takes effect at the end of the
        /// frame.
        /// </summary>
        private void ClearHistoryItems()
        {
            for (int i = this.mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(this.mHistoryItemContent.transform.GetChild(i).gameObject);
                UnityEngine.Object.Destroy(this.mHistoryItemContentV.transform.GetChild(i).gameObject);
            }
        }

        private void Update()
        {
        }

        /// <summary>
        /// The click interval is checked and recorded before the amount is validated, so an empty
        /// or bad amount still starts the wait. Validation reads only the base amount text, which
        /// OnInputAmount keeps equal to the V text.
        /// </summary>
        private void OnWithdrawSubmitClick()
        {
            if (!this.CheckClickInterval("TIME_CLICL_WITHDRAW_GARTARO"))
            {
                return;
            }
            string text = null;
            if (!this.IsNotEmpty(this.mWithdrawAmount.text))
            {
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_CHECK_STRING_NOT_NULL);
            }
            else if (this.ParseAmount(this.mWithdrawAmount.text) < 0L)
            {
                text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_CHECK_STRING_MUST_NUMBER);
            }
            if (text == null)
            {
                long num = this.ParseAmount(this.mWithdrawAmount.text);
                // Compares against the balance cached by ShowWithdraw, so a withdraw reply must
                // have arrived before a valid submit reaches this line.
                if (num > this.mQueryWithdrawCache.body.balance)
                {
                    text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_BANK_WITHDRAW_BALANCE);
                }
                else
                {
                    MonoSingleton<LobbyManager>.GetInstance().nsBankInsertSocket(num);
                }
            }
            // Any validation message is shown as a tip for 1 second; nothing is sent in that case.
            if (text != null)
            {
                GameObject gameObject = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
                if (gameObject != null)
                {
                    UITipsPage component = gameObject.GetComponent<UITipsPage>();
                    if (component != null)
                    {
                        component.OpenTipsPage(text, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Only failures are handled: the wait indicator is closed and the server's errmsg is shown
        /// in a notice box. A successful support reply changes nothing here.
        /// </summary>
        private void HandleQueryBank(ClientProto.SC_CMD_QUERY_BANK result)
        {
            if (!result.body.result)
            {
                UIManager.ClosePage(UIManager.WaitTipsPage);
                GameManager.ShowNotice(result.body.errmsg, GameManager.BOXTIPTYPE.enType_Box, string.Empty);
            }
        }

        /// <summary>
        /// Same cleanup as OnDestroy: clears button references and removes the event 20 and 21
        /// handlers.
        /// </summary>
        protected override void releasePage()
        {
            this.mBackButton = null;
            this.mBackButtonV = null;
            this.mBankTapArray = null;
            this.mBankTapArrayV = null;
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(20, new GlobalEventHandler(this.OnQueryBankEvent));
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(21, new GlobalEventHandler(this.insertBackMessage));
        }

        protected override void Start()
        {
            this.mHistoryRefreshBtn.onClick.AddListener(new UnityAction(this.OnHistoryRefreshClick));
            this.mHistoryRefreshBtnV.onClick.AddListener(new UnityAction(this.OnHistoryRefreshClick));
            this.mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnWithdrawAmountClick));
            this.mWithdrawAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnWithdrawAmountClick));
            this.mWithdrawSubmit.onClick.AddListener(new UnityAction(this.OnWithdrawSubmitClick));
            this.mWithdrawSubmitV.onClick.AddListener(new UnityAction(this.OnWithdrawSubmitClick));
            MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(2, this.isLobby, this.tbcode);
            this.mInputNumPage.Init();
        }
        /// <summary>
        /// Removes the back and tab handlers from both sets over the same buttons that
        /// addClickEvents wires. OnDisable has the same body.
        /// </summary>
        protected override void removeClickEvents()
        {
            Debug.LogError("removeClick");
            this.mBackButton.onClick.RemoveListener(new UnityAction(this.OnBackClick));
            this.mBackButtonV.onClick.RemoveListener(new UnityAction(this.OnBackClick));
            for (int i = 0; i < this.mBankTapArray.Length; i++)
            {
                EventTriggerListener.Get(this.mBankTapArray[i].gameObject).onClick -= new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
                EventTriggerListener.Get(this.mBankTapArrayV[i].gameObject).onClick -= new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
            }
        }

        /// <summary>
        /// Callback from the number input page; the chosen value is formatted once into each amount
        /// Text so both sets show the same figure.
        /// </summary>
        private void OnInputAmount(long value)
        {
            this.mWithdrawAmount.text = MoneyFormat.Format(value);
            this.mWithdrawAmountV.text = MoneyFormat.Format(value);
        }

        /// <summary>
        /// Acts as a click on tab index 1 in each set. Each call highlights both sets and sends its
        /// own request, so one refresh issues the request twice.
        /// </summary>
        private void OnHistoryRefreshClick()
        {
            this.OnBankTabClick(this.mBankTapArray[1].gameObject, null);
            this.OnBankTabClick(this.mBankTapArrayV[1].gameObject, null);
        }

        /// <summary>
        /// Null, empty or whitespace-only text counts as empty.
        /// </summary>
        private bool IsNotEmpty(string _strValue)
        {
            return _strValue != null && _strValue.Trim().Length >= 1;
        }

        /// <summary>
        /// Runs the base insertBackMessage handling first. When the insert reply reports success,
        /// it acts as a click on tab index 1. data must be a GameEventTnsertBackGartaro, or the
        /// cast throws.
        /// </summary>
        protected override void insertBankMessage(int type, object data)
        {
            base.insertBackMessage(type, data);
            GlobalEventNotify.GameEventTnsertBackGartaro bankEvent = (GlobalEventNotify.GameEventTnsertBackGartaro)data;
            if (bankEvent.insert_reply != null && bankEvent.insert_reply.body.result)
            {
                this.OnBankTabClick(this.mBankTapArrayV[1].gameObject, null);
            }
        }

        /// <summary>
        /// Plays the close sound, closes this page by its path, then asks LobbyManager to switch
        /// back to the full page.
        /// </summary>
        private void OnBackClick()
        {
            Debug.Log("关闭银行");
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
            UIManager.ClosePage(UIManager.GetBankGartaroPagePath());
            MonoSingleton<LobbyManager>.GetInstance().switchFullPage();
        }

        /// <summary>
        /// The tab's GameObject name must parse as an int, and that number picks the request code:
        /// a button named "1" sends code 2. The index is found by reference in the base array
        /// first, then in the V array. The same index is highlighted in both sets, so subButton
        /// must belong to one of them.
        /// </summary>
        private void OnBankTabClick(GameObject subButton, UnityEngine.EventSystems.PointerEventData eventData)
        {
            Debug.Log("银行切页");
            int num = int.Parse(subButton.name);
            int num2 = -1;
            if (num2 == -1)
            {
                for (int i = 0; i < this.mBankTapArray.Length; i++)
                {
                    if (this.mBankTapArray[i].gameObject == subButton)
                    {
                        num2 = i;
                        break;
                    }
                }
            }
            if (num2 == -1)
            {
                for (int j = 0; j < this.mBankTapArrayV.Length; j++)
                {
                    if (this.mBankTapArrayV[j].gameObject == subButton)
                    {
                        num2 = j;
                        break;
                    }
                }
            }
            this.HighlightTab(this.mBankTapArray[num2].gameObject);
            this.HighlightTab(this.mBankTapArrayV[num2].gameObject);
            MonoSingleton<LobbyManager>.GetInstance().nsBankOpenSocket(1 + num, this.isLobby, this.tbcode);
        }

        /// <summary>
        /// Undoes OnEnable's listener wiring for the back buttons and both tab sets.
        /// </summary>
        protected override void OnDisable()
        {
            Debug.LogError("removeClick");
            this.mBackButton.onClick.RemoveListener(new UnityAction(this.OnBackClick));
            this.mBackButtonV.onClick.RemoveListener(new UnityAction(this.OnBackClick));
            for (int i = 0; i < this.mBankTapArray.Length; i++)
            {
                EventTriggerListener.Get(this.mBankTapArray[i].gameObject).onClick -= new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
                EventTriggerListener.Get(this.mBankTapArrayV[i].gameObject).onClick -= new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
            }
        }

        /// <summary>
        /// Points the shared number pad's onInputOk at OnInputAmount, replacing any earlier
        /// callback, resets its display to zero and shows it.
        /// </summary>
        private void OnWithdrawAmountClick()
        {
            this.mInputNumPage.onInputOk = new UITakeCoinInputNumPage.OnInputOk(this.OnInputAmount);
            this.mInputNumPage.ResetShowTextToZero();
            this.mInputNumPage.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same handling as insertBankMessage: a successful pv result moves the view to tab index 1.
        /// </summary>
        protected override void insertBackMessage(int type, object data)
        {
            // Calls the base handler before checking the reply, so its handling always runs even
            // when the reply is null or failed.
            base.insertBackMessage(type, data);
            GlobalEventNotify.GameEventTnsertBackGartaro bankEvent = (GlobalEventNotify.GameEventTnsertBackGartaro)data;
            if (bankEvent.insert_reply != null && bankEvent.insert_reply.body.result)
            {
                this.OnBankTabClick(this.mBankTapArrayV[1].gameObject, null);
            }
        }

        /// <summary>
        /// Stores the reply in mQueryWithdrawCache for OnWithdrawSubmitClick's balance check, shows
        /// the balance in both sets, empties password and amount, then shows the withdraw pages and
        /// hides history.
        /// </summary>
        private void ShowWithdraw(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW ret)
        {
            this.ClearWithdrawFields();
            this.mQueryWithdrawCache = ret;
            this.mWithdrawBalance.text = MoneyFormat.Format(ret.body.balance);
            this.mWithdrawBalanceV.text = MoneyFormat.Format(ret.body.balance);
            this.mWithdrawPassword.text = string.Empty;
            this.mWithdrawPasswordV.text = string.Empty;
            this.mWithdrawAmount.text = string.Empty;
            this.mWithdrawAmountV.text = string.Empty;
            this.mWithdrawPage.gameObject.SetActive(true);
            this.mWithdrawPageV.gameObject.SetActive(true);
            this.mHistoryPage.gameObject.SetActive(false);
            this.mHistoryPageV.gameObject.SetActive(false);
        }

        /// <summary>
        /// Logs each ancestor name up the hierarchy, then adds back-button and tab handlers for
        /// both sets. Each enable adds one more subscription, and OnDisable removes it.
        /// </summary>
        protected override void OnEnable()
        {
            Transform transform = base.transform.parent;
            while (transform != null)
            {
                Debug.LogError("parent:" + transform.name);
                transform = transform.parent;
            }
            this.mBackButton.onClick.AddListener(new UnityAction(this.OnBackClick));
            this.mBackButtonV.onClick.AddListener(new UnityAction(this.OnBackClick));
            Debug.LogError("addClick");
            for (int i = 0; i < this.mBankTapArray.Length; i++)
            {
                EventTriggerListener.Get(this.mBankTapArray[i].gameObject).onClick += new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
                EventTriggerListener.Get(this.mBankTapArrayV[i].gameObject).onClick += new EventTriggerListener.VoidDelegate(this.OnBankTabClick);
            }
        }

        /// <summary>
        /// Same dispatch as OnQueryBankEvent: closes the wait indicator, logs which parts are
        /// present, and handles the first non-null of withdraw, status or support.
        /// </summary>
        protected void HandleQueryBankEvent(int type, object data)
        {
            UIManager.ClosePage(UIManager.WaitTipsPage);
            GlobalEventNotify.GameHandleBankGartaro queryEvent = (GlobalEventNotify.GameHandleBankGartaro)data;
            Debug.LogError(string.Concat(new string[]
            {
                "handQueryBankEvent",
                (queryEvent.server_msg != null).ToString(),
                ":",
                (queryEvent.insert_support != null).ToString(),
                ":",
                (queryEvent.query_withdraw != null).ToString(),
                ":",
                (queryEvent.query_status != null).ToString(),
                ":",
                (queryEvent.query_support != null).ToString()
            }));
            if (queryEvent.query_withdraw != null)
            {
                this.ShowWithdraw(queryEvent.query_withdraw);
                return;
            }
            if (queryEvent.query_status != null)
            {
                this.ShowHistory(queryEvent.query_status);
                return;
            }
            if (queryEvent.query_support != null)
            {
                this.HandleQueryBank(queryEvent.query_support);
            }
        }
}
