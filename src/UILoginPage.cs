/*
 * Runs the login screen. It picks the branding for the app identifier and platform, restores saved
 * credentials, keeps the user name in lower case, and sends login or register clicks to
 * LoginManager only while the socket is connected. Awake sets the static instance and the
 * branding. Start adds the lower-case listener, shows any pending back-to-login reason, builds the
 * language dropdown and may start the logo coroutine. OnEnable and OnDisable add and remove the
 * button listeners as a pair. Update handles Escape and lower-cases the name whenever the field is
 * not focused.
 */
using Assets.Scripts.Common.Manager;
using Assets.Scripts.Message;
using FenbeNex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UILoginPage : MonoBehaviour
{
    [SerializeField]
    private InputField mUserNameInputField;
    [SerializeField]
    private InputField mPasswordInputField;
    [SerializeField]
    private Toggle mRemembermeToggle;
    [SerializeField]
    private Button mRegisterButton;
    [SerializeField]
    private Button mLoginButton;
    [SerializeField]
    private UIDropDown mSettingDropdown;
    [SerializeField]
    private Text mVersionText;
    [SerializeField]
    private GameObject mLANVEDORLogoImg;
    [SerializeField]
    private GameObject mOldLogoImg;
    [SerializeField]
    private GameObject m_URLLogo;
    [SerializeField]
    private UIRegisterPage mRegisterPage;
    [SerializeField]
    private UIRegisterPage mRegisterPageOtherFace;
    /// <summary>
    /// Holds the logo coroutine handle so that OnDestroy can stop it.
    /// </summary>
    private Coroutine m_GetLogoCor;
    /// <summary>
    /// Once this holds a page, a later Escape press takes the quit path instead of opening another
    /// box.
    /// </summary>
    private GameObject mEscapeMessageBox;

    /// <summary>
    /// Set in Awake, so Install returns null before any Awake and otherwise returns the last page
    /// that awoke.
    /// </summary>
    private static UILoginPage _install;

    public static UILoginPage Install() => _install;

    /// <summary>
    /// Fills both fields and shows the wait page. The request is then made from a coroutine, so the
    /// page is open before the login starts.
    /// </summary>
    public void AutoLogin(string userName, string password)
    {
        mUserNameInputField.text = userName;
        mPasswordInputField.text = password;
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        StartCoroutine(delayAutoLogin(0f));
    }
    IEnumerator delayAutoLogin(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        UIManager.ClosePage(UIManager.WaitTipsPage);
        // The fields are read when the coroutine resumes, so any lower-casing done in between is
        // sent. This path passes true, while the button path passes false.
        MonoSingleton<LoginManager>.GetInstance().RequestLogin(mUserNameInputField.text, mPasswordInputField.text, true);
    }

    private void Awake()
    {
        // The live app id on any platform other than the Windows player hides registration and
        // shows the old logo. Every other case shows the other logo. The logos are optional, hence
        // the null checks.
        if ((Application.identifier == LoginManager.NORMAL_APP_LIVE_ID) && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            mRegisterButton.gameObject.SetActive(false);

            if (mLANVEDORLogoImg)
            {
                mLANVEDORLogoImg.SetActive(false);
            }
            if (mOldLogoImg)
            {
                mOldLogoImg.SetActive(true);
            }
        }
        else
        {

            if (mLANVEDORLogoImg)
            {
                mLANVEDORLogoImg.SetActive(true);
            }
            if (mOldLogoImg)
            {
                mOldLogoImg.SetActive(false);
            }
        }
        _install = this;

        // For example, a version of 23 with a website download shows "1.0.23p", and without one
        // shows "1.0.23".
        mVersionText.text = "1.0." + LoginManager.version + (LoginManager.isDownLoadFromWebSite ? "p" : string.Empty);

        // These skins hide the register button whichever branding branch ran above.
        if (LoginManager.IsSkin11 || LoginManager.IsSkin12 || MonoSingleton<LoginManager>.GetInstance().IsSkin11Copy())
        {
            mRegisterButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the shared message box page. If the page or its component is missing, it silently does
    /// nothing.
    /// </summary>
    private void MessageBoxOnOnSelectEvent(ENUM_MESSAGEBOX_TYPE type, string title, string content, MessageBoxSelectEvent eventcallback)
    {
        GameObject prefab = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (prefab != null)
        {
            UIMessageBoxPage messagePage = prefab.GetComponent<UIMessageBoxPage>();
            if (messagePage != null)
            {
                messagePage.Init(type, title, content, eventcallback);
            }
        }
    }

    void OnDestroy()
    {
        mUserNameInputField = null;
        mPasswordInputField = null;
        mRemembermeToggle = null;
        mRegisterButton = null;
        mLoginButton = null;

        // The logo coroutine only exists when m_URLLogo was assigned in Start.
        if (m_GetLogoCor != null)
        {
            StopCoroutine(m_GetLogoCor);
            m_GetLogoCor = null;
        }
    }

    /// <summary>
    /// Frame in which UserNameToLower last rewrote the text. It starts at -1 so no real frame
    /// matches before the first rewrite.
    /// </summary>
    int mValueChangeFrameCount = -1;
    /// <summary>
    /// 用户名 包含数字或者大小写字母
    /// </summary>
    /// <param name="tick"></param>
    private void UserNamEnglishConverLowerCaseOnValueChanged(string tick)
    {
        // The text write inside UserNameToLower raises this event again in the same frame, and
        // this check skips it. For example, typing "A" in frame 100 sets the counter to 100 and
        // writes "a", and the echoed event in frame 100 is ignored.
        if (Time.frameCount != mValueChangeFrameCount)
        {
            UserNameToLower();
        }
    }

    void Start()
    {
        //添加小写转换监听
        mUserNameInputField.onValueChanged.AddListener(UserNamEnglishConverLowerCaseOnValueChanged);
        //初始化是否记住密码
        if (mRemembermeToggle.isOn)
        {
            // Both values default to empty, and they are only restored when the toggle starts on.
            mUserNameInputField.text = PlayerPrefs.GetString(PlayerPrefsSaveLisit.AccoutLogin, string.Empty);
            mPasswordInputField.text = PlayerPrefs.GetString(PlayerPrefsSaveLisit.PassWorldLogin, string.Empty);
        }

        // The reason is shown once and then cleared, but only if the message box page actually
        // opened.
        if (MonoSingleton<LoginManager>.GetInstance().mBackLoginReason != string.Empty && MonoSingleton<LoginManager>.GetInstance().mBackLoginReason != null)
        {
            GameObject prefab = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (prefab != null)
            {
                UIMessageBoxPage messagePage = prefab.GetComponent<UIMessageBoxPage>();
                if (messagePage != null)
                {
                    messagePage.Init(ENUM_MESSAGEBOX_TYPE.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(Localization_Common_KeyDefineFile.KEY_NOTICE_TITLE), MonoSingleton<LoginManager>.GetInstance().mBackLoginReason, this.OpennetOKAndCancelEvent);
                }
                MonoSingleton<LoginManager>.GetInstance().mBackLoginReason = string.Empty;
            }
        }

        //初始化语言
        InitLocalization();
        // The logo coroutine starts only when the URL logo object is assigned.
        if (m_URLLogo != null)
        {
            m_GetLogoCor = StartCoroutine(GetLogoConfiger());
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so on first activation InitLocalization later replaces this
        // with a matching description. On later re-enables only this line runs.
        string curLanguage = UIDropDown.GetSytemLanguage();
        mSettingDropdown.mCurText.text = curLanguage;
        //添加按钮事件的监听
        if (mRegisterButton != null)
        {
            // The listeners are added here and removed in OnDisable, so toggling the page never
            // stacks duplicate handlers.
            mRegisterButton.onClick.AddListener(_OnRegisterEvent);
        }
        /// 登陆按钮
        if (mLoginButton != null)
        {
            mLoginButton.onClick.AddListener(_OnLoginButtonClicked);
        }
    }

    void OnDisable()
    {
        //移除按钮事件的监听
        if (mRegisterButton != null)
        {
            mRegisterButton.onClick.RemoveListener(_OnRegisterEvent);
        }
        /// 登陆按钮
        if (mLoginButton != null)
        {
            mLoginButton.onClick.RemoveListener(_OnLoginButtonClicked);
        }
    }

    /// <summary>
    /// Passed as the close callback to the register pages, so closing one closes both.
    /// </summary>
    public void OnPageFush()
    {
        if (null != mRegisterPage)
        {
            mRegisterPage.Close();
        }
        if (null != mRegisterPageOtherFace)
        {
            mRegisterPageOtherFace.Close();
        }
    }

    /// <summary>
    /// 当点击推出按钮的弹出确认框处理
    /// </summary>
    /// <param name="select"></param>
    private void ChangleEscapeMessageBoxCallBack(ENUM_MESSAGEBOX_SELECT select)
    {
        if (select == ENUM_MESSAGEBOX_SELECT.OK)
        {
            //确定
            Application.Quit();
        }
        // Choosing OK quits the app, and choosing CANCEL only closes the box.
        if (select == ENUM_MESSAGEBOX_SELECT.CANCEL)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    }

    private void OpenEscapeMessageBox()
    {
        mEscapeMessageBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        UIMessageBoxPage page = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (page != null)
        {
            page.Init(ENUM_MESSAGEBOX_TYPE.enMessageBoxType_OK_CACNEL, MonoSingleton<LocManager>.GetInstance().GetText(Localization_Common_KeyDefineFile.KEY_NOTICE_TITLE), MonoSingleton<LocManager>.GetInstance().GetText(Localization_Common_KeyDefineFile.KEY_ESCAPE_GAME), this.ChangleEscapeMessageBoxCallBack);
        }
    }

    private void OpennetOKAndCancelEvent(ENUM_MESSAGEBOX_SELECT select)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    //退出
    //退出游戏处理
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The first Escape opens the confirm box, and any later Escape quits directly.
            if (mEscapeMessageBox != null)
            {
                ChangleEscapeMessageBoxCallBack(ENUM_MESSAGEBOX_SELECT.OK);
            }
            else
            {
                OpenEscapeMessageBox();
            }
        }
        // While the field has focus, the value-changed listener handles case. Otherwise this
        // catches text set from code, such as AutoLogin or restored preferences.
        if (!mUserNameInputField.isFocused)
        {
            UserNameToLower();
        }
    }

    private void UserNameToLower()
    {
        string originalStr = mUserNameInputField.text;
        // The field is only written when the text really changes, so "Abc" becomes "abc" and marks
        // the frame, while "abc" causes no write and no event.
        if (originalStr.ToLower() != originalStr)
        {
            mValueChangeFrameCount = Time.frameCount;
            mUserNameInputField.text = originalStr.ToLower();
        }
    }

    //点击Login按钮的回调
    void _OnLoginButtonClicked()
    {
        // Lower-casing happens first, so both the saved name and the sent name are lower case.
        UserNameToLower(); //split with update() instruction && add lower-case.

        // When the socket is not connected, this shows the tips page, reconnects and drops the
        // click. The user must click again after connecting.
        if (LMNetManager.GetSocketStatus() != lm_NetStatusDef.enConnectStatus_Connected)
        {
            UIManager.OpenPage(UIManager.NetTipsPage, false);
            LMNetManager.ConnectWebSocket();
            return;
        }

        //播放音效
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SystemSoundKeyTab.UISound_btnClick);

        string title = "NOTICE";
        string content = string.Empty;
        if (mUserNameInputField == null || mPasswordInputField == null)
        {
            content = "App is Error !!!";
        }
        // The empty-field message is assigned last, so it replaces the earlier error text when
        // both apply.
        if (mUserNameInputField.text.Length <= 0 || mPasswordInputField.text.Length <= 0)
        {
            content = MonoSingleton<LocManager>.GetInstance().GetText(Localization_Common_KeyDefineFile.KEY_LOGIN_USENAMENULL);
        }
        // Any message of two or more characters blocks the login. An empty content lets it
        // proceed.
        if (content != null && content.Length > 1)
        {
            MessageBoxOnOnSelectEvent(ENUM_MESSAGEBOX_TYPE.enMessageBoxType_OK, title, content, this.OpennetOKAndCancelEvent); return;
        }
        //设置是否记住密码
        if (mRemembermeToggle.isOn)
        {
            // Saving happens only when the toggle is on. Unchecking it leaves any earlier saved
            // values in place.
            PlayerPrefs.SetString(PlayerPrefsSaveLisit.AccoutLogin, mUserNameInputField.text);
            PlayerPrefs.SetString(PlayerPrefsSaveLisit.PassWorldLogin, mPasswordInputField.text);
        }
        MonoSingleton<LoginManager>.GetInstance().RequestLogin(mUserNameInputField.text, mPasswordInputField.text, false);
    }

    void _OnRegisterEvent()
    {
        //判断有效性:有网络请求
        if (LMNetManager.GetSocketStatus() != lm_NetStatusDef.enConnectStatus_Connected)
        {
            UIManager.OpenPage(UIManager.NetTipsPage, false);
            LMNetManager.ConnectWebSocket();
            return;
        }

        //播放按钮声音
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SystemSoundKeyTab.UISound_btnClick);
        // Without an embedded register page, one is opened through UIManager with no close
        // callback. Otherwise the embedded page, and the other-face page if present, is
        // reactivated, "BoxShow" is replayed from time 0 on layer 0, and each page gets
        // OnPageFush.
        if (null == mRegisterPage)
        {
            //实例化
            GameObject gameObject = UIManager.OpenPage(UIManager.RegisterPage, false);
            if (gameObject != null)
            {
                UIRegisterPage page = gameObject.GetComponent<UIRegisterPage>();
                if (page != null)
                {
                    page.OpenPage(null);
                }
            }
        }
        else
        {
            mRegisterPage.gameObject.SetActive(true);
            mRegisterPage.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
            mRegisterPage.OpenPage(OnPageFush);
            if (null != mRegisterPageOtherFace)
            {
                mRegisterPageOtherFace.gameObject.SetActive(true);
                mRegisterPageOtherFace.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
                mRegisterPageOtherFace.OpenPage(OnPageFush);
            }
        }
    }

    private void _changeLang(int value)
    {
        // The value is a dropdown index. It matches GetLocalizationItems order because
        // InitLocalization added the entries in that same order.
        string language = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems()[value].mLanguage;
        PlayerPrefs.SetString(PlayerPrefsSaveLisit.LocalizationLanguage, language);
        //switch language
        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(eEvents.Event_System_LocalizationLanguage, null);
        // FindObjectsOfType returns only active objects, so inactive texts are not refreshed here.
        UGUILocText[] locTexts = UnityEngine.Object.FindObjectsOfType<UGUILocText>();
        foreach (UGUILocText loc in locTexts)
            loc.Refresh();

        MonoSingleton<LoginManager>.GetInstance().SendLanguageChoice();
    }

    public void InitLocalization()
    {
        string curLanguage = UIDropDown.GetSytemLanguage();
        List<LocalizationItem> lanData = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems();
        // Each entry is appended in list order, so index i in _changeLang refers to lanData[i].
        mSettingDropdown.onItemEvent = new UIDropDown.OnItemEvent(this._changeLang);

        for (int i = 0; i < lanData.Count; i++)
        {
            mSettingDropdown.AddValueLists(lanData[i].mLanguageDes);
            // The displayed text becomes the description whose language equals the system
            // language. If none match, the text set in OnEnable stays.
            if (curLanguage.Equals(lanData[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = lanData[i].mLanguageDes;
            }
        }
    }

}
