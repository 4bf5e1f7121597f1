/*
 * Runs the settings page: music and sound toggles stored in PlayerPrefs, language choice through a
 * dropdown, logout through a confirm box, and a back button. The owner calls AddEventAndInit to
 * subscribe OnChangeLanguage to GLOBAL_LANGUAGE, fill the dropdown and set the toggle icons;
 * button listeners come and go with OnEnable and OnDisable. Picking a language saves its tag,
 * posts GLOBAL_LANGUAGE so OnChangeLanguage relabels the page, refreshes the active UGUILocText
 * objects and tells LoginManager. The logout confirm box's OK answer requests logout, switches to
 * CStateLogin and closes this page.
 */
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class UISettingPage : MonoBehaviour
{
    #region Public Value
    /// <summary>
    /// 可用时 Sprite
    /// </summary>
    [SerializeField]
    Sprite mOpenSprite;

    /// <summary>
    /// 禁用时 Sprite
    /// </summary>
    [SerializeField]
    Sprite mCloseSprite;

    /// <summary>
    /// 音乐图标
    /// </summary>
    [SerializeField]
    Image mMusicImage;

    /// <summary>
    /// 音效图标
    /// </summary>
    [SerializeField]
    Image mSoundImage;

    /// <summary>
    /// 返回按钮
    /// </summary>
    [SerializeField]
    Button mBackButton;

    /// <summary>
    /// 开关音乐按键
    /// </summary>
    [SerializeField]
    Button mMusicButton;

    /// <summary>
    /// 开关音效按键
    /// </summary>
    [SerializeField]
    Button mSoundButton;

    /// <summary>
    /// 登出按钮
    /// </summary>
    [SerializeField]
    Button mLogoutButton;

    /// <summary>
    /// 设置子项预制
    /// </summary>
    [SerializeField]
    GameObject mSettingItemObj;

    /// <summary>
    /// 设置子项Roots
    /// </summary>
    [SerializeField]
    GameObject mSettingRootObj;

    /// <summary>
    /// 语言设置
    /// </summary>
    [SerializeField]
    UIDropDown mSettingDropdown;

    /// <summary>
    /// 设置
    /// </summary>
    [SerializeField]
    Text mTitleText;

    /// <summary>
    /// 音乐
    /// </summary>
    [SerializeField]
    Text mMusicText;

    /// <summary>
    /// 音效
    /// </summary>
    [SerializeField]
    Text mSoundText;

    /// <summary>
    /// 语言
    /// </summary>
    [SerializeField]
    Text mLanguageText;

    /// <summary>
    /// 注销
    /// </summary>
    [SerializeField]
    Text mLogOutText;
    #endregion



    #region Function
    /// <summary>
    /// 注销
    /// </summary>
    void OnLogoutButtonClick()
    {
        Debug.Log("退出登录");

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.GAME_BUTTONSCLICKED);

        // Opens the confirm box with a localized title and text and OnLogoutMessageBoxClick as its
        // callback; if the box or its component can't be found, the click only plays the sound.
        GameObject dialo = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (dialo != null)
        {
            UIMessageBoxPage tipsPage = dialo.GetComponent<UIMessageBoxPage>();

            if(tipsPage != null)
            {
                tipsPage.Init(eMessageBoxType.enMessageBoxType_OK_CACNEL, MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_NOTICE_TITLE), MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_REGISTER_LOCAL_TIPS_9), 
                    OnLogoutMessageBoxClick);
            }
        }
    }

    /// <summary>
    /// 初始化语言下拉列表
    /// </summary>
    public void InitSettingDropdown()
    {
        // Each item's mLanguage is compared with this string to choose which description the
        // dropdown shows.
        string LocalLanguageType = UIDropDown.GetSytemLanguage();

        List<LocalizationItem> languageList = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems();

        // Assigned, not added, so repeated calls still leave one handler.
        mSettingDropdown.onItemEvent = OnSettingDropdownItem;
        // The options of an earlier call are cleared first, so the list holds each language once.
        mSettingDropdown.ClearDropItem();

        for (int i = 0; i < languageList.Count; i++)
        {
            // Options are added in LocManager order; OnSettingDropdownItem depends on this,
            // because it uses the dropdown index directly on a fresh GetLocalizationItems list.
            mSettingDropdown.AddValueToLists(languageList[i].mLanguageDes);

            // Only the label is set for the stored language; if no entry matches, the first
            // language stays shown.
            if (LocalLanguageType.Equals(languageList[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = languageList[i].mLanguageDes;
            }
        }
    }
    #endregion
        

    #region UI Function
    /// <summary>
    /// Reloads the five fixed labels from LocManager in the current language; the event's id and
    /// param are not read.
    /// </summary>
    void OnChangeLanguage(int id, object param)
    {
        mTitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_SETTING_TITLE);
        mMusicText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_SETTING_MUSIC);
        mSoundText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_SETTING_SOUND);
        mLanguageText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_SETTING_LANGUAGE);
        mLogOutText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_SETTING_LOG_OUT);
    }

    /// <summary>
    /// 设置语言
    /// </summary>
    /// <param name="item">传参</param>
    private void OnSettingItemClick(UISettingPageItem item)
    {
        // Clears the mark on every child of mSettingRootObj and then marks the clicked item, so
        // only one item ends up marked.
        for (int i = 0; i < mSettingRootObj.transform.childCount; i++)
        {
            mSettingRootObj.transform.GetChild(i).GetComponent<UISettingPageItem>().SetMark(false);
        }

        item.SetMark(true);

        // Uses the same PlayerPrefs key as OnSettingDropdownItem, and both paths save the tag
        // before posting GLOBAL_LANGUAGE.
        PlayerPrefs.SetString(PlayerPrefsSaveLisit.LocalizationLanguage, item.GetLanguageTag());

        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(eGEN.GLOBAL_LANGUAGE, null);
    }
    #endregion


    #region Implement Of MonoBehaviour
    /// <summary>
    /// 添加赋值等初始化操作
    /// </summary>
    public void AddEventAndInit()
    {
        // Removing before adding keeps a single subscription when AddEventAndInit runs more than
        // once.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(eGEN.GLOBAL_LANGUAGE, OnChangeLanguage);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(eGEN.GLOBAL_LANGUAGE, OnChangeLanguage);

        InitSettingDropdown();

        // A stored value above 0 shows mCloseSprite, and 0 (also the default when nothing is
        // stored) shows mOpenSprite. The two toggle handlers flip these same keys between 0 and 1.
        int soundValue = PlayerPrefs.GetInt(Global.GAME_SOUND, 0);
        if (soundValue > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }

        int musicValue = PlayerPrefs.GetInt(Global.GAME_MUSIC, 0);
        if (musicValue > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        // Unsubscribes only when GetInstanceWithoutCreate returns a notifier.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(eGEN.GLOBAL_LANGUAGE, OnChangeLanguage);
        }

        mOpenSprite = null;

        mCloseSprite = null;

        mMusicImage = null;

        mSoundImage = null;

        mBackButton = null;

        mMusicButton = null;

        mSoundButton = null;

        mLogoutButton = null;

        mSettingItemObj = null;

        mSettingRootObj = null;

        mTitleText = null;

        mMusicText = null;

        mSoundText = null;

        mLanguageText = null;

        mLogOutText = null;
    }
    #endregion

    #region Event Monitoring
    private void OnSettingDropdownItem(int index)
    {
        List<LocalizationItem> languageList = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems();

        // The index must be within languageList; it lines up because InitSettingDropdown added one
        // option per item in the same order.
        string tag = languageList[index].mLanguage;

        PlayerPrefs.SetString(PlayerPrefsSaveLisit.LocalizationLanguage, tag);

        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(eGEN.GLOBAL_LANGUAGE, null);
        UGUILocText[] locTexts = Object.FindObjectsOfType<UGUILocText>(); //无法找到isActive为false的文本
        // Refresh runs only after the new tag is saved and GLOBAL_LANGUAGE is posted.
        foreach (UGUILocText locText in locTexts)
        {
            locText.Refresh();
        }

        // LoginManager is told of the choice last, after the local text has been updated.
        MonoSingleton<LoginManager>.GetInstance().SendLanguageChoice();
    }
    
    #region Start Over.

    #region mBackButton
    /// <summary>
    /// 单击返回按键关闭界面
    /// </summary>
    void OnBackButtonClick()
    {        
        Debug.Log("关闭设置页面");

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.MAIL_CLOSE_BTN);

        // Also unsubscribed in OnDestroy, so a page closed with the back button stops relabelling;
        // AddEventAndInit subscribes it again.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(eGEN.GLOBAL_LANGUAGE, OnChangeLanguage);
        }

        UIManager.ClosePage(UIManager.GetSettingPagePath());
    }
    #endregion



    #region mLogoutButton
    /// <summary>
    /// 注销确认框回调
    /// </summary>
    void OnLogoutMessageBoxClick(eMessageBoxState state)
    {
        // The message box closes on any answer. On OK, logout is requested, the state changes to
        // CStateLogin and this page closes before the box does.
        if (state == eMessageBoxState.enMessageBoxState_OK)
        {
            MonoSingleton<LobbyManager>.GetInstance().ReqLogout();

            StateMachineManager.ChangeState("CStateLogin", false);
            UIManager.ClosePage(UIManager.GetSettingPagePath());
        }

        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    #endregion

    #region mMusicButton
    /// <summary>
    /// 音乐设置
    /// </summary>
    void OnMusicButtonClick()
    {
        Debug.Log("音乐设置");

        // Flips GAME_MUSIC between 0 and 1. From 0 it stores 1, shows mCloseSprite and plays
        // LOBBY_BACKGROUND_MUSIC. From above 0 it stores 0, shows mOpenSprite and stops that
        // music.
        int value = PlayerPrefs.GetInt(Global.GAME_MUSIC, 0);

        if (value > 0)
        {
            PlayerPrefs.SetInt(Global.GAME_MUSIC, 0);
            mMusicImage.sprite = mOpenSprite;
            MonoSingleton<SoundManager>.GetInstance().StopSound(SOUND.LOBBY_BACKGROUND_MUSIC);
        }
        else
        {
            PlayerPrefs.SetInt(Global.GAME_MUSIC, 1);
            mMusicImage.sprite = mCloseSprite;
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.LOBBY_BACKGROUND_MUSIC, true);
        }

        // The click sound plays after the setting has changed.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.GAME_BUTTONSCLICKED);
    }
    #endregion

    #region mSoundButton
    /// <summary>
    /// 音效设置
    /// </summary>
    void OnSoundButtonClick()
    {
        Debug.Log("音效设置");

        // The same 0/1 flip on GAME_SOUND, but only the stored value and the icon change; no sound
        // is started or stopped here.
        int value = PlayerPrefs.GetInt(Global.GAME_SOUND, 0);

        if (value > 0)
        {
            PlayerPrefs.SetInt(Global.GAME_SOUND, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(Global.GAME_SOUND, 1);
            mSoundImage.sprite = mCloseSprite;
        }

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.GAME_BUTTONSCLICKED);
    }
    #endregion

    #endregion



    #endregion


    void OnEnable()
    {
        // These four listeners are attached only while the page is enabled; OnDisable removes the
        // same four.
        mBackButton.onClick.AddListener(OnBackButtonClick);
        mLogoutButton.onClick.AddListener(OnLogoutButtonClick);
        mMusicButton.onClick.AddListener(OnMusicButtonClick);
        mSoundButton.onClick.AddListener(OnSoundButtonClick);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackButtonClick);
        mLogoutButton.onClick.RemoveListener(OnLogoutButtonClick);
        mMusicButton.onClick.RemoveListener(OnMusicButtonClick);
        mSoundButton.onClick.RemoveListener(OnSoundButtonClick);
    }
}
