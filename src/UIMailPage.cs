/*
 * Shows a mailbox screen that lists inbox or outbox mail, opens one mail in an overlay, and sends
 * query, read and delete requests as JSON through LMNetManager. Button handlers build the
 * requests, and the server responses arrive at the MNetMsg overloads registered in OnEnable. Those
 * overloads rebuild or update the row objects under mRootObject. A query clears the rows at once,
 * and the query response then adds one row per mail. mSelectedInbox picks which box is queried,
 * including the refresh after a send, and mNowReadMail is the mail the overlay's delete button
 * acts on.
 */
using ClientProto;
using GameDefine;
using UnityEngine;
using UnityEngine.UI;

public class UIMailPage : MonoBehaviour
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

    /// <summary>
    /// Selects the box that queries ask for, with true meaning the inbox. Only the two tab handlers
    /// change it; ShowInbox, both tab handlers and the refresh after a successful send all pass it
    /// to queryMail.
    /// </summary>
    private bool mSelectedInbox = true;
    /// <summary>
    /// Null until ReadMail runs. onReadDeleteBtnClick reads its mailid, so it relies on ReadMail
    /// having set it first.
    /// </summary>
    private MailItem mNowReadMail;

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

    private void Start()
    {

    }

    void OnDestroy()
    {
        mBackButton = null;
        mInboxButton = null;
        mOutboxButton = null;
        mSendButton = null;
        mRootObject = null;
        mMailItemPrefab = null;
        mInboxImage = null;
        mOutboxImage = null;
        mSelectSprite = null;
        mUnSelectSprite = null;
    }

    void OnEnable()
    {
        // Network handlers and button listeners are added here and removed in OnDisable with the
        // same methods, so any handler added here must also be listed there.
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

    /// <summary>
    /// Highlights the inbox tab but queries whichever box mSelectedInbox names. That is the inbox
    /// until the outbox tab has been chosen.
    /// </summary>
    public void ShowInbox()
    {
        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;

        queryMail(mSelectedInbox);
    }

    /// <summary>
    /// The overlay text is filled at once from the local mail, without waiting for the server.
    /// isDelay is true when the row is unread inbox mail, and only then is a read request sent. The
    /// readMail response later marks that row as read.
    /// </summary>
    public void ReadMail(MailItem mail, bool isDelay)
    {
        mNowReadMail = mail;

        mReadPage.gameObject.SetActive(true);
        mReadPageTitle.text = mail.title;
        mReadPageDate.text = mail.date;
        mReadPageContent.text = mail.information;

        if (isDelay)
        {
            readMail(mNowReadMail.mailid, true);
        }
    }

    private void OnBackButtonClick()
    {
        Debug.Log("关闭邮件");
        SoundManager.GetInstance().PlayEffect(SoundDefine.SND_CLOSEWINDOW);
        UIManager.ClosePage(UIManager.GetMailPagePath());
    }

    private void onInboxButtonClick()
    {
        Debug.Log("收信箱");
        SoundManager.GetInstance().PlayEffect(SoundDefine.SND_OPENWINDOW);
        mSelectedInbox = true;

        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;

        queryMail(mSelectedInbox);
    }

    private void onOutboxButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundDefine.SND_OPENWINDOW);
        Debug.Log("发信箱");
        mSelectedInbox = false;

        mInboxImage.sprite = mUnSelectSprite;
        mOutboxImage.sprite = mSelectSprite;

        queryMail(mSelectedInbox);
    }

    private void onSendButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundDefine.SND_OPENWINDOW);
        Debug.Log("发送");
        // Opens the send page and clears its title input. The reply button reuses this path, so a
        // reply also starts with an empty title. If either lookup returns null, the clearing is
        // skipped.
        GameObject obj = UIManager.OpenPage(UIManager.GetSendMailPagePath(), false);
        if(obj!=null)
        {
            UISendMailPage sendMailPage = obj.GetComponent<UISendMailPage>();
            if (sendMailPage != null)
            {
                sendMailPage.SetTitleInputText(string.Empty);
            }
        }
    }

    /// <summary>
    /// Handles the send-mail response, closing the wait page first so it closes even when msg is
    /// null. On success the send page closes, a localized confirmation tip opens and the current
    /// box is queried again. On failure the server's errmsg is shown in a notice box.
    /// </summary>
    private void sendMail(MNetMsg msg)
    {
        Debug.LogError("sendMail");
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (msg != null)
        {
            SC_CMD_SEND_MAIL  sc_cmd_send_mail = msg.Parse<SC_CMD_SEND_MAIL>();
            if (sc_cmd_send_mail.body.result == true)
            {
                UIManager.ClosePage(UIManager.GetSendMailPagePath());
                string content = MonoSingleton<LocManager>.GetInstance().GetText(KeyStr.KEY_BANK_SEND_MAIL_OK);
                GameObject obj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
                if(obj!=null)
                {
                    UITipsPage tipsPage = obj.GetComponent<UITipsPage>();

                    if(tipsPage!=null)
                    {
                        tipsPage.OpenTipsPage(content, 1.0f);
                    }
                }
                // Re-querying clears the rows and lets the response rebuild them, so the list is
                // not patched by hand after a send.
                queryMail(mSelectedInbox);
            }
            else
            {
                GameManager.ShowNotice(sc_cmd_send_mail.body.errmsg, GameManager.BOXTIPTYPE.enType_Box);
            }
        }
    }



    /// <summary>
    /// Sends a mailbox query for the inbox (true) or the outbox (false) and clears the current rows
    /// straight away. The rows are rebuilt only when the response reaches the MNetMsg overload,
    /// which also closes the wait page opened here.
    /// </summary>
    void queryMail(bool isIn)
    {
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        CS_CMD_QUERY_MAILBOX  cs_cmd_query_mailbox = new CS_CMD_QUERY_MAILBOX();
        cs_cmd_query_mailbox.cmd = (int)enMSGID.CMD_QUERY_MAILBOX;
        cs_cmd_query_mailbox.body = new CS_CMD_QUERY_MAILBOX_body();
        cs_cmd_query_mailbox.body.isInBox = isIn;

        string content = JsonUtility.ToJson(cs_cmd_query_mailbox);
        LMNetManager.SendRequest(content);

        // Rows are removed right after the request goes out. The response handler only adds rows
        // and never clears, so this call is what keeps earlier rows out of the new list.
        RemoveAllItem();
    }

    /// <summary>
    /// Builds one row per entry in the response's mailList. Each row gets the response's own
    /// isInBox flag rather than mSelectedInbox, so it knows which box it came from. An empty
    /// mailList leaves the list empty.
    /// </summary>
    private void queryMail(MNetMsg msg)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);

        if (msg != null)
        {
             SC_CMD_QUERY_MAILBOX  sc_cmd_query_mailbox = msg.Parse<SC_CMD_QUERY_MAILBOX>();
                    Debug.LogError("queryMail:"+sc_cmd_query_mailbox.body.mailList.Length);

            GameObject itemObj = null;
            for(int i = 0;i<sc_cmd_query_mailbox.body.mailList.Length;i++)
            {
                itemObj = Instantiate(mMailItemPrefab);

                itemObj.SetActive(true);
                // SetParent keeps the world transform by default. Local scale and position are
                // therefore reset to (1,1,1) and zero after parenting, so each copy sits at the
                // parent's origin at its prefab size.
                itemObj.transform.SetParent(mRootObject.transform);
                itemObj.transform.localScale = new Vector3(1, 1, 1);
                itemObj.transform.localPosition = Vector3.zero;

                InitItem(itemObj, sc_cmd_query_mailbox.body.mailList[i], sc_cmd_query_mailbox.body.isInBox);
                
            }
            

            
        }
    }

    /// <summary>
    /// Handles both read and delete responses, split by body.isRead. True marks the row with
    /// body.mailId as read; false destroys that row and shows a localized delete tip. Rows are
    /// scanned from the last child down, and the first match stops the scan. A failed result shows
    /// the server errmsg with a read-failure or delete-failure caption, chosen by the same flag.
    /// </summary>
    private void readMail(MNetMsg msg)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (msg != null)
        {
            SC_CMD_READ_MAIL sc_cmd_read_mail = msg.Parse<SC_CMD_READ_MAIL>();
            if (sc_cmd_read_mail.body.result)
            {
                if (sc_cmd_read_mail.body.isRead)
                {
                    //更新已读状态
                    GameObject itemScript = null;
                    for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
                    {

                        // Assumes every child of mRootObject is a row of the page's row type; any
                        // other child throws here.
                        itemScript = mRootObject.transform.GetChild(i).
                            gameObject;

                        if (GetMailid(itemScript) == sc_cmd_read_mail.body.mailId)
                        {
                            SetIsRead(itemScript);
                            break;
                        }

                    }
                }
                else
                {
                    GameObject itemScript = null;
                    // Delete branch: with no row matching mailId the loop destroys nothing, but
                    // the success tip is still shown.
                    for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
                    {

                        itemScript = mRootObject.transform.GetChild(i).
                            gameObject;

                        if (GetMailid(itemScript) == sc_cmd_read_mail.body.mailId)
                        {
                            GameObject.Destroy(mRootObject.transform.GetChild(i).gameObject);
                            break;
                        }

                    }
                    string content = MonoSingleton<LocManager>.GetInstance().GetText(KeyStr.KEY_BANK_READ_DELETE_OK);
                    GameObject obj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
                    if(obj!=null)
                    {
                        UITipsPage tipsPage = obj.GetComponent<UITipsPage>();
                        if(tipsPage!=null)
                        {
                            tipsPage.OpenTipsPage(content, 1.0f);
                        }
                    }
                }
            }
            else
            {
                if (sc_cmd_read_mail.body.isRead)
                {
                    GameManager.ShowNotice(sc_cmd_read_mail.body.errmsg, GameManager.BOXTIPTYPE.enType_Box,
                        MonoSingleton<LocManager>.GetInstance().GetText(KeyStr.KEY_BANK_READ_MAIL_FAIL));
                }
                else
                {
                    GameManager.ShowNotice(sc_cmd_read_mail.body.errmsg, GameManager.BOXTIPTYPE.enType_Box,
                        MonoSingleton<LocManager>.GetInstance().GetText(KeyStr.KEY_BANK_READ_DELETE_FAIL));
                }

            }
        }
    }

    public void onReadCloseBtnClick()
    {
        mReadPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// A delete is a read-mail request sent with isRead false, and the response handler removes the
    /// row. The wait page opened here is closed by that handler.
    /// </summary>
    public void onReadDeleteBtnClick()
    {
        mReadPage.gameObject.SetActive(false);

        readMail(mNowReadMail.mailid,false);
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
    }

    public void onReadReplyBtnClick()
    {
        mReadPage.gameObject.SetActive(false);

        onSendButtonClick();
    }

    /// <summary>
    /// Builds and sends a read-mail request without opening the wait page. isRead true asks to mark
    /// the mail read and false asks to delete it, and the response handler tells the two apart by
    /// the same flag.
    /// </summary>
    void readMail(string id, bool isRead)
    {
        CS_CMD_READ_MAIL cs_cmd_read_mail = new CS_CMD_READ_MAIL();
        cs_cmd_read_mail.cmd = (int)enMSGID.CMD_READ_MAIL;
        cs_cmd_read_mail.body = new CS_CMD_READ_MAIL_body();
        cs_cmd_read_mail.body.isRead = isRead;
        cs_cmd_read_mail.body.mailId = id;

        string content = JsonUtility.ToJson(cs_cmd_read_mail);
        LMNetManager.SendRequest(content);
    }

    /// <summary>Fills a new row; the vertical page has its own row type.</summary>
    protected virtual void InitItem(GameObject itemObj, MailItem mail, bool isInBox)
    {
        itemObj.GetComponent<UIMailPageItem>().Init(mail, this, isInBox);
    }

    /// <summary>
    /// Like InitItem and SetIsRead, this reaches the row through the UIMailPageItem component. A
    /// subclass with another row type has to override all three together.
    /// </summary>
    protected virtual string GetMailid(GameObject itemObj)
    {
        return itemObj.GetComponent<UIMailPageItem>().GetMailid();
    }

    protected virtual void SetIsRead(GameObject itemObj)
    {
        itemObj.GetComponent<UIMailPageItem>().SetIsRead();
    }

    private void RemoveAllItem()
    {
        // Counts down from the last child so every index stays valid while rows are destroyed.
        for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mRootObject.transform.GetChild(i).gameObject);
        }
    }
}
