/*
 * One selectable language row. InitSettingPageItem stores the language tag, shows the language
 * description and keeps a callback; a button click passes the row itself to that callback. SetMark
 * shows the mark image and turns the text white when selected, and hides the mark and turns it
 * black otherwise.
 */
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UISettingPageItem : MonoBehaviour
{
    /// <summary>
    /// 点击事件
    /// </summary>
    [SerializeField]
    Button mItemButton;

    [SerializeField]
    Text mLanguageText;

    [SerializeField]
    Image mMarkImage;

    /// <summary>
    /// Empty until InitSettingPageItem runs; GetLanguageTag returns it to the caller that saves the
    /// choice.
    /// </summary>
    string mLanguageTag = string.Empty;
    
    public delegate void Handle(UISettingPageItem item);

    /// <summary>
    /// Replaced, not added to, by InitSettingPageItem; OnItemClick skips the call while it is null.
    /// </summary>
    public Handle onItemEvent;

    public void InitSettingPageItem(LocalizationItem languageItem, Handle handle)
    {
        mLanguageTag = languageItem.mLanguage;

        onItemEvent = handle;
             
        mLanguageText.text = languageItem.mLanguageDes;
    }

    #region Set Value
    /// <summary>
    /// 设置选中状态
    /// </summary>
    /// <param name="isMark"></param>
    public void SetMark(bool isMark)
    {
        mMarkImage.gameObject.SetActive(isMark);

        if (isMark)
        {
            mLanguageText.color = Color.white;
        }
        else
        {
            mLanguageText.color = Color.black;
        }
    }
    #endregion

    public string GetLanguageTag()
    {
        return mLanguageTag;
    }

    #region UI Function
    void OnDestroy()
    {
        onItemEvent = null;

        mItemButton = null;

        mLanguageText = null;

        mMarkImage = null;
    }

    #region Event Monitoring
    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnItemClick()
    {
        if(onItemEvent != null)
        {
            onItemEvent(this);
        }
    }
    #endregion

    /// <summary>
    /// The click listener is attached only while the row is enabled and is removed in OnDisable.
    /// </summary>
    void OnEnable()
    {
        mItemButton.onClick.AddListener(OnItemClick);
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnItemClick);
    }

    void Start()
    {
    }
    #endregion
}
