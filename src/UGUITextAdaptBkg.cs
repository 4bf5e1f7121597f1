/*
 * Keeps a Text's RectTransform and a separate background RectTransform sized to the text's
 * preferred size. At most once per m_MonitorTime seconds of real time, FixedUpdate checks the
 * text. In horizontal mode the width follows preferredWidth and both heights stay at their
 * minimums; in vertical mode the height follows preferredHeight and both widths stay at their
 * minimums. The background keeps the margin between its minimum and the text's minimum, which
 * Start computes once. When the text is at or below its minimum, both rects drop to their minimum
 * sizes.
 */
using UnityEngine;
using UnityEngine.UI;
#region 脚本工具类
///<summary>
///脚本工具 - 背景框根据字体自适应
///通过监控改变宽度，高度，自适应背景框
///</summary>
#endregion
/// <summary>
/// 文本背景框根据字体文本自适应
/// </summary>
[RequireComponent(typeof(Text),typeof(RectTransform))]
[AddComponentMenu("UI/背景根据字体自适应", 777)]
public class UGUITextAdaptBkg : MonoBehaviour
{

	/// <summary>
	/// 背景框的Transform
	/// </summary>

	[SerializeField]
	private RectTransform m_bkgRectTf;
	private enum ExpandDirectionType
	{
		Horizontal = 0,
		Vertical = 1,
	}
	/// <summary>
	/// 背景框展开方向类型
	/// </summary>
	[SerializeField]
	[Tooltip("文字框横向/竖向扩张")]
	private ExpandDirectionType m_CurExpanDirectionType;

	/// <summary>
	/// 文本组件
	/// </summary>
	private Text m_CurText;
	/// <summary>
	/// 文本RectTransform
	/// </summary>
	private RectTransform m_CurRectTf;
	/// <summary>
	/// 当前时间
	/// </summary>
	private float m_CurTime;
	/// <summary>
	/// 背景框偏移值
	/// </summary>
	private float m_BkgOffsetValue;
	/// <summary>
	/// 最小的文本宽度
	/// </summary>
	[SerializeField]
	[Tooltip("最小的文字框宽度")]
	private float m_MinTextWidthSize = 80f;
	/// <summary>
	/// 最小的文本高度
	/// </summary>
	[SerializeField]
	[Tooltip("最小的文字框高度")]
	private float m_MinTextHeightSize = 24f;

	/// <summary>
	/// 最小的文字背景宽度
	/// </summary>
	[SerializeField]
	[Tooltip("最小的文字背景宽度")]
	private float m_MinBkgWidthSize = 100f;
	/// <summary>
	/// 最小的文字背景高度
	/// </summary>
	[SerializeField]
	[Tooltip("最小的文字背景宽度")]
	private float m_MinBkgHeightSize = 24f;
	/// <summary>
	/// 监控时间
	/// </summary>
	[SerializeField]
	[Tooltip("监控宽度变化的时间间隔")]
	[Range(0f, 1f)]
	private float m_MonitorTime = 0.5f;

	void Awake()
	{
		m_CurText = GetComponent<Text>();
		m_CurRectTf = GetComponent<RectTransform>();
	}

	/// <summary>
	/// Same lookups as Awake.
	/// </summary>
	void InitComponents()
	{
		m_CurText = GetComponent<Text>();
		m_CurRectTf = GetComponent<RectTransform>();
	}

	void FixedUpdate()
	{
		// The interval is measured with realtimeSinceStartup, so it does not depend on
		// Time.timeScale.
		if (m_CurTime < Time.realtimeSinceStartup)
		{
			//到达监控点重设监控时间
			m_CurTime = Time.realtimeSinceStartup + m_MonitorTime;

			if (m_CurExpanDirectionType == ExpandDirectionType.Horizontal)
			{
				//设置文字
				float w = m_CurText.preferredWidth;
				// A difference of 0.0375 units or less from the current width counts as no change,
				// and the rects are left alone.
				if (Mathf.Abs(w - m_CurText.rectTransform.sizeDelta.x) <= 0.0375f)
				{
					return;
				}
				// For example, with minimums of 80 for the text and 100 for the background the
				// offset is 20: a preferred width of 150 gives text 150 and background 170, and a
				// width of 60 gives 80 and 100.
				if (w <= m_MinTextWidthSize)
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
					m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
				}
				else
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(w, m_MinTextHeightSize);
					//设置文字背景
					m_bkgRectTf.sizeDelta = new Vector2(w + m_BkgOffsetValue, m_MinBkgHeightSize);

				}
			}
			else
			{
				//设置文字
				float h = m_CurText.preferredHeight;
				// Same small-change tolerance as the horizontal case, applied to height.
				if (Mathf.Abs(h - m_CurText.rectTransform.sizeDelta.y) <= 0.0375f)
				{
					return;
				}
				if (h <= m_MinTextHeightSize)
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
					m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
				}
				else
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, h);
					//设置文字背景
					m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, h + m_BkgOffsetValue);
				}
			}

		}
	}

	void Start()
	{
		// The margin is computed once here; changing the direction or the minimums later has no
		// effect unless ResetMonitorTime runs again.
		m_CurTime = Time.realtimeSinceStartup;
		if (m_CurExpanDirectionType == ExpandDirectionType.Horizontal)
		{
			m_BkgOffsetValue = m_MinBkgWidthSize - m_MinTextWidthSize;
		}
		else
		{
			// With the default heights of 24 and 24, the vertical margin is 0, so the background
			// height equals the text height.
			m_BkgOffsetValue = m_MinBkgHeightSize - m_MinTextHeightSize;
		}

	}

	/// <summary>
	/// Same as Start: restarts the timer and recomputes the background margin.
	/// </summary>
	void ResetMonitorTime()
	{
		m_CurTime = Time.realtimeSinceStartup;
		if (m_CurExpanDirectionType == ExpandDirectionType.Horizontal)
		{
			m_BkgOffsetValue = m_MinBkgWidthSize - m_MinTextWidthSize;
		}
		else
		{
			m_BkgOffsetValue = m_MinBkgHeightSize - m_MinTextHeightSize;
		}
	}

	/// <summary>
	/// Same steps as FixedUpdate.
	/// </summary>
	void MonitorTextSize()
	{
		if (m_CurTime < Time.realtimeSinceStartup)
		{
			//到达监控点重设监控时间
			m_CurTime = Time.realtimeSinceStartup + m_MonitorTime;

			if (m_CurExpanDirectionType == ExpandDirectionType.Horizontal)
			{
				//设置文字
				float w = m_CurText.preferredWidth;
				if (Mathf.Abs(w - m_CurText.rectTransform.sizeDelta.x) <= 0.0375f)
				{
					return;
				}
				if (w <= m_MinTextWidthSize)
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
					m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
				}
				else
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(w, m_MinTextHeightSize);
					//设置文字背景
					m_bkgRectTf.sizeDelta = new Vector2(w + m_BkgOffsetValue, m_MinBkgHeightSize);

				}
			}
			else
			{
				//设置文字
				float h = m_CurText.preferredHeight;
				if (Mathf.Abs(h - m_CurText.rectTransform.sizeDelta.y) <= 0.0375f)
				{
					return;
				}
				if (h <= m_MinTextHeightSize)
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
					m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
				}
				else
				{
					m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, h);
					//设置文字背景
					m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, h + m_BkgOffsetValue);
				}
			}

		}
	}
}
