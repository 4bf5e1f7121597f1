/*
 * Runs a message box page. Init or Messagebox fills the title and content, shows the button set
 * for one of four MessageBoxType kinds and stores a callback. Button listeners are added in
 * OnEnable and removed in OnDisable, so they exist only while the page is active. Both OK buttons
 * report MessageBoxResult.OK, cancel reports CANCEL, and close shuts the top page without calling
 * the callback. Every handler plays the same sound effect first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private Button mOkButton;

    [SerializeField]
    public Button mSingleOkButton;

    [SerializeField]
    private Button mCancelButton;

    [SerializeField]
    private Text mTitleText;

    [SerializeField]
    private Text mContentText;

    /// <summary>
    /// Replaced on every Init or Messagebox call. Each handler checks it for null, so a page
    /// without a callback only plays the sound.
    /// </summary>
    public MessageOnCallBack mCallback;


    /// <summary>
    /// 关闭页面
    /// </summary>
    void MessageBoxClose()
    {
        SoundManager.GetInstance().PlayEffect(EffectIDDesignField.Ef_4garage_off);

        // Closes whichever page UIManager reports as topmost, and the callback is not invoked. A
        // caller waiting for a result gets none when the user closes the box.
        UIManager.ClosePage(UIManager.GetTopPageName());
    }

    /// <summary>
    /// 取消按钮点击事件
    /// </summary>
    void MessageBoxCancel()
    {
        SoundManager.GetInstance().PlayEffect(EffectIDDesignField.Ef_4garage_off);
        if (mCallback != null)
        {
            // Reports CANCEL but does not close the page from here.
            mCallback(MessageBoxResult.CANCEL);
        }
    }


    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// 单个ok
    /// </summary>
    void SingleMessageBoxButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(EffectIDDesignField.Ef_4garage_off);
        if (mCallback != null)
        {
            // Reports the same OK result as the two-button OK, so the callback cannot tell which
            // button was pressed.
            mCallback(MessageBoxResult.OK);
        }
    }

    void OnEnable()
    {
        // Adding here and removing in OnDisable keeps exactly one registration per handler when
        // the page is hidden and shown again.
        mCloseButton.onClick.AddListener(MessageBoxClose);
        mOkButton.onClick.AddListener(MessageBoxOkClick);
        mSingleOkButton.onClick.AddListener(SingleMessageBoxButtonClick);
        mCancelButton.onClick.AddListener(MessageBoxCancel);
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(MessageBoxClose);
        mOkButton.onClick.RemoveListener(MessageBoxOkClick);
        mSingleOkButton.onClick.RemoveListener(SingleMessageBoxButtonClick);
        mCancelButton.onClick.RemoveListener(MessageBoxCancel);
    }
    /// <summary>
    /// ok按钮点击
    /// </summary>
    void MessageBoxOkClick()
    {
        SoundManager.GetInstance().PlayEffect(EffectIDDesignField.Ef_4garage_off);

        if (mCallback != null)
        {
            mCallback(MessageBoxResult.OK);
        }
    }

    /// <summary>
    /// Any kind other than the four handled leaves button visibility as it was. Only OK_NO_CLOSE
    /// changes the close button, and no other kind reactivates it, so a reused page keeps it hidden
    /// after that kind.
    /// </summary>
    public void Init(MessageBoxType knid, string title, string content, MessageOnCallBack result)
    {
        mCallback = result;
        mTitleText.text = title;
        mContentText.text = content;

        if (knid == MessageBoxType.enMessageBoxType_OK)
        {
            mOkButton.gameObject.SetActive(false);
            mCancelButton.gameObject.SetActive(false);
            mSingleOkButton.gameObject.SetActive(true);
        }
        else if (knid == MessageBoxType.enMessageBoxType_OK_CANCEL)
        {
            mOkButton.gameObject.SetActive(true);
            // READ_CLOSE disables this localised-text component and writes its own labels.
            // OK_CANCEL turns the components back on for both buttons.
            mOkButton.GetComponentInChildren<UGUILocText>().enabled =true;
            mCancelButton.gameObject.SetActive(true);
            mCancelButton.GetComponentInChildren<UGUILocText>().enabled = true;
            mSingleOkButton.gameObject.SetActive(false);
        }
        else if (knid == MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
        {
            mOkButton.gameObject.SetActive(false);
            mCancelButton.gameObject.SetActive(false);
            mSingleOkButton.gameObject.SetActive(true);
            mCloseButton.gameObject.SetActive(false);
        }
        else if (knid == MessageBoxType.enMessageBoxType_READ_CLOSE)
        {
            mOkButton.gameObject.SetActive(true);
            // The localised-text component is turned off before the label is written directly from
            // LocManager, so the button shows the read and close strings.
            mOkButton.GetComponentInChildren<UGUILocText>().enabled = false;
            mOkButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetText(LanguageKey.KEY_UNREAD_MESSAGE_READ);
            mCancelButton.gameObject.SetActive(true);
            mCancelButton.GetComponentInChildren<UGUILocText>().enabled = false;
            mCancelButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetText(LanguageKey.KEY_UNREAD_MESSAGE_CLOSE);
            mSingleOkButton.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {

        mCloseButton = null;

        mOkButton = null;

        mSingleOkButton = null;

        mCancelButton = null;

        mTitleText = null;

        mContentText = null;

        mCallback = null;
    }

    /// <summary>
    /// Runs the same steps as Init in the same order, with the same callback replacement and
    /// per-kind button states.
    /// </summary>
    public void Messagebox(MessageBoxType knid, string title, string content, MessageOnCallBack result)
    {
        mCallback = result;
        mTitleText.text = title;
        mContentText.text = content;

        if (knid == MessageBoxType.enMessageBoxType_OK)
        {
            mOkButton.gameObject.SetActive(false);
            mCancelButton.gameObject.SetActive(false);
            mSingleOkButton.gameObject.SetActive(true);
        }
        else if (knid == MessageBoxType.enMessageBoxType_OK_CANCEL)
        {
            mOkButton.gameObject.SetActive(true);
            mOkButton.GetComponentInChildren<UGUILocText>().enabled = true;
            mCancelButton.gameObject.SetActive(true);
            mCancelButton.GetComponentInChildren<UGUILocText>().enabled = true;
            mSingleOkButton.gameObject.SetActive(false);
        }
        else if (knid == MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
        {
            mOkButton.gameObject.SetActive(false);
            mCancelButton.gameObject.SetActive(false);
            mSingleOkButton.gameObject.SetActive(true);
            mCloseButton.gameObject.SetActive(false);
        }
        else if (knid == MessageBoxType.enMessageBoxType_READ_CLOSE)
        {
            mOkButton.gameObject.SetActive(true);
            mOkButton.GetComponentInChildren<UGUILocText>().enabled = false;
            mOkButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetText(LanguageKey.KEY_UNREAD_MESSAGE_READ);
            mCancelButton.gameObject.SetActive(true);
            mCancelButton.GetComponentInChildren<UGUILocText>().enabled = false;
            mCancelButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetText(LanguageKey.KEY_UNREAD_MESSAGE_CLOSE);
            mSingleOkButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the content text's vertical overflow, the same setting SetContentVerticalMode changes.
    /// Overflow lets long content extend past the box, and Truncate cuts it off.
    /// </summary>
    public void SetVerticalMode(VerticalWrapMode mode)
    {
        mContentText.verticalOverflow = mode;
    }

    public void SetContentVerticalMode(VerticalWrapMode mode)
    {
        mContentText.verticalOverflow = mode;
    }
}
