/*
 * Shows the player's game history. UpdateUI hides both panels, subscribes HandleQueryHistoryEvent
 * to notification 11 and sends a query request. The reply fills the left list in reverse of the
 * server's order and shows the details of the first entry on the right. Clicking a list item
 * parses that entry's JSON again and redraws the right panel through UpdateUIWithGameHistory. Seat
 * views are chosen by the open-seat table UIGame4Root.mSetOpenSet for the table size. Chairs are
 * rotated so that the local player's chair lands on the first open seat view.
 */
using ClientProto;
using texaspoker.conf;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Math = System.Math;

public class UIHistoryPage : MonoBehaviour {
	[SerializeField]
	private Button mBackButton;
	[SerializeField]
	private Image[] mPublicPokerArray;
	[SerializeField]
	private Text mRoomInfoIDText;
	[SerializeField]
	private Text mRoomInfoValueText;
	[SerializeField]
	private Text mGameUniqueId;
	[SerializeField]
	private UIGame4Player[] mGame4PlayerAray;
	[SerializeField]
	private UIHistoryPageItem[] mHistoryPageItemArray;
	[SerializeField]
	private GameObject mLeftRoot;
	[SerializeField]
	private GameObject mRightRoot;
	[SerializeField]
	private Text mJackpotValue;

	[SerializeField]
	private Text[] mTableNum;

	/// <summary>
	/// Raw JSON entries from the latest reply; list item i and HandleHistorySelectWithIndex(i) both
	/// read index i.
	/// </summary>
	private List<string> mHistoryList = new List<string> ();
	

	//因为要显示小图，所以计算下标
	void UpdatePlayersByMaxPlayers(int maxPlayer)
	{
		// Activates each seat view whose flag in row maxPlayer of mSetOpenSet is nonzero and hides
		// the rest, so maxPlayer must be a valid row and the row must cover every view.
		for(int i=0;i<mGame4PlayerAray.Length;i++)
		{
			if (UIGame4Root.mSetOpenSet[maxPlayer, i] == 0)
			{
				mGame4PlayerAray[i].gameObject.SetActive(false);
			}
			else
			{
				mGame4PlayerAray[i].gameObject.SetActive(true);
			}
		}
	}



	void OnEnable()
	{
		mBackButton.onClick.AddListener (HandleBackButtonClicked);
		for (int i = 0; i < mHistoryPageItemArray.Length; i++) {
			// Item objects must be named by their array index, because HandleHistoryLeftSelect
			// parses the name to find which entry was clicked.
			EventTriggerListener.Get (mHistoryPageItemArray [i].gameObject).onClick += HandleHistoryLeftSelect;
		}
	}

	private void OnDestroy()
	{
		// Unsubscribes only when the lookup returns an instance; UpdateUI is where the
		// subscription is made.
		if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) {
			MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(11, HandleQueryHistoryEvent);
		}
		mBackButton = null;
		mPublicPokerArray = null;
		mRoomInfoIDText = null;
		mRoomInfoValueText = null;
		mGame4PlayerAray = null;
		mHistoryPageItemArray = null;
		mLeftRoot = null;
		mRightRoot = null;
		mJackpotValue = null;
	}


	//因为要显示小图，所以计算下标
	public UIGame4Player GetGame4PlayerViewWithChairIdWithMax(int iChairId,int maxPlayer)
	{
		// index counts only open seats (flag 1) in row maxPlayer, so chair n maps to the n-th open
		// view: with flags 0,1,1,0,1, chair 2 returns view 4. A chair beyond the number of open
		// seats logs and returns null.
		int index = 0;
		for (int i = 0; i < this.mGame4PlayerAray.Length; i++)
		{
			if (UIGame4Root.mSetOpenSet[maxPlayer, i] == 1)
			{
				if (iChairId == index)
				{
					return mGame4PlayerAray[i];
				}
				++index;
			}
		}
		
		Debug.LogError("收到比实际大的iChairId:" + iChairId+" MaxPlayer:"+maxPlayer);
		return null;

	}

	//处理服务器查询历史
	void HandleQueryHistoryEvent(int iCmd,object val)
	{
		Debug.Log ("HandleQueryHistoryEvent:"+Time.realtimeSinceStartup);
		SC_CMD_QUERY_GAMEHISTORY data = (SC_CMD_QUERY_GAMEHISTORY)val;

		// Replaces the previous result and reverses it, so server entries A,B,C become C,B,A. A
		// null lst leaves the list empty, and both panels stay hidden.
		mHistoryList.Clear ();
		if (data.lst != null) {
			for (int i = data.lst.Count - 1; i >= 0; i--) {
				mHistoryList.Add (data.lst [i]);
			}
		}

		if (mHistoryList.Count > 0) {
			// Shows one item per entry up to the item count. Entries beyond
			// mHistoryPageItemArray.Length stay in the list but get no item, and unused items are
			// hidden.
			for (int i = 0; i < mHistoryPageItemArray.Length; i++) {
				if (i < mHistoryList.Count) {
					mHistoryPageItemArray [i].gameObject.SetActive (true);
					mHistoryPageItemArray [i].UpdateUI (mHistoryList [i]);
				} else {
					mHistoryPageItemArray [i].gameObject.SetActive (false);
				}
			}
			
			// 默认选中第一个
			HandleHistorySelectWithIndex(0);

			mLeftRoot.SetActive (true);
			mRightRoot.SetActive (true);
		}

	}




	string GetRoomTextByRoomType(enRoomType type)
	{
		string result = string.Empty;
		// Room types outside the five cases give an empty string, so the table label simply leaves
		// out the type.
		switch (type) {
		case enRoomType.enRoomType_Smallest:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
			break;
		case enRoomType.enRoomType_Small:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLL);
			break;
		case enRoomType.enRoomType_Medium:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
			break;
		case enRoomType.enRoomType_Large:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_LARGE);
			break;
		case enRoomType.enRoomType_VIP:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_VIP);
			break;
		default:
			break;
		}
		return result;
	}
	
	
	string GetFormatNumString(long value)
	{
		string result = string.Empty;
		// Abbreviates to one decimal: 999 stays 999, 1500 gives 1.5k, 2345678 gives 2.3m and
		// 3000000000 gives 3b. Negative values fall into this first branch unchanged. The division
		// is done in float, so very large values can lose precision before rounding.
		if (value < 1000) 
		{
			result = value.ToString ();
		}
		else if (value >= 1000 && value < 1000000) {
			double temp = Math.Round ((value / 1000f),1);
			result = temp.ToString() +"k";
		}else if (value >= 1000000 && value < 1000000000) {
			double temp = Math.Round ((value / 1000000f),1);
			result = temp.ToString() +"m";
		}
		else if(value >= 1000000000)
		{
			double temp = Math.Round ((value / 1000000000f),1);
			result = temp.ToString() +"b";
		}
		
		return result;
	}
	

	void Start () {
		Debug.Log ("historyInStart:"+Time.realtimeSinceStartup);
	}


	void OnDisable()
	{
		mBackButton.onClick.RemoveListener (HandleBackButtonClicked);
		for (int i = 0; i < mHistoryPageItemArray.Length; i++) {
			EventTriggerListener.Get (mHistoryPageItemArray [i].gameObject).onClick -= HandleHistoryLeftSelect;
		}
	}


	//处理点击
	void HandleHistoryLeftSelect(GameObject e ,PointerEventData eventData)
	{
		// int.Parse throws if an item's name is not a plain integer, and the parsed index must fit
		// both the item array and mHistoryList.
		int index = int.Parse (e.name);
		for (int i = 0; i < mHistoryPageItemArray.Length; i++) {
			mHistoryPageItemArray[i].SetUnSelectUI();
		}

		mHistoryPageItemArray [index].SetSelectUI ();

		HandleHistorySelectWithIndex(index);

		
	}

	void HandleHistorySelectWithIndex(int index)
	{
		
		if (mHistoryList != null && mHistoryList.Count > 0) {
			// Entries are parsed again on each selection rather than cached; a null parse result
			// leaves the right panel unchanged.
			string jsonEx = mHistoryList[index];

			
			TexaspokerProto.GameHistory gameHistory = JsonUtility.FromJson<TexaspokerProto.GameHistory>(jsonEx); 	
			
			if(gameHistory != null)
			{
				UpdateUIWithGameHistory(gameHistory);
			}
		}
	}
	
	void UpdateUIWithGameHistory(TexaspokerProto.GameHistory data)
	{
		mGameUniqueId.text = MonoSingleton<LocManager>.GetInstance ().GetText (LocKey.KEY_GAME4_HISTORY_ROOMID_PRE) + data.uniqueId;
		int roomId = data.roomId;
		int roomType = data.roomType;
		int maxPlayer = data.mxPlayer;
		int result = roomId;
		string tempStr = string.Empty;
		// Pads the room id to three digits: 7 becomes 007, 42 becomes 042 and 123 stays 123.
		if (result < 10) {
			tempStr = "00" + result.ToString ();
		} else if (result >= 10 && result < 100) {
			tempStr = "0" + result.ToString ();
		} else {
			tempStr = result.ToString ();
		}
		mRoomInfoIDText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_TABLE) + GetRoomTextByRoomType ((enRoomType)roomType) + " " +tempStr;
		
		mRoomInfoValueText.text = GetFormatNumString(data.smallBlindCount) +"/"+GetFormatNumString(data.bigBlindCount);
		
		if (data.JackPot > 0)
		{
			this.mJackpotValue.gameObject.SetActive(true);
			mJackpotValue.text = "Bought Jackpot : "+ data.JackPot;
		}
		else
		{
			this.mJackpotValue.gameObject.SetActive(false);
		}
		// 公共牌列表
		for (int j = 0; j < mPublicPokerArray.Length; j++) {
			mPublicPokerArray [j].gameObject.SetActive (false);
		}
		int[] publicPokerList = data.publicCardList;
		for (int i = 0; i < publicPokerList.Length; i++) {
			mPublicPokerArray[i].gameObject.SetActive(true);
			mPublicPokerArray[i].sprite = CardImage.GetCardByIdx_Sprite(publicPokerList[i]);
			
		}
		// 成员列表
		
		List<UIGame4Player> roleList = new List<UIGame4Player> ();
		// Rotation offset example: with maxPlayer 6 and selfChair 2, iDelt is 4. roleList then
		// holds the views for chairs 4,5,0,1,2,3, so member chair 2 (the local player) lands on
		// the view for chair 0.
		int iDelt = GetFirstInRoomDelt(data.selfChair,maxPlayer);

		Debug.LogError ("IFrs:" + iDelt+":"+data.selfChair+":" + data.mxPlayer);
		
		UpdatePlayersByMaxPlayers (maxPlayer);
		
		roleList.Clear ();
		for (int i = iDelt; i < maxPlayer; i++) {
			roleList.Add (GetGame4PlayerViewWithChairIdWithMax (i,maxPlayer));
		}
		
		for (int i = 0; i < iDelt; i++) {
			roleList.Add (GetGame4PlayerViewWithChairIdWithMax (i,maxPlayer));	
		}

        for (int i = 0; i < this.mTableNum.Length; i++) {
            this.mTableNum[i].gameObject.SetActive(false);
        }

        // Each view in roleList gets a seat label equal to its position plus one, found by
        // matching the view reference in mGame4PlayerAray. In the example above, the view for
        // chair 4 is labelled 1. mTableNum must line up index for index with mGame4PlayerAray.
        for (int i = 0; i < roleList.Count; i++) {
			int index = -1;
			for (int j =0;j< this.mGame4PlayerAray.Length;j++){
				if(roleList[i] == this.mGame4PlayerAray[j]){
					index = j;
					break;
				}
			}
			if(index >=0){
				this.mTableNum[index].gameObject.SetActive(true);
				this.mTableNum[index].text = (i+1).ToString();
			}
		}


        int selfChair = data.selfChair;

		TexaspokerProto.hisMemberInfo[] memList = data.memList;

		if (memList != null) {
			for (int i = 0; i < memList.Length; i++) {

                // Each member's iChairId indexes the rotated roleList, and the second argument is
                // true only for the member whose chair equals data.Button. An iChairId outside
                // roleList throws.
                Debug.LogError("memList:" + i + ":" + memList[i].iChairId+":"+roleList.Count);
				Debug.LogError("memList:" + roleList[memList[i].iChairId]+":" +memList.Length);

				// iChairId 只是段偏移值
				roleList [memList [i].iChairId].SetIsMeLocalPlayerState (memList [i], (memList [i].iChairId == data.Button));
			
			}
		}
	
	}

	int GetFirstInRoomDelt(int selfChair, int maxPlayer)
	{
		// Chair 0 needs no rotation. Otherwise the offset makes roleList[selfChair] the view for
		// chair (selfChair + offset) mod maxPlayer, which is 0.
		if (selfChair == 0) {
						return 0;
				} else {
						return maxPlayer-selfChair;
				}
		
	}

	
	void HandleBackButtonClicked()
	{
		Debug.Log ("关闭历史");
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(ASSET_SOUNDS.BUTTON_CLICK);

		UIManager.ClosePage(UIManager.HistoryPage);
	}


	public void UpdateUI() {
		Debug.Log ("openhistoryIn:"+Time.realtimeSinceStartup);
		mLeftRoot.SetActive (false);
		mRightRoot.SetActive (false);
		// Removing before adding keeps a single subscription even when UpdateUI runs on every page
		// open.
		MonoSingleton<GlobalEventNotify>.GetInstance ().RemoveEventListener(11, HandleQueryHistoryEvent);
		MonoSingleton<GlobalEventNotify>.GetInstance ().AddEventListener(11, HandleQueryHistoryEvent);

		UIManager.ClosePage(UIManager.WaitTipsPage);
		ClientProto.CS_CMD_QUERY_GAMEHISTORY cs = new ClientProto.CS_CMD_QUERY_GAMEHISTORY ();
		cs.cmd = 49;
		cs.gameid = "4";
		
		string jsonCs = JsonUtility.ToJson (cs);
		//直接发送一个csdt 格式的就行
		LMNetManager.SendRequest(jsonCs,false);
	}


}
