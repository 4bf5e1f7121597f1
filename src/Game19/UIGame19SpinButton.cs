using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// Super Dragon's spin button: a tap is the root's spin click (spin, hold or skip as the reels
	/// stand); a hold of GameConfig.LongPressTime switches auto spin on or off (the root's
	/// LocalAction_StartButtonPressCall with the new press status).
	/// </summary>
	internal class UIGame19SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		internal enum EnPressStatus
		{
			SortStatus,
			LongStatus,
		}

		internal enum EnSpinState
		{
			Defalut,
			StopScroll,
			StopSettlement,
			CanNotClick,
		}

		[SerializeField]
		private Text m_TopDesText;

		[SerializeField]
		private Image m_ButtonMaskImage;

		private UIGame19Root _root;

		private EnPressStatus _pressStatus = EnPressStatus.SortStatus;

		private EnSpinState _spinState = EnSpinState.Defalut;

		private float _pressStartTime = -1f;

		private bool _longDone;

		internal void Init(UIGame19Root root)
		{
			_root = root;
			ResetStatus();
		}

		internal EnPressStatus GetPressStatus()
		{
			return _pressStatus;
		}

		internal void SetPressStatus(EnPressStatus status)
		{
			_pressStatus = status;
		}

		internal EnSpinState GetSpinState()
		{
			return _spinState;
		}

		internal void SetSpinState(EnSpinState state)
		{
			_spinState = state;
			if (m_TopDesText != null)
			{
				m_TopDesText.text = state == EnSpinState.StopScroll || state == EnSpinState.StopSettlement ? "STOP" : "SPIN";
			}
			if (m_ButtonMaskImage != null)
			{
				m_ButtonMaskImage.gameObject.SetActive(state == EnSpinState.CanNotClick);
			}
		}

		/// <summary>The button as a round starts: no press under way; a hold's auto stays on until
		/// the next hold switches it off.</summary>
		internal void ResetStatus()
		{
			_pressStartTime = -1f;
			_longDone = false;
			SetSpinState(EnSpinState.Defalut);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_pressStartTime = Time.realtimeSinceStartup;
			_longDone = false;
		}

		private void Update()
		{
			if (_pressStartTime < 0f || _longDone || _root == null)
			{
				return;
			}
			if (Time.realtimeSinceStartup - _pressStartTime >= GameConfig.LongPressTime)
			{
				_longDone = true;
				EnPressStatus next = _pressStatus == EnPressStatus.LongStatus ? EnPressStatus.SortStatus : EnPressStatus.LongStatus;
				_root.LocalAction_StartButtonPressCall(next);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			bool wasLong = _longDone;
			_pressStartTime = -1f;
			_longDone = false;
			if (!wasLong && _root != null && _spinState != EnSpinState.CanNotClick)
			{
				_root.OnSpinButtonClick();
			}
		}
	}
}
