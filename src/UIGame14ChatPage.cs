/*
 * Start builds the two lists once from the lobby's chat data for game "14". It clones each prefab
 * under its root and points the item's mFather at this page. A tapped item calls back
 * OnChatEmotionItemBtnClicked or sendChatMsg, which send through the lobby and then close the page
 * through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Big Two chat page: it lists the emoji and quick phrases (tables ChatEmoj and ChatCommon);
/// one tapped is sent to the table, then the page closes.
/// </summary>
public class UIGame14ChatPage : MonoBehaviour
{
    [SerializeField]
    private GameObject mEmotionRootObj;
    [SerializeField]
    private UIGame14ChatEmotionItem mEmotionPrefabObj;
    [SerializeField]
    private GameObject mShorMsgRootObj;
    [SerializeField]
    private UIGame14ChatShortMsgItem mShorMsgPrefabObj;
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Sprite[] mEmojItemSprite;

    private void Start()
    {
        foreach (FenbeNex.ChatEmojItem emoji in MonoSingleton<LobbyManager>.GetInstance().GetEmotionData("14"))
        {
            // The prefab is only a template; each clone is switched on, so the template itself can
            // stay inactive.
            UIGame14ChatEmotionItem item = Instantiate(mEmotionPrefabObj.gameObject, mEmotionRootObj.transform).GetComponent<UIGame14ChatEmotionItem>();
            item.gameObject.SetActive(true);
            item.mFather = this;
            item.Init(emoji, mEmojItemSprite);
        }
        foreach (FenbeNex.ChatCommonItem phrase in MonoSingleton<LobbyManager>.GetInstance().GetCommonChatData("14"))
        {
            UIGame14ChatShortMsgItem item = Instantiate(mShorMsgPrefabObj.gameObject, mShorMsgRootObj.transform).GetComponent<UIGame14ChatShortMsgItem>();
            item.gameObject.SetActive(true);
            item.mFather = this;
            item.update(phrase);
        }
        // The close listener is added once in Start and never removed.
        mCloseButton.onClick.AddListener(Close);
    }

    private void Close()
    {
        UIManager.ClosePage(UIManager.Game14ChatPage);
    }

    public void OnChatEmotionItemBtnClicked(GameObject item, string emojName)
    {
        // true tells the lobby the text is an emoji name; sendChatMsg passes false for a phrase.
        MonoSingleton<LobbyManager>.GetInstance().SendChatDataToServer(true, emojName);
        Close();
    }

    public void sendChatMsg(GameObject item, string text)
    {
        MonoSingleton<LobbyManager>.GetInstance().SendChatDataToServer(false, text);
        Close();
    }
}
