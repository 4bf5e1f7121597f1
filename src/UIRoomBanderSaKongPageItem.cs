/*
 * Displays one room row in a room list and enters that room when its button is pressed. InitItem
 * fills the row from a RoomInfo: the room id, the member count, and the formatted bounder, minimum
 * and maximum amounts. It also picks a background sprite that alternates with the row id and a
 * font size chosen by how large the amounts are. The RoomInfo is kept so ChangeItemState can later
 * redraw just the member count. The click listener is added in OnEnable and removed in OnDisable,
 * so it is registered once per enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomBanderSaKongPageItem : MonoBehaviour
{

	private string mGameID = string.Empty;
	private string mRoomID = string.Empty;
	private RoomType mRoomtype = RoomType.enRoomType_Smallest;
	[SerializeField]
	private UnityEngine.UI.Button mPlayItemButton;
	[SerializeField]
	private Text mTableText;
	[SerializeField]
	private Text mTableMemberCountText;
	[SerializeField]
	private Text mBounderText;
	[SerializeField]
	private Text mMinText;
	[SerializeField]
	private Text mMaxText;
	
	        [SerializeField]
        private Sprite[] btnList;

        private int mCurId;

        /// <summary>
        /// Kept from InitItem so ChangeItemState can read the member counts again without a new
        /// RoomInfo.
        /// </summary>
        public UIRoomBanderSaKongPage.RoomInfo mFixRoomInfo;

	private void OnDestroy()
	{
		mPlayItemButton = null;
		mBounderText = null;
		mMaxText = null;
		mMinText = null;
		mTableMemberCountText = null;
		mTableText = null;
	}

	public void InitItem(string pGameId, UIRoomBanderSaKongPage.RoomInfo pRoomInfo, int pId)
	{
        this.mFixRoomInfo = pRoomInfo;
		mGameID = pGameId;
		mRoomID = pRoomInfo.roomId;
		mRoomtype = (RoomType)pRoomInfo.roomType;
		// Forces unit scale, however the row was instantiated.
		gameObject.transform.localScale = new Vector3(1, 1, 1);

		// roomId must have at least two characters, with only digits after the first two, or
		// Substring or int.Parse throws before any text is set. The table label shows the full
		// roomId.
		int tmpIndex = int.Parse(mRoomID.Substring(2));
		string tmpTableIndex = string.Empty;
	

			tmpTableIndex =  mRoomID.ToString();

	
		mTableText.text = tmpTableIndex;

		
		mTableMemberCountText.text = pRoomInfo.memberCount + "/" + pRoomInfo.maxMemberCount;
		// Even pId uses btnList[0] and odd uses btnList[1], which alternates the row backgrounds;
		// btnList needs at least two sprites.
		if (pId %2 == 0)
            {
                transform.GetComponent<Image>().sprite = btnList[0];
            }
           else 
            {
                transform.GetComponent<Image>().sprite = btnList[1];
            }
		    mBounderText.text = MoneyFormat.Format(pRoomInfo.bounder);
			mMinText.text = MoneyFormat.Format(pRoomInfo.minGold);
			mMaxText.text =MoneyFormat.Format(pRoomInfo.maxGold);

	

	    // Font size steps down with magnitude. A bounder above 10,000,000 gives 14 for all three
	    // texts. Otherwise, any of minGold, maxGold or bounder above 1,000,000 gives 16, and
	    // anything else gives 20. Example: bounder 500,000 with maxGold 2,000,000 gives 16.
	    if (pRoomInfo.bounder > 10000000)
	    {
			    mMinText.fontSize = 14;
			    mMaxText.fontSize = 14;
			
	      
              	mBounderText.fontSize = 14;
	    }
	    else if (pRoomInfo.minGold > 1000000 || pRoomInfo.maxGold > 1000000 || pRoomInfo.bounder > 1000000)
	    {
	    	 mMinText.fontSize = 16;
			    mMaxText.fontSize = 16;
			
	    	mBounderText.fontSize = 16;
	    }
	    else
	    {
	        mMinText.fontSize = 20;
			    mMaxText.fontSize = 20;
			
	        mBounderText.fontSize = 20;
	    }
	}

	private void Update()
	{
		
	}

	private void _OnClickPlayItemButton()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundPath.ButtonClick);
		// Plays the click sound, then asks LobbyManager to enter the game and room ids stored by
		// InitItem.
		MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID, mRoomID, -1L);
	}
        
        /// <summary>
        /// Same steps as InitItem.
        /// </summary>
        public void InitItemOld(string pGameId, UIRoomBanderSaKongPage.RoomInfo pRoomInfo, int pId)
	{
        this.mFixRoomInfo = pRoomInfo;
		mGameID = pGameId;
		mRoomID = pRoomInfo.roomId;
		mRoomtype = (RoomType)pRoomInfo.roomType;
		gameObject.transform.localScale = new Vector3(1, 1, 1);

		int tmpIndex = int.Parse(mRoomID.Substring(2));
		string tmpTableIndex = string.Empty;
	

			tmpTableIndex =  mRoomID.ToString();

	
		mTableText.text = tmpTableIndex;

		
		mTableMemberCountText.text = pRoomInfo.memberCount + "/" + pRoomInfo.maxMemberCount;
		if (pId %2 == 0)
            {
                transform.GetComponent<Image>().sprite = btnList[0];
            }
           else 
            {
                transform.GetComponent<Image>().sprite = btnList[1];
            }
		    mBounderText.text = MoneyFormat.Format(pRoomInfo.bounder);
			mMinText.text = MoneyFormat.Format(pRoomInfo.minGold);
			mMaxText.text =MoneyFormat.Format(pRoomInfo.maxGold);

	

	    if (pRoomInfo.bounder > 10000000)
	    {
			    mMinText.fontSize = 14;
			    mMaxText.fontSize = 14;
			
	      
              	mBounderText.fontSize = 14;
	    }
	    else if (pRoomInfo.minGold > 1000000 || pRoomInfo.maxGold > 1000000 || pRoomInfo.bounder > 1000000)
	    {
	    	 mMinText.fontSize = 16;
			    mMaxText.fontSize = 16;
			
	    	mBounderText.fontSize = 16;
	    }
	    else
	    {
	        mMinText.fontSize = 20;
			    mMaxText.fontSize = 20;
			
	        mBounderText.fontSize = 20;
	    }
	}

	//启动时把事件挂载到Button的onClick属性上
	private void OnEnable()
	{
		// Paired with the RemoveListener in OnDisable, so disabling and re-enabling the row never
		// stacks a second listener.
		mPlayItemButton.onClick.AddListener(_OnClickPlayItemButton);
	}
    /// <summary>
    /// Redraws only the member count from the stored RoomInfo; it does nothing until InitItem has
    /// stored one.
    /// </summary>
    public void ChangeItemState() {
        if(this.mFixRoomInfo != null) {
			mTableMemberCountText.text = this.mFixRoomInfo.memberCount + "/" + this.mFixRoomInfo.maxMemberCount;
		}
    }

    /// <summary>
    /// Same as ChangeItemState.
    /// </summary>
    public void ChangeItemStateOld() {
        if(this.mFixRoomInfo != null) {
			mTableMemberCountText.text = this.mFixRoomInfo.memberCount + "/" + this.mFixRoomInfo.maxMemberCount;
		}
    }

	//禁用时解除绑定
	private void OnDisable()
	{
		mPlayItemButton.onClick.RemoveListener(_OnClickPlayItemButton);
		;
	}

	private void Start()
	{

	}


}
