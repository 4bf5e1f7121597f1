/*
 * Slides a top tip banner holding a message onto the screen and back off, with close and new-table
 * buttons. Show sets the text and moves the root image down to local y 278. Either button plays a
 * sound and moves it back up to y 368. Only when that tween completes does the page close; for new
 * table, the seat is also reset and a quick start is requested in the current room type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PointGame
{
	public class UIPointTopTipsPage : MonoBehaviour
	{
		private void Start()
		{
		}

		/// <summary>
		/// Listeners are added on each enable and removed on disable, so toggling the page does not
		/// stack handlers.
		/// </summary>
		private void OnEnable()
		{
			this.mNewTableButton.onClick.AddListener(new UnityAction(this.OnNewTableButtonClick));
			this.mCloseButton.onClick.AddListener(new UnityAction(this.OnCloseButtonClick));
		}

		private void OnDisable()
		{
			this.mNewTableButton.onClick.RemoveListener(new UnityAction(this.OnNewTableButtonClick));
			this.mCloseButton.onClick.RemoveListener(new UnityAction(this.OnCloseButtonClick));
		}

		public void Show(string content)
		{
			this.mContentText.text = content;
			// The move waits 0.1 s, then takes 0.4 s.
			Tweener tweener = this.mRootImage.rectTransform.DOLocalMoveY(278f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.Linear);
			tweener.OnComplete(new TweenCallback(UIPointTopTipsPage.OnShowFinished));
		}

		private void OnDestroy()
		{
			this.mNewTableButton = null;
			this.mCloseButton = null;
			this.mContentText = null;
			this.mRootImage = null;
		}

		private static void OnNewTableTipsHidden()
		{
			// The seat is set to -1 before the quick start request, which reuses the room type of
			// the room already entered.
			MonoSingleton<LobbyManager>.GetInstance().SetSelfChair(-1);
			MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart("5", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.roomtype, -1, -1);
			UGUIHelper.ClosePage(MonoSingleton<UGUIHelper>.GetInstance().TopTipPagePrefab);
		}

		private void OnCloseButtonClick()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
			Tweener tweener = this.mRootImage.rectTransform.DOLocalMoveY(368f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.Linear);
			tweener.OnComplete(new TweenCallback(UIPointTopTipsPage.OnCloseTipsHidden));
		}

		private static void OnCloseTipsHidden()
		{
			UGUIHelper.ClosePage(MonoSingleton<UGUIHelper>.GetInstance().TopTipPagePrefab);
		}

		private static void OnShowFinished()
		{
		}

		private void OnNewTableButtonClick()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
			Tweener tweener = this.mRootImage.rectTransform.DOLocalMoveY(368f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.Linear);
			tweener.OnComplete(new TweenCallback(UIPointTopTipsPage.OnNewTableTipsHidden));
		}

		[SerializeField]
		private Button mNewTableButton;

		[SerializeField]
		private Button mCloseButton;

		[SerializeField]
		private Text mContentText;

		[SerializeField]
		private Image mRootImage;
	}
}
