/*
 * Fills one row of the Game6 history list. SetHistoryItem or ApplyHistoryItem copies the item's
 * Card array into mCardList. It then turns each card value into a sprite on one image slot and
 * hides the unused slots. Last, SetInfo writes the localized label texts. If the item's Card is
 * null, neither step runs and the row keeps whatever it showed before. OnDestroy drops the sprite,
 * image and card references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// U i game6 history page item.
    /// </summary>
    public class UIGame6HistoryPageItem : MonoBehaviour
    {
        #region Member variables.
        /// <summary>
        /// Indexed directly by card value: a card value of n shows mCardSprite[n], so every card
        /// value must lie between 0 and Length-1, or the lookup throws IndexOutOfRangeException.
        /// </summary>
        [SerializeField]
        private Sprite[] mCardSprite;                   //卡片圖片
        /// <summary>
        /// The number of slots caps how many cards a row can show; cards beyond the last slot are
        /// ignored.
        /// </summary>
        [SerializeField]
        private Image[] mCardImage;                     //卡片Image
        [SerializeField]
        private Text mPlayerText;                       //玩家資訊(目前沒顯示到,先留著)
        [SerializeField]
        private Text mTypeText;                         //遊戲類型(目前沒顯示到,先留著)
        [SerializeField]
        private Text mBetText;                          //下注金額
        [SerializeField]
        private Text mScoreText;                        //獲得金額
        [SerializeField]
        private Text mDateText;                         //日期
        private List<int> mCardList;                    //卡片List
        #endregion

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {



        }

        #region Public method.
        /// <summary>
        /// Sets the history item.
        /// </summary>
        /// <param name="_item">Item.</param>
        public void SetHistoryItem(UIGame6HistoryPage.HistoryItem _item)
        {
            // A new list on each call keeps cards from the item shown earlier out of this row.
            mCardList = new List<int>();
            // A null Card skips both the card and text updates, not just the cards.
            if (_item.Card != null)
            {
                for (int i = 0; i < _item.Card.Length; i++)
                {
                    mCardList.Add(_item.Card[i]);
                }
                // Cards are set before the text, and both run only on this non-null path.
                SetCard(mCardList);
                SetInfo();
            }
        }

        /// <summary>
        /// Sets the card.
        /// </summary>
        /// <param name="_cardList">Card list.</param>
        private void SetCard(List<int> _cardList)
        {
            // Example: with 5 slots and 3 cards, slots 0 to 2 become active with the sprites for
            // those card values, and slots 3 and 4 are hidden.
            for (int i = 0; i < mCardImage.Length; i++)
            {
                if (i < _cardList.Count)
                {
                    mCardImage[i].gameObject.SetActive(true);
                    // The sprite is chosen by the card's value, not by its position in the list.
                    mCardImage[i].sprite = mCardSprite[_cardList[i]];
                }
                else
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }

		/// <summary>
		/// Sets the history item.
		/// </summary>
		/// <param name="_item">Item.</param>
		public void ApplyHistoryItem( UIGame6HistoryPage.HistoryItem _item )
		{
            // Follows the same steps as SetHistoryItem, but calls ShowCards instead of SetCard.
            mCardList = new List<int>();
			if (_item.Card != null)
            {
                for (int i = 0; i < _item.Card.Length; i++)
				{
					mCardList.Add(_item.Card[i]);
				}
				ShowCards(mCardList);
				SetInfo();
			}
		}

		/// <summary>
		/// Sets the card.
		/// </summary>
		/// <param name="_cardList">Card list.</param>
		void ShowCards( List<int> _cardList )
		{
			// Same slot rule as SetCard: an active slot per card up to the slot count, and the
			// remaining slots hidden.
			for (int i = 0; i < mCardImage.Length; i++)
			{
				if (i < _cardList.Count)
				{
					mCardImage[i].gameObject.SetActive(true);
					mCardImage[i].sprite = mCardSprite[_cardList[i]];
				}
				else
				{
					mCardImage[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Raises the destroy event
		/// </summary>
		void OnDestroy()
		{
			//不要用Null，因為Image等物件屬於Unity內部物件，
			//會被認定Not Null，剛好可以區分本來就是Null的物件。(請另行處理)
			this.mCardSprite = null;
			this.mCardImage = null;
			this.mCardList = null;
		}

        /// <summary>
        /// Clears the references.
        /// </summary>
        void ClearReferences()
        {
            // Clears the same three references as OnDestroy; the Text fields are left untouched.
            this.mCardSprite = null;
            this.mCardImage = null;



            this.mCardList = null;
        }

        /// <summary>
        /// Updates the item
        /// </summary>
        void UpdateItem()
        {

        }

		/// <summary>
		/// Refreshes the info.
		/// </summary>
		void RefreshInfo()
		{
			mPlayerText.text = "我dsankdjlsndjksahcxznnfosia";//測試

			// Each label is a localized prefix from LocManager followed by its value.
			mTypeText.text = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_TIPE) + MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORY_4Kf);
			mBetText.text = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_BET) + MoneyFormat.Format(20181123);//測試
			mScoreText.text = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_SCORE) + MoneyFormat.Format(2200);//測試


			mDateText.text = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_DATE) + "8102/9/28";

			// Matches the rect width to the text's preferred width and keeps its height, so the
			// field is as wide as its current text.
			mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
        }
        #endregion

        #region Private method.
        /// <summary>
        /// 設置訊息。
        /// </summary>
        void SetInfo( )
        {
            // SetInfo reads nothing from the history item, so every row gets the same text here.
            mPlayerText.text = "我dsankdjlsndjksahcxznnfosia";//測試

            mTypeText.text   = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_TIPE)  + MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORY_4Kf);
            mBetText.text    = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_BET)   +  MoneyFormat.Format( 20181123 );//測試
            mScoreText.text  = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_SCORE) +  MoneyFormat.Format( 2200 );//測試


            mDateText.text   = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_HISTORYPAGE_DATE)  + "8102/9/28";

			// This must run after the text is assigned, because preferredWidth is measured from
			// the current text.
			mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y );

        }

        #endregion
    }
}
