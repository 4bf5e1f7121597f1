/*
 * Fills the own-hand panel of a Big Two history replay. Initialize keeps the cards left, writes
 * name, result and balance, and sets the head sprite when the icon is a number. It then shows one
 * card child per card left and gives that child the card's sprite. GetHandLeftCard hands back the
 * array Initialize kept.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game14
{
    /// <summary>The own hand of a Big Two history replay: the cards left and the result.</summary>
    public class HistoryMy : MonoBehaviour
    {
        [SerializeField]
        private Transform mCardRoot;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mWinText;
        [SerializeField]
        private Text mTotalText;
        [SerializeField]
        private Image mHeadImage;

        /// <summary>Sprite offset by suit (server code / 100), as the hand's card manager draws them.</summary>
        private static readonly int[] SuitOffset = { 0, 0, 32, 16, 48 };

        /// <summary>
        /// Starts empty, and Initialize swaps a null argument for an empty array, so
        /// GetHandLeftCard never returns null.
        /// </summary>
        private int[] mHandLeftCard = new int[0];

        public int[] GetHandLeftCard()
        {
            return mHandLeftCard;
        }

        public void Initialize(int chair, int[] handLeftCard, long winJetton, long totalJetton, string name, string icon)
        {
            mHandLeftCard = handLeftCard ?? new int[0];
            if (mNameText != null) mNameText.text = name;
            // Only a positive win gets a plus: 300 shows +300, 0 shows 0, and -300 keeps its own
            // minus.
            if (mWinText != null) mWinText.text = (winJetton > 0 ? "+" : string.Empty) + winJetton;
            if (mTotalText != null) mTotalText.text = totalJetton.ToString();
            int head;
            if (mHeadImage != null && int.TryParse(icon, out head))
            {
                mHeadImage.sprite = UIManager.GetHeadSprite(head);
            }
            if (mCardRoot == null)
            {
                return;
            }
            for (int i = 0; i < mCardRoot.childCount; i++)
            {
                Transform card = mCardRoot.GetChild(i);
                // Children past the number of cards left are hidden, and cards past the number of
                // children get no slot.
                card.gameObject.SetActive(i < mHandLeftCard.Length);
                Image image = card.GetComponent<Image>();
                if (i < mHandLeftCard.Length && image != null && UIGame14Root.GetInstance() != null)
                {
                    // Example: code 312 gives rank 12 and suit 3, offset 16, so sprite 28; the
                    // clamp keeps the suit index inside the five-entry table, so 512 uses offset
                    // 48.
                    image.sprite = UIGame14Root.GetInstance().GetCardSprite(mHandLeftCard[i] % 100 + SuitOffset[Mathf.Clamp(mHandLeftCard[i] / 100, 0, 4)]);
                }
            }
        }
    }
}
