/*
 * Shows one room in a room list and asks the lobby to enter it when the item is clicked. A list
 * owner calls SetRoomItemInfo with a game ID and a RoomInfo, which fills every label and keeps the
 * RoomInfo, so UpdateRoomMember can later redraw the member count from the same object. The click
 * listener is added in OnEnable and removed in OnDisable, so it is attached only while the item is
 * active. A click plays a sound and passes the stored game and room IDs to LobbyManager.EnterRoom.
 */
using UnityEngine;
using UnityEngine.UI;
using FenbeNex;

/// <summary>
/// 房间列表页面房间项,单击后请求进入该房间
/// </summary>
public class UIRoomPageItem : MonoBehaviour
{
    
    /// <summary>
    /// 点击事件控件
    /// </summary>
    [SerializeField]
    Button mRoomPageItemButton;

    /// <summary>
    /// 房间号序号控件
    /// </summary>
    [SerializeField]
    Text mIndexText;

    /// <summary>
    /// 桌子人数控件
    /// </summary>
    [SerializeField]
    Text mTableMemberCountText;
    
    /// <summary>
    /// 盲注值控件
    /// </summary>
    [SerializeField]
    Text mBlindText;

    /// <summary>
    /// 最小最大注码控件
    /// </summary>
    [SerializeField]
    Text mMinMaxText;

    /// <summary>
    /// 快速入场
    /// </summary>
    [SerializeField]
    GameObject mFastImg;

    /// <summary>
    /// Kept so UpdateRoomMember can reread curNumbers and maxNumbers from the same object; it is
    /// null until SetRoomItemInfo runs.
    /// </summary>
    public UIRoomPage.RoomInfo mFixRoomInfo;

    #region UI Function
    void OnEnable()
    {
        mRoomPageItemButton.onClick.AddListener(OnRoomPageItemButtonClick);
    }

    /// <summary>
    /// Both IDs stay empty until SetRoomItemInfo runs, so a click before that passes empty strings
    /// to EnterRoom.
    /// </summary>
    string mGameID = string.Empty;
    string mRoomID = string.Empty;

    eRoomType mRoomtype = eRoomType.enRoomType_Smallest;

    /// <summary>
    /// 根据房间信息设置房间项
    /// </summary>
    /// <param name="roomInfo">房间信息</param>
    public void SetRoomItemInfo(string gameID, UIRoomPage.RoomInfo roomInfo)
    {
        mFixRoomInfo = roomInfo;
	    this.mGameID = gameID;
		this.mRoomID = roomInfo.roomId;
		this.mRoomtype = (eRoomType)roomInfo.roomLvType;
		
		// 设置房间号
	    int iRoomID = int.Parse(mRoomID);
		string sRoomID = string.Empty;
	    // Pads the room number to three digits: 7 becomes "007", 42 becomes "042", and 100 or more
	    // is shown as is; int.Parse above throws if roomId is not an integer string.
	    if (iRoomID < 10)
	    {
	        sRoomID = "00" + iRoomID.ToString();
	    }
	    else if (iRoomID >= 10 && iRoomID < 100)
	    {
	        sRoomID = "0" + iRoomID.ToString();
	    }
		else {
			sRoomID = iRoomID.ToString();
		}
		mIndexText.text = sRoomID;

		// 设置桌子人数
		mTableMemberCountText.text = roomInfo.curNumbers + "/" + roomInfo.maxNumbers;

		// 设置房间大小盲注
        mBlindText.text = "Blind:" + MoneyFormat.Format(roomInfo.baseBetValue, 1) + "/" + MoneyFormat.Format(roomInfo.raiseBetValue, 1);

		// 设置房间最大最小值注码
        long minValue = roomInfo.minCoin;
        long maxValue = roomInfo.maxCoin;
        mMinMaxText.text = "Min/Max:" + MoneyFormat.Format(minValue, 1) + "/" + MoneyFormat.Format(maxValue, 1);
	
		// The fast-entry marker is set both ways, so it always matches the last room passed in,
		// even when the item is filled again.
		if (roomInfo.isRapid) {
            mFastImg.gameObject.SetActive(true);
        } else {
            mFastImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新房间人数
    /// </summary>
    public void UpdateRoomMember()
    {
        // Does nothing until SetRoomItemInfo has stored a room.
        if (mFixRoomInfo != null)
        {
            mTableMemberCountText.text = mFixRoomInfo.curNumbers + "/" + mFixRoomInfo.maxNumbers;
        }
    }

    void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(OnRoomPageItemButtonClick);
    }
    
    // Use this for initialization
    void Start () {
    
    }

    /// <summary>
    /// 释放控件
    /// </summary>
    void OnDestroy()
    {
        mRoomPageItemButton = null;

        mIndexText = null;

        mTableMemberCountText = null;

        mBlindText = null;

        mMinMaxText = null;
    }
    #endregion


    #region Event Monitoring
    /// <summary>
    /// 监听房间项点击事件
    /// </summary>
    void OnRoomPageItemButtonClick()
    {
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND.GAME_BUTTONSCLICKED);

        MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID, mRoomID,-1);
    }
    #endregion
}
