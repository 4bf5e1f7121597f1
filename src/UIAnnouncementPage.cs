using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Announcement box shown after login (LoginManager.ShowAnnouncement): shows the text it is given.
/// </summary>
public class UIAnnouncementPage : MonoBehaviour
{
    [SerializeField] private Text mContent;
    [SerializeField] private Button mCloseButton;

    void OnEnable() { mCloseButton.onClick.AddListener(OnCloseClick); }
    void OnDisable() { mCloseButton.onClick.RemoveListener(OnCloseClick); }

    public void meu(string content)
    {
        mContent.text = content;
    }

    private void OnCloseClick()
    {
        mn.bas(mn.sq);
    }
}
