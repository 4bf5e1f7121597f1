/*
 * Fills one record row from plain arrays. SetWinEffect and SetLoseEffect both call Show and then
 * switch the optional win marker on or off. The lose path passes no counts, so every count text is
 * hidden. Show sizes each column by its UI slots: a slot with data is shown and filled, a slot
 * without data is hidden, and data past the last slot is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
	/// <summary>
	/// One row of a Birds Party round detail: a title, one line a description, and for each line the
	/// symbol it paid (and, on a win, its count).
	/// </summary>
	internal class UIGame21RecordPageItem : MonoBehaviour
	{
		[SerializeField]
		private Text m_TitleText;

		[SerializeField]
		private Text[] m_DescTexts;

		[SerializeField]
		private Image[] m_SymbolImgs;

		[SerializeField]
		private Text[] m_CountTexts;

		[SerializeField]
		private GameObject m_WinGo;

		internal void SetWinEffect(string title, string[] descriptions, Sprite[] datas, int[] intDatas)
		{
			Show(title, descriptions, datas, intDatas);
			if (m_WinGo != null)
			{
				m_WinGo.SetActive(true);
			}
		}

		internal void SetLoseEffect(string title, string[] descriptions, Sprite[] datas)
		{
			Show(title, descriptions, datas, null);
			if (m_WinGo != null)
			{
				m_WinGo.SetActive(false);
			}
		}

		private void Show(string title, string[] descriptions, Sprite[] datas, int[] intDatas)
		{
			if (m_TitleText != null)
			{
				m_TitleText.text = title;
			}
			// A null descriptions array counts as empty, so every description slot is hidden.
			int count = descriptions == null ? 0 : descriptions.Length;
			for (int i = 0; m_DescTexts != null && i < m_DescTexts.Length; i++)
			{
				m_DescTexts[i].gameObject.SetActive(i < count);
				if (i < count)
				{
					m_DescTexts[i].text = descriptions[i];
				}
			}
			for (int i = 0; m_SymbolImgs != null && i < m_SymbolImgs.Length; i++)
			{
				// A null sprite hides its slot, so a line can show a description without a symbol.
				bool show = datas != null && i < datas.Length && datas[i] != null;
				m_SymbolImgs[i].gameObject.SetActive(show);
				if (show)
				{
					m_SymbolImgs[i].sprite = datas[i];
				}
			}
			for (int i = 0; m_CountTexts != null && i < m_CountTexts.Length; i++)
			{
				bool show = intDatas != null && i < intDatas.Length;
				m_CountTexts[i].gameObject.SetActive(show);
				if (show)
				{
					// A count of 3 reads "x3".
					m_CountTexts[i].text = "x" + intDatas[i].ToString();
				}
			}
		}
	}
}
