/*
 * Drives a settings panel. It wires its buttons while enabled, flips sound and music flags stored
 * in PlayerPrefs and swaps their button sprites, fills a language dropdown and reapplies localized
 * text when a language is picked, and pushes the chosen orientation to every UIWhirlSet. It also
 * asks for confirmation before logging out. InitLanguage must be called from outside to register
 * the language listener and to set up the dropdown and sprites, because OnEnable only wires
 * buttons and orientation toggles. The global language event links a dropdown choice back to
 * UpdateLanguage, which rewrites this panel's own labels.
 */
using FenbeNex;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISettingGame40Page : MonoBehaviour
{
    [SerializeField]
    private Sprite mOpenSprite;
    [SerializeField]
    private Sprite mCloseSprite;
    [SerializeField]
    private Image mMusicImage;
    [SerializeField]
    private Image mSoundImage;
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mMusicButton;
    [SerializeField]
    private Button mSoundButton;
    [SerializeField]
    private Button mLogoutButton;
    [SerializeField]
    private GameObject mSettingItemObj;
    [SerializeField]
    private GameObject mSettingRootObj;

    [SerializeField]
    private UIDropDown mSettingDropdown;

    [SerializeField]
    private Text mTitleText;

    [SerializeField]
    private Text mMusicText;

    [SerializeField]
    private Text mSoundText;

    [SerializeField]
    private Text mLanguageText;

    [SerializeField]
    private Text mLogOutText;

    #region  横竖版

    [SerializeField]
    private ToggleGroup toggleG;

    /// <summary>
    /// Set by OnClickHorizatol: false when the chosen toggle is named "Vertical" and true for any
    /// other name, then passed to every UIWhirlSet.
    /// </summary>
    private bool isHeng = true;

    #endregion

    #region old
    void OnEnable()
    {

        // Listeners are added here and removed in OnDisable, so each enable cycle leaves one
        // listener per button instead of stacking duplicates.
        mBackButton.onClick.AddListener(OnClick_Back);
        mLogoutButton.onClick.AddListener(OnClick_Logout);
        mMusicButton.onClick.AddListener(OnClick_Music);
        mSoundButton.onClick.AddListener(OnClick_Sound);

        // A missing "Screen" key reads as 0, so the second toggle is switched on by default and
        // only a stored 1 selects the first. Nothing in this class writes that key.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            toggleG.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            toggleG.transform.GetChild(1).GetComponent<Toggle>().isOn = false;
        }
        else
        {
            toggleG.transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            toggleG.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
        }
    }

    void OnDestroy()
    {
        // The instance is checked for null, so no removal is attempted when none is returned.
        // Unity runs OnDisable before OnDestroy, so the button listeners are already gone by the
        // time these fields are cleared.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GLOBAL_LANGUAGE, UpdateLanguage);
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

    void OnClick_Logout()
    {
        Debug.Log("退出登录");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.PMLOGO_ACTIVE));

        // If OpenPage returns null or the page has no UIMessageBoxPage, no dialog is set up and
        // nothing more happens. OnLogoutConfirm runs only once the user answers the OK/Cancel box.
        GameObject gObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (gObj != null)
        {
            UIMessageBoxPage bPage = gObj.GetComponent<UIMessageBoxPage>();
            if (bPage != null)
            {
                bPage.Init(eMessageBoxType.enMessageBoxType_OK_CACNEL, MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_LOCAL_TIPS_9), OnLogoutConfirm);
            }
        }

    }

    void OnClick_Back()
    {
        Debug.Log("关闭设置页面");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.PMLOGO_CLOSE));
        // The language listener is dropped before the page closes, so later language events no
        // longer reach UpdateLanguage here.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GLOBAL_LANGUAGE, UpdateLanguage);
        }

        UIManager.ClosePage(UIManager.SettingGame40Page);
    }

    void Start()
    {

    }

    void OnClick_Sound()
    {
        Debug.Log("音效设置");
        // The stored flag flips between 0 and 1. A stored 1 is shown with mCloseSprite and 0 with
        // mOpenSprite, matching how InitLanguage paints the button. Any positive value counts as
        // set, so a stored 5 becomes 0.
        int number = PlayerPrefs.GetInt(LotterySettingsKeys.SoundOnOff);
        if (number > 0)
        {
            PlayerPrefs.SetInt(LotterySettingsKeys.SoundOnOff, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(LotterySettingsKeys.SoundOnOff, 1);
            mSoundImage.sprite = mCloseSprite;
        }

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.PMLOGO_ACTIVE));
    }

    public void OnClickHorizatol()
    {
        // Only the first toggle found on is acted on, and the break stops the loop there. If no
        // toggle is active, isHeng and the canvases keep their current state.
        foreach (var item in toggleG.ActiveToggles())
        {
            if (item.isOn)
            {
                if (item.name == "Vertical")
                {
                    isHeng = false;

                    Debug.Log("当前竖版");
                }
                else
                {
                    isHeng = true;

                    Debug.Log("当前横版");
                }

                // FindObjectsOfType returns only active objects, so inactive UIWhirlSet instances
                // miss this orientation change.
                UIWhirlSet[] whil = FindObjectsOfType<UIWhirlSet>();
                if (whil.Length > 0)
                {
                    for (int i = 0; i < whil.Length; i++)
                    {
                        whil[i].ResetCanvs(isHeng);
                    }
                }
                break;
            }
        }
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnClick_Back);
        mLogoutButton.onClick.RemoveListener(OnClick_Logout);
        mMusicButton.onClick.RemoveListener(OnClick_Music);
        mSoundButton.onClick.RemoveListener(OnClick_Sound);
    }

    void OnClick_Music()
    {
        Debug.Log("音乐设置");
        // This uses the same 0/1 flip as OnClick_Sound, but each direction also acts on
        // SoundManager. Going to 0 plays the VICTORY sound with a false second argument. Going to
        // 1 calls ApplyMuteSetting after the flag has been saved.
        int number = PlayerPrefs.GetInt(LotterySettingsKeys.MusicOnOff);
        if (number > 0)
        {
            PlayerPrefs.SetInt(LotterySettingsKeys.MusicOnOff, 0);
            mMusicImage.sprite = mOpenSprite;
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.VICTORY), false);
        }
        else
        {
            PlayerPrefs.SetInt(LotterySettingsKeys.MusicOnOff, 1);
            mMusicImage.sprite = mCloseSprite;
            MonoSingleton<SoundManager>.GetInstance().ApplyMuteSetting();
        }
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.PMLOGO_ACTIVE));
    }

    void UpdateLanguage(int evtType, object param)
    {
        // This runs on each GLOBAL_LANGUAGE event while registered, including the one OnItemUpdate
        // posts, so the labels follow the language just chosen.
        mTitleText.text = MonoSingleton<LocManager>.GetInstance().GetText((LocKeys.KEY_SETTING_TITLE));
        mMusicText.text = MonoSingleton<LocManager>.GetInstance().GetText((LocKeys.KEY_SETTING_MUSIC));
        mSoundText.text = MonoSingleton<LocManager>.GetInstance().GetText((LocKeys.KEY_SETTING_SOUND));
        mLanguageText.text = MonoSingleton<LocManager>.GetInstance().GetText((LocKeys.KEY_SETTING_LANGUAGE));
        mLogOutText.text = MonoSingleton<LocManager>.GetInstance().GetText((LocKeys.KEY_SETTING_LOG_OUT));
    }

    public void LangugeSetting()
    {
        // With no stored choice, "EN" is matched against each entry's mLanguage. If nothing
        // matches, the dropdown shows the first language.
        string lang = PlayerPrefs.GetString(LotterySettingsKeys.Language, "EN");

        List<LocalizationItem> allLangs = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems();

        // The options of an earlier call are cleared first, so the list holds each language once.
        mSettingDropdown.onItemEvent = OnItemUpdate;
        mSettingDropdown.ClearDropItem();
        for (int i = 0; i < allLangs.Count; i++)
        {
            mSettingDropdown.AddValueToLists(allLangs[i].mLanguageDes);

            if (lang.Equals(allLangs[i].mLanguage))
            {
                // If several entries share the stored code, the last match sets the shown text.
                mSettingDropdown.mCurText.text = allLangs[i].mLanguageDes;
            }
        }
    }

    void OnItemUpdate(int index)
    {
        // The dropdown options were added in GetLocalizationItems order by LangugeSetting, so
        // index i maps back to the same entry, provided that list has not changed since.
        string lang = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems()[index].mLanguage;
        //更改语种设置
        PlayerPrefs.SetString(LotterySettingsKeys.Language, lang);

        // The event is posted after the save, and then every active UGUILocText is refreshed. This
        // updates both this page's labels, through UpdateLanguage, and other localized text in the
        // scene.
        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(GlobalEventNotify.GAME_EVENT_KEY.GLOBAL_LANGUAGE, null);

        UGUILocText[] locText = FindObjectsOfType<UGUILocText>();
        foreach (var item in locText)
        {
            item.Refresh();
        }
    }

    void OnLogoutConfirm(eMessageBoxRet ret)
    {

        // Only OK logs out and switches to the login state. Both answers close the message box.
        if (ret == eMessageBoxRet.OK)
        {
            //切换到登录状态
            MonoSingleton<LobbyManager>.GetInstance().ReqLogout();
            StateMachineManager.ChangeState("CStateLogin", false);

        }
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    public void InitLanguage()
    {
        // Removing before adding keeps a single registration when InitLanguage is called more than
        // once.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GLOBAL_LANGUAGE, UpdateLanguage);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GLOBAL_LANGUAGE, UpdateLanguage);
        LangugeSetting();
        //初始化按钮图片
        if (PlayerPrefs.GetInt(LotterySettingsKeys.SoundOnOff, 0) > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }

        if (PlayerPrefs.GetInt(LotterySettingsKeys.MusicOnOff, 0) > 0)
        {
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }
}
