/*
 * Shows a list of past game records and the details of the selected one. open or Refresh sends a
 * history query and shows a wait page. FakeUpdate then receives the reply through the event
 * notifier, fills the list items on the left and selects the first one. Selecting an item, by
 * click or by default, parses that record's JSON and redraws the right side: the room texts, a
 * five- or seven-seat table, the seat numbering and each recorded player. mHistoryList holds the
 * raw record strings in the same order as mHistoryPageItemArray, and playerList, rebuilt by
 * scheduleContainer, maps a recorded chair id to its seat widget before the players are drawn.
 */
using System;
using System.Collections.Generic;
using ClientProto;
using DominoProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game5
{
	public class UIGame5HistoryPage : MonoBehaviour
	{
		private int mMaxTableNum = 7;

		[SerializeField]
		private GameObject mLeftRoot;

		[SerializeField]
		private GameObject mRightRoot;

		/// <summary>
		/// Raw JSON records from the last reply, in reverse of the server's order; index i feeds
		/// mHistoryPageItemArray[i].
		/// </summary>
		private List<string> mHistoryList = new List<string>();

		[SerializeField]
		private UIGame5HistoryPageItem[] mHistoryPageItemArray;

		[SerializeField]
		private UIGame5Player[] mGame5PlayerArray;

		/// <summary>
		/// Seat widgets indexed by recorded chair id, rebuilt by scheduleContainer for each
		/// selected record; the order is rotated so the viewing player's chair lands on the first
		/// open seat.
		/// </summary>
		private List<UIGame5Player> playerList = new List<UIGame5Player>();

		/// <summary>
		/// Delegates added in OnEnable, kept in item order so OnDisable can remove the very same
		/// instances.
		/// </summary>
		private List<UnityAction> mItemClickActions = new List<UnityAction>();

		[SerializeField]
		private GameObject mTable;

		[SerializeField]
		private GameObject[] mTableNumGo;

		[SerializeField]
		private Transform[] numFiveTrans;

		[SerializeField]
		private Transform[] numSevenTrans;

		[SerializeField]
		private Text[] mTableNum;

		[SerializeField]
		private Text mUniqueIdText;

		[SerializeField]
		private Text mTableType;

		[SerializeField]
		private Text mTableChips;

		[SerializeField]
		private Text mJackpotValue;

		[SerializeField]
		private Button mCloseButton;

		public void open()
		{
			// Both panels stay hidden until a reply with at least one record arrives.
			mLeftRoot.SetActive(false);
			mRightRoot.SetActive(false);
			// Removing first and then adding keeps open and Refresh from stacking a second
			// FakeUpdate registration when the page is queried again.
			MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, FakeUpdate);
			MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, FakeUpdate);
			// The wait page opened here is closed by FakeUpdate when the reply comes in.
			UIManager.OpenPage(UIManager.WaitTipsPage, false);
			ClientProto.CS_CMD_QUERY_GAMEHISTORY obj = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
			{
				cmd = 49,
				gameid = "5"
			};
			string text = JsonUtility.ToJson(obj);
			LMNetManager.SendRequest(text, false);
			print("history page send to server: " + Time.realtimeSinceStartup);
		}
	

		/// <summary>
		/// Sends the same query as open, reloading the list from the server.
		/// </summary>
		public void Refresh()
		{
			mLeftRoot.SetActive(false);
			mRightRoot.SetActive(false);
			MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, FakeUpdate);
			MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, FakeUpdate);
			UIManager.OpenPage(UIManager.WaitTipsPage, false);
			ClientProto.CS_CMD_QUERY_GAMEHISTORY obj = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
			{
				cmd = 49,
				gameid = "5"
			};
			string text = JsonUtility.ToJson(obj);
			LMNetManager.SendRequest(text, false);
			print("history page send to server: " + Time.realtimeSinceStartup);
		}
	
		/// <summary>
		/// The item's GameObject name must parse as its array index, because that number, not the
		/// captured loop index, picks the record to draw.
		/// </summary>
		private void HistoryItemClick(GameObject button)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
			int i = Int32.Parse(button.name);
			for (int j = 0; j < mHistoryPageItemArray.Length; j++)
			{
				mHistoryPageItemArray[j].Unselect();
			}
			mHistoryPageItemArray[i].Select();
			scheduleHistoryPageItem(i);
		}

		/// <summary>
		/// param must be an SC_CMD_QUERY_GAMEHISTORY or the cast throws.
		/// </summary>
		private void FakeUpdate(int nEventId, object param)
		{
			UIManager.ClosePage(UIManager.WaitTipsPage);
			print("history page get from server time : " + Time.realtimeSinceStartup);
			SC_CMD_QUERY_GAMEHISTORY sC_CMD_GAMERECORD = (SC_CMD_QUERY_GAMEHISTORY)param;
			mHistoryList.Clear();
			if (sC_CMD_GAMERECORD.lst != null)
			{
				// Copies back to front, so the server's last entry lands in slot 0; for three
				// entries, entries 2, 1 and 0 become slots 0, 1 and 2.
				for (int num = sC_CMD_GAMERECORD.lst.Count - 1; num >= 0; num--)
				{
					mHistoryList.Add(sC_CMD_GAMERECORD.lst[num]);
				}
			}
			if (mHistoryList.Count > 0)
			{
				// Records beyond the item count stay in mHistoryList but get no list item; items
				// beyond the record count are hidden.
				for (int i = 0; i < mHistoryPageItemArray.Length; i++)
				{
					if (i < mHistoryList.Count)
					{
						mHistoryPageItemArray[i].gameObject.SetActive(true);
						mHistoryPageItemArray[i].setDate(mHistoryList[i]);
					}
					else
					{
						mHistoryPageItemArray[i].gameObject.SetActive(false);
					}
				}
				// Slot 0 is selected and drawn before the panels are revealed.
				scheduleHistoryPageItem(0);
				mLeftRoot.SetActive(true);
				mRightRoot.SetActive(true);
			}
			print("history page open over time : " + Time.realtimeSinceStartup);
		}
	
		/// <summary>
		/// Switches the table artwork and seat-number markers between the five- and seven-seat
		/// layouts: six or seven use the seven layout, one to five use the five layout, and other
		/// counts fall back to the seven layout with an error log.
		/// </summary>
		private void scheduleTableNum(int maxPlayer)
		{
			mMaxTableNum = 0;
			int num = maxPlayer;
			Transform[] array;
			switch (maxPlayer)
			{
			case 7:
			case 6:
				array = numSevenTrans;
				// mTable must have a child named TableImage5; the two images are toggled so only
				// one table shows.
				mTable.GetComponent<Image>().enabled = true;
				mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
				num = 7;
				break;
			case 2:
			case 1:
			case 3:
			case 4:
			case 5:
				array = numFiveTrans;
				mTable.GetComponent<Image>().enabled = false;
				mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = true;
				num = 5;
				break;
			default:
				array = numSevenTrans;
				mTable.GetComponent<Image>().enabled = true;
				mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
				Debug.LogError("error player count form server : " + maxPlayer);
				break;
			}
			// mTableNumGo, the chosen transform array and mGame5PlayerArray are indexed up to
			// maxPlayer, so each needs at least that many entries; markers past maxPlayer are
			// hidden in the next loop.
			for (int i = 0; i < maxPlayer; i++)
			{
				if (mTableNumGo[i] != null)
				{
					mTableNumGo[i].transform.position = array[i].position;
					mTableNumGo[i].SetActive(true);
				}
				else
				{
					Debug.LogError("error table num counts ." + i);
				}
				if (mGame5PlayerArray[i] != null)
				{
					// num is the layout size (5 or 7), not the raw count.
					mGame5PlayerArray[i].ResetToMove(-1, num);
				}
				else
				{
					Debug.LogError("error player array : " + i);
				}
			}
			for (int j = maxPlayer; j < mTableNumGo.Length; j++)
			{
				mTableNumGo[j].SetActive(false);
			}
		}

		/// <summary>
		/// Returns an empty string for a room type not listed below.
		/// </summary>
		private string getRoomTypeString(RoomType roomType)
		{
			string text = string.Empty;
			switch (roomType)
			{
			case RoomType.enRoomType_Smallest:
				text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLLEST);
				break;
			case RoomType.enRoomType_Small:
				text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLL);
				break;
			case RoomType.enRoomType_Medium:
				text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_MEDIUM);
				break;
			case RoomType.enRoomType_Large:
				text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_LARGE);
				break;
			case RoomType.enRoomType_VIP:
				text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_VIP);
				break;
			}
			return text;
		}

	
		private void OnCloseButtonClick()
		{
			Debug.Log("关闭历史");
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
			UIManager.ClosePage(UIManager.Game5HistoryPage);
		}

	
		/// <summary>
		/// Returns the iChairId-th seat widget among those that mSetOpenSet marks as open (value 1)
		/// for this table size, counting in array order. If that row opens seats 0, 2, 3, 5 and 6,
		/// chair 2 maps to mGame5PlayerArray[3]. Logs and returns null when the chair id is not
		/// below the open-seat count.
		/// </summary>
		public UIGame5Player getRealPlayerByChairId(int iChairId, int maxPlayerNum)
		{
			int num = 0;
			for (int i = 0; i < mGame5PlayerArray.Length; i++)
			{
				if (UIGame5Root.mSetOpenSet[maxPlayerNum, i] == 1)
				{
					if (iChairId == num)
					{
						return mGame5PlayerArray[i];
					}
					num++;
				}
			}
			Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + maxPlayerNum);
			return null;
		}

		/// <summary>
		/// Highlights the chosen list item, fills the room texts, lays out the table for the
		/// record's player count and draws each member at the seat that playerList gives for its
		/// chair id.
		/// </summary>
		private void scheduleHistoryPageItem(int itemId)
		{
			for (int i = 0; i < mHistoryPageItemArray.Length; i++)
			{
				if (i == itemId)
				{
					mHistoryPageItemArray[i].Select();
				}
				else
				{
					mHistoryPageItemArray[i].Unselect();
				}
			}
			GameHistory gameHistory = JsonUtility.FromJson<GameHistory>(mHistoryList[itemId]);
			int num = gameHistory.mxPlayer;
			int num2 = gameHistory.selfChair;
			mUniqueIdText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_HISTORY_ROOMID_PRE) + gameHistory.uniqueId;
			mTableType.text = getRoomTypeString((RoomType)gameHistory.roomType) + " " + gameHistory.roomId;
			mTableChips.text = MoneyFormat.Format(gameHistory.smallBlindCount);
			if (gameHistory.JackPot > 0)
			{
				mJackpotValue.gameObject.SetActive(true);
				mJackpotValue.text = "Bought Jackpot : " + gameHistory.JackPot;
			}
			else
			{
				mJackpotValue.gameObject.SetActive(false);
			}
			// Any count up to 5 uses the five-seat layout and anything above uses seven; for
			// mxPlayer 6 the seven layout shows, while scheduleContainer still receives the real
			// count 6.
			scheduleTableNum((num <= 5) ? 5 : 7);
			// selfChair is passed as the rotation offset, so the viewing player's chair maps to
			// the first open seat.
			scheduleContainer(num, num2);
			hisMemberInfo[] array = gameHistory.memList;
			if (array != null)
			{
				for (int j = 0; j < array.Length; j++)
				{
					// iChairId indexes playerList directly, so it must be below mxPlayer; the
					// second argument is true for the member whose chair equals Button.
					playerList[array[j].iChairId].ResetHistoryPlayer(array[j], array[j].iChairId == gameHistory.Button, true);
				}
			}
		}

		private void OnDestroy()
		{
			mLeftRoot = null;
			mRightRoot = null;
			// GetInstanceWithoutCreate and the null check let teardown skip unregistering when no
			// notifier exists.
			if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
			{
				MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(11, FakeUpdate);
			}
			mHistoryPageItemArray = null;
			mGame5PlayerArray = null;
			mTable = null;
			mTableNumGo = null;
			numFiveTrans = null;
			numSevenTrans = null;
			mTableNum = null;
			mUniqueIdText = null;
			mJackpotValue = null;
			mCloseButton = null;
			mHistoryList = null;
			playerList = null;
			mTableType = null;
			mTableChips = null;
		}
	
		/// <summary>
		/// Same open-seat lookup as getRealPlayerByChairId, keyed by the table size iMaxPlayer.
		/// </summary>
		public UIGame5Player getPlayerByPosition(int iChairId, int iMaxPlayer)
		{
			int num = 0;
			for (int i = 0; i < mGame5PlayerArray.Length; i++)
			{
				if (UIGame5Root.mSetOpenSet[iMaxPlayer, i] == 1)
				{
					if (iChairId == num)
					{
						return mGame5PlayerArray[i];
					}
					num++;
				}
			}
			Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + iMaxPlayer);
			return null;
		}
	
		/// <summary>
		/// Enables the seat widgets that are open for this table size, builds playerList rotated by
		/// the chair offset, then labels each used seat with its chair number plus one.
		/// </summary>
		private void scheduleContainer(int iMaxPlayer, int dealerChairId)
		{
			// Offset that moves dealerChairId (here selfChair) to the first open seat. With 5
			// players and selfChair 2, num is 3 and playerList holds open seats 3, 4, 0, 1, 2, so
			// playerList[2] is open seat 0.
			int num = (dealerChairId == 0) ? 0 : (iMaxPlayer - dealerChairId);
			for (int i = 0; i < mGame5PlayerArray.Length; i++)
			{
				if (UIGame5Root.mSetOpenSet[iMaxPlayer, i] == 1)
				{
					mGame5PlayerArray[i].gameObject.SetActive(true);
				}
				else
				{
					mGame5PlayerArray[i].gameObject.SetActive(false);
				}
			}
			playerList.Clear();
			for (int j = num; j < iMaxPlayer; j++)
			{
				playerList.Add(getRealPlayerByChairId(j, iMaxPlayer));
			}
			for (int k = 0; k < num; k++)
			{
				playerList.Add(getRealPlayerByChairId(k, iMaxPlayer));
			}
			// All labels are hidden first so seats left over from a larger table show none.
			for (int l = 0; l < mTableNum.Length; l++)
			{
				mTableNum[l].gameObject.SetActive(false);
			}
			// Finds each widget's array index to place its label; the label is the chair index
			// plus one, so chair 0 reads 1.
			for (int m = 0; m < playerList.Count; m++)
			{
				int num2 = -1;
				for (int n = 0; n < mGame5PlayerArray.Length; n++)
				{
					if (playerList[m] == mGame5PlayerArray[n])
					{
						num2 = n;
						break;
					}
				}
				if (num2 >= 0)
				{
					mTableNum[num2].gameObject.SetActive(true);
					mTableNum[num2].text = (m + 1).ToString();
				}
			}
		}

		private void OnEnable()
		{
			mCloseButton.onClick.AddListener(OnCloseButtonClick);
			for (int i = 0; i < mHistoryPageItemArray.Length; i++)
			{
				// A fresh copy of i is captured per item, so each delegate refers to its own item
				// rather than the loop's final value.
				int index = i;
				UnityAction action = () => HistoryItemClick(mHistoryPageItemArray[index].gameObject);
				mItemClickActions.Add(action);
				mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.AddListener(action);
			}
		}

		private void OnDisable()
		{
			mCloseButton.onClick.RemoveListener(OnCloseButtonClick);
			// Removes by the stored delegate instances, since a newly built lambda would not
			// match, then clears the list so re-enabling does not pile up old entries.
			for (int i = 0; i < mItemClickActions.Count && i < mHistoryPageItemArray.Length; i++)
			{
				mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(mItemClickActions[i]);
			}
			mItemClickActions.Clear();
		}
	}
}
