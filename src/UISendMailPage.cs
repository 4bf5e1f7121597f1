/*
 * Collects a mail title and body and passes them to LobbyManager.ReqSendMail, or shows a localized
 * tip if either one is blank. The back and send listeners are attached in OnEnable and detached in
 * OnDisable. SetTitleInputText is public, so the title can be filled in before the user edits it.
 */
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 发送邮件界面
/// </summary>
public class UISendMailPage : MonoBehaviour
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    [SerializeField]
    Button mBackButton;

    /// <summary>
    /// 发送按钮
    /// </summary>
    [SerializeField]
    Button mSendButton;

    /// <summary>
    /// 邮件标题
    /// </summary>
    [SerializeField]
    InputField mTitleInputField;

    /// <summary>
    /// 邮件内容
    /// </summary>
    [SerializeField]
    InputField mContentField;

    #region Set Value.
    public void SetTitleInputText(string des)
    {
        mTitleInputField.text = des;
    }
    #endregion

    /// <summary>
    /// 单击返回按钮关闭界面
    /// </summary>
    void OnCloseButtonClick()
    {
        Debug.Log("关闭发送邮件");

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.MAIL_CLOSE_BTN);

        UIManager.ClosePage(UIManager.GetSendMailPagePath());
    }
    
    #region UI Function
    /// <summary>
    /// 添加监听
    /// </summary>
    void OnEnable ()
    {
        mBackButton.onClick.AddListener(OnCloseButtonClick);
        mSendButton.onClick.AddListener(OnSureButtonClick);
    }

    /// <summary>
    /// 释放监听
    /// </summary>
    void OnDisable ()
    {
        mBackButton.onClick.RemoveListener(OnCloseButtonClick);
        mSendButton.onClick.RemoveListener(OnSureButtonClick);
    }
    #endregion

    /// <summary>
    /// Returns true only when the text has at least one non-whitespace character; null, "" and "
    /// " all return false.
    /// </summary>
    private bool CheckHasBlock(string str)
    {
        if (str == null)
        {
            return false;
        }

        if (str.Trim().Length < 1)
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// 发送邮件
    /// </summary>
    void OnSureButtonClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.GAME_BUTTONSCLICKED);

        // Stays null while both fields pass. The title is checked before the content, so when both
        // are blank only the title message is shown.
        string chatMessage = null;

        if (CheckHasBlock(mTitleInputField.text) == false)
        {
            chatMessage = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_MAIL_INSERT_MESSAGE_TITLE_NOT_NULL);
        }
        else if (CheckHasBlock(mContentField.text) == false)
        {
            chatMessage = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_MAIL_INSERT_MESSAGE_MESSAGE_NOT_NULL);
        }

        if (chatMessage == null)
        {
            // Both texts are trimmed before sending, so leading and trailing spaces are not sent;
            // the page is not closed here.
            MonoSingleton<LobbyManager>.GetInstance().ReqSendMail(mTitleInputField.text.Trim(), mContentField.text.Trim());
        }
        else
        {
            // If the tips page or its UITipsPage component can't be found, the message is dropped
            // and nothing is sent.
            GameObject tipsObj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
            if (tipsObj != null)
            {
                UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(chatMessage, 1.0f);
                }
            }
        }

        Debug.Log("发送邮件");
    }



    #region Implement Of MonoBehaviour
    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// 释放控件
    /// </summary>
    void OnDestroy()
    {
        mBackButton = null;
        mSendButton = null;
        mTitleInputField = null;
        mContentField = null;
    }
    #endregion
}
