using UnityEngine;

namespace Game5
{
    /// <summary>The Domino chat page: an emoji or quick message tapped is sent to the table, then the page closes.</summary>
    public class UIGame5ChatPage : MonoBehaviour
    {
        public void SetShowEmotion(GameObject item, string emojName)
        {
            RenteZo<LobbyManager>.GetInstance().SendChatDataToServer(true, emojName);
            gameObject.SetActive(false);
        }

        public void SetShowChatText(GameObject item, string text)
        {
            RenteZo<LobbyManager>.GetInstance().SendChatDataToServer(false, text);
            gameObject.SetActive(false);
        }
    }
}
