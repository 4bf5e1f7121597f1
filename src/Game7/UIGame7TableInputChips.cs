/*
 * Numeric keypad panel that builds a whole number digit by digit, shows it formatted, and hands it
 * to onInputOk when confirmed, or passes 0 to onInputClose when dismissed. Init must run once to
 * wire the buttons, and OpenPage clears the value before each use. Every button plays the same
 * click sound before acting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7TableInputChips : MonoBehaviour
	{
		public delegate void InputOk_Delegate(long num);

		public InputOk_Delegate onInputOk;

		public InputOk_Delegate onInputClose;

		[SerializeField]
		private Button mCloseBtn;

		[SerializeField]
		private Button mOkBtn;

		[SerializeField]
		private Button mDeleteBtn;

		[SerializeField]
		private Button[] mNumberButton;

		[SerializeField]
		private Text mNumText;

		private long mNowNum;

		private void HandOKEvent()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
			// Only a positive amount is accepted and hides the panel; zero leaves the panel open
			// and shows a localized error tip for 2 seconds.
			if (mNowNum > 0)
			{
				base.gameObject.SetActive(value: false);
				if (onInputOk != null)
				{
					onInputOk(mNowNum);
				}
			}
			else
			{
				UIGame7Root.Instance.ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_INPUT_ERROR), 2f);
			}
		}

		private void HandCloseEvent()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
			base.gameObject.SetActive(value: false);
			if (onInputClose != null)
			{
				onInputClose(0L);
			}
		}

		private void HandDeleteEvent()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
			// Integer division drops the last digit, so 1234 becomes 123; at 0 the value stays 0.
			mNowNum /= 10;
			SetNumShow();
		}

		private void HandNumberEvent(GameObject go, PointerEventData eventData)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
			// The cap checks the length of the displayed text rather than the number's digit
			// count.
			if (mNumText.text.Length < 18)
			{
				// The digit comes from the button's GameObject name, so each number button must be
				// named as its digit; with 12 entered, pressing "7" gives 12 * 10 + 7 = 127.
				int num = int.Parse(go.name);
				mNowNum = mNowNum * 10 + num;
				SetNumShow();
			}
		}

		public void Init()
		{
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
			}
			mCloseBtn.onClick.AddListener(HandCloseEvent);
			mOkBtn.onClick.AddListener(HandOKEvent);
			mDeleteBtn.onClick.AddListener(HandDeleteEvent);
			mNumText.text = string.Empty;
		}

		private void OnDestroy()
		{
			mCloseBtn.onClick.RemoveAllListeners();
			mOkBtn.onClick.RemoveAllListeners();
			mDeleteBtn.onClick.RemoveAllListeners();
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick = null;
			}
			onInputOk = null;
			onInputClose = null;
			mCloseBtn = null;
			mOkBtn = null;
			mDeleteBtn = null;
			mNumberButton = null;
			mNumText = null;
		}

		public void OpenPage()
		{
			mNowNum = 0L;
			SetNumShow();
		}

		private void SetNumShow()
		{
			// Zero is shown as blank, so a cleared or fully deleted entry shows nothing instead of
			// a formatted zero.
			if (mNowNum == 0)
			{
				mNumText.text = string.Empty;
			}
			else
			{
				mNumText.text = MoneyFormat.Format(mNowNum);
			}
		}
	}
}
