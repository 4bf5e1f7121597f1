using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// One symbol cell of a Super Dragon reel: its image, and its special (dragon) mark, which
	/// HideSpecial hides.
	/// </summary>
	internal class UIGame19ScrollWhirlItem : MonoBehaviour
	{
		[SerializeField]
		private Image m_Image;

		[SerializeField]
		private GameObject m_SpecialGo;

		internal Sprite sprite
		{
			get { return m_Image != null ? m_Image.sprite : null; }
			set
			{
				if (m_Image != null)
				{
					m_Image.sprite = value;
				}
			}
		}

		internal void HideSpecial()
		{
			if (m_SpecialGo != null)
			{
				m_SpecialGo.SetActive(false);
			}
		}
	}
}
