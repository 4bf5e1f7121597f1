using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// Super Dragon's rules: the pay of each win type, one text a row of the odds table.
	/// </summary>
	internal class UIGame19RulePage : MonoBehaviour
	{
		[SerializeField]
		private Text[] m_OddTexts;

		internal void SetGameOdd(GameOddsUnit[] odds)
		{
			for (int i = 0; m_OddTexts != null && i < m_OddTexts.Length; i++)
			{
				bool show = odds != null && i < odds.Length;
				m_OddTexts[i].gameObject.SetActive(show);
				if (show)
				{
					m_OddTexts[i].text = "x" + odds[i].odds.ToString();
				}
			}
		}
	}
}
