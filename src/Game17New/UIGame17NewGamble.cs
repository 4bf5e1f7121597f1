using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// Five Dragon New's gamble panel: the amount at stake, what a right colour (x2) and a right
	/// suit (x4) would pay (the root's other half names them the deals once, twice and four times),
	/// the card turned and the history of the cards dealt.
	/// </summary>
	internal class UIGame17NewGamble : MonoBehaviour
	{
		[SerializeField]
		private Text m_GambleAmountText;

		[SerializeField]
		private Text m_ColorWinText;

		[SerializeField]
		private Text m_SuitWinText;

		[SerializeField]
		private Image m_CardImage;

		/// <summary>The card faces, suit x 13 + value - 1.</summary>
		[SerializeField]
		private Sprite[] m_CardSprites;

		/// <summary>The history's images, newest first; each shows the suit of a card dealt.</summary>
		[SerializeField]
		private Image[] m_HistoryImages;

		[SerializeField]
		private Sprite[] m_SuitSprites;

		/// <summary>The guess buttons (hi-lo colours and suits).</summary>
		[SerializeField]
		private Button[] m_GuessButtons;

		/// <summary>Takes the amount at stake and leaves the gamble (the gamble's message 14 again).</summary>
		[SerializeField]
		private Button m_TakeButton;

		/// <summary>Each guess button asks the root to gamble on its guess (its index as enCardSuit).</summary>
		private void Start()
		{
			for (int i = 0; m_GuessButtons != null && i < m_GuessButtons.Length; i++)
			{
				enCardSuit guess = (enCardSuit)i;
				m_GuessButtons[i].onClick.AddListener(() => UIGame17NewRoot.Instance.OnClickGambleSelect(guess));
			}
			m_TakeButton.onClick.AddListener(UIGame17NewRoot.Instance.OnClickGambleStartBtn);
		}

		private static void SetText(Text text, long value)
		{
			if (text != null)
			{
				text.text = MoneyFormat.Format(value);
			}
		}

		internal void SetDefaultText()
		{
			SetGambleAmount(0L);
			SetColorWinAmount(0L);
			SetSuitWinAmount(0L);
			if (m_CardImage != null)
			{
				m_CardImage.sprite = null;
			}
		}

		internal void SetMyPlay(bool isMyPlay)
		{
			SetHiLowBtnInteractable(isMyPlay);
		}

		internal void SetHiLowBtnInteractable(bool on)
		{
			for (int i = 0; m_GuessButtons != null && i < m_GuessButtons.Length; i++)
			{
				if (m_GuessButtons[i] != null)
				{
					m_GuessButtons[i].interactable = on;
				}
			}
		}

		internal void InitGambleAmount(long amount)
		{
			SetGambleAmount(amount);
		}

		internal void SetGambleAmount(long amount)
		{
			SetText(m_GambleAmountText, amount);
		}

		internal void InitColorWinAmount(long amount)
		{
			SetColorWinAmount(amount);
		}

		internal void SetColorWinAmount(long amount)
		{
			SetText(m_ColorWinText, amount);
		}

		internal void InitSuitWinAmount(long amount)
		{
			SetSuitWinAmount(amount);
		}

		internal void SetSuitWinAmount(long amount)
		{
			SetText(m_SuitWinText, amount);
		}

		internal void UpdateDealOnceCoinNum(long amount)
		{
			SetText(m_GambleAmountText, amount);
		}

		internal void UpdateDealTwiceCoinNum(long amount)
		{
			SetText(m_ColorWinText, amount);
		}

		internal void UpdateDealFourTimesCoinNum(long amount)
		{
			SetText(m_SuitWinText, amount);
		}

		/// <summary>The same amounts, counted up on the text.</summary>
		internal void UpdateDealOnceCoinNumAni(long amount)
		{
			UpdateDealOnceCoinNum(amount);
		}

		internal void UpdateDealTwiceCoinNumAni(long amount)
		{
			UpdateDealTwiceCoinNum(amount);
		}

		internal void UpdateDealFourTimesCoinNumAni(long amount)
		{
			UpdateDealFourTimesCoinNum(amount);
		}

		/// <summary>Shows the card turned: its suit and value (1-13).</summary>
		internal void UpdateCardValue(enCardSuit suit, int value)
		{
			int index = (int)suit * 13 + value - 1;
			if (m_CardImage != null && m_CardSprites != null && index >= 0 && index < m_CardSprites.Length)
			{
				m_CardImage.sprite = m_CardSprites[index];
			}
		}

		/// <summary>Shows the suits of the cards dealt so far, newest first.</summary>
		internal void UpdateCardHistory(int[] history)
		{
			SetCardHistory(history);
		}

		internal void SetCardHistory(int[] history)
		{
			for (int i = 0; m_HistoryImages != null && i < m_HistoryImages.Length; i++)
			{
				bool show = history != null && i < history.Length && m_SuitSprites != null && history[i] >= 0 && history[i] < m_SuitSprites.Length;
				m_HistoryImages[i].gameObject.SetActive(show);
				if (show)
				{
					m_HistoryImages[i].sprite = m_SuitSprites[history[i]];
				}
			}
		}

		/// <summary>A gamble resumed: the card already shown (its index in the deck, -1 none).</summary>
		internal void ShowHaveCards(int card)
		{
			if (card >= 0)
			{
				UpdateCardValue((enCardSuit)(card / 13), card % 13 + 1);
			}
		}
	}
}
