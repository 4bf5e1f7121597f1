/*
 * Drives a profile page that shows the account's head icon and name, lets the user pick a new head
 * from a grid, rename the account and change the password. OnOpen registers for global event 3 and
 * builds the grid through UpdateHeadImg, which reads the icon index from the login manager's
 * account info. OnReceiveWelfare rereads that info to refresh the head and name. Grid clicks come
 * back through OnClickHeadItemButton, which sends the chosen index to the lobby manager; rename
 * and password requests go there too. OnClickBackButton removes the event listener and closes the
 * page.
 */
using ClientProto;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIProfilePage : MonoBehaviour
{
	[SerializeField]
	private Button mBackButton;

	[SerializeField]
	private Button mEditButton;

	[SerializeField]
	private Button mSubmitButton;

	[SerializeField]
	private InputField mOldPasswordInputField;

	[SerializeField]
	private InputField mNewPasswordInputField;

	[SerializeField]
	private InputField mConfirmPasswordInputField;

	[SerializeField]
	private Image mHeadImage;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private GameObject mRootObject;

	[SerializeField]
	private GameObject mHeadItemPrefab;

	[SerializeField]
	private InputField mNameInputField;

	private void Start()
	{
	}

	/// <summary>
	/// Button and input listeners exist only while the component is enabled; OnDisable removes the
	/// same handlers, so re-enabling does not attach them twice.
	/// </summary>
	private void OnEnable()
	{
		this.mBackButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickBackButton));
		this.mEditButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickEditButton));
		this.mSubmitButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickSubmitButton));
		this.mNameInputField.onEndEdit.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnEditNameFinish));
	}

	private void OnDisable()
	{
		this.mBackButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickBackButton));
		this.mEditButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickEditButton));
		this.mSubmitButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickSubmitButton));
		this.mNameInputField.onEndEdit.RemoveListener(new UnityEngine.Events.UnityAction<string>(this.OnEditNameFinish));
	}

	/// <summary>
	/// The global listener added here is removed in OnClickBackButton.
	/// </summary>
	public void OnOpen()
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(3, new GlobalEventHandler(this.OnReceiveWelfare));
		this.UpdateHeadImg();
		AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountInfo != null)
		{
			this.mNameInputField.text = accountInfo.name;
		}
	}

	private void OnDestroy()
	{
		this.mBackButton = null;
		this.mEditButton = null;
		this.mSubmitButton = null;
		this.mOldPasswordInputField = null;
		this.mNewPasswordInputField = null;
		this.mConfirmPasswordInputField = null;
		this.mRootObject = null;
		this.mHeadItemPrefab = null;
		this.mHeadImage = null;
		this.mNameText = null;
		this.mNameInputField = null;
	}

	/// <summary>
	/// Works out the current head index and shows its sprite, then rebuilds the selection grid with
	/// one item per sprite from UIManager.GetAllHeadSprites, marking the item whose index matches.
	/// </summary>
	private void UpdateHeadImg()
	{
		int num = 0;
		AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountInfo != null)
		{
			string icon = accountInfo.icon;
			// A null or empty icon string means head 0; otherwise the string is read as a decimal
			// index, so "4" selects sprite 4.
			if (icon == null || (icon != null && icon.Length == 0))
			{
				num = 0;
			}
			else
			{
				num = int.Parse(icon);
			}
		}
		Sprite imageSpriteByIndex = UIManager.GetHeadSprite(num);
		// If there is no sprite for the index, the image keeps whatever sprite it had before.
		if (imageSpriteByIndex != null)
		{
			this.mHeadImage.sprite = imageSpriteByIndex;
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"MyHead:",
			imageSpriteByIndex,
			":",
			this.mHeadImage.sprite
		}));
		UnityEngine.Debug.Log("MyheadTexure:" + this.mHeadImage.sprite.texture);
		UnityEngine.Debug.Log("MyheadTexure2:" + this.mHeadImage.sprite.texture.name);
		Sprite[] heads = UIManager.GetAllHeadSprites();
		// Each call instantiates a fresh item for every head sprite under mRootObject. Items from
		// an earlier call are destroyed first, so repeated calls do not add more children.
		for (int j = this.mRootObject.transform.childCount - 1; j >= 0; j--)
		{
			GameObject child = this.mRootObject.transform.GetChild(j).gameObject;
			// The template is skipped so that it stays available for the Instantiate calls below.
			if (child != this.mHeadItemPrefab)
			{
				UnityEngine.Object.Destroy(child);
			}
		}
		for (int i = 0; i < heads.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.mHeadItemPrefab);
			if (gameObject != null)
			{
				gameObject.SetActive(true);
				// SetParent keeps world position by default, so local scale and position are reset
				// afterwards to place the item in the grid's own space.
				gameObject.transform.SetParent(this.mRootObject.transform);
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.localPosition = Vector3.zero;
				UIProfilePageItem component = gameObject.GetComponent<UIProfilePageItem>();
				if (component != null)
				{
					// The item's ID is its index in the sprite array, the same number stored as
					// the account's icon string, so a click can report it back directly.
					component.init(heads[i], i, new UIProfilePageItem.onHeadItemHandler(this.OnClickHeadItemButton));
					// For example, with icon "2" only the third item is drawn as selected and all
					// the others are drawn as normal.
					if (num == i)
					{
						component.markIconSelectedState();
					}
					else
					{
						component.markIconNormalState();
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets every child of the grid to the normal look, then selects the clicked item and asks
	/// the lobby manager to change the icon to that item's index as a string, so item 5 sends "5".
	/// </summary>
	private void OnClickHeadItemButton(UIProfilePageItem item)
	{
		for (int i = 0; i < this.mRootObject.transform.childCount; i++)
		{
			this.mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().markIconNormalState();
		}
		item.markIconSelectedState();
		MonoSingleton<LobbyManager>.GetInstance().RequestChangeIcon(item.getItemID().ToString());
	}

	/// <summary>
	/// Handler for global event 3. It rereads the account info and refreshes the name field and
	/// head sprite, using the same icon rule as UpdateHeadImg; the grid's selection marks are not
	/// rebuilt here.
	/// </summary>
	private void OnReceiveWelfare(int index, object data)
	{
		int num = 0;
		AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountInfo != null)
		{
			string icon = accountInfo.icon;
			if (icon == null || (icon != null && icon.Length == 0))
			{
				num = 0;
			}
			else
			{
				num = int.Parse(icon);
			}
			this.mNameInputField.text = accountInfo.name;
		}
		Sprite imageSpriteByIndex = UIManager.GetHeadSprite(num);
		// The mHeadImage check covers the case where OnDestroy has already cleared the field.
		if (imageSpriteByIndex != null && this.mHeadImage != null)
		{
			this.mHeadImage.sprite = imageSpriteByIndex;
		}
	}

	private void OnClickBackButton()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundDefine.SHOT_BUTTON_CLICK);
		UnityEngine.Debug.Log("关闭用户详情");
		// GetInstanceWithoutCreate is used so that unregistering does not create a notifier when
		// none exists.
		if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(3, new GlobalEventHandler(this.OnReceiveWelfare));
		}
		UIManager.ClosePage(UIManager.GetProfilePagePath());
	}

	/// <summary>
	/// Unlocks the name field for typing; OnEditNameFinish locks it again once editing ends.
	/// </summary>
	private void OnClickEditButton()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundDefine.SHOT_SHORT_COMMON);
		UnityEngine.Debug.Log("编辑用户名");
		this.mNameInputField.interactable = true;
		this.mNameInputField.readOnly = false;
	}

	/// <summary>
	/// Checks run in a fixed order: old password, new password and confirmation must each be
	/// non-empty, then the confirmation must equal the new password. Only when all four checks pass
	/// is the update sent.
	/// </summary>
	private void OnClickSubmitButton()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundDefine.SHOT_SHORT_COMMON);
		UnityEngine.Debug.Log("提交密码修改");
		string text = string.Empty;
		if (this.mOldPasswordInputField.text != null && this.mOldPasswordInputField.text.Length > 0)
		{
			if (this.mNewPasswordInputField.text != null && this.mNewPasswordInputField.text.Length > 0)
			{
				if (this.mConfirmPasswordInputField.text != null && this.mConfirmPasswordInputField.text.Length > 0)
				{
					if (this.mConfirmPasswordInputField.text.Equals(this.mNewPasswordInputField.text))
					{
						MonoSingleton<LobbyManager>.GetInstance().UpdatePassword(this.mOldPasswordInputField.text, this.mNewPasswordInputField.text);
						return;
					}
					text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_OLD_AND_NEW);
				}
				else
				{
					text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_CONFIRMPASS);
				}
			}
			else
			{
				text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_NEWPASS);
			}
		}
		else
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_OLDPASS);
		}
		// Every failed check ends here and shows the message of the first check that failed in the
		// tips page.
		GameObject page = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
		if (page != null)
		{
			UITipsPage component = page.GetComponent<UITipsPage>();
			if (component != null)
			{
				component.OpenTipsPage(text, 1f);
			}
		}
	}

	/// <summary>
	/// Runs from the name field's onEndEdit. It locks the field again and sends the field's current
	/// text as the requested new name.
	/// </summary>
	private void OnEditNameFinish(string name)
	{
		this.mNameInputField.interactable = false;
		this.mNameInputField.readOnly = true;
		MonoSingleton<LobbyManager>.GetInstance().RequestRename(this.mNameInputField.text);
	}
}
