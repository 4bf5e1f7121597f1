/*
 * A numeric keypad overlay that builds a non-negative long from digit presses and hands it to a
 * listener. Init wires the buttons and must run once before use. Each digit appends to mNowNum,
 * delete drops the last digit, and OK hides the overlay before passing the value to onInputOk. The
 * take-coin page calls Init from its Start, resets the value each time it shows the overlay, and
 * clamps whatever comes back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITakeCoinInputNumPage : MonoBehaviour
{
	public delegate void OnInputOk(long num);

	/// <summary>
	/// Invoked by HandleOkEvent with the entered number; if left null, OK only hides the overlay.
	/// </summary>
	public UITakeCoinInputNumPage.OnInputOk onInputOk;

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

	private void Start()
	{
	}

	private void HandleOkEvent()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON);
		base.gameObject.SetActive(false);
		if (this.onInputOk != null)
		{
			this.onInputOk(this.mNowNum);
		}
	}

	private void HandleDeleteEvent()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON);
		// Integer division removes the last digit, e.g. 1234 becomes 123; at 0 it stays 0.
		this.mNowNum /= 10L;
		this.UpdateShowText();
	}

	public void Init()
	{
		for (int i = 0; i < this.mNumberButton.Length; i++)
		{
			// Digit buttons use EventTriggerListener rather than Button.onClick so that the
			// handler receives the pressed GameObject, whose name supplies the digit.
			EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += new EventTriggerListener.VoidDelegate(this.HandleNumButtonEvent);
		}
		this.mCloseBtn.onClick.AddListener(new UnityAction(this.HandleCloseEvent));
		this.mOkBtn.onClick.AddListener(new UnityAction(this.HandleOkEvent));
		this.mDeleteBtn.onClick.AddListener(new UnityAction(this.HandleDeleteEvent));
		this.mNumText.text = string.Empty;
	}

	private void Update()
	{
	}

	private void HandleNumButtonEvent(GameObject obj, PointerEventData pointerData)
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON);
		// The cap is on the length of the displayed, formatted text, not on the digit count of
		// mNowNum.
		if (this.mNumText.text.Length < 18)
		{
			// Each digit button's GameObject name must parse as an integer. That value is
			// appended, e.g. 12 followed by 5 gives 125.
			int num = int.Parse(obj.name);
			this.mNowNum = this.mNowNum * 10L + num;
			this.UpdateShowText();
		}
	}

	private void HandleCloseEvent()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON_BACK);
		base.gameObject.SetActive(false);
	}

	private void UpdateShowText()
	{
		// Zero shows as an empty field rather than as "0".
		if (this.mNowNum == 0L)
		{
			this.mNumText.text = string.Empty;
		}
		else
		{
			this.mNumText.text = MoneyFormat.Format(this.mNowNum);
		}
	}

	public void ResetShowTextToZero()
	{
		this.mNowNum = 0L;
		this.UpdateShowText();
	}
}
