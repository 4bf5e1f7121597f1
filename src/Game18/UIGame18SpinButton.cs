/*
 * Drives a spin button that tells a short press from a long hold. OnPointerDown starts a timer.
 * Update checks it every frame, and once the hold reaches GameConfig.LongPressTime it flips the
 * click status and passes it to the root's SetAutoSpin. OnPointerUp calls Spin only when no long
 * hold was used up. The button status picks which captions and images show, and the click status
 * picks which bottom caption of each pair is used. Until Init runs, the root is null, so presses
 * reach no root and the captions keep their built-in English defaults.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game18;

internal sealed class UIGame18SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	internal enum EnButtonStatus
	{
		None,
		Defalut,
		StopScroll,
		StopSettlement,
		CanNotClick
	}

	/// <summary>
	/// SortStatus is member 0, which the caption code tests with != 0; LongStatus is entered and
	/// left by long holds.
	/// </summary>
	internal enum EnClickStatus
	{
		SortStatus,
		LongStatus
	}

	[SerializeField]
	private Image m_ButtonClickImage;

	[SerializeField]
	private Image m_ButtonMaskImage;

	[SerializeField]
	private Text m_TopDesText;

	[SerializeField]
	private Text m_BotDesText;

	private string _spinTopDes = "SPIN";

	private string _stopTopDes = "STOP";

	private string _spinBotSortDes = "HOLD TO START AUTO SPIN";

	private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";

	private string _stopBotSortDes = "HOLD TO START AUTO SPIN";

	private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

	private UIGame18Root _game17Root;

	private EnButtonStatus _enButtonStatus;

	private EnClickStatus _enClickStatus;

	/// <summary>
	/// A value of -1 means no press is in progress, and Update compares against exactly -1f.
	/// </summary>
	private float _clickStartTime = -1f;

	/// <summary>
	/// Set to exactly LongPressTime when a hold toggles, so OnPointerUp can see that the press was
	/// used up.
	/// </summary>
	private float _clickDuringTime = -1f;

	internal EnButtonStatus ButtonStatus
	{
		get
		{
			return _enButtonStatus;
		}
	}

	internal EnClickStatus ClickStatus
	{
		get
		{
			return _enClickStatus;
		}
	}

	internal void Init(UIGame18Root bootcampRoot)
	{
		_game17Root = bootcampRoot;
		_spinTopDes = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_BUTTON_SPIN);
		_spinBotSortDes = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_BUTTON_SPIN_SORT);
		_spinBotLongDes = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_BUTTON_SPIN_LONG);
		_stopTopDes = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_BUTTON_STOP);
		_stopBotSortDes = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_BUTTON_STOP_SORT);
		_stopBotLongDes = MonoSingleton<LocManager>.GetInstance().GetText(FiveDragonTextId.KEY_GAME17_BUTTON_STOP_LONG);
		// The click status is set before the redraw so the bottom caption uses the short-press
		// text. The status starts at None, so the first Init always redraws.
		_enClickStatus = EnClickStatus.SortStatus;
		SetButtonStatus(EnButtonStatus.Defalut);
	}

	private void Update()
	{
		if (_clickStartTime != -1f)
		{
			// Example: if the press began at 3.0 s and LongPressTime were 1.0 s, the toggle fires
			// on the first frame at or after 4.0 s.
			_clickDuringTime = Time.time - _clickStartTime;
			if (_clickDuringTime >= GameConfig.LongPressTime)
			{
				// Clearing the start time makes the toggle fire once per hold, not every later
				// frame.
				_clickStartTime = -1f;
				_clickDuringTime = GameConfig.LongPressTime;
				ToggleAutoSpin();
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// A locked button never starts the hold timer, and OnPointerUp does not fire
		// OnSpinClick for that press.
		if (_enButtonStatus == EnButtonStatus.CanNotClick)
		{
			Debug.Log(SharedKeys.FormatLog(4, "on point down  but can't do"));
		}
		else
		{
			_clickStartTime = Time.time;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		_clickStartTime = -1f;
		// A hold that already toggled ends without a spin. Resetting the duration lets the next
		// short press spin.
		if (_clickDuringTime >= GameConfig.LongPressTime)
		{
			_clickDuringTime = -1f;
		}
		else if (_enButtonStatus != EnButtonStatus.CanNotClick)
		{
			OnSpinClick();
		}
	}

	/// <summary>
	/// Flips the click status, redraws the current status so the captions follow, and then tells
	/// the root.
	/// </summary>
	private void ToggleAutoSpin()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(TelriVexSoundId.TELRIVEX_CLICK_SPIN));
		if (_enClickStatus == EnClickStatus.SortStatus)
		{
			_enClickStatus = EnClickStatus.LongStatus;
		}
		else
		{
			_enClickStatus = EnClickStatus.SortStatus;
		}
		RefreshButtonStatus();
		if (_game17Root != null)
		{
			_game17Root.SetAutoSpin(_enClickStatus);
		}
	}

	private void RefreshButtonStatus()
	{
		EnButtonStatus status = _enButtonStatus;
		// SetButtonStatus returns early on an unchanged status, so None forces the redraw.
		_enButtonStatus = EnButtonStatus.None;
		SetButtonStatus(status);
	}

	internal void SetClickStatus(EnClickStatus enstatus)
	{
		if (_enClickStatus == enstatus)
		{
			return;
		}
		_enClickStatus = enstatus;
		// The current status is re-applied so the captions match the new click status.
		RefreshButtonStatus();
	}

	internal void ResetCanNotClick()
	{
		if (_enButtonStatus == EnButtonStatus.CanNotClick)
		{
			// The field is set directly after drawing the spin look, and any status other than
			// CanNotClick is left as is.
			ShowSpinState();
			_enButtonStatus = EnButtonStatus.Defalut;
		}
	}

	private void OnSpinClick()
	{
		// A short press does not spin only while auto spin is on and the button is in Defalut. In
		// the stop states it still calls Spin.
		if (_enClickStatus != EnClickStatus.LongStatus || _enButtonStatus != EnButtonStatus.Defalut)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(TelriVexSoundId.TELRIVEX_CLICK_SPIN));
			if (_game17Root != null)
			{
				_game17Root.Spin();
			}
		}
	}

	internal void SetButtonStatus(EnButtonStatus enstatus)
	{
		if (_enButtonStatus == enstatus)
		{
			return;
		}
		_enButtonStatus = enstatus;
		switch (_enButtonStatus)
		{
		case EnButtonStatus.Defalut:
			ShowSpinState();
			break;
		case EnButtonStatus.StopScroll:
		case EnButtonStatus.StopSettlement:
			ShowStopState();
			break;
		case EnButtonStatus.CanNotClick:
			ShowDisabledState();
			break;
		default:
			ShowSpinState();
			break;
		}
	}

	private void ShowSpinState()
	{
		if (m_TopDesText != null)
		{
			m_TopDesText.text = _spinTopDes;
		}
		if (m_BotDesText != null)
		{
			// A nonzero click status is LongStatus, which selects the long caption.
			m_BotDesText.text = ((_enClickStatus != 0) ? _spinBotLongDes : _spinBotSortDes);
		}
		if (m_ButtonClickImage != null)
		{
			m_ButtonClickImage.enabled = false;
		}
		if (m_ButtonMaskImage != null)
		{
			m_ButtonMaskImage.enabled = false;
		}
	}

	private void ShowStopState()
	{
		if (m_TopDesText != null)
		{
			m_TopDesText.text = _stopTopDes;
		}
		if (m_BotDesText != null)
		{
			m_BotDesText.text = ((_enClickStatus != 0) ? _stopBotLongDes : _stopBotSortDes);
		}
		if (m_ButtonClickImage != null)
		{
			m_ButtonClickImage.enabled = true;
		}
		if (m_ButtonMaskImage != null)
		{
			m_ButtonMaskImage.enabled = false;
		}
	}

	private void ShowDisabledState()
	{
		if (m_TopDesText != null)
		{
			m_TopDesText.text = _spinTopDes;
		}
		if (m_BotDesText != null)
		{
			m_BotDesText.text = ((_enClickStatus != 0) ? _spinBotLongDes : _spinBotSortDes);
		}
		if (m_ButtonClickImage != null)
		{
			m_ButtonClickImage.enabled = false;
		}
		if (m_ButtonMaskImage != null)
		{
			// The locked look keeps the spin captions and only adds the mask image.
			m_ButtonMaskImage.enabled = true;
		}
	}
}
