/*
 * Shows a lobby list of game rooms through two parallel widget sets, a plain one and an S-suffixed
 * one, both fed from the same data. Enabling the page sends room requests and subscribes to the
 * room-list and error events. Each room-list reply rebuilds the room-type buttons, copies the
 * rooms into a full list and a view list, and re-applies the current sort. The search text filters
 * the view list by room-id suffix and the sort buttons reorder it in place. Update then recycles a
 * fixed pool of row objects so that only rows near the scroll position are active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NostrumProto;
using ClientProto;
using System.Linq;

/// <summary>
/// Every S-suffixed array or list is indexed with the index of its plain twin, so each pair must
/// have the same length: the item pools, the sort buttons and the room-type button lists.
/// </summary>
public class UIRoom25Page : MonoBehaviour
{
    // prefab 区
    [SerializeField]
    private UIRoom25PageItem[] mItemCatch;                                              //道具栏
    [SerializeField]
    private GameObject mTableItemObj;                                                    //table item
    [SerializeField]
    private GameObject mTableRootObj;                                                    //table root
    [SerializeField]
    private GameObject mRoomTypeButtonItem;                                                    //starROomButtonItem button 按钮模板             
    [SerializeField]
    private Transform typeBtnParent;                                                    //starROomButtonItem button 按钮模板父结点
    [SerializeField]
    private Button[] mSortButton;                                                        //排序按钮
    [SerializeField]
    private Button mCashierButton;                                                       //钱包按钮
    [SerializeField]
    private Button mRefreshButton;                                                       //刷新按钮
    [SerializeField]
    private Button mHomeButton;                                                          //返回按钮
    [SerializeField]
    private Button mHistory;                                                             //查找按钮
    [SerializeField]
    private InputField mSearchInput;                                                     //搜索筛选输入框
    [SerializeField]
    [Space(30f)]
    private UIRoom25PageItem[] mItemCatchS;                                              //道具栏
    [SerializeField]
    private GameObject mTableItemObjS;                                                    //table item
    [SerializeField]
    private GameObject mTableRootObjS;                                                    //table root
    [SerializeField]
    private GameObject mRoomTypeButtonItemS;                                                    //starROomButtonItem button 按钮模板             
    [SerializeField]
    private Transform typeBtnParentS;                                                    //starROomButtonItem button 按钮模板父结点
    [SerializeField]
    private Button[] mSortButtonS;                                                        //排序按钮
    [SerializeField]
    private Button mCashierButtonS;                                                       //钱包按钮
    [SerializeField]
    private Button mRefreshButtonS;                                                       //刷新按钮
    [SerializeField]
    private Button mHomeButtonS;                                                          //返回按钮
    [SerializeField]
    private Button mHistoryS;                                                             //查找按钮
    [SerializeField]
    private InputField mSearchInputS;                                                     //搜索筛选输入框

    // 服务器下发数据列表
    List<struct_AllLst> mRoomCatchLst;                                                    //所有房间缓存数据列表
    /// <summary>
    /// Full server list for the current room type; the filter always reads from it, so clearing the
    /// search text brings back every room in server order.
    /// </summary>
    List<struct_AllLst> mRoomAllLst;                                                    //所有房间数据列表
    List<string> historyStrLst;
    List<Button> mRoomTypeButton;                                                            //房间类型按钮列表
    List<Button> mRoomTypeButtonS;                                                            //房间类型按钮列表
    /// <summary>
    /// One-shot flag set by sorting and consumed by the next Update, which then does a full row
    /// rebuild instead of the incremental refresh.
    /// </summary>
    bool isSortRefreash;
	
	[SerializeField]
    private int ITEM_COUNT_MAX = 13;                                             // 列表上item最大数量

    [SerializeField]
    float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;		                        // 列表Item初始位置Y

    [SerializeField]
    private int READ_AHEAD_COUNT = 2;

    [SerializeField]
    int ITEM_POSITION_LOCAL_X = 540;                                            // item位置
    [SerializeField]
    int ITEM_POSITION_LOCAL_Y = -25;                                            // item位置

    [SerializeField]
    int ITEM_POSITION_LOCAL_XS = 572;                                            // item位置
    [SerializeField]
    int ITEM_POSITION_LOCAL_YS = -87;                                            // item位置

    /// <summary>
    /// Room type sent with refresh requests; it is set from each server reply and from type-button
    /// clicks.
    /// </summary>
    int CurRoomIndex;
    /// <summary>
    /// Index into the sort buttons of the active sort; it defaults to 0, so the first list is
    /// sorted by the first button.
    /// </summary>
    int CurSortIndex;
    /// <summary>
    /// 1 means descending with the icon rotated, 0 means ascending.
    /// </summary>
    int CurSortType;
    int HideTypeButton = 2;
    Text m_ChipsTextH;
    Text m_ChipsTextV;

    /// <summary>
    /// Overwritten by OpenUIRoomPage, which parses its argument; a non-numeric id throws there.
    /// </summary>
    int mGameId = 25;

    #region Event

    /// <summary>
    /// Only the history and home listeners follow enable and disable; the other widgets are wired
    /// when a room list arrives.
    /// </summary>
    void OnDisable()
    {
        mHistory.onClick.RemoveListener(OnButtonHistory);
        mHistoryS.onClick.RemoveListener(OnButtonHistory);
        mHomeButton.onClick.RemoveListener(OnHomeButtonClick);
        mHomeButtonS.onClick.RemoveListener(OnHomeButtonClick);
    }

    /// <summary>
    /// 启用UI
    /// </summary>
    void OnEnable()
    {
        // Runs on every enable, so the requests are re-sent and both global events are
        // re-subscribed each time the page shows.
        OpenUIRoomPage(mGameId.ToString(), true);
        mHistory.onClick.AddListener(OnButtonHistory);
        mHistoryS.onClick.AddListener(OnButtonHistory);
        mHomeButton.onClick.AddListener(OnHomeButtonClick);
        mHomeButtonS.onClick.AddListener(OnHomeButtonClick);
    }

    void OnDestroy()
    {
        // Listeners come off while the button lists still exist; rows are then hidden and data
        // cleared, references released, and the global events left last.
        RemoveListenerButton();
        ClearAllItemss();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mHomeButton = null;
        mSearchInput = null;
        mRoomAllLst = null;
        historyStrLst = null;
        mRoomTypeButton = null;
        mRoomTypeButtonS = null;
        mRoomCatchLst = null;
        mItemCatchS = null;
        mTableRootObjS = null;
        mTableItemObjS = null;
        mSortButtonS = null;
        mRefreshButtonS = null;
        mCashierButtonS = null;
        mHomeButtonS = null;
        mSearchInputS = null;
        DelGlobalEvent();
    }

    public void DelGlobalEvent()
    {
        // Checks for an existing notifier first, so teardown does not need GetInstance when no
        // notifier is there.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(EGlobalEvent.NT_SC_SUBS_QUERY_ROOMLIST, SubsQueryRoomList_CallBack);
            GlobalEventNotify.GetInstance().RemoveEventListener(EGlobalEvent.CG_COMMAND_LOBBY_WORD_GAME, Notify_Error);
        }
    }

    void UpdateJettonBox(long showNum)
    {
        // The same formatted string goes to both chip labels; either label may be null when
        // CreatText failed.
        string jettonStr = GameConstants.ToShortAmount(showNum);

        if (m_ChipsTextH != null)
        {
            m_ChipsTextH.text = jettonStr;
        }

        if (m_ChipsTextV != null)
        {
            m_ChipsTextV.text = jettonStr;
        }
    }

    /// <summary>
    /// Rebuilds the type buttons and the room lists from one server reply; a reply without a room
    /// list is ignored, leaving the old buttons and rows in place.
    /// </summary>
    void RefreashRoomTypeButton(SC_SUBS_QUERY_ROOMLIST qRoomlst)
    {
        if (qRoomlst.roomList == null)
            return;
        // Old buttons are destroyed in pairs, relying on both lists having the same count.
        for (int i = 0; i < mRoomTypeButton.Count; i++)
        {
            Destroy(mRoomTypeButton[i].gameObject);
            Destroy(mRoomTypeButtonS[i].gameObject); ;
        }
        mRoomTypeButton.Clear();
        mRoomTypeButtonS.Clear();
        for (int i = 0; i < qRoomlst.roomTypeList.Length; i++)
        {
            GameObject tGo = GameObject.Instantiate(mRoomTypeButtonItem, typeBtnParent.transform);
            GameObject tSGo = GameObject.Instantiate(mRoomTypeButtonItemS, typeBtnParentS.transform);
            tGo.SetActive(true);
            tGo.transform.localPosition = new Vector3(0, 0, 0);
            // The label shows "x" plus the type value, e.g. type 5 reads "x5", while the object
            // name keeps the bare number.
            tGo.transform.Find("Text").GetComponent<Text>().text = "x" + qRoomlst.roomTypeList[i];
            tGo.name = qRoomlst.roomTypeList[i].ToString();
            tSGo.SetActive(true);
            tSGo.transform.localPosition = new Vector3(0, 0, 0);
            tSGo.transform.Find("Text").GetComponent<Text>().text = "x" + qRoomlst.roomTypeList[i];
            tSGo.name = qRoomlst.roomTypeList[i].ToString();
            // If the template has no Button, the method stops here, and the listener wiring, type
            // selection and list rebuild below are all skipped for this reply.
            if (tGo.GetComponent<Button>() != null)
            {
                mRoomTypeButton.Add(tGo.GetComponent<Button>());
                mRoomTypeButtonS.Add(tSGo.GetComponent<Button>());
            }
            else
            {
                return;
            }
            
        }
        // Listeners are cleared before being added because this runs on every reply, and
        // AddListener would otherwise stack duplicate handlers on the cashier, sort, search and
        // refresh widgets.
        RemoveListenerButton();
        SetOnClickListenerOnRoomTypeButton();
        SetOnClickListerningOnSortButton();
        RefreashSortStyle();
        CurRoomIndex = qRoomlst.roomType;
        SetRoomTypeBtnStatus(CurRoomIndex.ToString());
        // New lists replace the old ones, so a list that an earlier filter produced is dropped as
        // well.
        mRoomAllLst = new List<struct_AllLst>();
        mRoomCatchLst = new List<struct_AllLst>();
        for (int i = 0; i < qRoomlst.roomList.Length; i++)
        {
            // Only id, name and the play flag come from the reply; coin, rate, jetton and time
            // stay 0, so for lists built here those four sorts fall through to the room-id
            // tie-break.
            mRoomAllLst.Add(new struct_AllLst()
            {
                mRoomPlayerId = qRoomlst.roomList[i].roomId,
                mOwerPlayerName = qRoomlst.roomList[i].playerName,
                bIsCanPlay = qRoomlst.roomList[i].bIsCanPlay,
            });
        }

        // Copies every room into the view list, so an unfiltered view first shows server order.
        mRoomAllLst.ForEach(Action);
        if (mTableRootObj != null || mTableItemObj != null)
        {
            // Content height is row height times room count, e.g. 20 rooms with 100-unit rows give
            // 2000.
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
            mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }
        // Only the plain rows are placed here; the S rows wait for the next Update.
        UpdateITem();
        // Stretches the row template's parent over its own parent by setting its anchors to the
        // full 0..1 range.
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;

        mTableItemObjS.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObjS.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;
    }

    /// <summary>
    /// 去除按钮点击监听
    /// </summary>
    void RemoveListenerButton()
    {
        for (int i = 0; i < mRoomTypeButton.Count; i++)
        {
            int ind = i;
            mRoomTypeButton[ind].onClick.RemoveAllListeners();
            mRoomTypeButtonS[ind].onClick.RemoveAllListeners();
        }
        mCashierButton.onClick.RemoveAllListeners();
        mCashierButtonS.onClick.RemoveAllListeners();
        for (int i = 0; i < mSortButton.Length; i++)
        {
            int ind = i;
            mSortButton[ind].onClick.RemoveAllListeners();
            mSortButtonS[ind].onClick.RemoveAllListeners();
        }
        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();

        mSearchInputS.onValueChanged.RemoveAllListeners();
        mRefreshButtonS.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// Appends one room to the view list; used as the ForEach callback when copying the full list.
    /// </summary>
    void Action(struct_AllLst obj)
    {
        mRoomCatchLst.Add(obj);
    }
    /// <summary>
    /// With sendMsg false, only the sort style, game id and subscriptions are refreshed and no
    /// request goes out; the tips page opens in both cases.
    /// </summary>
    public void OpenUIRoomPage(string gameId, bool sendMsg = true)
    {
        if (sendMsg)
        {
            RequestGameRoom();
        }
        RefreashSortStyle();
        mGameId = int.Parse(gameId);
        // Removing before adding keeps repeated calls from registering the same handler twice.
        GlobalEventNotify.GetInstance().RemoveEventListener(EGlobalEvent.NT_SC_SUBS_QUERY_ROOMLIST, SubsQueryRoomList_CallBack);
        GlobalEventNotify.GetInstance().AddEventListener(EGlobalEvent.NT_SC_SUBS_QUERY_ROOMLIST, SubsQueryRoomList_CallBack);
        GlobalEventNotify.GetInstance().RemoveEventListener(EGlobalEvent.CG_COMMAND_LOBBY_WORD_GAME, Notify_Error);
        GlobalEventNotify.GetInstance().AddEventListener(EGlobalEvent.CG_COMMAND_LOBBY_WORD_GAME, Notify_Error);

        if (sendMsg)
        {
            // Requests the room list with room type -10, not CurRoomIndex.
            OpenLobby(gameId, -10);
        }

        GameObject tipGo = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (tipGo != null)
        {
            UITipsPage tpage = tipGo.GetComponent<UITipsPage>();
            if (tpage != null)
            {
                tpage.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LocGameTextKey.KEY_GAME6_ENTER_LOBBY), 2);
            }
        }
    }

    /// <summary>
    /// Clones the Text at the given path beside itself, copies its local position, rotation and
    /// scale, and makes the original fully transparent so that only the clone is seen. Any
    /// exception, such as a path that is not found, destroys a partly built clone, logs the message
    /// and returns null.
    /// </summary>
    private UnityEngine.UI.Text CreatText(string textPath)
    {
        GameObject tGo = null;
        try
        {
            Transform refrenceTransform = transform.Find(textPath);
            tGo = Instantiate(refrenceTransform.gameObject, refrenceTransform.parent);
            tGo.transform.localPosition = refrenceTransform.localPosition;
            tGo.transform.localRotation = refrenceTransform.localRotation;
            tGo.transform.localScale = refrenceTransform.localScale;
            refrenceTransform.GetComponent<UnityEngine.UI.Text>().color = new Color(1, 1, 1, 0);
            return tGo.GetComponent<UnityEngine.UI.Text>();
        }
        catch (System.Exception err)
        {
            if (tGo != null)
            {
                GameObject.Destroy(tGo);
            }
            Debug.LogError("create txt error: " + err.Message);
            return null;

        }
    }

    private void OnButtonOpenBankPage()
    {
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BundleSystemConstant.NostrumGems_GAME_BTN));
        // Non-live app identifiers and the Windows player get the store-or-bank page, in its
        // vertical or standard form depending on IsBankRequireRule; otherwise the other bank page
        // opens. Each branch calls OpenBankPage only when the expected component is present.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankGo = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
            if (bankGo != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical bpage = bankGo.GetComponent<UIBankPageForVertical>();
                    if (bpage != null)
                    {
                        bpage.OpenBankPage(false, true);
                    }
                }
                else
                {
                    UIBankPage bpage = bankGo.GetComponent<UIBankPage>();
                    if (bpage != null)
                    {
                        bpage.OpenBankPage(false, true);
                    }
                }

            }
        }
        else
        {
            GameObject bankGo = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
            if (bankGo != null)
            {
                UIBankGartaroPage bpage = bankGo.GetComponent<UIBankGartaroPage>();
                if (bpage != null)
                {
                    bpage.OpenBankPage(false, true);
                }
            }
        }

    }

    /// <summary>
    /// 进入大厅（游戏返回）
    /// </summary>
    void OnHomeButtonClick()
    {
        // Does nothing when no slot-machine instance exists, not even the click sound.
        if (UIRoomSlotMachine.GetInstance())
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BundleSystemConstant.NostrumGems_GAME_BTN));
            UIRoomSlotMachine.GetInstance().ResetGame();
        }

    }

    /// <summary>
    /// Builds a command 109 message for UIRoomSlotMachine.GameNostrumGemsID, not for mGameId,
    /// serializes it with JsonUtility and sends it.
    /// </summary>
    void RequestGameRoom()
    {
        var req = new CS_CMD_LOBBY_WORD_GAME
        {
            cmd = 109,
            body = new CS_CMD_LOBBY_WORD_GAME_body
            {
                gameId = UIRoomSlotMachine.GameNostrumGemsID,

            },
        };
        string reqJson = JsonUtility.ToJson(req);
        LMNetManager.SendRequest(reqJson, false);
    }

    /// <summary>
    /// 刷新按钮模式
    /// </summary>
    void RefreashSortStyle()
    {
        // Widens each sort label's rect to its preferred width plus 30, e.g. text needing 80 units
        // gets 110, for the plain and S buttons at the same index.
        for (int i = 0; i < mSortButton.Length; i++)
        {
            UnityEngine.UI.Text btText = mSortButton[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>();
            btText.GetComponent<RectTransform>().sizeDelta = new Vector2(btText.preferredWidth + 30, btText.GetComponent<RectTransform>().sizeDelta.y);
            UnityEngine.UI.Text btTextS = mSortButtonS[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>();
            btTextS.GetComponent<RectTransform>().sizeDelta = new Vector2(btTextS.preferredWidth + 30, btTextS.GetComponent<RectTransform>().sizeDelta.y);

        }
    }

    /// <summary>
    /// 根据房间类型，刷新底部按钮状态
    /// </summary>
    /// <param name="roomType"></param>
    private void SetRoomTypeBtnStatus(string roomType)
    {
        // Input that does not parse, or -1, leaves the buttons untouched. Otherwise the button
        // whose name equals the type hides its "Image" child while every other button shows it, in
        // both sets.
        int rtype = -1;
        if (Int32.TryParse(roomType, out rtype))
        {
            if (rtype != -1)
            {
                for (int tI = 0; tI < mRoomTypeButton.Count; tI++)
                {
                    // int.Parse of a button name throws if that name is not a number; the names
                    // are set from roomTypeList in RefreashRoomTypeButton.
                    bool bShow = int.Parse(mRoomTypeButton[tI].name) == rtype;
                    mRoomTypeButton[tI].gameObject.transform.Find("Image").gameObject.SetActive(!bShow);
                    mRoomTypeButtonS[tI].gameObject.transform.Find("Image").gameObject.SetActive(!bShow);
                }

            }
        }
    }


    void OnButtonHistory()
    {
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BundleSystemConstant.NostrumGems_GAME_BTN));
        // Opens the bank record page in its lobby mode; nothing else happens if the page or its
        // component is missing.
        GameObject chapterGo = UIManager.OpenPage(UIManager.GetBankRecordPagePath(), false);
        if (chapterGo != null)
        {
            var upage = chapterGo.GetComponent<UIBankRecordPage>();
            if (upage != null)
            {
                upage.OpenBankRecordPage(UIBankRecordPageWlClick.eClickType.Lobby);
            }
        }
    }

    /// <summary>
    /// Each listener captures its own copy ind; capturing i instead would make every delegate see
    /// the final loop value.
    /// </summary>
    void SetOnClickListenerOnRoomTypeButton()
    {
        for (int i = 0; i < mRoomTypeButton.Count; i++)
        {
            int ind = i;
            mRoomTypeButton[ind].onClick.AddListener(delegate ()
            {
                OnButtonTypeClick(mRoomTypeButton[ind], int.Parse(mRoomTypeButton[ind].name));
            });
            mRoomTypeButtonS[ind].onClick.AddListener(delegate ()
            {
                OnButtonTypeClick(mRoomTypeButtonS[ind], int.Parse(mRoomTypeButtonS[ind].name));
            });


        }
        mCashierButton.onClick.AddListener(OnButtonOpenBankPage);
        mCashierButtonS.onClick.AddListener(OnButtonOpenBankPage);
    }

    /// <summary>
    /// Records the type, marks the clicked button and requests that type's list; the rows change
    /// only when the reply arrives through SubsQueryRoomList_CallBack.
    /// </summary>
    void OnButtonTypeClick(UnityEngine.UI.Button go, int RoomIndex)
    {
        CurRoomIndex = RoomIndex;
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BundleSystemConstant.NostrumGems_GAME_BTN));
        SetRoomTypeBtnStatus(go.name);
        OpenLobby(mGameId.ToString(), RoomIndex);
    }

    /// <summary>
    /// Both search fields share one filter handler, so typing in either replaces the shared view
    /// list for both tables.
    /// </summary>
    void SetOnClickListerningOnSortButton()
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            int ind = i;
            mSortButton[ind].onClick.AddListener(delegate ()
            {
                onbuClicked(mSortButton[ind]);
            });
            mSortButtonS[ind].onClick.AddListener(delegate ()
            {
                onbuClicked(mSortButtonS[ind]);
            });
        }
        mSearchInput.onValueChanged.AddListener(OnFilterRoomChange);
        mRefreshButton.onClick.AddListener(UpdateStarRoom);
        mSearchInputS.onValueChanged.AddListener(OnFilterRoomChange);
        mRefreshButtonS.onClick.AddListener(UpdateStarRoom);
    }

    void OpenLobby(string gameId, int roomType)
    {
        MonoSingleton<LobbyManager>.GetInstance().RequestRoomList(gameId, roomType);
    }

    /// <summary>
    /// Re-requests the list for the remembered room type, keeping the current type selection.
    /// </summary>
    void UpdateStarRoom()
    {
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BundleSystemConstant.NostrumGems_GAME_BTN));
        OpenLobby(mGameId.ToString(), CurRoomIndex);
    }
    /// <summary>
    /// The sort is keyed by the clicked button's name, which ChangeBtnIconSort matches in both
    /// sets.
    /// </summary>
    void onbuClicked(UnityEngine.UI.Button go)
    {
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BundleSystemConstant.NostrumGems_GAME_BTN));
        ChangeBtnIconSort(go.name);
    }

    /// <summary>
    /// Cashier visibility follows the optimize flag. A SelteNor app always shows it, because that
    /// check runs second and overrides the first.
    /// </summary>
    void Awake()
    {
        if (MonoSingleton<LoginManager>.GetInstance().isUseOptimize() == true)
        {
            mCashierButton.gameObject.SetActive(true);
            mCashierButtonS.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
            mCashierButtonS.gameObject.SetActive(false);
        }
        if (MonoSingleton<LoginManager>.GetInstance().isSelteNorApp() == true)
        {
            mCashierButton.gameObject.SetActive(true);
            mCashierButtonS.gameObject.SetActive(true);
        }

        // Awake runs before OnEnable, so these lists exist before any reply or teardown reads
        // them.
        mRoomTypeButton = new List<Button>();
        mRoomTypeButtonS = new List<Button>();
    }

    void Start()
    {
        // Initializes the pooled rows of both sets once; the S pool is indexed by the plain pool's
        // length.
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].Init();
                mItemCatchS[i].Init();
            }
        }
        // The localized history labels are read once, at start.
        historyStrLst = new List<string>() {LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_MROYAL),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_MROYALF)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_ROYAL),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_ROYALF)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_5K),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_5Kf)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_mSTR),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_mSTRF)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_STR),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_STRf)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_m4K),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_m4Kf)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_4K),LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_4Kf)
            ,LocManager.GetInstance().GetText(LocGameTextKey.KEY_GAME6_HISTORY_FUL) };
        // Each label path may fail to resolve, giving null, which UpdateJettonBox tolerates.
        m_ChipsTextH = CreatText("Canvas_h/RootH/PlayerInfo/ImageCoin/FaMa/Value");
        m_ChipsTextV = CreatText("Canvas_v/RootS/Image/PlayerInfo/ImageCoin/FaMa/Value");
        // Integer division by 100, e.g. 12345 shows as 123 before formatting; this holds until a
        // server reply supplies showJetton.
        UpdateJettonBox(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin / 100L);
    }

    /// <summary>
    /// Clears both lists and hides every pooled row in both sets; lists that were never created are
    /// skipped.
    /// </summary>
    void ClearAllItemss()
    {
        if (mRoomAllLst != null)
            mRoomAllLst.Clear();
        if (mRoomCatchLst != null)
            mRoomCatchLst.Clear();
        if (mItemCatch != null)
        {
            for (int tI = 0; tI < mItemCatch.Length; tI++)
            {
                mItemCatch[tI].gameObject.SetActive(false);
                mItemCatchS[tI].gameObject.SetActive(false);
            }
        }
    }


    void SubsQueryRoomList_CallBack(int rType, object message)
    {
        // The wait tips page closes first, then any server message is shown, then the list is
        // applied.
        SC_SUBS_QUERY_ROOMLIST qRoomLst = ((SubQueryRoomListResult)message).mQueryLst;
        UIManager.ClosePage(UIManager.WaitTipsPage);
        if (qRoomLst.willShowMessage != null && qRoomLst.willShowMessage.Length > 0)
        {
            int msgId = 0;
            string msgStr = string.Empty;
            // A numeric message is used as a localization key, e.g. "42" is looked up as
            // LocTextKey 42; any other text is shown as it is.
            if (Int32.TryParse(qRoomLst.willShowMessage, out msgId))
            {
                msgStr = MonoSingleton<LocManager>.GetInstance().GetText((LocTextKey)msgId);
            }
            else
            {
                msgStr = qRoomLst.willShowMessage;
            }

            // An empty lookup result opens no box.
            if (msgStr != null && msgStr != string.Empty)
            {
                GameObject msgBoxGo = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
                if (msgBoxGo != null)
                {
                    UIMessageBoxPage box = msgBoxGo.GetComponent<UIMessageBoxPage>();
                    if (box != null)
                    {
                        box.Init(enMessageBoxType.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(LocTextKey.KEY_NOTICE_TITLE), msgStr, CloseRommErrorMsg);
                    }
                }
            }

        }

        // Order matters: the type-button rebuild creates the view list that RefreashSortIcon then
        // sorts; sorting first would act on the previous list, or return early when none exists.
        UpdateJettonBox(qRoomLst.showJetton);
        RefreashRoomTypeButton(qRoomLst);
        RefreashSortIcon();
        GlobalEventNotify.GetInstance().PostEvent(EGlobalEvent.NT_UI_GAMERTYPE_UPDATE_CORNER, null);
    }


    /// <summary>
    /// Full rebuild of the plain table: hides every pooled row, then gives free rows, in order, to
    /// each index in the window. It runs after a sort, when rows still showing an in-window room
    /// would otherwise keep their old position.
    /// </summary>
    void UpdateDataH()
    {
        if (mTableRootObj == null || mTableItemObj == null)
            return;
        // Truncation example: content y 350 with row height 100 gives 3.5 - 2 = 1.5, so index 1; y
        // -50 gives -2.5, truncated to -2 and clamped to 0 by the loop start.
        int itemIndexMin = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int itemIndexMax = itemIndexMin + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        for (int i = (itemIndexMin >= 0 ? itemIndexMin : 0); (i < itemIndexMax && i < mRoomCatchLst.Count); i++)
        {
            struct_AllLst tShowData = mRoomCatchLst[i];
            UIRoom25PageItem tItemGo = null;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (!mItemCatch[j].gameObject.activeSelf)
                {
                    tItemGo = mItemCatch[j];
                    break;
                }
            }
            if (tItemGo != null)
            {
                tItemGo.gameObject.name = tShowData.mRoomPlayerId.ToString();
                tItemGo.gameObject.SetActive(true);
                tItemGo.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                tItemGo.UpdateItem(mGameId, tShowData);
                // SetDimOn gets true on even list indices, so the shading follows the list
                // position, not the pool slot.
                tItemGo.SetDimOn(i % 2 == 0);
            }
        }
    }

    /// <summary>
    /// Same full rebuild as UpdateDataH, for the S table with its own row height and positions.
    /// </summary>
    void UpdateData()
    {
        if (mTableRootObjS == null || mTableItemObjS == null)
            return;
        int itemIndexMin = (int)(mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int itemIndexMax = itemIndexMin + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            mItemCatchS[i].gameObject.SetActive(false);
        }

        for (int i = (itemIndexMin >= 0 ? itemIndexMin : 0); (i < itemIndexMax && i < mRoomCatchLst.Count); i++)
        {
            struct_AllLst tShowData = mRoomCatchLst[i];
            UIRoom25PageItem tItemGo = null;
            for (int j = 0; j < mItemCatchS.Length; j++)
            {
                if (!mItemCatchS[j].gameObject.activeSelf)
                {
                    tItemGo = mItemCatchS[j];
                    break;
                }
            }
            if (tItemGo != null)
            {
                tItemGo.gameObject.name = tShowData.mRoomPlayerId.ToString();
                tItemGo.gameObject.SetActive(true);
                tItemGo.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * i);
                tItemGo.UpdateItem(mGameId, tShowData);
                tItemGo.SetDimOn(i % 2 == 0);
            }
        }
    }
    /// <summary>
    /// Incremental refresh of the plain table, run every frame when no sort is pending. Rows keep
    /// their position when they still show a room inside the window; only newly exposed indices get
    /// a free pooled row.
    /// </summary>
    void UpdateITem()
    {
        if ( mItemCatch == null || mRoomCatchLst == null)
            return;

        if (mTableRootObj == null || mTableItemObj == null)
            return;
        int itemIndexMin = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int itemIndexMax = itemIndexMin + ITEM_COUNT_MAX;

        for (int j = 0; j < mItemCatch.Length; j++)
        {
            // IndexOf uses the struct's field-by-field value equality, so a row whose room data no
            // longer matches any entry counts as not in the list.
            int itemIndex = mRoomCatchLst.IndexOf(mItemCatch[j].GetItemData());
            if (itemIndex < itemIndexMin || itemIndex >= itemIndexMax || itemIndex == -1) //超出缓冲区或者数据为空,关闭
            {
                if (mItemCatch[j].gameObject.activeSelf)
                    mItemCatch[j].gameObject.SetActive(false);
            }

        }

        for (int i = (itemIndexMin >= 0 ? itemIndexMin : 0); (i < itemIndexMax && i < mRoomCatchLst.Count); i++)
        {
            //i = 数组索引， 唯一标识
            struct_AllLst tShowData = mRoomCatchLst[i];
            // A room already shown by an active row is skipped, matching by room id only.
            bool bIsSame = false;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf)
                {
                    if (mItemCatch[j].GetItemData().mRoomPlayerId == tShowData.mRoomPlayerId)
                    {
                        bIsSame = true;
                        break;
                    }
                }
            }
            if (bIsSame == false)
            {
                UIRoom25PageItem tItemGo = null;
                for (int j = 0; j < mItemCatch.Length; j++)
                {
                    if (!mItemCatch[j].gameObject.activeSelf)
                    {
                        tItemGo = mItemCatch[j];
                        break;
                    }
                }
                // When every pooled row is active, the index is left without a row.
                if (tItemGo != null)
                {
                    tItemGo.gameObject.name = tShowData.mRoomPlayerId.ToString();
                    tItemGo.gameObject.SetActive(true);
                    // Row i goes to y = ITEM_POSITION_LOCAL_Y minus i row heights, e.g. with -25
                    // and a height of 100, index 3 goes to -325.
                    tItemGo.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                    tItemGo.UpdateItem(mGameId, tShowData);
                    tItemGo.SetDimOn(i % 2 == 0);
                }
            }
        }
    }

    /// <summary>
    /// Shows the server's word text in a box with the lobby title; empty text shows nothing.
    /// </summary>
    void Notify_Error(int rType, object message)
    {
        string msgStr = ((ClientProto.SC_CMD_LOBBY_WORD_GAME_body)message).word;
        if (string.IsNullOrEmpty(msgStr))
        {
            return;
        }

        // Skipped in vertical mode when this object carries that specific name.
        if (LoginManager.IsVerticalMode && this.gameObject.name.Equals("SevenPokerRoomPage_V"))
        {
            return;
        }

        GameObject msgBoxGo = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (msgBoxGo)
        {
            UIMessageBoxPage box = msgBoxGo.GetComponent<UIMessageBoxPage>();
            if (box != null)
            {
                box.Init(enMessageBoxType.enMessageBoxType_OK, MonoSingleton<LocManager>.GetInstance().GetText(LocGameTextKey.KEY_GAME6_LOBBY_BOX_TITLE), msgStr, CloseRommError);
            }
        }
    }
    /// <summary>
    /// Closes the box only for OK.
    /// </summary>
    static void CloseRommError(MessageBoxResult btnID)
    {
        if (btnID == MessageBoxResult.OK)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    }

    /// <summary>
    /// Closes the box whatever was pressed.
    /// </summary>
    void CloseRommErrorMsg(MessageBoxResult btnID)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }
    private void Update()
    {
        // Each frame either refreshes both tables incrementally or, once after a sort, rebuilds
        // both in full and clears the flag.
        if (isSortRefreash == false)
        {
            UpdateITem();
            UpdateItemS();
        }
        else
        {
            isSortRefreash = false;
            UpdateDataH();
            UpdateData();
        }
    }

    #endregion

    #region PRIVATE 

    /// <summary>
    /// Keeps rooms whose id text ends with the input, e.g. "12" keeps 312 and 12 but not 120; empty
    /// input keeps all. The result is a new list in mRoomAllLst order, so the active sort is not
    /// re-applied here.
    /// </summary>
    void OnFilterRoomChange(string tString)
    {
        var lstType1 =
                from a in mRoomAllLst
                where (a.mRoomPlayerId.ToString().EndsWith(tString))
                select a;
        mRoomCatchLst = lstType1.ToList<struct_AllLst>();
        // Resizes both content areas to the filtered count.
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);

        // Hides all rows first, so the incremental refresh places every row at its new index.
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
            mItemCatchS[i].gameObject.SetActive(false);
        }
        UpdateITem();
        UpdateItemS();
    }

    #endregion

    #region UI component

    /// <summary>
    /// Incremental refresh of the S table, the same as UpdateITem but with the S pool, content, row
    /// height and positions.
    /// </summary>
    void UpdateItemS()
    {
        if (mItemCatchS == null || mRoomCatchLst == null)
            return;

        if (mTableRootObjS == null || mTableItemObjS == null)
            return;
        int itemIndexMin = (int)(mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        int itemIndexMax = itemIndexMin + ITEM_COUNT_MAX;

        for (int j = 0; j < mItemCatchS.Length; j++)
        {
            int itemIndex = mRoomCatchLst.IndexOf(mItemCatchS[j].GetItemData());
            if (itemIndex < itemIndexMin || itemIndex >= itemIndexMax || itemIndex == -1) //超出缓冲区或者数据为空,关闭
            {
                if (mItemCatchS[j].gameObject.activeSelf)
                    mItemCatchS[j].gameObject.SetActive(false);
            }

        }

        for (int i = (itemIndexMin >= 0 ? itemIndexMin : 0); (i < itemIndexMax && i < mRoomCatchLst.Count); i++)
        {
            struct_AllLst tShowData = mRoomCatchLst[i];
            bool bIsSame = false;
            for (int j = 0; j < mItemCatchS.Length; j++)
            {
                if (mItemCatchS[j].gameObject.activeSelf)
                {
                    if (mItemCatchS[j].GetItemData().mRoomPlayerId == tShowData.mRoomPlayerId)
                    {
                        bIsSame = true;
                        break;
                    }
                }
            }
            if (bIsSame == false)
            {
                UIRoom25PageItem tItemGo = null;
                for (int j = 0; j < mItemCatchS.Length; j++)
                {
                    if (mItemCatchS[j].gameObject.activeSelf == false)
                    {
                        tItemGo = mItemCatchS[j];
                        break;
                    }
                }
                if (tItemGo != null)
                {
                    tItemGo.gameObject.name = tShowData.mRoomPlayerId.ToString();
                    tItemGo.gameObject.SetActive(true);
                    tItemGo.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * i);
                    tItemGo.UpdateItem(mGameId, tShowData);
                    tItemGo.SetDimOn(i % 2 == 0);
                }
            }
        }
    }

    #endregion


    #region Command 
    /// <summary>
    /// Toggles the clicked button's icon between z 0 and 1; the quaternion (0,0,1,0) is a
    /// 180-degree turn about z, which flips the arrow. The matching button turns green and
    /// re-sorts, with z 1 meaning descending, so the first click on an icon at z 0 sorts
    /// descending. Every other button turns white.
    /// </summary>
    void ChangeBtnIconSort(string tName)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            UnityEngine.UI.Image btImage = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<UnityEngine.UI.Image>();


            if (mSortButton[i].name == tName)
            {
                btImage.rectTransform.localRotation = new Quaternion(0, 0, btImage.rectTransform.localRotation.z == 1 ? 0 : 1, 0);
                btImage.color = Color.green;
                SortMsgByIcon(tName, btImage.rectTransform.localRotation.z == 1);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = btImage.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                btImage.color = Color.white;
            }
        }
        // The S set is handled the same way; each matching button re-sorts the shared list and
        // records its own direction, so the last match decides CurSortType.
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            UnityEngine.UI.Image btImage = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<UnityEngine.UI.Image>();


            if (mSortButtonS[i].name == tName)
            {
                btImage.rectTransform.localRotation = new Quaternion(0, 0, btImage.rectTransform.localRotation.z == 1 ? 0 : 1, 0);
                btImage.color = Color.green;
                SortMsgByIcon(tName, btImage.rectTransform.localRotation.z == 1);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = btImage.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                btImage.color = Color.white;
            }
        }

    }

    /// <summary>
    /// 按当前排序方式刷新排序图标并重新排序
    /// </summary>
    void RefreashSortIcon()
    {
        // Returns early when no list exists. Otherwise every icon is reset to white and unrotated,
        // then the remembered button is marked again and the list re-sorted in the remembered
        // direction, in both sets.
        if (mRoomCatchLst == null)
            return;
        isSortRefreash = true;
        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {
                UnityEngine.UI.Image btImage = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<UnityEngine.UI.Image>();
                btImage.rectTransform.localRotation = new Quaternion(0, 0, 0, 0);
                btImage.color = Color.white;
                if (CurSortIndex == i)
                {
                    btImage.color = Color.green;
                    if (CurSortType == 1)
                    {
                        btImage.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortMsgByIcon(mSortButton[i].name, CurSortType == 1);
                }
            }
        }
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            if (mSortButtonS[i] != null)
            {
                UnityEngine.UI.Image btImage = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<UnityEngine.UI.Image>();
                btImage.rectTransform.localRotation = new Quaternion(0, 0, 0, 0);
                btImage.color = Color.white;
                if (CurSortIndex == i)
                {
                    btImage.color = Color.green;
                    if (CurSortType == 1)
                    {
                        btImage.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortMsgByIcon(mSortButtonS[i].name, CurSortType == 1);
                }
            }
        }
    }

    /// <summary>
    /// Sorts the view list in place: with reverseOrder false, a is compared to b (ascending); true
    /// swaps them (descending). The type is matched against mSortButton names 0 through 5, and an
    /// unknown name returns 0 for every pair.
    /// </summary>
    void SortMsgByIcon(string type, bool reverseOrder)
    {

        mRoomCatchLst.Sort(delegate (struct_AllLst a, struct_AllLst b)
        {
            struct_AllLst compera1 = reverseOrder ? a : b;
            struct_AllLst compera2 = reverseOrder ? b : a;
            if (type == mSortButton[0].name)
            {
                return compera2.mRoomPlayerId.CompareTo(compera1.mRoomPlayerId);
            }
            else if (type == mSortButton[1].name)
            {
                return compera2.mOwerPlayerName.CompareTo(compera1.mOwerPlayerName);
            }
            else if (type == mSortButton[2].name)
            {
                // Ties on coin, rate, jetton or time are broken by room id in the same direction,
                // e.g. two rooms at 500 coins order as id 7 then 9 when ascending.
                return (compera2.mOwerPlayerCoin == compera1.mOwerPlayerCoin ? compera2.mRoomPlayerId.CompareTo(compera1.mRoomPlayerId) : compera2.mOwerPlayerCoin.CompareTo(compera1.mOwerPlayerCoin));
            }
            else if (type == mSortButton[3].name)
            {
                return (compera2.mOwerPlayerRate == compera1.mOwerPlayerRate ? compera2.mRoomPlayerId.CompareTo(compera1.mRoomPlayerId) : compera2.mOwerPlayerRate.CompareTo(compera1.mOwerPlayerRate));
            }
            else if (type == mSortButton[4].name)
            {
                return (compera2.mOwerPlayerJetton == compera1.mOwerPlayerJetton ? compera2.mRoomPlayerId.CompareTo(compera1.mRoomPlayerId) : compera2.mOwerPlayerJetton.CompareTo(compera1.mOwerPlayerJetton));
            }
            else if (type == mSortButton[5].name)
            {
                return (compera2.mOwerPlayerTime == compera1.mOwerPlayerTime ? compera2.mRoomPlayerId.CompareTo(compera1.mRoomPlayerId) : compera2.mOwerPlayerTime.CompareTo(compera1.mOwerPlayerTime));
            }
            return 0;
        });
    }




    #endregion

    /// <summary>
    /// A room as its row shows it: its id, whether a player may join it (otherwise it can only be
    /// watched) and the name of the player in it.
    /// </summary>
    public class RoomItem
    {
        public int roomId;
        public bool bConnected;
        public string creatorName;
    }

    /// <summary>
    /// One room's data as the rows and sorts use it; as a value type, List.IndexOf compares all of
    /// its fields.
    /// </summary>
    public struct struct_AllLst
    {
        public int mRoomPlayerId;
        public string mOwerPlayerName;
        public long mOwerPlayerCoin;
        public long mOwerPlayerRate;
        public long mOwerPlayerJetton;
        public long mOwerPlayerTime;
        public bool bIsCanPlay;
    }
}
