/*
 * Shows one room row in a list. Init copies the room's id, player count and money amounts into
 * texts, alternates the background sprite by the row's index and shrinks the font as the amounts
 * grow. Clicking the row enters that room; the listener is added in OnEnable and removed in
 * OnDisable, so it exists only while the row is active. RefreshUIPeopleNum redraws the player
 * count from the stored room info.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomBanderADQPageItem : MonoBehaviour {
	[SerializeField]
    Button mPlayItemButton;
    [SerializeField]
	Text mTableText;
    [SerializeField]
	Text mTableMemberCountText;
    [SerializeField]
	Text mBounderText;
    [SerializeField]
	Text mMinText;
    [SerializeField]
	Text mMaxText;

    [SerializeField]
	Sprite[] btnList;

    string mGameID = string.Empty;
	string mRoomID = string.Empty;
	stRoomType mRoomtype = stRoomType.enRoomType_Smallest;

    /// <summary>
    /// Kept so RefreshUIPeopleNum can redraw the count from this same object after its player
    /// fields change.
    /// </summary>
    public UIRoomBanderADQPage.RoomInfo mFixRoomInfo = null;

    void StartGame()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect( SoundInfoType.COMMON_BUTTON_DEFAULT);
        MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID,mRoomID, -1);
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable()
    {
        this.mPlayItemButton.onClick.RemoveListener(StartGame);
    }



    void OnDestroy()
	{
		mPlayItemButton = null;
        mBounderText = null;
        mMaxText = null;
        mMinText = null;
        mTableMemberCountText = null;
        mTableText = null;
	}
    private void OnEnable()
    {
        this.mPlayItemButton.onClick.AddListener(StartGame);
    }
	
   //初始化数据
    public void Init(string gameId,UIRoomBanderADQPage.RoomInfo roomInfo, int index)
	{
         mFixRoomInfo = roomInfo;

		mGameID = gameId;
		mRoomID = roomInfo.roomId;
		mRoomtype = (stRoomType)roomInfo.tableType;

        // Parses the room id after its first two characters; throws if that remainder is not an
        // integer or the id is shorter than two characters.
        int id = int.Parse(mRoomID.Substring(2));
		
		string strName = string.Empty;

        strName = mRoomID.ToString();

        mTableText.text = strName;

		mTableMemberCountText.text = roomInfo.currentPlayers + "/" + roomInfo.maxPlayers;

        // Even rows use btnList[0] and odd rows btnList[1]; for example index 3 gets btnList[1],
        // which stripes the list.
        if (index % 2 == 0)
        {
            transform.GetComponent<Image>().sprite = btnList[0];
        }
        else
        {
            transform.GetComponent<Image>().sprite = btnList[1];
        }




        //庄家金额
		mBounderText.text =  MoneyFormat.Format(roomInfo.banker);
        mMinText.text = MoneyFormat.Format(roomInfo.betMinLimit);
        mMaxText.text = MoneyFormat.Format(roomInfo.betMaxLimit);

    
        // The banker test comes first: a banker above 10,000,000 gives size 14 whatever the limits
        // are; otherwise any amount above 1,000,000 gives 16, so a banker of 5,000,000 gets 16,
        // and everything else gets 20.
        if(roomInfo.banker > 10000000)
        {
            mMinText.fontSize = 14;
            mMaxText.fontSize = 14;
            mBounderText.fontSize = 14;
        }else if(roomInfo.betMinLimit > 1000000 || roomInfo.betMaxLimit > 1000000 || roomInfo.banker > 1000000)
        {
            mMinText.fontSize = 16;
            mMaxText.fontSize = 16;
            mBounderText.fontSize = 16;
        }else
        {
            mMinText.fontSize = 20;
            mMaxText.fontSize = 20;
            mBounderText.fontSize = 20;
        }
        
    }




    //刷新人数
    public void RefreshUIPeopleNum()
    {
        if (mFixRoomInfo != null)
        {
            mTableMemberCountText.text = mFixRoomInfo.currentPlayers + "/" + mFixRoomInfo.maxPlayers;
        }
    }
}
