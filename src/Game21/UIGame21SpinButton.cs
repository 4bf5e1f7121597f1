/*
 * Drives a spin button that tells a short tap from a long hold and restyles itself from a button
 * status. Pointer down stamps the press time and swaps to the pressed images. Update measures the
 * hold and, once it reaches GameConfig.LongPressTime, toggles the click status between SortStatus
 * and LongStatus and reports it through onLongClick. Pointer up fires onSortClick only for holds
 * shorter than the threshold. Status changes go through SetStyleStopCanNotClick, which blanks the
 * button and then shows the green spin style, the dimmed spin style or the red stop style, using
 * localized labels loaded by Init or RefreshDes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game21
{
    internal sealed class UIGame21SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UIGame21SpinButton()
        {
        }

        [Header("Image in Button")]
        [SerializeField]
        private Image m_ButtonSpinUpImg;

        [SerializeField]
        private Image m_ButtonSpinDownImg;

        [SerializeField]
        private Image m_ButtonStopUpImg;

        [SerializeField]
        private Image m_ButtonStopDownImg;

        [Header("Text in Button")]
        [SerializeField]
        private Text m_TopDesText;

        [SerializeField]
        private Text m_BotDesText;

        /// <summary>
        /// Current visual state; it starts as None, the enum default, so the first
        /// SetStyleStopCanNotClick call with any other status redraws.
        /// </summary>
        private UIGame21SpinButton.ButtonStatus _enButtonStatus;

        /// <summary>
        /// Tap mode or auto-spin mode; it picks which bottom label is shown and whether a short tap
        /// is reported.
        /// </summary>
        private UIGame21SpinButton.ClickStatus _enClickStatus = UIGame21SpinButton.ClickStatus.SortStatus;

        /// <summary>
        /// English fallbacks, overwritten with localized text by Init and RefreshDes.
        /// </summary>
        private string _spinTopDes = "SPIN";

        private string _stopTopDes = "STOP";

        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";

        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";

        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        [Header("Color")]
        [SerializeField]
        private Color m_BtnUnLimitCol = Color.white;

        /// <summary>
        /// Tint for the spin-up image in the CanNotClick style; its partial alpha makes the image
        /// translucent, and _SetStyleStopDing restores m_BtnUnLimitCol.
        /// </summary>
        [SerializeField]
        private Color m_BtnLimitCol = new Color(1f, 1f, 1f, 0.43137255f);

        [SerializeField]
        private Color m_TextGreenCol = Color.white;

        [SerializeField]
        private Color m_TextGreenShadowCol = Color.white;

        [SerializeField]
        private Color m_TextRedCol = Color.white;

        [SerializeField]
        private Color m_TextRedShadowCol = Color.white;

        /// <summary>
        /// -1 means no press is being timed; otherwise this holds the Time.time of the pointer
        /// down.
        /// </summary>
        private float _clickStartTime = -1f;

        /// <summary>
        /// Length of the current hold in seconds. It is clamped to GameConfig.LongPressTime once a
        /// long press fires and set back to -1 by the release that ends it, so that release is not
        /// also treated as a tap.
        /// </summary>
        private float _clickDuringTime = -1f;

        /// <summary>
        /// Invoked on a release before the long-press threshold, unless ExecuteUpOperate suppresses
        /// it.
        /// </summary>
        internal Action onSortClick;

        /// <summary>
        /// Invoked with the new click status right after a long hold toggles it.
        /// </summary>
        internal Action<UIGame21SpinButton.ClickStatus> onLongClick;

        /// <summary>
        /// Only redraws when the click status really changes. The redraw goes through
        /// SetStyleStopCanNotClick with the current button status, cleared first because that
        /// method returns early when the status equals its own.
        /// </summary>
        internal void RefreshTopDes(UIGame21SpinButton.ClickStatus enClickStatus)
        {
            if (_enClickStatus == enClickStatus)
            {
                return;
            }
            _enClickStatus = enClickStatus;
            UIGame21SpinButton.ButtonStatus enButtonStatus = _enButtonStatus;
            _enButtonStatus = UIGame21SpinButton.ButtonStatus.None;
            SetStyleStopCanNotClick(enButtonStatus);
        }

        /// <summary>
        /// Spin style for CanNotClick: green spin labels and both spin images shown, with the up
        /// image tinted by m_BtnLimitCol.
        /// </summary>
        private void _SetStyleSpinCanNotClick()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_TextGreenCol;
                m_TopDesText.transform.GetComponent<Shadow>().effectColor = m_TextGreenShadowCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = (_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes;
                m_BotDesText.color = m_TextGreenCol;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
                m_ButtonSpinUpImg.color = m_BtnLimitCol;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        internal UIGame21SpinButton.ButtonStatus GetSpinStatus()
        {
            return _enButtonStatus;
        }

        /// <summary>
        /// Spin style for None and Defalut: same labels as the CanNotClick style, but the up image
        /// keeps the color that _SetStyleStopDing restored.
        /// </summary>
        private void _SetStyleSpinDefault()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_TextGreenCol;
                m_TopDesText.transform.GetComponent<Shadow>().effectColor = m_TextGreenShadowCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes);
                m_BotDesText.color = m_TextGreenCol;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Only leaves CanNotClick: the button goes back to Defalut and the pressed images are
        /// released. Any other status is left alone.
        /// </summary>
        internal void RefreshSpinUI()
        {
            if (_enButtonStatus == UIGame21SpinButton.ButtonStatus.CanNotClick)
            {
                SetStyleStopCanNotClick(UIGame21SpinButton.ButtonStatus.Defalut);
                SetShowLongShow(false);
            }
        }

        /// <summary>
        /// Same steps as RefreshSpinUI.
        /// </summary>
        internal void InvisibleSpinUp()
        {
            if (_enButtonStatus == UIGame21SpinButton.ButtonStatus.CanNotClick)
            {
                SetStyleStopCanNotClick(UIGame21SpinButton.ButtonStatus.Defalut);
                SetShowLongShow(false);
            }
        }

        /// <summary>
        /// Same steps as RefreshTopDes. For example, switching from SortStatus to LongStatus while
        /// in StopScroll sets the status to None, then redraws StopScroll so the bottom line shows
        /// the stop long label.
        /// </summary>
        internal void RefreshBotDes(UIGame21SpinButton.ClickStatus enClickStatus)
        {
            if (_enClickStatus == enClickStatus)
            {
                return;
            }
            _enClickStatus = enClickStatus;
            UIGame21SpinButton.ButtonStatus enButtonStatus = _enButtonStatus;
            _enButtonStatus = UIGame21SpinButton.ButtonStatus.None;
            SetStyleStopCanNotClick(enButtonStatus);
        }

        /// <summary>
        /// Swaps between released and pressed artwork by toggling the Image components' enabled
        /// flags rather than their GameObjects. True shows the down images and hides the up images
        /// for both the spin and stop pairs; false does the reverse. Which pair is visible at all
        /// is set separately by SetActive in the style methods.
        /// </summary>
        private void SetShowLongShow(bool showLongButton)
        {
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.enabled = !showLongButton;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.enabled = showLongButton;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.enabled = !showLongButton;
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.enabled = showLongButton;
            }
        }

        /// <summary>
        /// Blanks the button: clears both labels, deactivates all four images and restores the
        /// spin-up tint, so each style method starts from the same empty state.
        /// </summary>
        private void _SetStyleStopDing()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = string.Empty;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(false);
                m_ButtonSpinUpImg.color = m_BtnUnLimitCol;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Loads the localized labels, returns to tap mode and draws the Defalut style with
        /// released images. Unlike RefreshDes, it does not clear the button status first, so if the
        /// status is already Defalut the new labels are stored but not redrawn.
        /// </summary>
        internal void Init()
        {
            _spinTopDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_SPIN);
            _spinBotSortDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_SPIN_SORT);
            _spinBotLongDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_SPIN_LONG);
            _stopTopDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP);
            _stopBotSortDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP_SORT);
            _stopBotLongDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP_LONG);
            _enClickStatus = UIGame21SpinButton.ClickStatus.SortStatus;
            SetStyleStopCanNotClick(UIGame21SpinButton.ButtonStatus.Defalut);
            SetShowLongShow(false);
        }

        /// <summary>
        /// Stop style for StopScroll and StopSettlement: red stop labels and both stop images
        /// shown. The spin images stay hidden from _SetStyleStopDing.
        /// </summary>
        private void _SetStyleStopScroll()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _stopTopDes;
                m_TopDesText.color = m_TextRedCol;
                m_TopDesText.transform.GetComponent<Shadow>().effectColor = m_TextRedShadowCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _stopBotSortDes : _stopBotLongDes);
                m_BotDesText.color = m_TextRedCol;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Clears the start time first so Update stops measuring. A hold below the threshold counts
        /// as a tap; a hold that already fired the long press only clears the duration, so one
        /// gesture does not trigger both. The pressed images are released either way.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            _clickStartTime = -1f;
            // Example: say LongPressTime is 1. A 0.3 s hold gives 0.3 < 1, so ExecuteUpOperate
            // runs. After a long press the duration was clamped to 1, so 1 < 1 fails and no tap is
            // sent.
            if (_clickDuringTime < GameConfig.LongPressTime)
            {
                ExecuteUpOperate();
            }
            else
            {
                _clickDuringTime = -1f;
            }
            SetShowLongShow(false);
        }

        /// <summary>
        /// Same steps as ExecuteClickTypeSwitch.
        /// </summary>
        private void _SwitchClickType()
        {
            _enClickStatus = (UIGame21SpinButton.ClickStatus.TransOp ^ _enClickStatus);
            if (m_BotDesText != null)
            {
                m_BotDesText.text = (_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes;
            }
            if (onLongClick != null)
            {
                onLongClick(_enClickStatus);
            }
        }

        /// <summary>
        /// Same blanking as _SetStyleStopDing.
        /// </summary>
        private void _SetStyleHideAll()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = string.Empty;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(false);
                m_ButtonSpinUpImg.color = m_BtnUnLimitCol;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Reloads the labels and returns to tap mode. Setting the status to None first forces
        /// SetStyleStopCanNotClick to redraw Defalut with the new text even when the status was
        /// already Defalut. The previous button status is not kept.
        /// </summary>
        internal void RefreshDes()
        {
            _spinTopDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_SPIN);
            _spinBotSortDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_SPIN_SORT);
            _spinBotLongDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_SPIN_LONG);
            _stopTopDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP);
            _stopBotSortDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP_SORT);
            _stopBotLongDes = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP_LONG);
            _enClickStatus = UIGame21SpinButton.ClickStatus.SortStatus;
            _enButtonStatus = UIGame21SpinButton.ButtonStatus.None;
            SetStyleStopCanNotClick(UIGame21SpinButton.ButtonStatus.Defalut);
            SetShowLongShow(false);
        }

        internal UIGame21SpinButton.ButtonStatus GetStatus()
        {
            return _enButtonStatus;
        }

        /// <summary>
        /// Same drawing as _SetStyleSpinCanNotClick, including the dimmed spin-up tint.
        /// </summary>
        private void _SetStyleSpinDefaultCanNotClick()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_TextGreenCol;
                m_TopDesText.transform.GetComponent<Shadow>().effectColor = m_TextGreenShadowCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes);
                m_BotDesText.color = m_TextGreenCol;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
                m_ButtonSpinUpImg.color = m_BtnLimitCol;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same image toggling as SetShowLongShow.
        /// </summary>
        private void UpdateRefreshSpinUIReal(bool showLongRight)
        {
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.enabled = !showLongRight;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.enabled = showLongRight;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.enabled = !showLongRight;
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.enabled = showLongRight;
            }
        }

        /// <summary>
        /// Same hold measurement as Update.
        /// </summary>
        private void ExecuteLongClick()
        {
            if (_clickStartTime != -1f)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= GameConfig.LongPressTime)
                {
                    _clickStartTime = -1f;
                    _clickDuringTime = GameConfig.LongPressTime;
                    ExecuteClickTypeSwitch();
                }
            }
        }

        /// <summary>
        /// Runs every frame while a press is timed. Once the hold reaches GameConfig.LongPressTime,
        /// the start time is cleared so the long press fires once per press. The duration is
        /// clamped to the threshold so the coming pointer up sees the hold as long, and then the
        /// click status is toggled.
        /// </summary>
        private void Update()
        {
            if (_clickStartTime != -1f)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= GameConfig.LongPressTime)
                {
                    _clickStartTime = -1f;
                    _clickDuringTime = GameConfig.LongPressTime;
                    ExecuteClickTypeSwitch();
                }
            }
        }

        /// <summary>
        /// Same red stop drawing as _SetStyleStopScroll.
        /// </summary>
        private void _SetStyleStopCanNotClick()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _stopTopDes;
                m_TopDesText.color = m_TextRedCol;
                m_TopDesText.transform.GetComponent<Shadow>().effectColor = m_TextRedShadowCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _stopBotSortDes : _stopBotLongDes);
                m_BotDesText.color = m_TextRedCol;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same steps as OnPointerUp.
        /// </summary>
        public void OnPointerUpReaper(PointerEventData eventData)
        {
            _clickStartTime = -1f;
            if (_clickDuringTime < GameConfig.LongPressTime)
            {
                ExecuteUpOperate();
            }
            else
            {
                _clickDuringTime = -1f;
            }
            SetShowLongShow(false);
        }

        /// <summary>
        /// A press is only timed when the button is not CanNotClick; in that status this just logs
        /// and keeps the released images.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (_enButtonStatus != UIGame21SpinButton.ButtonStatus.CanNotClick)
            {
                _clickStartTime = Time.time;
                SetShowLongShow(true);
                return;
            }
            Debug.Log(SharedKeys.FormatLog(4, "on point down  but can't do"));
        }

        /// <summary>
        /// Same steps as OnPointerDown.
        /// </summary>
        public void OnPointerDownReaper(PointerEventData eventData)
        {
            if (_enButtonStatus != UIGame21SpinButton.ButtonStatus.CanNotClick)
            {
                _clickStartTime = Time.time;
                SetShowLongShow(true);
                return;
            }
            Debug.Log(SharedKeys.FormatLog(4, "on point down  but can't do"));
        }

        /// <summary>
        /// Green spin drawing with both spin images shown and no tint change, matching
        /// _SetStyleSpinDefault.
        /// </summary>
        private void _SetStyleStopDefaultScrol()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_TextGreenCol;
                m_TopDesText.transform.GetComponent<Shadow>().effectColor = m_TextGreenShadowCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes);
                m_BotDesText.color = m_TextGreenCol;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same steps as SetStyleStopCanNotClick.
        /// </summary>
        internal void SetStyleSpinCanNotClick(UIGame21SpinButton.ButtonStatus enButtonStatus)
        {
            if (_enButtonStatus == enButtonStatus)
            {
                return;
            }
            _enButtonStatus = enButtonStatus;
            _SetStyleStopDing();
            switch (_enButtonStatus)
            {
                case UIGame21SpinButton.ButtonStatus.StopScroll:
                case UIGame21SpinButton.ButtonStatus.StopSettlement:
                    _SetStyleStopScroll();
                    break;
                case UIGame21SpinButton.ButtonStatus.CanNotClick:
                    _SetStyleSpinCanNotClick();
                    break;
                default:
                    _SetStyleSpinDefault();
                    break;
            }
        }

        internal UIGame21SpinButton.ClickStatus GetButtonClickStatus()
        {
            return _enClickStatus;
        }

        /// <summary>
        /// Reports a tap through onSortClick, except in auto-spin mode while the button is idle.
        /// LongStatus with Defalut returns silently, while LongStatus with StopScroll, or any
        /// SortStatus, still reports.
        /// </summary>
        private void ExecuteUpOperate()
        {
            if ((_enClickStatus == UIGame21SpinButton.ClickStatus.LongStatus) && _enButtonStatus == UIGame21SpinButton.ButtonStatus.Defalut)
            {
                return;
            }
            if (onSortClick != null)
            {
                onSortClick();
            }
        }

        /// <summary>
        /// Toggles the click status, rewrites the bottom label with the spin-style text for the new
        /// mode, then notifies onLongClick.
        /// </summary>
        private void ExecuteClickTypeSwitch()
        {
            // TransOp is 3, so XOR flips between the two modes: 3 ^ 1 = 2 turns SortStatus into
            // LongStatus, and 3 ^ 2 = 1 turns it back.
            _enClickStatus = (UIGame21SpinButton.ClickStatus.TransOp ^ _enClickStatus);
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == UIGame21SpinButton.ClickStatus.SortStatus) ? _spinBotSortDes : _spinBotLongDes);
            }
            if (onLongClick != null)
            {
                onLongClick(_enClickStatus);
            }
        }

        internal UIGame21SpinButton.ClickStatus GetOperateStatus()
        {
            return _enClickStatus;
        }

        /// <summary>
        /// Same check as ExecuteUpOperate.
        /// </summary>
        private void _ExecuteUpOperate()
        {
            if ((_enClickStatus == UIGame21SpinButton.ClickStatus.LongStatus) && _enButtonStatus == UIGame21SpinButton.ButtonStatus.Defalut)
            {
                return;
            }
            if (onSortClick != null)
            {
                onSortClick();
            }
        }

        /// <summary>
        /// Central restyle entry. It does nothing when the status is unchanged. Otherwise it stores
        /// the status and blanks the button with _SetStyleStopDing. It then draws StopScroll and
        /// StopSettlement with the red stop style, CanNotClick with the dimmed spin style, and None
        /// or Defalut with the plain spin style.
        /// </summary>
        internal void SetStyleStopCanNotClick(UIGame21SpinButton.ButtonStatus enButtonStatus)
        {
            if (_enButtonStatus == enButtonStatus)
            {
                return;
            }
            _enButtonStatus = enButtonStatus;
            _SetStyleStopDing();
            switch (_enButtonStatus)
            {
                case UIGame21SpinButton.ButtonStatus.StopScroll:
                case UIGame21SpinButton.ButtonStatus.StopSettlement:
                    _SetStyleStopScroll();
                    break;
                case UIGame21SpinButton.ButtonStatus.CanNotClick:
                    _SetStyleSpinCanNotClick();
                    break;
                default:
                    _SetStyleSpinDefault();
                    break;
            }
        }

        /// <summary>
        /// None is the unset value: it is the field's starting value, and RefreshTopDes,
        /// RefreshBotDes and RefreshDes assign it to force a redraw.
        /// </summary>
        internal enum ButtonStatus
        {
            None,
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick
        }

        /// <summary>
        /// The values are chosen so XOR with TransOp swaps SortStatus and LongStatus; TransOp is
        /// only used as the XOR operand.
        /// </summary>
        internal enum ClickStatus
        {
            SortStatus = 1,
            LongStatus,
            TransOp = 3
        }
    }
}
