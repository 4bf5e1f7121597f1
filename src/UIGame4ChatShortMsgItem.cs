/*
 * One canned chat message button. SetItem shows the localized text for the item's id, and a click
 * sends that shown text to the owning page.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIGame4ChatShortMsgItem : MonoBehaviour
{
	[SerializeField]
	private Text mItemText;

	[SerializeField]
	private Button mItemButton;

	private FenbeNex.ChatCommonItem mChatCommonItem;

	public UIGame4ChatPage mFather;

	public void SetItem(FenbeNex.ChatCommonItem item)
	{
		this.mChatCommonItem = item;
		// The item's mLocID is cast to LanguageId to look up the localized string.
		string text = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)this.mChatCommonItem.mLocID);
		this.mItemText.text = text;
	}

	private void OnItemClicked()
	{
		// Clicks before SetItem, or with no owning page, are ignored.
		if (this.mChatCommonItem != null && this.mFather != null)
		{
			this.mFather.OnClickShortMsgItem(base.gameObject, this.mItemText.text);
		}
	}

	private void OnEnable()
	{
		this.mItemButton.onClick.AddListener(new UnityAction(this.OnItemClicked));
	}

	private void OnDisable()
	{
		this.mItemButton.onClick.RemoveListener(new UnityAction(this.OnItemClicked));
	}

	private void OnDestroy()
	{
	}

	private void Start()
	{
	}
}
