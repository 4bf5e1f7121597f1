using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Announcement box shown after login (LoginManager.ShowAnnouncement) in place of going straight to
/// the lobby: shows the text it is given; closing it goes on to the lobby.
/// </summary>
public class UIAnnouncementPage : MonoBehaviour
{
    [SerializeField] private Text mContent;
    [SerializeField] private Button mCloseButton;

    void OnEnable() { mCloseButton.onClick.AddListener(OnCloseClick); }
    void OnDisable() { mCloseButton.onClick.RemoveListener(OnCloseClick); }

    public void SetContent(string content)
    {
        mContent.text = content;
    }

    private void OnCloseClick()
    {
        UIManager.ClosePage(UIManager.AnnouncementPage);
        MonoSingleton<LoginManager>.GetInstance().EnterLobby();
    }
}
