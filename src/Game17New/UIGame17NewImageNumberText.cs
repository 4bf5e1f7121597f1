/*
 * Renders a numeric string as a row of digit images, taking each slot's sprite from
 * m_TextImageSpts by digit value. The text property and SetNumberSpritesRight use the same
 * right-aligned fill as SetNumberGameObjects. That fill hides unused leading slots and switches
 * two comma objects by length. SetNumber and both SetNumberSprites overloads instead zero-pad on
 * the left and never change which slots are active.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game17New
{
    internal sealed class UIGame17NewImageNumberText : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_TextImgChilds;

        [SerializeField]
        private Sprite[] m_TextImageSpts;

        internal string text
        {
            get
            {
                return _text;
            }
            set
            {
                // Images update before the field is stored, and a null or empty value is stored
                // while the display stays as it was.
                SetNumberGameObjects(value);
                _text = value;
            }
        }

        [SerializeField]
        private GameObject m_CommaLeftGo;
        [SerializeField]
        private GameObject m_CommaRightGo;

        private string _text = string.Empty;

        internal void SetNumberSpritesRight(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            if (m_TextImgChilds == null || m_TextImageSpts == null) return;

            if (value.StartsWith("-"))
            {
                value = string.Empty;
            }
            string _inputNumberText = value.ToString();
            int maxNumText = m_TextImgChilds.Length;
            int maxInputNumText = _inputNumberText.Length;

            if (m_CommaLeftGo != null)
            {
                m_CommaLeftGo.SetActive(value.Length >= 7);
            }
            if (m_CommaRightGo != null)
            {
                m_CommaRightGo.SetActive(value.Length >= 4);
            }

            for (int i = maxNumText - 1; i >= 0; i--)
            {
                if (maxInputNumText <= 0)
                {
                    m_TextImgChilds[i].gameObject.SetActive(false);
                    continue;
                }
                m_TextImgChilds[i].gameObject.SetActive(true);
                int curNumber = _inputNumberText[maxInputNumText - 1] - '0';
                if (0 <= curNumber && curNumber < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[curNumber];
                }
                maxInputNumText--;
            }
        }

        internal void SetNumberGameObjects(string value)
        {
            if (string.IsNullOrEmpty(value)) return;

            if (m_TextImgChilds == null || m_TextImageSpts == null) return;

            if (value.StartsWith("-"))
            {
                // A leading minus empties the input, so both commas hide and the loop hides every
                // slot.
                value = string.Empty;
            }
            string _inputNumberText = value.ToString();
            int maxNumText = m_TextImgChilds.Length;
            int maxInputNumText = _inputNumberText.Length;

            if (m_CommaLeftGo != null)
            {
                // Counts characters: length 4 to 6 shows only the right comma, and 7 or more shows
                // both.
                m_CommaLeftGo.SetActive(value.Length >= 7);
            }
            if (m_CommaRightGo != null)
            {
                m_CommaRightGo.SetActive(value.Length >= 4);
            }

            // Walks slots from last to first while taking characters from the end. With 5 slots
            // and "123", slots 4, 3 and 2 show 3, 2 and 1, and slots 1 and 0 hide. With 3 slots,
            // "12345" shows only 345.
            for (int i = maxNumText - 1; i >= 0; i--)
            {
                if (maxInputNumText <= 0)
                {
                    m_TextImgChilds[i].gameObject.SetActive(false);
                    continue;
                }
                m_TextImgChilds[i].gameObject.SetActive(true);
                int curNumber = _inputNumberText[maxInputNumText - 1] - '0';
                if (0 <= curNumber && curNumber < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[curNumber];
                }
                maxInputNumText--;
            }
        }
        internal void SetNumberSprites(string value)
        {
            SetNumber(value);
        }

        internal void SetNumberSprites(long value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null) return;

            // A negative value returns without touching the display, while a "-" string passed to
            // SetNumber shows all zeros.
            if (value < 0) return;

            string _text = value.ToString();

            SetNumber(_text);
        }

        internal void SetNumber(string number)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(number))
            {
                return;
            }
            if (number.StartsWith("-"))
            {
                number = string.Empty;
            }

            int widthMax = m_TextImgChilds.Length;
            // PadLeft never truncates: with 5 slots "42" becomes "00042", but "1234567" keeps its
            // length and only "12345" is drawn.
            number = number.PadLeft(widthMax, '0');

            for (int i = 0; i < widthMax; i++)
            {
                int _num = number[i] - '0';
                if (0 <= _num && _num < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[_num];
                }
            }
        }
    }
}
