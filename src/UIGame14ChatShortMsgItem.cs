/*
 * A quick-chat phrase button: update stores a chat item and shows its localized text, and a click
 * hands that displayed text and this GameObject to the owning chat page's sendChatMsg.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame14ChatShortMsgItem : MonoBehaviour {

    [SerializeField]
    private Text mItemText;
    [SerializeField]
    private Button mItemButton;
	private FenbeNex.ChatCommonItem mChatCommonItem;

	public UIGame14ChatPage mFather;

	private void OnEnable()
	{
		// Added on enable and removed on disable, so re-enabling the item never stacks duplicate
		// click handlers.
		mItemButton.onClick.AddListener (onClickItemButton);
	}

	private void OnDestroy()
	{
	}

	private void OnDisable()
	{
		mItemButton.onClick.RemoveListener (onClickItemButton);
	}

	public void update(FenbeNex.ChatCommonItem item)
	{
		mChatCommonItem = item;
		string s = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)mChatCommonItem.mLocID);
		mItemText.text = s;
	}
	// Use this for initialization
	void Start () {
	
	}

	private void onClickItemButton()
	{
		// Clicks do nothing until update has set an item and mFather has been assigned.
		if (mChatCommonItem != null && mFather != null) {
			mFather.sendChatMsg (this.gameObject, mItemText.text);
		}
	}
}
