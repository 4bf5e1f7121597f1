/*
 * Shows a popup listing the bets of one period as rows cloned from a prefab. The first
 * Show(period, gameId) picks win mode or bet mode for the game id, hides the title icons, wires
 * both close buttons and opens the panel. The second Show then sets the title from the result
 * values and adds one row per bet through AppendOneTiao, which fills in time, period, odds,
 * amount, the bet cell and the win/lose text. Close removes the listeners, destroys the rows and
 * hides the panel, so the first Show must run again before each reopen for the buttons to work.
 */
namespace Game13
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class UIGame13PayHistroyItem : MonoBehaviour
	{
		[SerializeField]
		private GameObject mTextWinGo;

		[SerializeField]
		private GameObject mOneTiaoPrefab;

		[SerializeField]
		private GameObject mValueContent;

		[SerializeField]
		private Button mCloseButton;

		[SerializeField]
		private Button mBkgCloseButton;

		[SerializeField]
		private Text mTitleText;

		[SerializeField]
		private Sprite[] m_CardTypeSpt;

		[SerializeField]
		private Sprite[] m_CardTypeSpt13;

		/// <summary>
		/// Period number stored by the first Show and written into each row's period text.
		/// </summary>
		private int CurProide;

		/// <summary>
		/// When true, the title shows result sprites, bets without a positive win get no row, the
		/// row time comes from winTime and the win/lose text is visible; set by the first Show from
		/// the game id.
		/// </summary>
		private bool IsShowWinValue = true;

		/// <summary>
		/// Fills the bet cell for game id "12" by clearing its text, then adding one image per
		/// value taken from betStart. Type 4 splits a four-digit betStart, e.g. 1234 gives 1, 2, 3,
		/// 4; type 5 splits two digits, e.g. 35 gives 3 and 5. Types 2 and 3 repeat the same sprite
		/// three or two times; any other type leaves the cell empty.
		/// </summary>
		private void AppendBetType(Transform root_, GameObject prefab, RouletteProto.oneBet bet_)
		{
			if (bet_ == null) return;

			root_.GetComponent<Text>().text = string.Empty;

			switch (bet_.betType)
			{
				case 0: AppendImage(root_, prefab, CardSpt12(bet_.betStart)); break;
				case 1: root_.GetComponent<Text>().text = "any triple"; break;
				case 2: AppendImage(root_, prefab, CardSpt12(bet_.betStart)); AppendImage(root_, prefab, CardSpt12(bet_.betStart)); AppendImage(root_, prefab, CardSpt12(bet_.betStart)); break;
				case 3: AppendImage(root_, prefab, CardSpt12(bet_.betStart)); AppendImage(root_, prefab, CardSpt12(bet_.betStart)); break;
				case 4: AppendImage(root_, prefab, CardSpt12(bet_.betStart / 1000)); AppendImage(root_, prefab, CardSpt12(bet_.betStart / 100 % 10)); AppendImage(root_, prefab, CardSpt12(bet_.betStart / 10 % 10)); AppendImage(root_, prefab, CardSpt12(bet_.betStart % 10)); break;
				case 5: AppendImage(root_, prefab, CardSpt12(bet_.betStart / 10)); AppendImage(root_, prefab, CardSpt12(bet_.betStart % 10)); break;
				default: break;
			}
		}

        public void Show(int period, string gameId)
        {
            // Ids GameId_12 and GameId_13New show bets without wins, GameId_13 and GameId_13New2
            // show wins, and any other id falls back to bets only.
            if (gameId.CompareTo(As.GameId_12) == 0 || gameId.CompareTo(As.GameId_13New) == 0)
            {
                IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }
            else if (gameId.CompareTo(As.GameId_13) == 0 || gameId.CompareTo(As.GameId_13New2) == 0)
            {
                IsShowWinValue = true;
                mTextWinGo.SetActive(true);
            }
            else
            {
                IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }

            if (mTitleText)
            {
                mTitleText.text = string.Empty;
                // Hides the three title images; the second Show turns them back on only for a
                // three-value result.
                mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
            }

            // Listeners are added on every Show and removed only in Close, so calling Show twice
            // without Close adds Close twice.
            mCloseButton.onClick.AddListener(Close);
            mBkgCloseButton.onClick.AddListener(Close);
            CurProide = period;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Must run after Show(period, gameId), because it reads IsShowWinValue. In win mode, game
        /// "7" with one value gets formatted text, while "12" or "13" with three values get three
        /// sprites; any other shape keeps the title as set before. A null LS in win mode returns
        /// before any rows are added.
        /// </summary>
        public void Show(RouletteProto.HistoryBet[] downBet, int[] LS, string gameId)
		{
			// Destroy is deferred to the end of the frame, so old rows still count as children
			// until then.
			DestoryChildren();

			if(mTitleText)
			{
				if(IsShowWinValue)
				{
					if (LS == null) return;
					if (gameId.Equals("7") && LS.Length == 1)
					{
						mTitleText.text = string.Format(LocManager.GetInstance().GetText(LanguageId.KEY_GAME7_HISTORY_DETAIL_WINTITLE), LS[0]);
						mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
						mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
						mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
					}
					else if (gameId.Equals("12") && LS.Length == 3)
					{
						mTitleText.text = LocManager.GetInstance().GetText(LanguageId.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
						mTitleText.GetComponentsInChildren<Image>()[0].sprite = CardSpt12(LS[0]);
						mTitleText.GetComponentsInChildren<Image>()[1].sprite = CardSpt12(LS[1]);
						mTitleText.GetComponentsInChildren<Image>()[2].sprite = CardSpt12(LS[2]);
						mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
						mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
						mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
					}
					else if (gameId.Equals("13") && LS.Length == 3)
					{
						mTitleText.text = LocManager.GetInstance().GetText(LanguageId.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
						// Game 13 result values are one-based, so a value of 1 maps to index 0;
						// CardSpt12 does this subtraction itself.
						mTitleText.GetComponentsInChildren<Image>()[0].sprite = CardSpt13(LS[0] - 1);
						mTitleText.GetComponentsInChildren<Image>()[1].sprite = CardSpt13(LS[1] - 1);
						mTitleText.GetComponentsInChildren<Image>()[2].sprite = CardSpt13(LS[2] - 1);
						mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
						mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
						mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
					}
				}
				else
				{
					mTitleText.text = LocManager.GetInstance().GetText(LanguageId.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
					mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
					mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
					mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
				}
			}
			// downBet must not be null; each entry yields at most one row.
			for (int i = 0; i < downBet.Length; i++)
			{
				AppendOneTiao(downBet[i], gameId);
			}
		}

		void Start()
		{
			
		}

		private void SetText(Text text, string str)
		{
			if (text == null)
			{
				Debug.LogError("<color=09FF00>no text now</color>");
				return;
			}
			text.text = str;
			Game7.UIGame7Config.AutoFixTextSize(text,16);
		}

		/// <summary>
		/// Zero counts as a win. Picks the lose or win template by the sign, puts the formatted
		/// amount at {WIN} and strips the coloured ({NUM}) part.
		/// </summary>
		string GenWinOrLose(long winVal)
		{
			string val = null;
			if (winVal < 0)
			{
				val = LocManager.GetInstance().GetText(LanguageId.KEY_GAME7_HISTORY_STR_LOSE).Replace("{WIN}", MoneyFormat.Format(winVal)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
			}
			else
			{
				val = LocManager.GetInstance().GetText(LanguageId.KEY_GAME7_HISTORY_STR_WIN).Replace("{WIN}", MoneyFormat.Format(winVal)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
			}
			return val;
		}

		/// <summary>
		/// Takes a zero-based index; out-of-range values are clamped instead of throwing, e.g. -1
		/// becomes 0.
		/// </summary>
		internal Sprite CardSpt13(int cardType)
		{
			cardType = Mathf.Clamp(cardType, 0, m_CardTypeSpt.Length - 1);
			return m_CardTypeSpt13[cardType];
		}

		private void DestoryChildren()
		{
			for(int i= 0; i < mValueContent.transform.childCount; i++)
			{
				GameObject.Destroy(mValueContent.transform.GetChild(i).gameObject);
			}
		}

		public void Close()
		{
			mCloseButton.onClick.RemoveListener(Close);
			mBkgCloseButton.onClick.RemoveListener(Close);
			DestoryChildren();
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Takes a one-based value clamped to 1..Length, so 0 shows the first sprite and anything
		/// past the end shows the last; e.g. 3 returns element 2.
		/// </summary>
		internal Sprite CardSpt12(int cardType)
		{
			cardType = Mathf.Clamp(cardType, 1, m_CardTypeSpt.Length);
			return m_CardTypeSpt[cardType - 1];
		}

		
		private void AppendImage(Transform root_, GameObject image_, Sprite spt)
		{
			GameObject result = Instantiate(image_, root_);
			result.GetComponent<Image>().sprite = spt;
			result.SetActive(true);
		}

		private void OnDestroy()
		{
			mOneTiaoPrefab = null;
			mValueContent = null;
			mCloseButton = null;
			mBkgCloseButton = null;
			mTitleText = null;
		}
		private void AppendOneTiao(RouletteProto.HistoryBet bet, string gameId)
		{
			if (mValueContent == null || mOneTiaoPrefab == null)
			{
				Debug.LogError("misssing gameObject perfab at history detail page.");
				return;
			}

			// In bet mode every bet gets a row.
			if (bet.win <= 0 && IsShowWinValue) return;

			GameObject tiao = GameObject.Instantiate(mOneTiaoPrefab);
			if (tiao == null) return;
			
			// Assigning parent keeps the world placement, so local scale, position and rotation
			// are reset to sit in the content layout.
			tiao.transform.parent = mValueContent.transform;
			tiao.transform.localScale = Vector3.one;
			tiao.transform.localPosition = Vector3.zero;
			tiao.transform.localRotation = Quaternion.Euler(Vector3.zero);

			try
			{
				var time = IsShowWinValue ? bet.winTime : bet.time; // 服务器与客户端的时间转换需加7小时
				// time is in milliseconds since 1970, and integer division drops the sub-second
				// part; e.g. 1000 gives 01/01/1970 00:00:01, and 07:00:01 after the added hours.
				SetText(tiao.transform.Find("text_time").GetComponent<Text>(), (new DateTime(1970, 1, 1).AddSeconds(time / 1000)).AddHours(7).ToString("dd/MM/yyyy  HH:mm:ss"));
				SetText(tiao.transform.Find("text_periode").GetComponent<Text>(), CurProide + string.Empty);

				SetText(tiao.transform.Find("text_odds").GetComponent<Text>(), bet.odds + string.Empty);
				SetText(tiao.transform.Find("text_amount").GetComponent<Text>(), MoneyFormat.Format(bet.bet.betCount));
				// Games 12 and 13 draw sprites into text_bet from the row's image_bet_prefab
				// child, game 7 writes a bet name, and other ids keep the prefab's text.
				if (gameId.Equals("12"))
					AppendBetType(tiao.transform.Find("text_bet"), tiao.transform.Find("image_bet_prefab").gameObject, bet.bet);
				if (gameId.Equals("13"))
					AppendBetType_13(tiao.transform.Find("text_bet"), tiao.transform.Find("image_bet_prefab").gameObject, bet.bet);
				else if (gameId.Equals("7"))
					tiao.transform.Find("text_bet").GetComponent<Text>().text = Game7.UIGame7DataHistroyItem.GetBetTypeNameByOneBet(bet.bet);

				SetText(tiao.transform.Find("text_winlose").GetComponent<Text>(), GenWinOrLose(bet.win));
                tiao.transform.Find("text_winlose").GetComponent<Text>().gameObject.SetActive(IsShowWinValue);
				tiao.SetActive(true);
			}
			catch(Exception e)
			{
				Debug.LogError("<color=09FF00FF>"+e.Message+"</color>");
				// Rethrowing after the log means a row missing a named child ends the loop in
				// Show, so the remaining bets get no rows.
				throw;
			}
		}

        /// <summary>
        /// Bet cell for game id "13", where betStart values are one-based for sprites. Type 3 packs
        /// two values into decimal digits, e.g. 25 shows indices 1 and 4. Types 4 and 5 show text
        /// only for the listed betStart values and leave the cell empty otherwise. Types 7 to 20
        /// print betStart as a number.
        /// </summary>
        private void AppendBetType_13(Transform root_, GameObject prefab, RouletteProto.oneBet bet_)
		{
			if (bet_ == null) return;

			root_.GetComponent<Text>().text = string.Empty;
			if (bet_.betType == 0) //single
			{
				AppendImage(root_, prefab, CardSpt13(bet_.betStart - 1));
			}
			else if (bet_.betType == 1)	//any triple
			{
				root_.GetComponent<Text>().text = "Any triple";
			}
			else if (bet_.betType == 2) //triple
			{
				AppendImage(root_, prefab, CardSpt13(bet_.betStart - 1));
				AppendImage(root_, prefab, CardSpt13(bet_.betStart - 1));
				AppendImage(root_, prefab, CardSpt13(bet_.betStart - 1));
			}
			else if (bet_.betType == 3) //pair
			{
				AppendImage(root_, prefab, CardSpt13(bet_.betStart / 10 - 1));
				AppendImage(root_, prefab, CardSpt13(bet_.betStart % 10 - 1));
			}
			else if (bet_.betType == 4) //big or small
			{
				if (bet_.betStart == 4) root_.GetComponent<Text>().text = "Small";
				else if (bet_.betStart == 17) root_.GetComponent<Text>().text = "Big";
			}
			else if (bet_.betType == 5) //even or odd
			{
				if (bet_.betStart == 5) root_.GetComponent<Text>().text = "Odd";
				else if (bet_.betStart == 6) root_.GetComponent<Text>().text = "Even";
			}
			else if (bet_.betType == 6) //consecutive pair
			{
				AppendImage(root_, prefab, CardSpt13(bet_.betStart - 1));
				AppendImage(root_, prefab, CardSpt13(bet_.betStart - 1));
			}
			else if (7 <= bet_.betType && bet_.betType <= 20)
			{
				root_.GetComponent<Text>().text = bet_.betStart.ToString();
			}
		}
	}
}
