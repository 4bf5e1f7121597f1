using UnityEngine;

namespace Game17New
{
	/// <summary>
	/// Five Dragon New's reel effects: the frame of each win line (one a line of
	/// Game17NewSpinData), the reaction of a symbol cell, the recharge (added free spins) effect and
	/// the auto mark.
	/// </summary>
	internal class UIGame17NewFrameAnimation : MonoBehaviour
	{
		/// <summary>How a cell reacts: its win frame, or the wild's and the scatter's effects.</summary>
		internal enum enReactType
		{
			WinFrame,
			Wild,
			Scatter,
		}

		/// <summary>One object a cell (reel x 3 + row) for each reaction, in enReactType order.</summary>
		[SerializeField]
		private GameObject[] m_WinFrameGos;

		[SerializeField]
		private GameObject[] m_WildGos;

		[SerializeField]
		private GameObject[] m_ScatterGos;

		/// <summary>One object a win line.</summary>
		[SerializeField]
		private GameObject[] m_LineGos;

		[SerializeField]
		private GameObject[] m_RechargedGos;

		[SerializeField]
		private GameObject m_AutoGo;

		private GameObject[] Cells(enReactType type)
		{
			return type == enReactType.Wild ? m_WildGos : type == enReactType.Scatter ? m_ScatterGos : m_WinFrameGos;
		}

		/// <summary>Shows the reaction on the cell; false when the view has no such cell.</summary>
		internal bool TurnOnOneLine(int index, enReactType type)
		{
			GameObject[] cells = Cells(type);
			if (cells == null || index < 0 || index >= cells.Length || cells[index] == null)
			{
				return false;
			}
			cells[index].SetActive(true);
			return true;
		}

		/// <summary>Shows win line lineIndex (its effect aniIndex is the view's).</summary>
		internal void PlayLineAni(int lineIndex, int aniIndex)
		{
			PlayWinLine(lineIndex);
		}

		internal void PlayWinLine(int lineIndex)
		{
			if (m_LineGos != null && lineIndex >= 0 && lineIndex < m_LineGos.Length && m_LineGos[lineIndex] != null)
			{
				m_LineGos[lineIndex].SetActive(true);
			}
		}

		/// <summary>Shows the recharge effect on the cell (value: the spins it adds).</summary>
		internal void PlayRechargedAni(int index, int value)
		{
			if (m_RechargedGos != null && index >= 0 && index < m_RechargedGos.Length && m_RechargedGos[index] != null)
			{
				m_RechargedGos[index].SetActive(value > 0);
			}
		}

		internal void SetAutoActive(bool active)
		{
			if (m_AutoGo != null)
			{
				m_AutoGo.SetActive(active);
			}
		}

		/// <summary>Hides every cell reaction and line.</summary>
		internal void TurnOffAll()
		{
			Hide(m_WinFrameGos);
			Hide(m_WildGos);
			Hide(m_ScatterGos);
			Hide(m_LineGos);
		}

		internal void StopAll()
		{
			TurnOffAll();
			Hide(m_RechargedGos);
		}

		private static void Hide(GameObject[] gos)
		{
			for (int i = 0; gos != null && i < gos.Length; i++)
			{
				if (gos[i] != null)
				{
					gos[i].SetActive(false);
				}
			}
		}
	}
}
