/*
 * Shows the seven-poker room list as a scrollable table that reuses a fixed pool of row items.
 * Each time the server answers a room-list query, OnRoomListRecv rebuilds the full list
 * (mRoomAllLst) and the displayed list (mRoomCatchLst), reapplies the current sort and sets which
 * room-type buttons are visible. Every frame, Update maps the scroll offset to a window of row
 * indices and binds pooled items to the rows in that window. Sorting and the search box both
 * rewrite mRoomCatchLst. A sort also sets isSortRefreash, so the next Update rebinds every row
 * instead of the incremental pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Poker7Proto;

public partial class UIRoomSevenPage : MonoBehaviour
{
    /// <summary>
    /// One table row built from one server room entry. It is a struct, so List.IndexOf compares
    /// rows by their field values, and the two arrays are compared by reference.
    /// </summary>
    public struct RoomItemType
    {
        public int ID;
        public string Rank;
        public long MRoyal;
        public long Royal;
        public long S5K;
        public long Str;
        public int[] HisToday;
        public int[] HisYestoday;
    }

    /// <summary>
    /// Pool of row views reused while scrolling. If every item is active, rows in the window that
    /// have no item are simply not drawn.
    /// </summary>
    [SerializeField]
    private UIRoomSevenPageItem[] mItemCatch;
    /// <summary>
    /// Number of rows, starting at the window start, that UpdateItemInfo binds each frame.
    /// </summary>
    [SerializeField]
    private int ITEM_COUNT_MAX = 13;
    [SerializeField]
    private GameObject mTableItemObj;
    [SerializeField]
    private GameObject mTableRootObj;
    [SerializeField]
    private float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;
    /// <summary>
    /// Rows bound above the visible top, so items are ready before they scroll into view.
    /// </summary>
    [SerializeField]
    private int READ_AHEAD_COUNT = 2;
    /// <summary>
    /// Local X of every placed row. Each row's Y is ITEM_POSITION_LOCAL_Y minus the row height
    /// times the row index.
    /// </summary>
    [SerializeField]
    private int ITEM_POSITION_LOCAL_X = 540;
    [SerializeField]
    private int ITEM_POSITION_LOCAL_Y = -25;

    [SerializeField]
    private Button[] mRoomTypeButton;
    [SerializeField]
    private Button[] mSortButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mRefreshButton;
    [SerializeField]
    private Button mHomeButton;
    [SerializeField]
    private InputField mSearchInput;

    /// <summary>
    /// Count of leading room-type buttons hidden when the server sends no roomTypeList.
    /// </summary>
    private int HideTypeButton = 2;

    //列表显示条目数据(可变)
    private List<RoomItemType> mRoomCatchLst;
    //列表所有条目数据(不可变)
    private List<RoomItemType> mRoomAllLst;

    private List<string> historyStrLst;

    /// <summary>
    /// Game id that is sent with room queries and passed to each row. InitPreloadAssetData
    /// overwrites it by parsing its gameId string.
    /// </summary>
    private int mGameId = 6;

    /// <summary>
    /// Set by a sort click or by ResetColor. Update consumes it once and runs the full rebind
    /// instead of the incremental one.
    /// </summary>
    private bool isSortRefreash = false;
    /// <summary>
    /// Button index of the current room type. The server room type is this value plus 2.
    /// </summary>
    private int CurRoomIndex;
    /// <summary>
    /// Index in mSortButton of the last sort column. ResetColor uses it to reapply the sort after a
    /// new list arrives.
    /// </summary>
    private int CurSortIndex;

    private int CurSortType;//0是升序,1是倒序

    /// <summary>
    /// Entry point for the page. It optionally subscribes to the lobby feed, sets the sort labels,
    /// registers the room-list and room-update handlers and optionally requests a list. Each
    /// handler is removed before it is added, so calling this more than once leaves only one
    /// registration per message. int.Parse throws if gameId is not numeric, and that happens after
    /// the subscribe request has already been sent.
    /// </summary>
    public void InitPreloadAssetData(string gameId, bool isSend = true)
    {
        if (isSend)
        {
            SendLobbyWord7Poker();
        }
        RefreshSortButton();
        mGameId = int.Parse(gameId);
        GlobalEventNotify.GetInstance().RemoveEventListener(MessageId.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomListRecv);
        GlobalEventNotify.GetInstance().AddEventListener(MessageId.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomListRecv);
        GlobalEventNotify.GetInstance().RemoveEventListener(MessageId.APPMSG_UPDATE_ROOM_INFO, OnRoomUpdateInfo);
        GlobalEventNotify.GetInstance().AddEventListener(MessageId.APPMSG_UPDATE_ROOM_INFO, OnRoomUpdateInfo);
        if (isSend)
        {
            // Passes -10, which the +2 offset in RefreshRoomSvr turns into -8 for GetRoomInfo.
            // ChangeTypeButton clamps the index to 0 for highlighting.
            RefreshRoomSvr(gameId, -10);
        }

        // With these skin settings the method returns here, so the entry tip is not opened.
        if (LoginManager.GetInstance().IsChangeStyle() && (LoginManager.IsSkin6 || LoginManager.IsAllInOneSkin()))
        {
            return;
        }

        GameObject tipGo = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (tipGo != null)
        {
            UITipsPage tipPage = tipGo.GetComponent<UITipsPage>();
            if (tipPage != null)
            {
                tipPage.OpenTipsPage(LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_ENTER_LOBBY)), 2f);
            }
        }
    }

    /// <summary>
    /// Serializes a subscribe request with JsonUtility and sends it through LMNetManager. The reply
    /// arrives through the global event handlers registered in InitPreloadAssetData.
    /// </summary>
    private void SendLobbyWord7Poker()
    {
        var request = new ClientProto.CS_SUBS_LOBBY_WORD_7POKER() { cmd = 93 };
        string json = JsonUtility.ToJson(request);
        LMNetManager.SendRequest(json, false);
    }

    #region 刷新点击

    /// <summary>
    /// Asks again for the room type currently shown, so the answer replaces the table through
    /// OnRoomListRecv.
    /// </summary>
    void OnRefreshButtonClick()
    {
        RefreshRoomSvr(mGameId.ToString(), CurRoomIndex);
    }

    /// <summary>
    /// Updates the button highlight and queries the lobby for one room type. Button index i maps to
    /// server room type i + 2, so index 0 queries type 2.
    /// </summary>
    private void RefreshRoomSvr(string gameID, int roomIndex)
    {
        if (roomIndex > mRoomTypeButton.Length)
        {
            return;
        }
        ChangeTypeButton(roomIndex);

        LobbyManager.GetInstance().GetRoomInfo(gameID, roomIndex + 2);//房间类型从2开始 0 1是保留 
    }
    #endregion

    #region 房间按钮点击

    /// <summary>
    /// Toggles the arrow of the clicked sort column and sorts by that column. Every other column's
    /// arrow turns white. The arrow's z rotation component flips between 0 and 1, and a value of 1
    /// is passed as bAscend and stored as CurSortType 1.
    /// </summary>
    void OnSortButtonClick(string name)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Image arrowImg = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButton[i].name == name)
            {
                // Reads the current z component and writes the opposite. After two clicks the
                // arrow is back where it started.
                arrowImg.rectTransform.localRotation = new Quaternion(0f, 0f, arrowImg.rectTransform.localRotation.z == 1 ? 0 : 1, 0f);
                arrowImg.color = Color.yellow;

                SortRoomRefreash(name, arrowImg.rectTransform.localRotation.z == 1);

                // The sort reorders rows but keeps the same IDs, so the ID-based incremental pass
                // would leave items at stale positions. Setting this flag makes the next Update
                // run UpdateItemPositionAfterSorted instead.
                isSortRefreash = true;

                CurSortIndex = i;
                CurSortType = arrowImg.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                arrowImg.color = Color.white;
            }
        }
    }

    #region 拖动
    /// <summary>
    /// Returns the content offset as a fraction of the content height, for example 650 / 1300 =
    /// 0.5. It returns -1 when a list or object is missing, and 0 when the height is 0, which
    /// avoids dividing by zero.
    /// </summary>
    public float GetDragScrollY()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return -1;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return -1;
        }
        if (mTableRootObj.GetComponent<RectTransform>().sizeDelta.y == 0) return 0;
        float value = (mTableRootObj.transform.localPosition.y) / mTableRootObj.GetComponent<RectTransform>().sizeDelta.y;
        return value;
    }
    #endregion


    /// <summary>
    /// Opens the bank page. The store/bank page is used for other app identifiers or on the Windows
    /// player, and the Gartaro bank page is used otherwise. IsBankRequireRule decides which
    /// component type is looked up on the store/bank page.
    /// </summary>
    void OnCashierButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SdConstant.RES_SFX_BUTONCLICK);


        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {

            var bankGo = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
            if (bankGo != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    var page = bankGo.GetComponent<UIBankPageForVertical>();
                    if (page != null)
                    {
                        page.OpenBankPage(isLoadMoreData: false, isGoldAble: true, gameId: "",isUseDailyData:false);
                    }
                }
                else
                {
                    var page = bankGo.GetComponent<UIBankPage>();
                    if (page != null)
                    {
                        page.OpenBankPage(isLoadMoreData: false, isGoldAble: true);
                    }
                }
            }
        }
        else
        {

            var go = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
            if (go != null)
            {
                var page = go.GetComponent<UIBankGartaroPage>();
                if (page != null)
                {
                    page.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }
    /// <summary>
    /// Leaves the room list. It drops only the room-list listener, not the room-update one, and
    /// then closes the pages shown by whichever lobby instances exist.
    /// </summary>
    void OnHomeButtonClick()
    {
        Debug.Log("返回主界面");
        SoundManager.GetInstance().PlayEffect(SdConstant.RES_SFX_BUTONCLICK);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(MessageId.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomListRecv);
        }

        if (UILobby.SafeGetInstance() != null)
        {
            UILobby.SafeGetInstance().CloseAllShownPages();
        }
        if (UILobbyForVerticalReal.SafeGetInstance() != null)
        {
            UILobbyForVerticalReal.SafeGetInstance().CloseAllShownPages();
        }
    }

    /// <summary>
    /// RemoveListeners and ClearRoomArray run before the fields are nulled, because both
    /// dereference the button arrays, the input field and the item pool.
    /// </summary>
    void OnDestroy()
    {
        RemoveListeners();
        ClearRoomArray();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mRoomTypeButton = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mRoomCatchLst = null;
        mHomeButton = null;
        mSearchInput = null;
        mRoomAllLst = null;
        historyStrLst = null;
        RemoveGlobalListeners();
    }

    /// <summary>
    /// Checks for an existing event instance with GetInstanceWithoutCreate first, so removal only
    /// runs when one is already there.
    /// </summary>
    public void RemoveGlobalListeners()
    {
        Debug.LogError("Destory:" + GlobalEventNotify.GetInstanceWithoutCreate() + ":" + gameObject.name);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(MessageId.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomListRecv);
            GlobalEventNotify.GetInstance().RemoveEventListener(MessageId.APPMSG_UPDATE_ROOM_INFO, OnRoomUpdateInfo);
        }
    }

    private void OnDisable()
    {
    }
    #endregion
    #region UI交互滑动更新
    /// <summary>
    /// Inverse of GetDragScrollY. It sets the content Y to dragValue times the content height, and
    /// ignores values outside 0 to 1 or any missing reference.
    /// </summary>
    public void SetDragScrollY(float dragValue)
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        if (dragValue < 0 || dragValue > 1)
        {
            return;
        }

        mTableRootObj.transform.localPosition = new Vector2(0, dragValue * mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
    }
    #endregion

    /// <summary>
    /// Highlight step used by the refresh path. The index is clamped to the range 0 to Length, so
    /// -10 becomes 0.
    /// </summary>
    void ChangeTypeButton(int index)
    {
        index = Mathf.Clamp(index, 0, mRoomTypeButton.Length);
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            if (i == index)
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
            else
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[0].enabled = true;
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
        }
    }
    /// <summary>
    /// Handles a room-list reply. If willShowMessage parses as an integer it is used as a TextKey;
    /// otherwise the raw string is shown in an OK box. Then the table is rebuilt, the stored sort
    /// is reapplied, the type buttons are highlighted and LOADING_OVER is posted.
    /// </summary>
    private void OnRoomListRecv(int id, object param)
    {
        RoomListData data = (RoomListData)param;
        SC_SUBS_QUERY_ROOMLIST proto = data.roomListProto;
        if (proto.willShowMessage != null && proto.willShowMessage.Length > 0)
        {
            int willShowMesgId = 0;
            string willShowMesg = string.Empty;
            bool isSuccess = int.TryParse(proto.willShowMessage, out willShowMesgId);
            if (isSuccess)
            {
                willShowMesg = LocManager.GetInstance().GetText((TextKey)willShowMesgId);
            }
            else
            {
                willShowMesg = proto.willShowMessage;
            }

            if (willShowMesg != null && willShowMesg != string.Empty)
            {
                GameObject msgGO = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
                if (msgGO != null)
                {
                    UIMessageBoxPage msgPage = msgGO.GetComponent<UIMessageBoxPage>();
                    if (msgPage != null)
                    {
                        msgPage.Init(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(TextKey.KEY_NOTICE_TITLE), willShowMesg, OnKnowClicked);
                    }
                }
            }
        }
        OnNewRoomListRecv(proto);
        ResetColor();
        // Passes the room index as a string, so the string overload selects button i where i
        // equals roomType - 2.
        ChangeTypeButton((proto.roomType - 2).ToString());
        GlobalEventNotify.GetInstance().PostEvent(MessageId.LOADING_OVER, null);
    }

    /// <summary>
    /// Shows a pushed room update text in an OK message box that closes itself on OK. Empty
    /// messages are ignored. In vertical mode, the page object named SevenPokerRoomPage_V shows
    /// nothing.
    /// </summary>
    private void OnRoomUpdateInfo(int id, object param)
    {
        string message = (string)param;
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        if (LoginManager.IsVerticalMode && gameObject.name.Equals("SevenPokerRoomPage_V"))
        {
            Debug.Log("********************竖版 不弹出****************");
            return;
        }

        GameObject msgGO = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (msgGO)
        {
            UIMessageBoxPage msgPage = msgGO.GetComponent<UIMessageBoxPage>();
            if (msgPage != null)
            {
                msgPage.Init(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(GameTextKey.KEY_GAME6_LOBBY_BOX_TITLE), message, (result) =>
                {
                    if (result == MessageBoxResult.enButtonType_OK)
                    {
                        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
                    }
                });
            }
        }
    }

    #region Proto回调

    private void OnKnowClicked(MessageBoxResult a)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// Rebuilds both lists from the proto and resizes the scroll content to row height times row
    /// count. A null roomList only logs an error and leaves the previous lists in place.
    /// mRoomTypeButton[roomType - 2] is indexed without a range check, so a room type below 2, or
    /// past the last button, throws.
    /// </summary>
    private void OnNewRoomListRecv(SC_SUBS_QUERY_ROOMLIST proto)
    {
        if (proto.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }

        // A button's name is parsed as the index to highlight, so the room-type buttons are
        // expected to have numeric names.
        CurRoomIndex = proto.roomType - 2;
        ChangeTypeButton(mRoomTypeButton[CurRoomIndex].name);
        // Walks roomTypeList in step with the buttons, so the list is expected in ascending order.
        // For example, with roomTypeList {3,5} and four buttons, buttons 1 and 3 are shown and
        // buttons 0 and 2 are hidden.
        if (proto.roomTypeList != null && proto.roomTypeList.Length > 0)
        {
            int index = 0;
            for (int i = 0; i < mRoomTypeButton.Length; ++i)
            {
                if (index < proto.roomTypeList.Length && i + 2 == proto.roomTypeList[index])
                {
                    mRoomTypeButton[i].gameObject.SetActive(true);
                    ++index;
                }
                else
                {
                    mRoomTypeButton[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no list from the server, the first HideTypeButton buttons are hidden and the
            // rest are shown.
            for (int i = 0; i < mRoomTypeButton.Length; ++i)
            {
                if (i < HideTypeButton)
                {
                    mRoomTypeButton[i].gameObject.SetActive(false);
                }
                else
                {
                    mRoomTypeButton[i].gameObject.SetActive(true);
                }
            }
        }

        mRoomAllLst = new List<RoomItemType>();
        mRoomCatchLst = new List<RoomItemType>();

        for (int i = 0; i < proto.roomList.Length; i++)
        {
            // Row fields are filled from the proto in this pairing: MRoyal from royal, Royal from
            // k5, S5K from str and Str from k4. The sort columns read these row fields.
            mRoomAllLst.Add(new RoomItemType()
            {
                ID = proto.roomList[i].roomId,
                Rank = proto.roomList[i].nowName,
                MRoyal = proto.roomList[i].royal,
                Royal = proto.roomList[i].k5,
                S5K = proto.roomList[i].str,
				Str= proto.roomList[i].k4, 
                HisToday = proto.roomList[i].hisToday,
                HisYestoday = proto.roomList[i].hisYesterday,

            });
        }
        // The displayed list starts as a copy of all rows in server order. Sorting and filtering
        // act only on this copy.
        mRoomAllLst.ForEach(RefreshRoomArray);

        if (mTableRootObj != null || mTableItemObj != null)
        {
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }
        UpdateItemInfo();

        // Stretches the row container's parent over its own parent by setting its anchors to cover
        // it.
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;
    }


    /// <summary>
    /// Incremental row binding that runs every frame. startIndex is the scroll offset in rows minus
    /// READ_AHEAD_COUNT, truncated toward zero. For example, y = 500 with a row height of 100 gives
    /// 5 - 2 = 3, so endIndex is 16 and rows 3 to 15 are bound. A y of 50 gives -1.5, truncated to
    /// -1, and the loop clamps it to 0.
    /// </summary>
    void UpdateItemInfo()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        int startIndex = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int endIndex = startIndex + ITEM_COUNT_MAX;

        // Frees pool items whose row has left the window or is no longer in the displayed list
        // (IndexOf returns -1). Their slots can then be reused for new rows below.
        for (int i = 0; i < mItemCatch.Length; ++i)
        {
            int index = mRoomCatchLst.IndexOf(mItemCatch[i].GetData());
            if (index < startIndex || index >= endIndex || index == -1)
            {
                if (mItemCatch[i].gameObject.activeSelf) mItemCatch[i].gameObject.SetActive(false);
            }
        }

        for (int i = (startIndex >= 0 ? startIndex : 0); i < endIndex && i < mRoomCatchLst.Count; ++i)
        {
            var data = mRoomCatchLst[i];
            bool bExist = false;
            // A row that already has an active item with the same ID is left alone. Only missing
            // rows take the first inactive item.
            for (int j = 0; j < mItemCatch.Length; ++j)
            {
                if (mItemCatch[j].gameObject.activeSelf)
                {
                    if (mItemCatch[j].GetData().ID == data.ID)
                    {
                        bExist = true;
                        break;
                    }
                }
            }
            if (!bExist)
            {
                UIRoomSevenPageItem emptyObj = null;
                for (int j = 0; j < mItemCatch.Length; ++j)
                {
                    if (!mItemCatch[j].gameObject.activeSelf)
                    {
                        emptyObj = mItemCatch[j];
                        break;
                    }
                }
                if (emptyObj != null)
                {
                    emptyObj.gameObject.name = data.ID.ToString();
                    emptyObj.gameObject.SetActive(true);
                    // Row i sits one row height lower per index. For example, row 3 with a height
                    // of 100 gives Y = -25 - 300 = -325. SetChecked alternates the style for even
                    // and odd rows.
                    emptyObj.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                    emptyObj.SetInitData(mGameId, data);
                    emptyObj.SetChecked(i % 2 == 0);
                }
            }
        }
    }

    /// <summary>
    /// Runs the incremental bind each frame, or runs the one-time full rebind when a sort has just
    /// changed the row order.
    /// </summary>
    void Update()
    {
        if (!isSortRefreash)
        {
            UpdateItemInfo();
        }
        else
        {
            isSortRefreash = false;
            UpdateItemPositionAfterSorted();
        }
    }
    #region init

    private void RefreshRoomArray(RoomItemType item)
    {
        mRoomCatchLst.Add(item);
    }
    /// <summary>
    /// Sorts the displayed list in place with a comparer keyed by the button name. It does nothing
    /// before a list has arrived.
    /// </summary>
    private void SortRoomRefreash(string nameType, bool ascStatus)
    {
        if (mRoomCatchLst == null)
        {
            return;
        }
        var item = new SortRoomByField();
        item.bAscend = ascStatus;
        item.type = nameType;
        item.t = this;
        mRoomCatchLst.Sort(item.Sort);
    }

    /// <summary>
    /// Empties both lists and hides every pool item.
    /// </summary>
    private void ClearRoomArray()
    {
        if (mRoomAllLst != null) mRoomAllLst.Clear();
        if (mRoomCatchLst != null) mRoomCatchLst.Clear();
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; ++i)
            {
                mItemCatch[i].gameObject.SetActive(false);
            }
        }
    }
    #endregion
    #region GM handle
    /// <summary>
    /// Sets each sort button's label from the text key equal to 1 plus the button's index. It then
    /// widens the label to its preferred width plus 30.
    /// </summary>
    private void RefreshSortButton()
    {
        foreach (var sort in mSortButton)
        {
            var textObj = sort.transform.GetChild(0).GetComponent<Text>();
            textObj.text = LocManager.GetInstance().GetText((GameTextKey)(1+Array.IndexOf(this.mSortButton,sort)));
            textObj.GetComponent<RectTransform>().sizeDelta = new Vector2(textObj.preferredWidth + 30, textObj.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
    /// <summary>
    /// Full rebind used after a sort. It hides every pool item and then assigns items in order to
    /// rows startIndex to endIndex, computing the window the same way UpdateItemInfo does.
    /// </summary>
    private void UpdateItemPositionAfterSorted()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        int startIndex = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int endIndex = startIndex + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; ++i)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        for (int i = (startIndex >= 0 ? startIndex : 0); i < endIndex && i < mRoomCatchLst.Count; ++i)
        {
            var data = mRoomCatchLst[i];
            UIRoomSevenPageItem emptyObj = null;
            for (int j = 0; j < mItemCatch.Length; ++j)
            {
                if (!mItemCatch[j].gameObject.activeSelf)
                {
                    emptyObj = mItemCatch[j];
                    break;
                }
            }
            if (emptyObj != null)
            {
                emptyObj.gameObject.name = data.ID.ToString();
                emptyObj.gameObject.SetActive(true);
                emptyObj.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                emptyObj.SetInitData(mGameId, data);
                emptyObj.SetChecked(i % 2 == 0);
            }
        }
    }
    #endregion

    /// <summary>
    /// Search handler. It keeps the rows whose ID ends with the typed text, in server order, so any
    /// earlier sort is not kept. An empty string matches every ID and restores the full list. For
    /// example, "7" keeps rooms 17 and 107. All pool items are hidden, so the next bind places rows
    /// from scratch.
    /// </summary>
    private void OnItemMask(string searchText)
    {
        mRoomCatchLst = new List<RoomItemType>(from nInfo in mRoomAllLst
                                               where nInfo.ID.ToString().EndsWith(searchText)
                                               select nInfo);
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        for (int i = 0; i < mItemCatch.Length; ++i)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }
        UpdateItemInfo();
    }

    /// <summary>
    /// The cashier button is shown when IsCashierButtonOpen is true, and is always shown when
    /// IsChangeStyle is true.
    /// </summary>
    private void Awake()
    {
        if (LoginManager.GetInstance().IsCashierButtonOpen())
            mCashierButton.gameObject.SetActive(true);
        else
            mCashierButton.gameObject.SetActive(false);

        if (LoginManager.GetInstance().IsChangeStyle())
            mCashierButton.gameObject.SetActive(true);
    }


    /// <summary>
    /// Initializes each pooled item, wires the UI events and sets the sort labels. It also builds
    /// the localized history label list.
    /// </summary>
    void Start()
    {
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; ++i)
            {
                mItemCatch[i].Init();
            }
        }

        AddListeners();

        RefreshSortButton();

        historyStrLst = new List<string>() {
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_MROYAL)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_MROYALF)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_ROYAL)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_ROYALF)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_5K)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_5Kf)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_mSTR)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_mSTRF)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_STR)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_STRf)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_m4K)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_m4Kf)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_4K)),
            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_4Kf)),

            LocManager.GetInstance().GetText((GameTextKey.KEY_GAME6_HISTORY_FUL))
        };

        // Outside vertical mode, all room-type buttons start hidden until a list reply sets which
        // ones to show.
        if (!LoginManager.IsVerticalMode)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                mRoomTypeButton[i].gameObject.SetActive(false);
            }
        }
     

    }

    /// <summary>
    /// Resets every sort arrow and then re-highlights the stored column. It reapplies that sort to
    /// the freshly received list with the stored direction. Setting isSortRefreash first makes the
    /// next Update run the full rebind.
    /// </summary>
    private void ResetColor()
    {
        isSortRefreash = true;

        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {
                Image arrowImg = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                arrowImg.rectTransform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                arrowImg.color = Color.white;

                if (CurSortIndex == i)
                {
                    arrowImg.color = Color.yellow;
                    if (CurSortType == 1)
                    {
                        arrowImg.rectTransform.localRotation = new Quaternion(0f, 0f, 1f, 0f);
                    }
                    SortRoomRefreash(mSortButton[i].name, CurSortType == 1);

                }
            }
        }
    }

    /// <summary>
    /// Comparer for List.Sort that selects the column by matching type against the names of the
    /// first six sort buttons, read through t. When bAscend is true it compares b to a, so larger
    /// values come first. For example, MRoyal 5 against 3 returns -1, which puts 5 first; with
    /// bAscend false the same pair returns 1, which puts 3 first. On numeric columns, ties fall
    /// back to ID in the same direction. An unknown name logs an error and treats the rows as
    /// equal.
    /// </summary>
    class SortRoomByField
    {
        public bool bAscend;
        public string type;
        public UIRoomSevenPage t;
        public int Sort(RoomItemType a, RoomItemType b)
        {
            var item1 = this.bAscend ? a : b;
            var item2 = this.bAscend ? b : a;
            if (this.type == this.t.mSortButton[0].name)
            {
                return item2.ID.CompareTo(item1.ID);
            }
            else if (this.type == this.t.mSortButton[1].name)
            {
                return item2.Rank.CompareTo(item1.Rank);
            }
            else if (this.type == this.t.mSortButton[2].name)
            {
                if (item2.MRoyal == item1.MRoyal)
                {
                    return item2.ID.CompareTo(item1.ID);
                }
                return item2.MRoyal.CompareTo(item1.MRoyal);
            }
            else if (this.type == this.t.mSortButton[3].name)
            {
                if (item2.Royal == item1.Royal)
                {
                    return item2.ID.CompareTo(item1.ID);
                }
                return item2.Royal.CompareTo(item1.Royal);
            }
            else if (this.type == this.t.mSortButton[4].name)
            {
                if (item2.S5K == item1.S5K)
                {
                    return item2.ID.CompareTo(item1.ID);
                }
                return item2.S5K.CompareTo(item1.S5K);
            }
            else if (this.type == this.t.mSortButton[5].name)
            {
                if (item2.Str == item1.Str)
                {
                    return item2.ID.CompareTo(item1.ID);
                }
                return item2.Str.CompareTo(item1.Str);
            }
            else
            {
                Debug.LogError("error sort");
                return 0;
            }
        }
    }

    /// <summary>
    /// Each lambda captures its own copy of the loop index, so every button reports its own
    /// position instead of the final loop value.
    /// </summary>
    void AddListeners()
    {
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            var index = i;
            mRoomTypeButton[index].onClick.AddListener(() => { OnTypeButtonClick(mRoomTypeButton[index], index); });
        }

        mCashierButton.onClick.AddListener(OnCashierButtonClick);

        for (int i = 0; i < mSortButton.Length; i++)
        {
            var index = i;
            mSortButton[index].onClick.AddListener(() => { OnSortButtonClick(mSortButton[index]); });
        }
        mSearchInput.onValueChanged.AddListener(OnItemMask);
        mRefreshButton.onClick.AddListener(OnRefreshButtonClick);
        mHomeButton.onClick.AddListener(OnHomeButtonClick);
    }

    /// <summary>
    /// Stores the chosen index so Refresh re-requests this room type. It then queries the server
    /// room type index + 2, and the reply rebuilds the table.
    /// </summary>
    void OnTypeButtonClick(Button aButton, int index)
    {
        CurRoomIndex = index;

        SoundManager.GetInstance().PlayEffect(SdConstant.RES_SFX_BUTONCLICK);
        ChangeTypeButton(aButton.name);
        LobbyManager.GetInstance().GetRoomInfo(mGameId.ToString(), index + 2);
    }

    /// <summary>
    /// Plays the click sound and forwards the button's name to the name-based sort handler.
    /// </summary>
    void OnSortButtonClick(Button sortButton)
    {
        SoundManager.GetInstance().PlayEffect(SdConstant.RES_SFX_BUTONCLICK);

        OnSortButtonClick(sortButton.name);
    }

    #region Proto回调

    /// <summary>
    /// Clears every UI listener added in AddListeners. It reads the button arrays and the input
    /// field, so it must run while they are still assigned.
    /// </summary>
    private void RemoveListeners()
    {
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int index = i;
            mRoomTypeButton[index].onClick.RemoveAllListeners();
        }

        mCashierButton.onClick.RemoveAllListeners();

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.RemoveAllListeners();
        }
        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();
        mHomeButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Parses the name as a button index. The matching button shows its child Image and hides its
    /// own Image, and every other button does the reverse. Names that are not numeric change
    /// nothing.
    /// </summary>
    private void ChangeTypeButton(string aName)
    {
        int index = -1;
        bool isSuccess = int.TryParse(aName, out index);
        if (isSuccess && index != -1)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                bool blCheck = i == index;
                mRoomTypeButton[i].gameObject.GetComponent<Image>().enabled = !blCheck;
                mRoomTypeButton[i].gameObject.transform.Find("Image").GetComponent<Image>().enabled = blCheck;
            }
        }
    }

    #endregion
    #endregion
}
