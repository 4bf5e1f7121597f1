/*
 * Builds and manages a popup that lists a player's past roulette bets as one row per bet, in
 * either a "win" mode or a "bet" mode. A caller first opens the popup with OpenHistroyItem or
 * ShowHistoryItem, which picks the mode from a type string, stores the period number and hooks
 * both close buttons. It then fills it with SetData or SetHistoryData, which clear old rows, set
 * the title and hand each bet to AddData. AddData clones a row prefab and writes time, period, bet
 * name, odds, amount and result into named child texts. Closing removes the button listeners,
 * clears the rows and hides the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	/// <summary>
	/// MonoBehaviour whose state (mode flag and period) is set when the popup opens and read later
	/// while rows are built, so the open call must come before the data call.
	/// </summary>
	public class UIGame7DataHistroyItem : MonoBehaviour
	{
		/// <summary>
		/// Shown only in win mode; OpenHistroyItem and ShowHistoryItem toggle it with
		/// IsShowWinValue.
		/// </summary>
		[SerializeField]
		private  GameObject mTextWinGo;
		/// <summary>
		/// Row template; it must have children named text_time, text_periode, text_bet, text_odds,
		/// text_amount and text_winlose, each carrying a Text, or AddData throws.
		/// </summary>
		[SerializeField]
		private  GameObject mOneTiaoPrefab;

		/// <summary>
		/// Parent of every generated row; ClearAllData destroys all its children, so nothing else
		/// should be placed under it.
		/// </summary>
		[SerializeField]
		private  GameObject mValueContent;

		[SerializeField]
		private  Button mCloseButton;

		[SerializeField]
		private  Button mBkgCloseButton;

		[SerializeField]
		private  Text mTitleText;
		/// <summary>
		/// Period number written into every row's text_periode; it is set only when the popup is
		/// opened.
		/// </summary>
		private int CurProide;
		/// <summary>
		/// True for the win view, false for the bet view; starts true and keeps its last value if
		/// an open call gets an unrecognised type string.
		/// </summary>
		private bool IsShowWinValue = true;

		/// <summary>
		/// Writes a value into a Text and then calls UIGame7Config.AutoFixTextSize on it with 16; a
		/// null Text is logged and left alone.
		/// </summary>
		private void WriteTextValue (Text text, string value)
		{
			if (text == null) {
				Debug.LogError ("<color=09FF00>no text now</color>");
			} else {
				text.text = value;
				UIGame7Config.AutoFixTextSize (text, 16);
			}
		}

		private void Start ()
		{
		}


		/// <summary>
		/// Adds one row for a bet; both the content parent and the prefab must be assigned or
		/// nothing is added.
		/// </summary>
		private void AddData (RouletteProto.HistoryBet historyBet)
		{
			if (mValueContent == null || mOneTiaoPrefab == null) {
				Debug.LogError ("misssing gameObject perfab at history detail page.");
			} else {
				// In win mode, bets with a win of zero or less get no row, so the list holds only
				// winning bets; in bet mode every bet is listed.
				if (historyBet.win <= 0) {
					if (IsShowWinValue) {
						return;
					}
				}
				
				GameObject item = UnityEngine.Object.Instantiate (mOneTiaoPrefab);
				if (item == null) {
					return;
				}
				// Assigning parent keeps the world transform, so scale, position and rotation are
				// reset to local defaults afterwards.
				item.transform.parent = mValueContent.transform;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				item.transform.localRotation = Quaternion.Euler (Vector3.zero);
				try {
					// Win mode shows when the win happened and bet mode shows when the bet was
					// placed; both values are milliseconds since 1970-01-01.
					long timeMs = IsShowWinValue ? historyBet.winTime : historyBet.time;
					 
					// Integer division to whole seconds drops the milliseconds, then 7 hours are
					// added; e.g. 3600000 ms gives 3600 s, 01:00 plus 7 hours, shown as
					// "01/01/1970  08:00:00".
					WriteTextValue (item.transform.Find ("text_time").GetComponent<Text> (),
						new DateTime (1970, 1, 1).AddSeconds (timeMs / 1000).AddHours (7).ToString ("dd/MM/yyyy  HH:mm:ss"));
					WriteTextValue (item.transform.Find ("text_periode").GetComponent<Text> (),
						CurProide + string.Empty);
					WriteTextValue (item.transform.Find ("text_bet").GetComponent<Text> (),
						GetBetTypeNameByOneBet (historyBet.bet));
					WriteTextValue (item.transform.Find ("text_odds").GetComponent<Text> (),
						historyBet.odds + string.Empty);
					WriteTextValue (item.transform.Find ("text_amount").GetComponent<Text> (),
						MoneyFormat.Format (historyBet.bet.betCount));
					WriteTextValue (item.transform.Find ("text_winlose").GetComponent<Text> (),
						GetWinLoseStr (historyBet.win));

					// The result column is only visible in win mode.
					item.transform.Find ("text_winlose").GetComponent<Text> ().gameObject.SetActive (IsShowWinValue);

					item.SetActive(true);
				} catch (Exception ex) {
					Debug.LogError ("<color=09FF00FF>" + ex.Message + "</color>");
					throw;
				}

			}
		}

		/// <summary>
		/// Drops the serialized references when the object is destroyed.
		/// </summary>
		private void OnDestroy ()
		{
			mOneTiaoPrefab = null;
			mValueContent = null;
			mCloseButton = null;
			mBkgCloseButton = null;
			mTitleText = null;
		}

		/// <summary>
		/// Replaces the list with the given bets; a null array throws at Length, an empty array
		/// leaves the list empty.
		/// </summary>
		public void SetData (RouletteProto.HistoryBet[] bets, int[] titleArgs)
		{
			ClearAllData ();
			if (mTitleText) {
				if (IsShowWinValue) {
					// ConvertAll boxes the ints into an object[] that fills the format slots in
					// order, so titleArgs {12, 3} give {0}=12 and {1}=3; the bet-mode title
					// ignores titleArgs.
					mTitleText.text = string.Format (MonoSingleton<LocManager>.GetInstance ().GetText (LanguageId.KEY_GAME7_HISTORY_DETAIL_WINTITLE), Array.ConvertAll<int, object> (titleArgs, arg => arg));
				} else {
					mTitleText.text = MonoSingleton<LocManager>.GetInstance ().GetText (LanguageId.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
				}
			}

			// Bets are added in array order, so rows appear in the order the caller supplies.
			for (int i = 0; i < bets.Length; i++) {
				AddData (bets [i]);
			}
		}

		/// <summary>
		/// Turns a bet into a label: type 0 shows betStart as digits, and other types map known
		/// betStart constants to localized text. It returns "error" for a null bet, an unknown
		/// betStart, or a type without a case.
		/// </summary>
		public static string GetBetTypeName (RouletteProto.oneBet oneBet)
		{
			string name = "error";
			if (oneBet == null) {
				return name;
			}
			switch (oneBet.betType) {
			case 0:
				name = oneBet.betStart + string.Empty;
				break;
			case 1:
				if (oneBet.betStart == UIGame7Config.BET_START_RED) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_RED);
				} else if (oneBet.betStart == UIGame7Config.BET_START_BLACK) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BLACK);
				}
				break;
			// Two different betStart constants both produce the "big" label.
			case 2:
				if (oneBet.betStart == UIGame7Config.BET_START_SMALL) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALL);
				} else if (oneBet.betStart == UIGame7Config.BET_START_BIG_50 || oneBet.betStart == UIGame7Config.BET_START_BIG_2436) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIG);
				}
				break;
			case 3:
				if (oneBet.betStart == UIGame7Config.BET_START_ODD) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_ODD);
				} else if (oneBet.betStart == UIGame7Config.BET_START_EVEN) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_EVEN);
				}
				break;
			case 5:
				if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE1) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE1);
				} else if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE2) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE2);
				} else if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE3) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE3);
				}
				break;
			// Each label here accepts either of two betStart constants.
			case 7:
				if (oneBet.betStart == UIGame7Config.BET_START_BIGEVEN_2436 || oneBet.betStart == UIGame7Config.BET_START_BIGEVEN_50) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIGEVEN);
				} else if (oneBet.betStart == UIGame7Config.BET_START_BIGODD_2436 || oneBet.betStart == UIGame7Config.BET_START_BIGODD_50) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIGODD);
				}
				break;
			case 8:
				if (oneBet.betStart == UIGame7Config.BET_START_SMALLODD) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALLODD);
				} else if (oneBet.betStart == UIGame7Config.BET_START_SMALLEVEN) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALLEVEN);
				}
				break;
			case 6:
				if (oneBet.betStart == UIGame7Config.BET_START_HEAD0) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD0);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD1) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD1);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD2) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD2);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD3) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD3);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD4) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD4);
				}
				break;
			case 4:
				if (oneBet.betStart == UIGame7Config.BET_START_FIRSTTWELVE) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_FIRSTTWELVE);
				} else if (oneBet.betStart == UIGame7Config.BET_START_SECONDTWELVE) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SECONDTWELVE);
				} else if (oneBet.betStart == UIGame7Config.BET_START_THIRDTWELVE) {
					name = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_THIRDTWELVE);
				}
				break;
			}
			return name;
		}

		/// <summary>
		/// Performs the same steps as CloseHistoryItem: unhook both buttons, clear rows and hide.
		/// </summary>
		public void HideHistoryItem ()
		{
			mCloseButton.onClick.RemoveListener (CloseHistoryItem);
			mBkgCloseButton.onClick.RemoveListener (CloseHistoryItem);
			ClearAllData ();
			gameObject.SetActive (false);
		}

		/// <summary>
		/// Uses the lose template only for negative values, so zero counts as a win; "{WIN}" takes
		/// the formatted amount and the coloured "({NUM})" fragment is removed from the template.
		/// </summary>
		private string GetWinLoseStr (long winValue)
		{
			string str = null;
			if (winValue < 0) {
				str = MonoSingleton<LocManager>.GetInstance ()
					.GetText (LanguageId.KEY_GAME7_HISTORY_STR_LOSE).Replace ("{WIN}", MoneyFormat.Format (winValue))
					.Replace ("<color=#f5e100>({NUM})</color>", string.Empty);
			} else {
				str = MonoSingleton<LocManager>.GetInstance ()
					.GetText (LanguageId.KEY_GAME7_HISTORY_STR_WIN).Replace ("{WIN}", MoneyFormat.Format (winValue))
					.Replace ("<color=#f5e100>({NUM})</color>", string.Empty);
			}
			return str;
		}

		/// <summary>
		/// Unity's Destroy is deferred to the end of the frame, so childCount stays the same during
		/// the loop and GetChild(i) reaches every child; rows added later in the same frame are not
		/// touched. mValueContent must be assigned, since there is no null check.
		/// </summary>
		private void ClearAllData ()
		{
			for (int i = 0; i < mValueContent.transform.childCount; i++) {
				UnityEngine.Object.Destroy (mValueContent.transform.GetChild (i).gameObject);
			}
		}

		/// <summary>
		/// Returns the same labels as GetBetTypeName, with "error" for a null bet and for types
		/// without a case; AddData uses this one for the bet column.
		/// </summary>
		public static string GetBetTypeNameByOneBet (RouletteProto.oneBet oneBet)
		{
			string str = "error";
			if (oneBet == null) {
				return str;
			}
			switch (oneBet.betType) {
			case 0:
				str = oneBet.betStart + string.Empty;
				break;
			case 1:
				if (oneBet.betStart == UIGame7Config.BET_START_RED) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_RED);
				} else if (oneBet.betStart == UIGame7Config.BET_START_BLACK) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BLACK);
				}
				break;
			case 2:
				if (oneBet.betStart == UIGame7Config.BET_START_SMALL) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALL);
				} else if (oneBet.betStart == UIGame7Config.BET_START_BIG_50 || oneBet.betStart == UIGame7Config.BET_START_BIG_2436) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIG);
				}
				break;
			case 3:
				if (oneBet.betStart == UIGame7Config.BET_START_ODD) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_ODD);
				} else if (oneBet.betStart == UIGame7Config.BET_START_EVEN) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_EVEN);
				}
				break;
			case 5:
				if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE1) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE1);
				} else if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE2) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE2);
				} else if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE3) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE3);
				}
				break;
			case 7:
				if (oneBet.betStart == UIGame7Config.BET_START_BIGEVEN_2436 || oneBet.betStart == UIGame7Config.BET_START_BIGEVEN_50) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIGEVEN);
				} else if (oneBet.betStart == UIGame7Config.BET_START_BIGODD_2436 || oneBet.betStart == UIGame7Config.BET_START_BIGODD_50) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIGODD);
				}
				break;
			case 8:
				if (oneBet.betStart == UIGame7Config.BET_START_SMALLODD) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALLODD);
				} else if (oneBet.betStart == UIGame7Config.BET_START_SMALLEVEN) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALLEVEN);
				}
				break;
			case 6:
				if (oneBet.betStart == UIGame7Config.BET_START_HEAD0) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD0);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD1) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD1);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD2) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD2);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD3) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD3);
				} else if (oneBet.betStart == UIGame7Config.BET_START_HEAD4) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD4);
				}
				break;
			case 4:
				if (oneBet.betStart == UIGame7Config.BET_START_FIRSTTWELVE) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_FIRSTTWELVE);
				} else if (oneBet.betStart == UIGame7Config.BET_START_SECONDTWELVE) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SECONDTWELVE);
				} else if (oneBet.betStart == UIGame7Config.BET_START_THIRDTWELVE) {
					str = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_THIRDTWELVE);
				}
				break;
			default:
				break;
			}
			return str;
		}

		/// <summary>
		/// Same steps as SetData: clear, set the title from the current mode, then add every bet.
		/// </summary>
		public void SetHistoryData (RouletteProto.HistoryBet[] bets, int[] titleArgs)
		{
			ClearAllData ();
			if (mTitleText) {
				if (IsShowWinValue) {
					mTitleText.text = string.Format (MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_WINTITLE), Array.ConvertAll<int, object> (titleArgs, arg => arg));
				} else {
					mTitleText.text = MonoSingleton<LocManager>.GetInstance ().GetText (
						LanguageId.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
				}
			}

			for (int i = 0; i < bets.Length; i++) {
				AddData (bets [i]);
			}
		}

		/// <summary>
		/// Removes the listeners that the open methods added so that later opens do not stack them,
		/// then clears the rows and hides the popup.
		/// </summary>
		public void CloseHistoryItem ()
		{
			mCloseButton.onClick.RemoveListener (CloseHistoryItem);
			mBkgCloseButton.onClick.RemoveListener (CloseHistoryItem);
			ClearAllData ();
			gameObject.SetActive (false);
		}

		/// <summary>
		/// Sets the mode, clears the title until data arrives, hooks both close buttons, stores the
		/// period and shows the object; a null historyType throws at CompareTo.
		/// </summary>
		public void OpenHistroyItem (int period, string historyType)
		{
			// Only the two config type strings change the mode; any other string keeps the
			// previous mode and mTextWinGo state.
			if (historyType.CompareTo (UIGame7Config.HISTORY_SPECIAL_TYEP_BET) == 0) {
				IsShowWinValue = false;
				mTextWinGo.SetActive (false);
			} else if (historyType.CompareTo (UIGame7Config.HISTORY_SPECIAL_TYEP_WIN) == 0) {
				IsShowWinValue = true;
				mTextWinGo.SetActive (true);
			}
			if (mTitleText) {
				mTitleText.text = string.Empty;
			}
			// Each open adds one listener per button, so every open should be paired with a close
			// that removes them.
			mCloseButton.onClick.AddListener (CloseHistoryItem);
			mBkgCloseButton.onClick.AddListener (CloseHistoryItem);
			CurProide = period;
			gameObject.SetActive (true);
		}

		/// <summary>
		/// Performs the same steps as OpenHistroyItem; CloseHistoryItem undoes the listeners added
		/// here.
		/// </summary>
		public void ShowHistoryItem (int period, string historyType)
		{
			if (historyType.CompareTo (UIGame7Config.HISTORY_SPECIAL_TYEP_BET) == 0) {
				IsShowWinValue = false;
				mTextWinGo.SetActive (false);
			} else if (historyType.CompareTo (UIGame7Config.HISTORY_SPECIAL_TYEP_WIN) == 0) {
				IsShowWinValue = true;
				mTextWinGo.SetActive (true);
			}
			if (mTitleText) {
				mTitleText.text = string.Empty;
			}
			mCloseButton.onClick.AddListener (CloseHistoryItem);
			mBkgCloseButton.onClick.AddListener (CloseHistoryItem);
			CurProide = period;
			gameObject.SetActive (true);
		}
	}
}
