using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
	/// <summary>
	/// The free game's multiplier in a TelriVex record: value 0 is the first multiplier (x1), and
	/// each multiplier has its own image, only the one of the value being shown.
	/// </summary>
	internal class UIGame18TextForMultiplier : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] m_MultiplierGos;

		[SerializeField]
		private Text m_MultiplierText;

		internal void ShowMultiplierValue(int value)
		{
			if (m_MultiplierGos != null)
			{
				for (int i = 0; i < m_MultiplierGos.Length; i++)
				{
					if (m_MultiplierGos[i] != null)
					{
						m_MultiplierGos[i].SetActive(i == value);
					}
				}
			}
			if (m_MultiplierText != null)
			{
				m_MultiplierText.text = "x" + (value + 1).ToString();
			}
		}
	}
}
