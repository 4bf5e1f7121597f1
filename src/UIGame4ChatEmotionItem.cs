/*
 * One emoji cell in a chat panel. SetEmotion picks its icon from a supplied sprite array by name,
 * and a button click reports the emoji name to the owning page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIGame4ChatEmotionItem : MonoBehaviour
{
	[SerializeField]
	private Image mIconImage;

	[SerializeField]
	private Button mItemButton;

	public UIGame4ChatPage mFather;

	private string mSpriteName;

	private List<Sprite> mEmotionLists = new List<Sprite>();

	public void SetEmotion(FenbeNex.ChatEmojItem emoji, Sprite[] sprites)
	{
		string mEmojName = emoji.mEmojName;
		Sprite sprite = null;
		// This is a linear search that takes the first sprite whose name matches. If none matches,
		// the name is still stored but the icon keeps its previous sprite.
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].name == mEmojName)
			{
				sprite = sprites[i];
				break;
			}
		}
		this.mSpriteName = mEmojName;
		if (sprite != null)
		{
			this.mIconImage.sprite = sprite;
		}
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.mItemButton.onClick.AddListener(new UnityAction(this.OnItemClicked));
	}

	private void OnDisable()
	{
		// Removal works with a new UnityAction because delegates with the same target and method
		// compare equal.
		this.mItemButton.onClick.RemoveListener(new UnityAction(this.OnItemClicked));
	}

	private void OnItemClicked()
	{
		if (this.mFather != null)
		{
			this.mFather.OnClickEmotionItem(base.gameObject, this.mSpriteName);
		}
	}

	private void OnDestroy()
	{
		this.mIconImage = null;
		this.mItemButton = null;
	}
}
