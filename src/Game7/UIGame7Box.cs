/*
 * A modal message box. Opening it sets the title and body text, shows the object and wires its
 * four buttons to a new ClickHandler that holds the caller's OK callback. Every button plays the
 * same click sound and hides the box, and only OK then runs the callback. Listeners are cleared
 * before each rewiring and on hiding, so handlers from earlier opens never fire. OpenBox and
 * ShowBox behave alike, as do HideBox and CloseBox.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7Box : MonoBehaviour
	{
		public delegate void OnClick();

		/// <summary>
		/// Holds one open call's callback and box, and each open makes a new instance, so each
		/// callback stays tied to the open that supplied it.
		/// </summary>
		private sealed class ClickHandler
		{
			internal OnClick okEvent;

			internal UIGame7Box box;

			internal void OnOk()
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
				box.gameObject.SetActive(false);
				// The box is already hidden here, so a callback that opens the box again leaves it
				// visible; a null callback is allowed and skipped.
				if (okEvent != null)
				{
					okEvent();
				}
			}

			internal void OnClose()
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
				box.gameObject.SetActive(false);
			}

			internal void OnCancel()
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
				box.gameObject.SetActive(false);
			}

			internal void OnBackground()
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
				box.gameObject.SetActive(false);
			}
		}

		[SerializeField]
		private Text mTitleText;

		[SerializeField]
		private Text mContenText;

		[SerializeField]
		private Button mButtonOk;

		[SerializeField]
		private Button mBuutonCancle;

		[SerializeField]
		private Button mBkgClick;

		[SerializeField]
		private Button mButtonClose;

		/// <summary>
		/// Reads activeSelf, so it stays true while a parent is inactive even though the box is
		/// then not visible on screen; GetIsOpen returns the same.
		/// </summary>
		public bool IsOpen
		{
			get
			{
				return base.gameObject.activeSelf;
			}
		}

		public void OpenBox(string title, string content, OnClick okEvent)
		{
			ClickHandler handler = new ClickHandler();
			handler.okEvent = okEvent;
			handler.box = this;
			base.gameObject.SetActive(true);
			mTitleText.text = title;
			mContenText.text = content;
			// RemoveAllListeners clears listeners added from code, not ones set in the inspector;
			// without this step each open would add another handler, and one OK click would run
			// every earlier callback too.
			mButtonOk.onClick.RemoveAllListeners();
			mBuutonCancle.onClick.RemoveAllListeners();
			mBkgClick.onClick.RemoveAllListeners();
			mButtonClose.onClick.RemoveAllListeners();
			mButtonOk.onClick.AddListener(handler.OnOk);
			mBuutonCancle.onClick.AddListener(handler.OnCancel);
			mBkgClick.onClick.AddListener(handler.OnBackground);
			mButtonClose.onClick.AddListener(handler.OnClose);
		}

		public void HideBox()
		{
			base.gameObject.SetActive(false);
			mButtonOk.onClick.RemoveAllListeners();
			mBuutonCancle.onClick.RemoveAllListeners();
			mBkgClick.onClick.RemoveAllListeners();
			mButtonClose.onClick.RemoveAllListeners();
		}

		public void ShowBox(string title, string content, OnClick okEvent)
		{
			ClickHandler handler = new ClickHandler();
			handler.okEvent = okEvent;
			handler.box = this;
			base.gameObject.SetActive(true);
			mTitleText.text = title;
			mContenText.text = content;
			mButtonOk.onClick.RemoveAllListeners();
			mBuutonCancle.onClick.RemoveAllListeners();
			mBkgClick.onClick.RemoveAllListeners();
			mButtonClose.onClick.RemoveAllListeners();
			mButtonOk.onClick.AddListener(handler.OnOk);
			mBuutonCancle.onClick.AddListener(handler.OnCancel);
			mBkgClick.onClick.AddListener(handler.OnBackground);
			mButtonClose.onClick.AddListener(handler.OnClose);
		}

		private void OnDestroy()
		{
			mTitleText = null;
			mContenText = null;
			mButtonOk = null;
			mBuutonCancle = null;
			mBkgClick = null;
			mButtonClose = null;
		}

		public void CloseBox()
		{
			base.gameObject.SetActive(false);
			mButtonOk.onClick.RemoveAllListeners();
			mBuutonCancle.onClick.RemoveAllListeners();
			mBkgClick.onClick.RemoveAllListeners();
			mButtonClose.onClick.RemoveAllListeners();
		}

		private void Start()
		{
		}

		public bool GetIsOpen()
		{
			return base.gameObject.activeSelf;
		}
	}
}
