using UnityEngine;

/// <summary>The Big Two chat page: an emoji or quick message tapped is sent to the table, then the page closes.</summary>
public class UIGame14ChatPage : MonoBehaviour
{
    public void OnChatEmotionItemBtnClicked(GameObject item, string emojName)
    {
        RenteZo<LobbyManager>.GetInstance().SendChatDataToServer(true, emojName);
        gameObject.SetActive(false);
    }

    public void sendChatMsg(GameObject item, string text)
    {
        RenteZo<LobbyManager>.GetInstance().SendChatDataToServer(false, text);
        gameObject.SetActive(false);
    }
}
