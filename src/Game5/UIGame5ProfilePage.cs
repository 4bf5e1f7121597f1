/*
 * Shows a slide-in profile panel for one room member: head icon, name, chips at the table and, for
 * the local account only, the chips held outside the table. SetData fills the fields and slides
 * the root panel to local x 418. Out slides it back to x 718 and closes the page through
 * UIManager. The close button and the background mask both lead to the same close handler.
 */
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game5
{
	public class UIGame5ProfilePage : MonoBehaviour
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

		private void OnCloseButtonClick()
		{
			// Plays the close sound before the slide-out starts.
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
			Out();
		}

		public void Out()
		{
			TweenCallback value = delegate
			{
				UIManager.ClosePage(UIManager.Game5ProfilePage);
			};
			// The page is closed only after the 0.3 s slide-out finishes, so the panel stays
			// visible while it moves.
			mRootImage.rectTransform.DOLocalMoveX(718f, 0.3f).SetEase(Ease.OutQuad).OnComplete(value);
		}

		public void SetData(RoomMember mMyselfRoomMember)
		{
			int iconBuyIndex = 0;
			// A null or empty icon string falls back to head index 0; any other value must parse
			// as an integer.
			if (mMyselfRoomMember.icon == null || (mMyselfRoomMember.icon != null && mMyselfRoomMember.icon.Length == 0))
			{
				iconBuyIndex = 0;
			}
			else
			{
				iconBuyIndex = int.Parse(mMyselfRoomMember.icon);
			}
			mHeadIconImage.sprite = UIManager.GetHeadSprite(iconBuyIndex);
			// Only the local account sees the extra chip row. For example, coin 5000 and jetton
			// 1200 shows 3800.
			if (mMyselfRoomMember.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
			{
				mChipsAll.transform.parent.gameObject.SetActive(true);
				mChipsAll.text = MoneyFormat.Format(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - mMyselfRoomMember.jetton);
				FitTextWidth(mChipsAll);
			}
			else
			{
				mChipsAll.transform.parent.gameObject.SetActive(false);
			}
			mChips.text = MoneyFormat.Format(mMyselfRoomMember.jetton);
			FitTextWidth(mChips);
			mNameText.text = mMyselfRoomMember.name;
			// Starts the slide-in 0.1 s after the call.
			mRootImage.rectTransform.DOLocalMoveX(418f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
				});
		}

		private void Start()
		{
		}

		private void OnDestroy()
		{
			mCloseMask = null;
			mRootImage = null;
			mCloseButton = null;
			mHeadIconImage = null;
			mNameText = null;
			mChips = null;
		}

		private void OnEnable()
		{
			// Listeners are added on enable and removed on disable, so enabling the panel again
			// does not register the handler twice.
			mCloseMask.onClick.AddListener(OnCloseButtonClick);
			mCloseButton.onClick.AddListener(OnCloseButtonClick);
		}

		private void OnDisable()
		{
			mCloseMask.onClick.RemoveListener(OnCloseButtonClick);
			mCloseButton.onClick.RemoveListener(OnCloseButtonClick);
		}

		/// <summary>
		/// Widens the text and its sibling "bkg" to the text's preferred width plus a 44 px margin.
		/// Widths up to 66 keep 66 for the text and 100 for the background. For example, a
		/// preferred width of 80 gives 125 and 124. The parent must have children named "bkg" and
		/// "Image".
		/// </summary>
		private void FitTextWidth(Text msg)
		{
			if (msg.preferredWidth > 66f)
			{
				msg.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + msg.preferredWidth + 1f, msg.GetComponent<RectTransform>().sizeDelta.y);
				msg.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(44f + msg.preferredWidth, msg.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
			}
			else
			{
				msg.GetComponent<RectTransform>().sizeDelta = new Vector2(66f, msg.GetComponent<RectTransform>().sizeDelta.y);
				msg.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(100f, msg.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
			}
		}
	}
}
