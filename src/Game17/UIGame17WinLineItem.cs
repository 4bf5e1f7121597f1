using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
	/// <summary>
	/// One cell of a record's reel board that a win line passes: the line enters the cell from its
	/// left side (anchors 1-5) and leaves it on its right side (anchors 6-10), each at one of five
	/// heights, and its last cell shows the line number.
	/// </summary>
	internal class UIGame17WinLineItem : MonoBehaviour
	{
		/// <summary>Where the segment meets the cell's edge.</summary>
		internal enum SegmentAnchor
		{
			None = 0,
			LeftDown2 = 1,
			LeftDown1 = 2,
			LeftMid = 3,
			LeftUp1 = 4,
			LeftUp2 = 5,
			RightDown2 = 6,
			RightDown1 = 7,
			RightMid = 8,
			RightUp1 = 9,
			RightUp2 = 10,
		}

		/// <summary>How the segment is drawn.</summary>
		internal enum SegmentType
		{
			None = 0,
			LongLine = 1,
		}

		/// <summary>One image a anchor, indexed by its value.</summary>
		[SerializeField]
		private Image[] m_LineImgs;

		[SerializeField]
		private Text m_LineNumText;

		private SegmentType _type = SegmentType.None;

		/// <summary>
		/// Draws the segment at the anchor in the colour; a line number of 0 or more is shown on the
		/// cell as the line's label (1-based).
		/// </summary>
		internal void DrawSegment(Color color, SegmentType type, SegmentAnchor pos, int lineNum = -1)
		{
			_type = type;
			int index = (int)pos;
			if (type != SegmentType.None && m_LineImgs != null && index > 0 && index < m_LineImgs.Length && m_LineImgs[index] != null)
			{
				m_LineImgs[index].color = color;
				m_LineImgs[index].gameObject.SetActive(true);
			}
			if (lineNum >= 0 && m_LineNumText != null)
			{
				m_LineNumText.text = (lineNum + 1).ToString();
				m_LineNumText.color = color;
				m_LineNumText.gameObject.SetActive(true);
			}
		}

		internal SegmentType GetSegmentType()
		{
			return _type;
		}

		/// <summary>Shows the cell once a segment is drawn on it.</summary>
		internal void Show()
		{
			gameObject.SetActive(true);
		}

		/// <summary>Clears every segment and the label.</summary>
		internal void ClearSegments()
		{
			_type = SegmentType.None;
			if (m_LineImgs != null)
			{
				for (int i = 0; i < m_LineImgs.Length; i++)
				{
					if (m_LineImgs[i] != null)
					{
						m_LineImgs[i].gameObject.SetActive(false);
					}
				}
			}
			if (m_LineNumText != null)
			{
				m_LineNumText.gameObject.SetActive(false);
			}
		}
	}
}
