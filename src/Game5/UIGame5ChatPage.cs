/*
 * Builds the Domino chat page once, in Start. It clones one item per emoji and one per quick
 * phrase for game "5", and each item holds this page as mFather. A tap ends in SetShowEmotion or
 * SetShowChatText. Both send through LobbyManager and then close the page through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// The Domino chat page: it lists the emoji and quick phrases (tables ChatEmoj and ChatCommon);
    /// one tapped is sent to the table, then the page closes.
    /// </summary>
    public class UIGame5ChatPage : MonoBehaviour
    {
        [SerializeField]
        private GameObject mEmotionRootObj;
        [SerializeField]
        private UIGame5ChatEmotionItem mEmotionPrefabObj;
        [SerializeField]
        private GameObject mShorMsgRootObj;
        [SerializeField]
        private UIGame5ChatShortMsgItem mShorMsgPrefabObj;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Sprite[] mEmojItemSprite;

        private void Start()
        {
            foreach (FenbeNex.ChatEmojItem emoji in MonoSingleton<LobbyManager>.GetInstance().GetEmotionData("5"))
            {
                // Each clone is parented under its root. It is activated right after, so the
                // prefab itself can stay inactive in the scene.
                UIGame5ChatEmotionItem item = Instantiate(mEmotionPrefabObj.gameObject, mEmotionRootObj.transform).GetComponent<UIGame5ChatEmotionItem>();
                item.gameObject.SetActive(true);
                item.mFather = this;
                item.SetData(emoji, mEmojItemSprite);
            }
            foreach (FenbeNex.ChatCommonItem phrase in MonoSingleton<LobbyManager>.GetInstance().GetCommonChatData("5"))
            {
                UIGame5ChatShortMsgItem item = Instantiate(mShorMsgPrefabObj.gameObject, mShorMsgRootObj.transform).GetComponent<UIGame5ChatShortMsgItem>();
                item.gameObject.SetActive(true);
                item.mFather = this;
                item.SetData(phrase);
            }
            // Start runs once per component, so the close listener is added only once.
            mCloseButton.onClick.AddListener(Close);
        }

        private void Close()
        {
            UIManager.ClosePage(UIManager.GetGame5ChatPagePath());
        }

        public void SetShowEmotion(GameObject item, string emojName)
        {
            // True marks the payload as an emoji name. SetShowChatText passes false for plain
            // text.
            MonoSingleton<LobbyManager>.GetInstance().SendChatDataToServer(true, emojName);
            // The page closes right after sending, so one tap sends a single message.
            Close();
        }

        public void SetShowChatText(GameObject item, string text)
        {
            MonoSingleton<LobbyManager>.GetInstance().SendChatDataToServer(false, text);
            Close();
        }
    }
}
