using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
	/// <summary>
	/// Shows a number as one digit image per slot, right-aligned: slot i from the right shows the
	/// sprite of the i-th digit from the right, and slots past the number's length are hidden.
	/// </summary>
	internal class UIGame18ImageNumberText : MonoBehaviour
	{
		[SerializeField]
		private Image[] m_TextImgChilds;

		[SerializeField]
		private Sprite[] m_TextImageSpts;

		private string _text = string.Empty;

		internal string text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value ?? string.Empty;
				if (m_TextImgChilds == null || m_TextImageSpts == null)
				{
					return;
				}
				for (int i = 0; i < m_TextImgChilds.Length; i++)
				{
					Image image = m_TextImgChilds[m_TextImgChilds.Length - 1 - i];
					int index = _text.Length - 1 - i;
					int digit = index >= 0 ? _text[index] - '0' : -1;
					bool show = digit >= 0 && digit <= 9 && digit < m_TextImageSpts.Length;
					if (image == null)
					{
						continue;
					}
					image.gameObject.SetActive(show);
					if (show)
					{
						image.sprite = m_TextImageSpts[digit];
					}
				}
			}
		}
	}
}
