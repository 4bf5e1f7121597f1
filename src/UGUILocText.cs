/*
 * Shows a localized string on this object's UI Text component, fetched from the LocManager
 * singleton. Each setter stores an id and calls Refresh. Refresh uses locID when it is positive
 * and the locType field otherwise, turns "<br>" into newlines, and clears the Text when the lookup
 * gives null or empty. OnEnable and Start both refresh, so the text is current whenever the object
 * becomes active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUILocText : MonoBehaviour
{
    public int locID;
    public LocType locType;

    /// <summary>
    /// Setting a LocType whose value is 0 or less leaves Refresh showing the locType field's text
    /// instead.
    /// </summary>
    public void SetToMessageID(LocType messageID)
    {
        this.locID = (int)messageID;
        this.Refresh();
    }

    public void Refresh()
    {
        // メッセージを取得
        string localizedString = string.Empty;
        // A locID of 0 or below counts as unset, so locType decides; for example, locID 0 shows
        // locType's text.
        if (this.locID > 0)
        {
            localizedString = MonoSingleton<LocManager>.GetInstance().GetText((LocType)this.locID);
        }
        else
        {
            localizedString = MonoSingleton<LocManager>.GetInstance().GetText(this.locType);
        }

        // メッセージを設定
        if (localizedString != null
            && localizedString.Length > 0)
        {
            base.GetComponent<Text>().text = localizedString.Replace("<br>", "\n");
        }
        else
        {
            base.GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// Repeats Refresh's lookup and assignment step for step.
    /// </summary>
    public void SetLocText()
    {
        // メッセージを取得
        string localizedString = string.Empty;
        if (this.locID > 0)
        {
            localizedString = MonoSingleton<LocManager>.GetInstance().GetText((LocType)this.locID);
        }
        else
        {
            localizedString = MonoSingleton<LocManager>.GetInstance().GetText(this.locType);
        }

        // メッセージを設定
        if (localizedString != null
            && localizedString.Length > 0)
        {
            base.GetComponent<Text>().text = localizedString.Replace("<br>", "\n");
        }
        else
        {
            base.GetComponent<Text>().text = string.Empty;
        }
    }

    private void OnEnable()
    {
        this.Refresh();
    }

    private void Start()
    {
        this.Refresh();
    }

    public void Localize(int stringType)
    {
        this.locID = stringType;
        this.Refresh();
    }

    public void SetLocID(int id)
    {
        this.locID = id;
        this.Refresh();
    }

    public void SetLocType(LocType messageID)
    {
        this.locID = (int)messageID;
        this.Refresh();
    }
}
