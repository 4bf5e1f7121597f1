/*
 * Represents one mail row. Init stores the mail, the owning page and which box the row belongs to,
 * and shows an unread marker only for unread inbox mail. Clicking the row opens it through the
 * page's ReadMail. The delete and read buttons send read-mail requests themselves, and the page's
 * response handler finds this row by GetMailid to call SetIsRead or destroy it.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using GameDefine;

public class UIMailPageItem : MonoBehaviour {

    [SerializeField] private Button mButton;
    [SerializeField] private Text mContentDesText;
    [SerializeField] private Text mDateDesText;
    [SerializeField] private Button mDelButton;
    [SerializeField] private Button mReadButton;
    [SerializeField] private Image mRedImage;

    private UIMailPage mMailPage;
    private MailItem mMail;
    private bool mIsInBox;

    void OnDestroy()
    {
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }

    private void Start()
    {
        
    }
    void OnDisable()
    {
        mButton.onClick.RemoveListener(onButtonClick);
        mDelButton.onClick.RemoveListener(onDeleteBtnClick);
        mReadButton.onClick.RemoveListener(onReadBtnClick);
    }
    void OnEnable()
    {
        mButton.onClick.AddListener(onButtonClick);
        mDelButton.onClick.AddListener(onDeleteBtnClick);
        mReadButton.onClick.AddListener(onReadBtnClick);
    }

    public void Init(MailItem mail, UIMailPage page, bool isInBox)
    {
        // The read button is hidden at every Init.
        mReadButton.gameObject.SetActive(false);

        mMail = mail;
        mMailPage = page;
        mIsInBox = isInBox;
        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;

        // Example: inbox mail with isReaded false shows the marker, while the same mail in the
        // outbox, or any read mail, hides it.
        if (mail.isReaded || !isInBox)
        {
            mRedImage.gameObject.SetActive(false);
        }
        else
        {
            mRedImage.gameObject.SetActive(true);
        }
    }

    public void SetIsRead()
    {
        // Updating the stored flag makes a later click pass false to ReadMail, so no second read
        // request is sent.
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);

    }



    private void onButtonClick()
    {
        // Passes true only for unread inbox mail, so the page sends a read request only in that
        // case.
        mMailPage.ReadMail(mMail, !mMail.isReaded && mIsInBox);
    }

    private void onReadBtnClick()
    {
        readMail(mMail.mailid, true);
    }

    private void onDeleteBtnClick()
    {
        readMail(mMail.mailid,false);
    }

    void readMail(string id,bool isRead)
    {
        // Unlike the page's overload, this opens the wait page itself, and the page's response
        // handler closes it.
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        CS_CMD_READ_MAIL cs_cmd_read_mail = new CS_CMD_READ_MAIL();
        cs_cmd_read_mail.cmd = (int)enMSGID.CMD_READ_MAIL;
        cs_cmd_read_mail.body = new CS_CMD_READ_MAIL_body();
        cs_cmd_read_mail.body.isRead = isRead;
        cs_cmd_read_mail.body.mailId = id;

        string content = JsonUtility.ToJson(cs_cmd_read_mail);
        LMNetManager.SendRequest(content);
    }

    public string GetMailid()
    {
        return mMail.mailid;
    }
}
