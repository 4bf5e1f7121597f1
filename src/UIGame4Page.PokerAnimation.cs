/*
 * A player profile popup. Show fills the head icon, name and chips from a room member and then
 * slides the panel in. The direction depends on whether the GameObject's name ends in "h". Hide
 * slides it out the same way and closes the page through UIManager only after that tween finishes.
 * Both the close button and the background mask lead to Hide.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIGame4ProfilePage : MonoBehaviour
{
	[SerializeField]
	private Image mRootImage;

	[SerializeField]
	private Button mCloseButton;

	[SerializeField]
	private Button mCloseMask;

	[SerializeField]
	private Image mHeadIconImage;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Text mChips;

	[SerializeField]
	private Text mChipsAll;

	public void Show(ClientProto.RoomMember member)
	{
		int num = 0;
		// A null or empty icon means head sprite 0. Any other value goes through int.Parse, which
		// throws on non-numeric text.
		if (member.icon == null || (member.icon != null && member.icon.Length == 0))
		{
			num = 0;
		}
		else
		{
			num = int.Parse(member.icon);
		}
		this.mHeadIconImage.sprite = UIManager.GetHeadSprite(num);
		// The total is shown only on the local player's own profile, as account coin minus the
		// chips at the table. For example, coin 5000 and jetton 1200 shows the prefix followed by
		// 3800.
		if (member.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
		{
			this.mChipsAll.gameObject.SetActive(true);
			this.mChipsAll.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_PROFILE_ALLMONEY_PRE) + MoneyFormat.Format(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - member.jetton);
		}
		else
		{
			this.mChipsAll.gameObject.SetActive(false);
		}
		this.mChips.text = MoneyFormat.Format(member.jetton);
		this.mNameText.text = member.name;
		// The layout variant comes from the object name, compared case-insensitively.
		if (base.gameObject.name.ToLower().EndsWith("h"))
		{
			// The horizontal variant slides in to 418; Hide slides it out to 718.
			this.mRootImage.rectTransform.DOAnchorPosX(418f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
			});
		}
		else
		{
			// The vertical variant rises to Y 0 after a 0.1 s delay.
			this.mRootImage.rectTransform.DOAnchorPosY(0f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
			});
		}
	}

	public void Hide()
	{
		if (base.gameObject.name.ToLower().EndsWith("h"))
		{
			this.mRootImage.rectTransform.DOAnchorPosX(718f, 0.4f, false).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				UIManager.ClosePage(UIManager.GetGame4ProfilePagePath());
			});
		}
		else
		{
			// The vertical variant drops to -888 before the page is closed.
			this.mRootImage.rectTransform.DOAnchorPosY(-888f, 0.4f, false).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				UIManager.ClosePage(UIManager.GetGame4ProfilePagePath());
			});
		}
	}

	private void OnCloseClicked()
	{
		// The sound plays first, then the slide-out starts; the page stays open until Hide's tween
		// completes.
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
		this.Hide();
	}

	private void OnEnable()
	{
		this.mCloseMask.onClick.AddListener(new UnityAction(this.OnCloseClicked));
		this.mCloseButton.onClick.AddListener(new UnityAction(this.OnCloseClicked));
	}

	private void OnDisable()
	{
		this.mCloseMask.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
		this.mCloseButton.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.mCloseMask = null;
		this.mRootImage = null;
		this.mCloseButton = null;
		this.mHeadIconImage = null;
		this.mNameText = null;
		this.mChips = null;
	}
}
