/*
 * Shows one mail entry in a vertical mail list and turns its button clicks into actions.
 * ShowMailItem must run first: it stores the mail, the owning page and the inbox flag that every
 * handler reads, fills in the title and date, and shows the red dot only for unread inbox mail.
 * The row button hands the mail to the page, while the delete and read buttons open the wait tips
 * page and send a JSON request with command 40 that differs only in isRead.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIMailPageItemForVertical : MonoBehaviour {
    [SerializeField]
    private Button mButton;
    [SerializeField]
    private Text mContentDesText;
    [SerializeField]
    private Text mDateDesText;
    [SerializeField]
    private Button mDelButton;
    [SerializeField]
    private Button mReadButton;
    [SerializeField]
    private Image mRedImage;
    private UIMailPageForVertical mMailPage;
    private MailItem mMail;

    private bool mIsInBox;

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so disabling and re-enabling the row
        // does not stack duplicate handlers.
        mButton.onClick.AddListener(OnMailPageButtonClicked);

        mDelButton.onClick.AddListener(OnMailPageDelClicked);

        mReadButton.onClick.AddListener(OnMailPageReadClicked);
    }

    public string GetMailId()
    {
        return mMail.mailid;
    }

    private void OnMailPageReadClicked()
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        CS_CMD_READ_MAIL readDetail = new CS_CMD_READ_MAIL();
        readDetail.cmd = 40;

        readDetail.body = new CS_CMD_READ_MAIL_body();
        readDetail.body.isRead = true;
        readDetail.body.mailId = mMail.mailid;
        string readstring = JsonUtility.ToJson(readDetail);
        LMNetManager.SendRequest(readstring, false);
    }

    private void OnMailPageButtonClicked()
    {
        // The second argument is true only for an unread mail shown in the inbox.
        mMailPage.SetMailId(mMail, !mMail.isReaded && mIsInBox);
    }

    private void OnDisable()
    {
        mButton.onClick.RemoveListener(OnMailPageButtonClicked);

        mDelButton.onClick.RemoveListener(OnMailPageDelClicked);

        mReadButton.onClick.RemoveListener(OnMailPageReadClicked);
    }

    public void SetRead()
    {
        // Marking the stored mail as read means a later row click passes false to SetMailId.
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);
    }

    private void OnMailPageDelClicked()
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        CS_CMD_READ_MAIL readDetail = new CS_CMD_READ_MAIL();
        readDetail.cmd = 40;

        readDetail.body = new CS_CMD_READ_MAIL_body();
        // Same command and mail id as the read request; only isRead differs.
        readDetail.body.isRead = false;
        readDetail.body.mailId = mMail.mailid;
        string readstring = JsonUtility.ToJson(readDetail);
        LMNetManager.SendRequest(readstring, false);
    }

    public void ShowMailItem(MailItem mailItem, UIMailPageForVertical mailPage, bool mIsInBoxParam)
    {
        mReadButton.gameObject.SetActive(false);

        mMail = mailItem;
        mMailPage = mailPage;
        mIsInBox = mIsInBoxParam;

        // 显示信件标题
        mContentDesText.text = mailItem.title;

        // 显示信件时间
        mDateDesText.text = mailItem.date;

        // 已读信件或不在收件箱时隐藏红点
        if (mailItem.isReaded || !mIsInBoxParam)
        {
            mRedImage.gameObject.SetActive(false);
        }
        else
        {
            mRedImage.gameObject.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }
}
