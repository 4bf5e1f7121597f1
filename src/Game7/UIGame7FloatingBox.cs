/*
 * Shows a floating panel with minimum bet, maximum bet and odds values beside an anchor point,
 * turned a quarter turn in vertical layout. Awake caches the RectTransform and hides the panel,
 * and ShowAt uses that cache, so the object must have been active once before its first show. Each
 * show places and rotates the panel, fills the texts, activates it and then widens it to fit the
 * longest value. Show repeats ShowAt, and Hide repeats Close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	[RequireComponent(typeof(RectTransform))]
	internal sealed class UIGame7FloatingBox : MonoBehaviour
	{
		[SerializeField]
		private Text m_MinbetValue;

		[SerializeField]
		private Text m_MaxbetValue;

		[SerializeField]
		private Text m_ODDSValue;

		private RectTransform _rectTF;

		private void Awake()
		{
			_rectTF = GetComponent<RectTransform>();
			base.gameObject.SetActive(false);
		}

		internal void ShowAt(Vector3 anchor, long minBet, long maxBet, float odds, bool vertical)
		{
			Vector3 offsetPosition = Vector3.zero;
			float x = 0f;
			float y = 0f;
			// Offsets from the anchor by three fifths of the panel height, leftward when vertical
			// and upward otherwise, then clamps into fixed bounds. Example: with height 100,
			// horizontal, anchor (390, 200) becomes (390, 260) and is clamped to (390, 255).
			if (vertical)
			{
				offsetPosition = anchor - new Vector3(_rectTF.sizeDelta.y * 3f / 5f, 0f);
				x = Mathf.Clamp(offsetPosition.x, -510f, 510f);
				y = Mathf.Clamp(offsetPosition.y, -157f, 157f);
			}
			else
			{
				offsetPosition = anchor + new Vector3(0f, _rectTF.sizeDelta.y * 3f / 5f);
				x = Mathf.Clamp(offsetPosition.x, -400f, 400f);
				y = Mathf.Clamp(offsetPosition.y, -255f, 255f);
			}
			// Sets the world position using the parent's z, so the clamp bounds above are world
			// coordinates.
			_rectTF.position = new Vector3(x, y, base.transform.parent.position.z);
			_rectTF.localRotation = Quaternion.Euler(0f, 0f, vertical ? 90f : 0f);
			if ((bool)m_MinbetValue)
			{
				m_MinbetValue.text = MoneyFormat.Format(minBet);
			}
			if ((bool)m_MaxbetValue)
			{
				m_MaxbetValue.text = MoneyFormat.Format(maxBet);
			}
			if ((bool)m_ODDSValue)
			{
				m_ODDSValue.text = "x " + odds.ToString();
			}
			base.gameObject.SetActive(true);
			// Widths are read after activation and the new text so they match what is shown. Only
			// the width changes, which keeps the height the offset used. Example: widths 80, 95
			// and 40 give 95 + 120 + 110 = 325.
			float vw = Mathf.Max(m_MinbetValue.preferredWidth, m_MaxbetValue.preferredWidth, m_ODDSValue.preferredWidth);
			vw += 120f;
			_rectTF.sizeDelta = new Vector2(vw + 110f, _rectTF.sizeDelta.y);
		}

		internal void Close()
		{
			base.gameObject.SetActive(false);
		}

		internal void Show(Vector3 anchor, long minBet, long maxBet, float odds, bool vertical)
		{
			Vector3 offsetPosition = Vector3.zero;
			float x = 0f;
			float y = 0f;
			if (vertical)
			{
				offsetPosition = anchor - new Vector3(_rectTF.sizeDelta.y * 3f / 5f, 0f);
				x = Mathf.Clamp(offsetPosition.x, -510f, 510f);
				y = Mathf.Clamp(offsetPosition.y, -157f, 157f);
			}
			else
			{
				offsetPosition = anchor + new Vector3(0f, _rectTF.sizeDelta.y * 3f / 5f);
				x = Mathf.Clamp(offsetPosition.x, -400f, 400f);
				y = Mathf.Clamp(offsetPosition.y, -255f, 255f);
			}
			_rectTF.position = new Vector3(x, y, base.transform.parent.position.z);
			_rectTF.localRotation = Quaternion.Euler(0f, 0f, vertical ? 90f : 0f);
			if ((bool)m_MinbetValue)
			{
				m_MinbetValue.text = MoneyFormat.Format(minBet);
			}
			if ((bool)m_MaxbetValue)
			{
				m_MaxbetValue.text = MoneyFormat.Format(maxBet);
			}
			if ((bool)m_ODDSValue)
			{
				m_ODDSValue.text = "x " + odds.ToString();
			}
			base.gameObject.SetActive(true);
			float vw = Mathf.Max(m_MinbetValue.preferredWidth, m_MaxbetValue.preferredWidth, m_ODDSValue.preferredWidth);
			vw += 120f;
			_rectTF.sizeDelta = new Vector2(vw + 110f, _rectTF.sizeDelta.y);
		}

		internal void Hide()
		{
			base.gameObject.SetActive(false);
		}
	}
}
