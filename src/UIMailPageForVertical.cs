using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mailbox window of the vertical layout: the same work as UIMailPage (box query, read panel,
/// read/delete and send replies), with the vertical rows (UIMailPageItemForVertical), which send
/// their own read and delete requests.
/// </summary>
public class UIMailPageForVertical : MonoBehaviour
{
    [SerializeField] private Button mBackButton;
    [SerializeField] private Button mInboxButton;
    [SerializeField] private Button mOutboxButton;
    [SerializeField] private Button mSendButton;
    [SerializeField] private GameObject mRootObject;
    [SerializeField] private GameObject mMailItemPrefab;
    [SerializeField] private Image mInboxImage;
    [SerializeField] private Image mOutboxImage;
    [SerializeField] private Sprite mSelectSprite;
    [SerializeField] private Sprite mUnSelectSprite;

    [SerializeField] private GameObject mReadPage;
    [SerializeField] private Text mReadPageTitle;
    [SerializeField] private Text mReadPageDate;
    [SerializeField] private Text mReadPageContent;
    [SerializeField] private Button mReadPageDeleteBtn;
    [SerializeField] private Button mReadPageReplyBtn;
    [SerializeField] private Button mReadPageCloseBtn;

    private bool mSelectedInbox = true;
    private MailItem mNowReadMail;

    void OnEnable()
    {
        LMNetManager.AddEventListener(enMSGID.CMD_QUERY_MAILBOX, new LMNetManager.dMessageHandler(queryMail));
        LMNetManager.AddEventListener(enMSGID.CMD_READ_MAIL, new LMNetManager.dMessageHandler(readMail));
        LMNetManager.AddEventListener(enMSGID.CMD_SEND_MAIL, new LMNetManager.dMessageHandler(sendMail));

        mBackButton.onClick.AddListener(OnBackButtonClick);
        mInboxButton.onClick.AddListener(onInboxButtonClick);
        mOutboxButton.onClick.AddListener(onOutboxButtonClick);
        mSendButton.onClick.AddListener(onSendButtonClick);
        mReadPageCloseBtn.onClick.AddListener(onReadCloseBtnClick);
        mReadPageDeleteBtn.onClick.AddListener(onReadDeleteBtnClick);
        mReadPageReplyBtn.onClick.AddListener(onReadReplyBtnClick);
    }

    void OnDisable()
    {
        LMNetManager.RemoveEventListener(enMSGID.CMD_QUERY_MAILBOX, new LMNetManager.dMessageHandler(queryMail));
        LMNetManager.RemoveEventListener(enMSGID.CMD_READ_MAIL, new LMNetManager.dMessageHandler(readMail));
        LMNetManager.RemoveEventListener(enMSGID.CMD_SEND_MAIL, new LMNetManager.dMessageHandler(sendMail));

        mBackButton.onClick.RemoveListener(OnBackButtonClick);
        mInboxButton.onClick.RemoveListener(onInboxButtonClick);
        mOutboxButton.onClick.RemoveListener(onOutboxButtonClick);
        mSendButton.onClick.RemoveListener(onSendButtonClick);
        mReadPageCloseBtn.onClick.RemoveListener(onReadCloseBtnClick);
        mReadPageDeleteBtn.onClick.RemoveListener(onReadDeleteBtnClick);
        mReadPageReplyBtn.onClick.RemoveListener(onReadReplyBtnClick);
    }

    public void OpenMailPage()
    {
        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;
        queryMail(mSelectedInbox);
    }

    /// <summary>Shows the mail in the read panel; isDelay true also sends the mark-read request.</summary>
    public void SetMailId(MailItem mail, bool isDelay)
    {
        mNowReadMail = mail;
        mReadPage.gameObject.SetActive(true);
        mReadPageTitle.text = mail.title;
        mReadPageDate.text = mail.date;
        mReadPageContent.text = mail.information;
        if (isDelay)
            readMail(mNowReadMail.mailid, true);
    }

    private void OnBackButtonClick()
    {
        mn.bas(mn.zz());
    }

    private void onInboxButtonClick()
    {
        mSelectedInbox = true;
        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;
        queryMail(mSelectedInbox);
    }

    private void onOutboxButtonClick()
    {
        mSelectedInbox = false;
        mInboxImage.sprite = mUnSelectSprite;
        mOutboxImage.sprite = mSelectSprite;
        queryMail(mSelectedInbox);
    }

    private void onSendButtonClick()
    {
        GameObject obj = mn.bax(mn.baa(), false);
        if (obj != null)
        {
            UISendMailPage sendMailPage = obj.GetComponent<UISendMailPage>();
            if (sendMailPage != null)
                sendMailPage.SetTitleInputText(string.Empty);
        }
    }

    private void ShowTips(string content)
    {
        GameObject obj = mn.bax(mn.zx(), false);
        if (obj != null)
        {
            UITipsPage tipsPage = obj.GetComponent<UITipsPage>();
            if (tipsPage != null)
                tipsPage.OpenTipsPage(content, 1.0f);
        }
    }

    private void sendMail(MNetMsg msg)
    {
        mn.bas(mn.sn);
        if (msg != null)
        {
            SC_CMD_SEND_MAIL sc_cmd_send_mail = msg.Parse<SC_CMD_SEND_MAIL>();
            if (sc_cmd_send_mail.body.result == true)
            {
                mn.bas(mn.baa());
                ShowTips(RenteZo<LocManager>.GetInstance().GetText(KeyStr.KEY_BANK_SEND_MAIL_OK));
                queryMail(mSelectedInbox);
            }
            else
            {
                GameManager.bga(sc_cmd_send_mail.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
            }
        }
    }

    void queryMail(bool isIn)
    {
        mn.bax(mn.sn, false);
        CS_CMD_QUERY_MAILBOX cs_cmd_query_mailbox = new CS_CMD_QUERY_MAILBOX();
        cs_cmd_query_mailbox.cmd = (int)enMSGID.CMD_QUERY_MAILBOX;
        cs_cmd_query_mailbox.body = new CS_CMD_QUERY_MAILBOX_body();
        cs_cmd_query_mailbox.body.isInBox = isIn;
        LMNetManager.SendRequest(JsonUtility.ToJson(cs_cmd_query_mailbox));
        RemoveAllItem();
    }

    private void queryMail(MNetMsg msg)
    {
        mn.bas(mn.sn);
        if (msg != null)
        {
            SC_CMD_QUERY_MAILBOX sc_cmd_query_mailbox = msg.Parse<SC_CMD_QUERY_MAILBOX>();
            for (int i = 0; i < sc_cmd_query_mailbox.body.mailList.Length; i++)
            {
                GameObject itemObj = Instantiate(mMailItemPrefab);
                itemObj.SetActive(true);
                itemObj.transform.SetParent(mRootObject.transform);
                itemObj.transform.localScale = new Vector3(1, 1, 1);
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.GetComponent<UIMailPageItemForVertical>().ShowMailItem(sc_cmd_query_mailbox.body.mailList[i], this, sc_cmd_query_mailbox.body.isInBox);
            }
        }
    }

    private UIMailPageItemForVertical FindItem(string mailId, out int index)
    {
        for (index = mRootObject.transform.childCount - 1; index >= 0; index--)
        {
            UIMailPageItemForVertical itemScript = mRootObject.transform.GetChild(index).gameObject.GetComponent<UIMailPageItemForVertical>();
            if (itemScript.GetMailId() == mailId)
                return itemScript;
        }
        return null;
    }

    private void readMail(MNetMsg msg)
    {
        mn.bas(mn.sn);
        if (msg != null)
        {
            SC_CMD_READ_MAIL sc_cmd_read_mail = msg.Parse<SC_CMD_READ_MAIL>();
            if (sc_cmd_read_mail.body.result)
            {
                int index;
                UIMailPageItemForVertical itemScript = FindItem(sc_cmd_read_mail.body.mailId, out index);
                if (sc_cmd_read_mail.body.isRead)
                {
                    if (itemScript != null)
                        itemScript.SetRead();
                }
                else
                {
                    if (itemScript != null)
                        GameObject.Destroy(mRootObject.transform.GetChild(index).gameObject);
                    ShowTips(RenteZo<LocManager>.GetInstance().GetText(KeyStr.KEY_BANK_READ_DELETE_OK));
                }
            }
            else
            {
                GameManager.bga(sc_cmd_read_mail.body.errmsg, GameManager.BOXTIPTYPE.enType_Box,
                    RenteZo<LocManager>.GetInstance().GetText(sc_cmd_read_mail.body.isRead ? KeyStr.KEY_BANK_READ_MAIL_FAIL : KeyStr.KEY_BANK_READ_DELETE_FAIL));
            }
        }
    }

    public void onReadCloseBtnClick()
    {
        mReadPage.gameObject.SetActive(false);
    }

    public void onReadDeleteBtnClick()
    {
        mReadPage.gameObject.SetActive(false);
        readMail(mNowReadMail.mailid, false);
        mn.bax(mn.sn, false);
    }

    public void onReadReplyBtnClick()
    {
        mReadPage.gameObject.SetActive(false);
        onSendButtonClick();
    }

    void readMail(string id, bool isRead)
    {
        CS_CMD_READ_MAIL cs_cmd_read_mail = new CS_CMD_READ_MAIL();
        cs_cmd_read_mail.cmd = (int)enMSGID.CMD_READ_MAIL;
        cs_cmd_read_mail.body = new CS_CMD_READ_MAIL_body();
        cs_cmd_read_mail.body.isRead = isRead;
        cs_cmd_read_mail.body.mailId = id;
        LMNetManager.SendRequest(JsonUtility.ToJson(cs_cmd_read_mail));
    }

    private void RemoveAllItem()
    {
        for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
            GameObject.Destroy(mRootObject.transform.GetChild(i).gameObject);
    }
}
