using ClientProto;
using UnityEngine;

/// <summary>
/// Mailbox window of the vertical layout: UIMailPage (box query, read panel, read/delete and send
/// replies) with the vertical rows (UIMailPageItemForVertical), which send their own read and
/// delete requests. The lobby opens it with OpenMailPage, and a row opens a mail with SetMailId.
/// </summary>
public class UIMailPageForVertical : UIMailPage
{
    public void OpenMailPage()
    {
        ShowInbox();
    }

    public void SetMailId(MailItem mail, bool isDelay)
    {
        ReadMail(mail, isDelay);
    }

    protected override void InitItem(GameObject itemObj, MailItem mail, bool isInBox)
    {
        itemObj.GetComponent<UIMailPageItemForVertical>().ShowMailItem(mail, this, isInBox);
    }

    protected override string GetMailid(GameObject itemObj)
    {
        return itemObj.GetComponent<UIMailPageItemForVertical>().GetMailId();
    }

    protected override void SetIsRead(GameObject itemObj)
    {
        itemObj.GetComponent<UIMailPageItemForVertical>().SetRead();
    }
}
