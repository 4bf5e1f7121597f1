/*
 * Represents one selectable head icon in the profile page's grid. init stores its sprite, index
 * and click callback, and the two mark methods switch between a plain icon and a masked icon with
 * a marker. A button click passes the item itself back to the callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIProfilePageItem : MonoBehaviour
{
	public UIProfilePageItem.onHeadItemHandler onHeadItemEvent;

	[SerializeField]
	private Button mHeadItemButton;

	[SerializeField]
	private Image mIconImage;

	[SerializeField]
	private Image mIconMaskImage;

	[SerializeField]
	private Image mMarkImage;

	/// <summary>
	/// Index of this head in the sprite array, set by init and reported back as the icon choice.
	/// </summary>
	private int mID;

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.mHeadItemButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickHeadItemButton));
	}

	private void OnDisable()
	{
		this.mHeadItemButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickHeadItemButton));
	}

	private void OnDestroy()
	{
		this.mHeadItemButton = null;
		this.mIconImage = null;
		this.mIconMaskImage = null;
		this.mMarkImage = null;
		this.onHeadItemEvent = null;
	}

	/// <summary>
	/// The callback stays null until this is called, and until then a click only plays the sound.
	/// </summary>
	public void init(Sprite sp, int id, UIProfilePageItem.onHeadItemHandler itemHandler)
	{
		this.onHeadItemEvent = itemHandler;
		this.mID = id;
		this.mIconImage.sprite = sp;
		this.mIconMaskImage.sprite = sp;
	}

	public int getItemID()
	{
		return this.mID;
	}

	/// <summary>
	/// In either state exactly one of the two icon images is active; the selected state also shows
	/// the marker image.
	/// </summary>
	public void markIconNormalState()
	{
		this.mIconImage.gameObject.SetActive(true);
		this.mIconMaskImage.gameObject.SetActive(false);
		this.mMarkImage.gameObject.SetActive(false);
	}

	public void markIconSelectedState()
	{
		this.mIconImage.gameObject.SetActive(false);
		this.mIconMaskImage.gameObject.SetActive(true);
		this.mMarkImage.gameObject.SetActive(true);
	}

	private void OnClickHeadItemButton()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundDefine.SHOT_SHORT_COMMON);
		if (this.onHeadItemEvent != null)
		{
			this.onHeadItemEvent(this);
		}
	}

	public delegate void onHeadItemHandler(UIProfilePageItem item);
}
