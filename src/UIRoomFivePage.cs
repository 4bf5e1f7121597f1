/*
 * Drives a room-selection lobby page that keeps two parallel sets of controls, one plain and one
 * with an S suffix, both fed from the same room-list response. A response reaching SetRoomInfo
 * through event 42 rebuilds the multiplier buttons, the room-number buttons and the full and
 * filtered room lists, rewires the click listeners and reapplies the remembered sort. Button
 * clicks combine multiplier and room number as multiplier * 1000 + room and request that room's
 * info again through LobbyManager. Both row views share mRoomAllLst and mRoomCatchLst and draw
 * rows from fixed pools of UIRoomFivePageItem objects. Update refreshes the scrolled window
 * incrementally, or rebuilds it fully on the frame after isSortRefreash is set.
 */
using DG.Tweening;
using JokerPokerProto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public partial class UIRoomFivePage : MonoBehaviour
{
    /// <summary>
    /// Fixed pool of row views for the plain list; when every pooled item is already active, the
    /// refresh methods skip the remaining rows instead of creating more.
    /// </summary>
    [SerializeField]
    UIRoomFivePageItem[] mItemCatch; //滚动列表Item数组

    /// <summary>
    /// Its RectTransform height is the row pitch: the content height is this height times the
    /// filtered count, and row positions and the visible window are derived from it.
    /// </summary>
    [SerializeField]
    GameObject mTableItemObj; //滚动项Prefab

    /// <summary>
    /// Scrolled content; its local y divided by the row height gives the first visible data index.
    /// </summary>
    [SerializeField]
    GameObject mTableRootObj; //滚动项根节点Prefab

    /// <summary>
    /// Template cloned once per roomTypeList entry; each clone is named value + "X" so a multiplier
    /// button can later be found by name.
    /// </summary>
    [SerializeField]
    GameObject multipPerfb;

    /// <summary>
    /// Template cloned once per room number of the current multiplier, labelled "R" plus the
    /// number.
    /// </summary>
    [SerializeField]
    GameObject typePerfb;

    [SerializeField]
    Transform multipParent;
    /// <summary>
    /// Must carry a GridLayoutGroup, whose cell width is recomputed from the room-number count on
    /// every rebuild.
    /// </summary>
    [SerializeField]
    Transform typeParent;

    /// <summary>
    /// Positions 0, 1 and 2 sort by room id, player name and local jackpot; the comparers pick the
    /// key by matching the pressed button's name against these buttons' names.
    /// </summary>
    [SerializeField]
    Button[] mSortButton; //排序按钮

    [SerializeField]
    Button mCashierButton; //收银台按钮

    [SerializeField]
    Button mRefreshButton; //刷新按钮

    [SerializeField]
    Button mHomeButton; //返回按钮

    [SerializeField]
    InputField mSearchInput; //搜索输入框

    /// <summary>
    /// Pot display, animated through Setjumpvalue with the online jackpot score from each room list
    /// and each push.
    /// </summary>
    [SerializeField]
    private TextAnimation mOnlineBounds; //底池

    [SerializeField]
    private GameObject horizontalRoot;

    [SerializeField]
    private GameObject verticalRoot;

    /// <summary>
    /// Rebuilt per response; position j is passed to ClickRatioTypeBtn as a 0-based index into the
    /// current multiplier's jackpotList.
    /// </summary>
    private Button[] mRoomTypeButton; //房间号按钮数组

    /// <summary>
    /// Rebuilt per response in roomTypeList order; position i is passed on as i + 1, a 1-based
    /// index.
    /// </summary>
    private Button[] mRoomRatioButton; //房间倍率按钮数组

    bool isHeng = false;

    /// <summary>
    /// Number of rows in the visible window, counted from the window's first index.
    /// </summary>
    private readonly int ITEM_COUNT_MAX = 13;

    private readonly float SCROLL_CONTENT_START_LOCAL_Y = 213.5f; //滚动列表起始位置

    /// <summary>
    /// Rows kept above the first visible one: with row height 100 and content y 500 the window
    /// starts at index 3 and ends before 16.
    /// </summary>
    private readonly int READ_AHEAD_COUNT = 2;

    /// <summary>
    /// X given to every row; only y varies with the data index.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_X = 540;

    /// <summary>
    /// Y of row 0 in the plain list; row n sits at this value minus n row heights.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_YH = -25;

    /// <summary>
    /// Y of row 0 in the S list, used the same way as ITEM_POSITION_LOCAL_YH.
    /// </summary>
    private readonly int ITEM_POSITION_LOCAL_Y = -70;

    /// <summary>
    /// Filtered and sorted rows that are drawn; both views read and replace this same list, so a
    /// search or sort in one view also changes the other's data.
    /// </summary>
    List<RoomItemStrct> mRoomCatchLst; //滚动列表数据源过滤

    /// <summary>
    /// Every room from the last response; searches always filter from here, never from the current
    /// filtered list.
    /// </summary>
    List<RoomItemStrct> mRoomAllLst; //滚动列表总数据源

    List<String> historyStrLst;     //历史记录信息缓存

    /// <summary>
    /// Multiplier part of the combined room id: id = this * 1000 + CurRoomIDIndex, so 2 and 5 give
    /// 2005.
    /// </summary>
    private int CurRoomNumIndex = 1; //当前房间倍率

    private int mGameId;

    /// <summary>
    /// Divisor that splits a combined id: 2005 / 1000 gives multiplier 2 and 2005 % 1000 gives room
    /// 5.
    /// </summary>
    private int rmType = 1000;

    /// <summary>
    /// Set after a sort or a fresh response; Update clears it and runs a full row rebuild instead
    /// of the incremental refresh.
    /// </summary>
    private bool isSortRefreash;

    /// <summary>
    /// Room-number part of the combined id, always taken from a jackpotList entry.
    /// </summary>
    private int CurRoomIDIndex; //当前房间号

    /// <summary>
    /// Position of the last sort button used; reapplied after each new response.
    /// </summary>
    private int CurSortIndex;

    /// <summary>
    /// 1 when the last sort left its icon at z == 1, else 0; passed back as the isAscending flag.
    /// </summary>
    private int CurSortType;

    /// <summary>
    /// Last response kept by SetOfflineRoomTableItemView; click handling and highlighting index its
    /// jackpotRoomType array.
    /// </summary>
    private SC_SUBS_QUERY_ROOMLIST roomArray = new SC_SUBS_QUERY_ROOMLIST();

    /// <summary>
    /// Last pot value shown; a push passes it as the first value to Setjumpvalue together with the
    /// new score.
    /// </summary>
    private long lastJokerpot = 0;


    //----------------------竖屏------------------------
    [SerializeField]
    UIRoomFivePageItem[] mItemCatchS; //滚动列表Item数组

    /// <summary>
    /// Same roles as the plain fields above, for the S views; HorizontalSetTableItemView and the
    /// methods ending in H or S fill and refresh them.
    /// </summary>
    [SerializeField]
    GameObject mTableItemObjS; //滚动项Prefab

    [SerializeField]
    GameObject mTableRootObjS; //滚动项根节点Prefab

    [SerializeField]
    GameObject multipPerfbS;

    [SerializeField]
    GameObject typePerfbS;

    [SerializeField]
    Transform multipParentS;
    [SerializeField]
    Transform typeParentS;

    [SerializeField]
    Button[] mSortButtonS; //排序按钮

    [SerializeField]
    Button mCashierButtonS; //收银台按钮

    [SerializeField]
    Button mRefreshButtonS; //刷新按钮

    [SerializeField]
    Button mHomeButtonS; //返回按钮

    [SerializeField]
    InputField mSearchInputS; //搜索输入框

    [SerializeField]
    private TextAnimation mOnlineBoundsS; //底池

    private Button[] mRoomTypeButtonS; //房间号按钮数组

    private Button[] mRoomRatioButtonS; //房间倍率按钮数组
    //----------------------竖屏------------------------

    public struct RoomItemStrct
    {
        //房间ID
        public int roomId;
        //玩家名字
        public string playerName;
        //本地房间奖池
        public long localJackPotScore;

        //历史记录
        public HistorySnapshotNew[] history;
    }


    /// <summary>
    /// Closes the message box whatever result arrives, unlike ShowBoxNotice, which closes only on
    /// OK.
    /// </summary>
    void ShowMessageFun(MessageBoxResult evt)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());

    }

    void SelectButtonAction()
    {
        // Label i reads the text key at offset i from KEY_GAME6_SORT_ON, so those keys must be
        // consecutive in TextKey.
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Text t = mSortButton[i].transform.GetChild(0).GetComponent<Text>();
            t.text = MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_SORT_ON + i);
            // Widens the label to its text plus 30 units while keeping its height: a preferred
            // width of 80 gives 110.
            t.GetComponent<RectTransform>().sizeDelta = new Vector2(t.preferredWidth + 30, t.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    private static void ShowBoxNotice(MessageBoxResult evt)
    {
        // Only an OK result calls ClosePage; any other result does nothing here.
        if (evt == MessageBoxResult.OK)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());

        }
    }

    void FreshButtonAction()
    {
        // Requests the currently selected room again by its combined id, e.g. multiplier 1 and
        // room 3 give 1003.
        OnEnterGame(mGameId.ToString(), CurRoomNumIndex * 1000 + CurRoomIDIndex); // 全新刷新
    }

    // 交互图集选中设置
    private void ChangeRoomRatio(int weight)
    {
        // weight is 1-based, so button weight - 1 is selected and -1 changes nothing. The selected
        // button hides its own Image component, shows its child "Image" and gets white text; the
        // rest get RGB (0, 204, 255) text.
        int aid = weight;
        if (aid != -1)
        {
            for (int i = 0; i < mRoomRatioButton.Length; i++)
            {
                Boolean val = i == aid - 1;
                mRoomRatioButton[i].gameObject.GetComponent<Image>().enabled = !val;
                mRoomRatioButton[i].gameObject.transform.Find("Image").gameObject.SetActive(val);
                if (val)
                {
                    mRoomRatioButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomRatioButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 204f / 255f, 1);
                }
            }
        }
    }

    void OnSortButton(Button button)
    {
        // Both plain and S sort buttons end up here, and SortBtn(string) looks the name up in
        // mSortButton only, so S sort buttons need names that match the plain ones.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SevenPokerSoundId.SevenPoker_CLICK));
        SortBtn(button.name);
    }

    private void requestBoxMesSubstance()
    {
        Debug.Log("发送盒子信息");
        // Builds command 109 for game id "30", serializes it with JsonUtility and sends it;
        // OnEnterGame registers OnReceiveBoxMes for event 26 just before calling this.
        var mCSSubsGameStart = new ClientProto.CS_CMD_LOBBY_WORD_GAME();

        mCSSubsGameStart.cmd = 109;
        mCSSubsGameStart.body = new ClientProto.CS_CMD_LOBBY_WORD_GAME_body();
        mCSSubsGameStart.body.gameId = "30";
        var Jjson = JsonUtility.ToJson(mCSSubsGameStart);
        LMNetManager.SendRequest(Jjson, false);
    }

    private void RefrashResetSortBtn()
    {
        // Setting the flag makes the next Update redraw every row from the re-sorted list.
        isSortRefreash = true;
        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {
                // Resets each icon to white and unrotated; only the remembered button turns yellow
                // and, for CurSortType 1, gets the quaternion (0,0,1,0), a 180-degree turn about
                // z.
                var t = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                t.rectTransform.localRotation = new Quaternion(0, 0, 0, 0);
                t.color = Color.white;
                if (this.CurSortIndex == i)
                {
                    t.color = Color.yellow;
                    if (this.CurSortType == 1)
                    {
                        t.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    // Re-sorts the freshly loaded list with the remembered key and direction,
                    // since new data arrives in response order.
                    SortBtn(mSortButton[i].name, this.CurSortType == 1);
                }
            }
        }
    }

    void SetOfflineRoomTableItemView(SC_SUBS_QUERY_ROOMLIST roomArray)
    {
        // Returns before any field changes, so a response without a room list keeps the previous
        // buttons, lists and roomArray.
        if (roomArray.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }
        // Stored before anything else; HorizontalSetTableItemView's caller, SetRoomInfo and
        // ClickRatioTypeBtn read it afterwards.
        this.roomArray = roomArray;

        // Destroy removes objects only at the end of the frame, so childCount stays fixed while
        // this loop runs and every old button is reached.
        for (int i = 0; i < multipParent.childCount; i++)
        {
            Destroy(multipParent.GetChild(i).gameObject);
        }

        for (int i = 0; i < typeParent.childCount; i++)
        {
            Destroy(typeParent.GetChild(i).gameObject);
        }

        // Takes the multiplier from the combined id, e.g. 3002 gives 3; HorizontalSetTableItemView
        // reads this value, so this method must run first.
        CurRoomNumIndex = roomArray.roomType / 1000;

        mRoomRatioButton = new Button[roomArray.roomTypeList.Length];

        for (int i = 0; i < roomArray.roomTypeList.Length; i++)
        {
            GameObject tempit = UnityEngine.Object.Instantiate(multipPerfb, multipParent);
            tempit.SetActive(true);
            // The name value + "X" is what the empty-list branch below searches for.
            tempit.transform.Find("Text").GetComponent<Text>().text = roomArray.roomTypeList[i] + "X";
            tempit.name = roomArray.roomTypeList[i] + "X";
            mRoomRatioButton[i] = tempit.GetComponent<Button>();
        }

        // Only the entry whose roomType equals the current multiplier gets room-number buttons;
        // with no match, mRoomTypeButton keeps its previous array or null, which decides whether
        // the listener methods below do anything.
        for (int i = 0; i < roomArray.jackpotRoomType.Length; i++)
        {
            if (roomArray.jackpotRoomType[i].roomType == CurRoomNumIndex)
            {
                mRoomTypeButton = new Button[roomArray.jackpotRoomType[i].jackpotList.Length];

                for (int j = 0; j < roomArray.jackpotRoomType[i].jackpotList.Length; j++)
                {

                    GameObject tempit = UnityEngine.Object.Instantiate(typePerfb, typeParent);
                    tempit.SetActive(true);
                    tempit.transform.Find("Text").GetComponent<Text>().text = "R" + roomArray.jackpotRoomType[i].jackpotList[j];
                    mRoomTypeButton[j] = tempit.GetComponent<Button>();
                }

                if (roomArray.jackpotRoomType[i].jackpotList.Length == 0)
                {
                    Debug.LogError("The " + roomArray.jackpotRoomType[i].roomType + " room is 0");
                    // A multiplier with no rooms loses its button: the ratio button named roomType
                    // + "X" is destroyed and the loop goes on to later entries.
                    UnityEngine.Object.DestroyObject(Array.Find(mRoomRatioButton, x => x.name == roomArray.jackpotRoomType[i].roomType + "X").gameObject);
                }
                else
                {
                    // Shares 1120 units among the room buttons, capped at 140 each: 5 rooms give
                    // 224, capped to 140; 10 rooms give 112.
                    var size = 1120 / this.roomArray.jackpotRoomType[i].jackpotList.Length;
                    if (size >= 140)
                    {
                        size = 140;
                    }
                    typeParent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(size, 65f);
                    // Stops at the first matching entry that has rooms.
                    break;
                }
            }
        }

        // Removing first keeps listeners from piling up on the search, refresh, cashier and sort
        // controls, which persist across responses; the new ratio and room buttons start with
        // none.
        RemoveRatioTypeButtonEvent();
        AddRatioTypeButtonEvent();
        // Starts the pot display from 0 rather than from lastJokerpot, which is recorded right
        // after for later pushes.
        mOnlineBounds.Setjumpvalue(0, (int)roomArray.OnlineJackPotScore, 40);
        this.lastJokerpot = roomArray.OnlineJackPotScore;
        // The lists are replaced, not cleared, so anything still holding the old ones keeps their
        // contents.
        mRoomAllLst = new List<RoomItemStrct>();
        mRoomCatchLst = new List<RoomItemStrct>();
        for (int i = 0; i < roomArray.roomList.Length; i++)
        {
            mRoomAllLst.Add(new RoomItemStrct()
            {
                roomId = roomArray.roomList[i].roomId,
                playerName = roomArray.roomList[i].playerName,
                localJackPotScore = roomArray.roomList[i].localJackPotScore,
                history = roomArray.roomList[i].history
            });
        }

        // mRoomCatchLst starts as a separate list with the same rows, so sorting or filtering it
        // leaves mRoomAllLst in response order.
        mRoomAllLst.ForEach((item) => mRoomCatchLst.Add(item));


        //设置列表文字行数
        if (mTableRootObj != null || mTableItemObj != null)
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        Debug.Log("设置每一个房间列表的信息：" + Time.realtimeSinceStartup);
        // Fills the visible window at once instead of waiting for the next Update.
        RefreashRoomPageMes();
        Debug.Log("设置完成列表的信息：" + Time.realtimeSinceStartup);
    }

    void HorizontalSetTableItemView(SC_SUBS_QUERY_ROOMLIST roomArray)
    {
        // As in SetOfflineRoomTableItemView, a missing room list leaves this view untouched.
        if (roomArray.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }

        for (int i = 0; i < multipParentS.childCount; i++)
        {
            Destroy(multipParentS.GetChild(i).gameObject);
        }

        for (int i = 0; i < typeParentS.childCount; i++)
        {
            Destroy(typeParentS.GetChild(i).gameObject);
        }


        // Mirrors SetOfflineRoomTableItemView for the S controls, but neither stores roomArray nor
        // recomputes CurRoomNumIndex; it uses the multiplier that method just set.
        mRoomRatioButtonS = new Button[roomArray.roomTypeList.Length];

        for (int i = 0; i < roomArray.roomTypeList.Length; i++)
        {
            GameObject tempit = UnityEngine.Object.Instantiate(multipPerfbS, multipParentS);
            tempit.SetActive(true);
            tempit.transform.Find("Text").GetComponent<Text>().text = roomArray.roomTypeList[i] + "X";
            tempit.name = roomArray.roomTypeList[i] + "X";
            mRoomRatioButtonS[i] = tempit.GetComponent<Button>();
        }

        for (int i = 0; i < roomArray.jackpotRoomType.Length; i++)
        {
            if (roomArray.jackpotRoomType[i].roomType == CurRoomNumIndex)
            {
                mRoomTypeButtonS = new Button[roomArray.jackpotRoomType[i].jackpotList.Length];

                for (int j = 0; j < roomArray.jackpotRoomType[i].jackpotList.Length; j++)
                {

                    GameObject tempit = UnityEngine.Object.Instantiate(typePerfbS, typeParentS);
                    tempit.SetActive(true);
                    tempit.transform.Find("Text").GetComponent<Text>().text = "R" + roomArray.jackpotRoomType[i].jackpotList[j];
                    mRoomTypeButtonS[j] = tempit.GetComponent<Button>();
                }

                if (roomArray.jackpotRoomType[i].jackpotList.Length == 0)
                {
                    Debug.LogError("The " + roomArray.jackpotRoomType[i].roomType + " room is 0");
                    UnityEngine.Object.DestroyObject(Array.Find(mRoomRatioButtonS, x => x.name == roomArray.jackpotRoomType[i].roomType + "X").gameObject);
                }
                else
                {
                    // Divides 1120 by half the room count rounded up, capped at 220: 7 rooms give
                    // ceil(3.5) = 4 and 280, capped to 220; 12 rooms give 6 and 186.
                    var size = (int)(1120f / Mathf.Ceil(roomArray.jackpotRoomType[i].jackpotList.Length / 2f));
                    if (size >= 220)
                    {
                        size = 220;
                    }
                    typeParentS.GetComponent<GridLayoutGroup>().cellSize = new Vector2(size, 102f);
                    break;
                }
            }
        }

        // Same remove-then-add pattern; the S remove also clears the S home button, which
        // AddVerticalButtonEvent adds back.
        RemoveVerttalButtonEvent();
        AddVerticalButtonEvent();

        mOnlineBoundsS.Setjumpvalue(0, (int)roomArray.OnlineJackPotScore, 40);


        // Rebuilds the shared lists from the same response, replacing those
        // SetOfflineRoomTableItemView just made.
        mRoomAllLst = new List<RoomItemStrct>();
        mRoomCatchLst = new List<RoomItemStrct>();
        for (int i = 0; i < roomArray.roomList.Length; i++)
        {
            mRoomAllLst.Add(new RoomItemStrct()
            {
                roomId = roomArray.roomList[i].roomId,
                playerName = roomArray.roomList[i].playerName,
                localJackPotScore = roomArray.roomList[i].localJackPotScore,
                history = roomArray.roomList[i].history
            });
        }

        mRoomAllLst.ForEach((item) => mRoomCatchLst.Add(item));

        //设置列表文字行数
        if (mTableRootObjS != null || mTableItemObjS != null)
            mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        RefreashRoomPageMesH();
    }

    // 交互图集选中设置
    private void ChangeRoomType(int weight)
    {
        // Does nothing unless both room-number arrays exist and are non-empty, so a view without
        // rooms also blocks this highlight. weight is 0-based here, unlike ChangeRoomRatio.
        if (mRoomTypeButton == null || mRoomTypeButtonS == null || mRoomTypeButton.Length == 0 || mRoomTypeButtonS.Length == 0)
            return;
        int aid = weight;
        if (aid != -1)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                Boolean val = i == aid;
                mRoomTypeButton[i].gameObject.GetComponent<Image>().enabled = !val;
                mRoomTypeButton[i].gameObject.transform.Find("Image").gameObject.SetActive(val);
                if (val)
                {
                    mRoomTypeButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomTypeButton[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 204f / 255f, 1);
                }
            }
        }
    }

    // 交互图集选中设置
    private void ChangeRoomTypeH(int weight)
    {
        // Same guard as ChangeRoomType; highlights position weight among the S room buttons.
        if (mRoomTypeButton == null || mRoomTypeButtonS == null || mRoomTypeButton.Length == 0 || mRoomTypeButtonS.Length == 0)
            return;
        int aid = weight;
        if (aid != -1)
        {
            for (int i = 0; i < mRoomTypeButtonS.Length; i++)
            {
                Boolean val = i == aid;
                mRoomTypeButtonS[i].gameObject.GetComponent<Image>().enabled = !val;
                mRoomTypeButtonS[i].gameObject.transform.Find("Image").gameObject.SetActive(val);
                if (val)
                {
                    mRoomTypeButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomTypeButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 204f / 255f, 1);
                }
            }
        }
    }

    void ClickRatioTypeBtn(UnityEngine.UI.Button a, int b, bool c)
    {
        // c false means a multiplier click with b its 1-based position; c true means a room click
        // with b its 0-based position in the current jackpotList. The button argument a is not
        // read.
        if (!c)
        {
            // Ratio button positions index jackpotRoomType directly, so that array must follow
            // roomTypeList order; a multiplier with no rooms ignores the click.
            if (roomArray.jackpotRoomType[b - 1].jackpotList.Length == 0)
                return;
            CurRoomNumIndex = roomArray.jackpotRoomType[b - 1].roomType;
            ChangeRoomRatio(b);
            ChangeRoomRatioH(b);

            // Only the plain room buttons are rebuilt here, and they get no listeners until the
            // next response passes through SetOfflineRoomTableItemView; the S room buttons keep
            // their old labels until then.
            for (int i = 0; i < typeParent.childCount; i++)
            {
                Destroy(typeParent.GetChild(i).gameObject);
            }


            for (int no = 0; no < roomArray.jackpotRoomType.Length; no++)
            {
                if (roomArray.jackpotRoomType[no].roomType == CurRoomNumIndex)
                {
                    // Switching multiplier always selects its first room number.
                    CurRoomIDIndex = roomArray.jackpotRoomType[no].jackpotList[0];
                    mRoomTypeButton = new Button[roomArray.jackpotRoomType[no].jackpotList.Length];

                    for (int j = 0; j < roomArray.jackpotRoomType[no].jackpotList.Length; j++)
                    {

                        GameObject tempit = UnityEngine.Object.Instantiate(typePerfb, typeParent);
                        tempit.SetActive(true);
                        tempit.transform.Find("Text").GetComponent<Text>().text = "R" + roomArray.jackpotRoomType[no].jackpotList[j];
                        mRoomTypeButton[j] = tempit.GetComponent<Button>();
                    }

                    var size = 1120 / this.roomArray.jackpotRoomType[no].jackpotList.Length;
                    if (size >= 140)
                    {
                        size = 140;
                    }
                    typeParent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(size, 65f);
                    break;
                }
            }

            // b now becomes the combined id: multiplier 3 with first room 2 gives 3002.
            b = CurRoomNumIndex * 1000 + CurRoomIDIndex;

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(CommonAudio.ButtonSe);

            Debug.Log("当前房间号为：" + CurRoomIDIndex + "房间倍率为：" + CurRoomNumIndex);
            Debug.Log("当前点击的房间id为:" + b);
        }
        else
        {
            // Looks the room number up by position in the current multiplier's list; with no
            // matching entry CurRoomIDIndex stays unchanged.
            for (int j = 0; j < roomArray.jackpotRoomType.Length; j++)
            {
                if (CurRoomNumIndex == roomArray.jackpotRoomType[j].roomType)
                {
                    CurRoomIDIndex = roomArray.jackpotRoomType[j].jackpotList[b];
                }
            }
            ChangeRoomType(b);
            ChangeRoomTypeH(b);

            // e.g. multiplier 2 and position 1 of the list {4, 7} give 2007.
            b = CurRoomNumIndex * 1000 + CurRoomIDIndex;

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(CommonAudio.ButtonSe);

            Debug.Log("当前房间号为：" + CurRoomIDIndex + "房间倍率为：" + CurRoomNumIndex);
            Debug.Log("当前点击的房间id为:" + b);
        }

        // 二次刷新房间
        MonoSingleton<LobbyManager>.GetInstance().GetRoomInfo(mGameId.ToString(), b);
    }


    /// <summary>
    /// 点击进入游戏
    /// </summary>
    public void OnEnterGame(string gameId)
    {
        // Sets the sort labels, then parses the id; int.Parse throws on text that is not a number,
        // before any listener is registered.
        SelectButtonAction();
        mGameId = int.Parse(gameId);

        // Removing before adding keeps a single SetRoomInfo listener when this is called again.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(42, SetRoomInfo);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(42, SetRoomInfo);

        Debug.Log("向服务器发送进入房间消息：" + Time.realtimeSinceStartup);
        // 1001 is multiplier 1 * 1000 + room 1, matching the indices OnEnable resets to.
        OnEnterGame(gameId, 1001);
        GameObject tips = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (tips != null)
        {
            UITipsPage tipsPage = tips.GetComponent<UITipsPage>();
            if (tipsPage != null)
            {
                tipsPage.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_ENTER_LOBBY), 2f);
            }
        }
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(26, OnReceiveBoxMes);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(26, OnReceiveBoxMes);
        requestBoxMesSubstance();
    }

    /// <summary>
    /// 刷新底池
    /// </summary>
    void ResponceOnlineJackpot(int evt, object param)
    {
        // Registered for event 9 in OnEnable, but acts only when the id passed in is 19; any other
        // id is ignored.
        if (evt == 19)
        {
            Debug.Log("接收到刷新jokerpot的协议");
            Push_Notice_Result result = (Push_Notice_Result)param;
            // Animates from the last value shown to the pushed score, then records the new score
            // for the next push.
            mOnlineBounds.Setjumpvalue((int)lastJokerpot, (int)result.param.onlineJackpotScore, 40);
            this.lastJokerpot = result.param.onlineJackpotScore;
        }
    }

    void Awake()
    {
    }

    void AddRatioTypeButtonEvent()
    {
        // While mRoomTypeButton is null nothing is wired, including search, refresh, cashier and
        // sort.
        if (mRoomTypeButton == null)
            return;
        for (int i = 0; i < mRoomRatioButton.Length; i++)
        {
            // Copying i into j gives each closure its own value; capturing i would make every
            // listener see the loop's final value.
            int j = i;
            mRoomRatioButton[j].onClick.AddListener(delegate { ClickRatioTypeBtn(mRoomRatioButton[j], j + 1, false); });
        }
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int j = i;
            // Room buttons pass their 0-based position, while ratio buttons above pass position +
            // 1.
            mRoomTypeButton[j].onClick.AddListener(delegate { ClickRatioTypeBtn(mRoomTypeButton[j], j, true); });
        }
        mCashierButton.onClick.AddListener(Click_YJDH);

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int j = i;
            mSortButton[j].onClick.AddListener(delegate { OnSortButton(mSortButton[j]); });
        }

        mSearchInput.onValueChanged.AddListener(OnSearchInput);
        mRefreshButton.onClick.AddListener(FreshButtonAction);
    }

    /// <summary>
    /// 发送socket进入房间
    /// </summary>
    /// <param name="gameId"></param>
    /// <param name="roomType"></param>
    void OnEnterGame(string gameId, int roomType)
    {
        MonoSingleton<LobbyManager>.GetInstance().GetRoomInfo(gameId, roomType);
    }

    void ActiveRefThing()
    {
        // Resets the plain pot display to 0; LrorHHandle calls this for Horizontal mode.
        mOnlineBounds.SetIninValue(0);
    }

    void RemoveRatioTypeButtonEvent()
    {
        // Does nothing before the first room-number array exists.
        if (mRoomTypeButton == null)
            return;
        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();
        mCashierButton.onClick.RemoveAllListeners();

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int j = i;
            mSortButton[j].onClick.RemoveAllListeners();
        }
        // With an empty room-number array, the ratio-button listeners are left as they are.
        if (mRoomTypeButton.Length == 0)
            return;
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int j = i;
            mRoomTypeButton[j].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < mRoomRatioButton.Length; i++)
        {
            int j = i;
            mRoomRatioButton[j].onClick.RemoveAllListeners();
        }
    }

    // 交互图集选中设置
    private void ChangeRoomRatioH(int weight)
    {
        // Same as ChangeRoomRatio for the S ratio buttons; weight stays 1-based.
        int aid = weight;
        if (aid != -1)
        {
            for (int i = 0; i < mRoomRatioButtonS.Length; i++)
            {
                Boolean val = i == aid - 1;
                mRoomRatioButtonS[i].gameObject.GetComponent<Image>().enabled = !val;
                mRoomRatioButtonS[i].gameObject.transform.Find("Image").gameObject.SetActive(val);
                if (val)
                {
                    mRoomRatioButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    mRoomRatioButtonS[i].gameObject.transform.Find("Text").GetComponent<Text>().color = new Color(0, 204f / 255f, 1);
                }
            }
        }
    }

    void RefrashResetSortBtn_H()
    {
        // Same as RefrashResetSortBtn for the S sort icons, re-sorting the shared list through
        // SortBtnH.
        isSortRefreash = true;
        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            if (mSortButtonS[i] != null)
            {
                var t = mSortButtonS[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                t.rectTransform.localRotation = new Quaternion(0, 0, 0, 0);
                t.color = Color.white;
                if (this.CurSortIndex == i)
                {
                    t.color = Color.yellow;
                    if (this.CurSortType == 1)
                    {
                        t.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortBtnH(mSortButtonS[i].name, this.CurSortType == 1);
                }
            }
        }
    }

    void SortBtn(string type)
    {
        // Each press flips the pressed icon between z = 0 and z = 1, paints it yellow and the
        // others white. From z = 0 one press gives z = 1, sorts with isAscending true and stores
        // CurSortType 1; the next press flips back to 0.
        for (int i = 0; i < mSortButton.Length; i++)
        {
            var t = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();

            if (mSortButton[i].name == type)
            {

                t.rectTransform.localRotation = new Quaternion(0, 0, t.rectTransform.localRotation.z == 1 ? 0 : 1, 0);

                t.color = Color.yellow;
                // The list is sorted here, and the flag set just after makes Update rebuild the
                // rows on its next run.
                SortBtn(type, t.rectTransform.localRotation.z == 1);
                isSortRefreash = true;
                this.CurSortIndex = i;
                this.CurSortType = t.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                t.color = Color.white;
            }


        }

    }

    void OnSearchInput(string content)
    {
        // Keeps rooms whose id ends with the typed text: "12" matches 112 and 2012, and an empty
        // string matches every room. The result follows mRoomAllLst order, so an earlier sort does
        // not carry over.
        IEnumerable<RoomItemStrct> result = mRoomAllLst.Where(f => f.roomId.ToString().EndsWith(content));

        mRoomCatchLst = result.ToList();

        // Resizes the content to the filtered count so the scroll range matches the rows.
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        //重新设置列表
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            // Hides every row first so the refresh reassigns pooled items from scratch.
            mItemCatch[i].gameObject.SetActive(false);
        }
        RefreashRoomPageMes();
    }

    void OnEnable()
    {
        // Each time the page is shown, the selection returns to multiplier 1, room 1.
        CurRoomIDIndex = 1;
        CurRoomNumIndex = 1;
        mHomeButton.onClick.AddListener(BackToHomeBtn);
        SelectButtonAction();
        // Fifteen localized labels, rebuilt on every enable.
        historyStrLst = new List<string>(){
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_MROYAL),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_MROYALF),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_ROYAL),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_ROYALF),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_5K),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_5Kf),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_mSTR),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_mSTRF),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_STR),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_STRf),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_m4K),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_m4Kf),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_4K),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_4Kf),
          MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_HISTORY_FUL),
        };

        // Removing before adding keeps one jackpot listener across repeated enables.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, ResponceOnlineJackpot);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, ResponceOnlineJackpot);
        // Orientation changes reach LrorHHandle only when this object carries a UIWhirlScp.
        if (transform.GetComponent<UIWhirlScp>() != null)
        {
            transform.GetComponent<UIWhirlScp>().AddOrientationChangeListener(LrorHHandle);
        }

    }

    void SetRoomInfo(int msgid, object data)
    {
        // A non-empty willShowMessage is shown first: digits are read as a MessageKey code and
        // looked up, other text is shown as is, and an empty lookup result shows nothing.
        Query_RoomList_Result result = (Query_RoomList_Result)data;
        SC_SUBS_QUERY_ROOMLIST cs = result.param;
        if (cs.willShowMessage != null && cs.willShowMessage.Length > 0)
        {
            int errCode = 0;
            string errMsg = string.Empty;
            if (Int32.TryParse(cs.willShowMessage, out errCode))
            {
                errMsg = MonoSingleton<LocManager>.GetInstance().GetText((MessageKey)errCode);
            }
            else
            {
                errMsg = cs.willShowMessage;
            }

            if (errMsg != null && errMsg != string.Empty)
            {
                GameObject tag = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
                if (tag != null)
                {
                    UIMessageBoxPage script = tag.GetComponent<UIMessageBoxPage>();
                    if (script != null)
                    {
                        script.Init(MessageBoxType.enMessageBoxType_OK,
                            MonoSingleton<LocManager>.GetInstance().GetText(MessageKey.KEY_NOTICE_TITLE), errMsg, ShowMessageFun);
                    }
                }
            }
        }

        // Order matters: the first call stores roomArray and sets CurRoomNumIndex, which the
        // second call and the loop below read.
        SetOfflineRoomTableItemView(cs);
        HorizontalSetTableItemView(cs);
        // Both resets sort the same shared list, so the last one decides the final order.
        RefrashResetSortBtn();
        RefrashResetSortBtn_H();

        // Highlights from the response's combined id: 3002 selects the entry with roomType 3,
        // whose ratio button is at 1-based position i + 1, and in its list the position holding 2.
        for (int i = 0; i < roomArray.jackpotRoomType.Length; i++)
        {
            if (roomArray.jackpotRoomType[i].roomType == cs.roomType / rmType)
            {
                ChangeRoomRatio(i + 1);
                ChangeRoomRatioH(i + 1);

                for (int j = 0; j < roomArray.jackpotRoomType[i].jackpotList.Length; j++)
                {
                    if (roomArray.jackpotRoomType[i].jackpotList[j] == cs.roomType % rmType)
                    {
                        ChangeRoomType(j);
                        ChangeRoomTypeH(j);
                        break;
                    }
                }
                break;
            }
        }

        // Posts event 18 with no data once the page has been rebuilt.
        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(18, null);

    }
    void RemoveVerttalButtonEvent()
    {
        // Same as RemoveRatioTypeButtonEvent for the S controls, also clearing the S home button;
        // it stops before the button arrays when either is empty.
        if (mRoomTypeButtonS == null)
            return;
        mSearchInputS.onValueChanged.RemoveAllListeners();
        mRefreshButtonS.onClick.RemoveAllListeners();
        mHomeButtonS.onClick.RemoveAllListeners();
        mCashierButtonS.onClick.RemoveAllListeners();

        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            int j = i;
            mSortButtonS[j].onClick.RemoveAllListeners();
        }
        if (mRoomTypeButtonS.Length == 0 || mRoomRatioButtonS.Length == 0)
            return;
        for (int i = 0; i < mRoomTypeButtonS.Length; i++)
        {
            int j = i;
            mRoomTypeButtonS[j].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < mRoomRatioButtonS.Length; i++)
        {
            int j = i;
            mRoomRatioButtonS[j].onClick.RemoveAllListeners();
        }
    }

    void SortBtnH(string type, bool isAscending)
    {
        // isAscending only swaps the operands: true compares b with a and false compares a with b,
        // so the flag reverses the order. The key is chosen by matching type against the S sort
        // buttons' names.
        mRoomCatchLst.Sort(delegate (RoomItemStrct a, RoomItemStrct b)
        {
            var c = isAscending ? a : b;
            var d = isAscending ? b : a;

            if (type == mSortButtonS[0].name)
                return d.roomId.CompareTo(c.roomId);
            else if (type == mSortButtonS[1].name)
                return d.playerName.CompareTo(c.playerName);
            else if (type == mSortButtonS[2].name)
            {
                // Both branches compare the jackpot scores, so equal scores give 0.
                if (d.localJackPotScore == c.localJackPotScore)
                {
                    return d.localJackPotScore.CompareTo(c.localJackPotScore);
                }
                else
                {
                    return d.localJackPotScore.CompareTo(c.localJackPotScore);
                }
            }
            else
            {
                // An unknown name is logged and every pair is reported equal.
                Debug.LogError("error sort");
                return 0;
            }


        });
    }

    /// <summary>
    /// Same comparer keyed on the plain sort buttons' names; since mRoomCatchLst is shared, it also
    /// reorders the S view's data.
    /// </summary>
    void SortBtn(string type, bool isAscending)
    {
        mRoomCatchLst.Sort(delegate (RoomItemStrct a, RoomItemStrct b)
        {
            var c = isAscending ? a : b;
            var d = isAscending ? b : a;

            if (type == mSortButton[0].name)
                return d.roomId.CompareTo(c.roomId);
            else if (type == mSortButton[1].name)
                return d.playerName.CompareTo(c.playerName);
            else if (type == mSortButton[2].name)
            {
                if (d.localJackPotScore == c.localJackPotScore)
                {
                    return d.localJackPotScore.CompareTo(c.localJackPotScore);
                }
                else
                {
                    return d.localJackPotScore.CompareTo(c.localJackPotScore);
                }
            }
            else
            {
                Debug.LogError("error sort");
                return 0;
            }


        });
    }

    void AddVerticalButtonEvent()
    {
        // Expects HorizontalSetTableItemView to have built both S button arrays; the S search uses
        // OnSearchInputV and the S refresh uses Click_Reflash.
        for (int i = 0; i < mRoomRatioButtonS.Length; i++)
        {
            int j = i;
            mRoomRatioButtonS[j].onClick.AddListener(delegate { ClickRatioTypeBtn(mRoomRatioButtonS[j], j + 1, false); });
        }
        for (int i = 0; i < mRoomTypeButtonS.Length; i++)
        {
            int j = i;
            mRoomTypeButtonS[j].onClick.AddListener(delegate { ClickRatioTypeBtn(mRoomTypeButtonS[j], j, true); });
        }
        mCashierButtonS.onClick.AddListener(Click_YJDH);

        for (int i = 0; i < mSortButtonS.Length; i++)
        {
            int j = i;
            mSortButtonS[j].onClick.AddListener(delegate { OnSortButton(mSortButtonS[j]); });
        }

        mSearchInputS.onValueChanged.AddListener(OnSearchInputV);
        mRefreshButtonS.onClick.AddListener(Click_Reflash);
        // The S home listener is added here on each response, while the plain home listener is
        // added in OnEnable.
        mHomeButtonS.onClick.AddListener(BackToHomeBtn);
    }

    void OnDestroy()
    {
        // Clears listeners, shared data and pooled rows before dropping the references.
        RemoveRatioTypeButtonEvent();
        LastResetPageMes();
        RemoveVerttalButtonEvent();
        LastResetPageMesH();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mRoomTypeButton = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mHomeButton = null;
        mSearchInput = null;

        mRoomAllLst = null;
        historyStrLst = null;
        mRoomCatchLst = null;
        mItemCatchS = null;
        mTableRootObjS = null;
        mTableItemObjS = null;
        mRoomTypeButtonS = null;
        mSortButtonS = null;
        mRefreshButtonS = null;
        mCashierButtonS = null;
        mHomeButtonS = null;
        mSearchInputS = null;
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, ResponceOnlineJackpot);
        // Event 42 is removed only when GetInstanceWithoutCreate returns an instance.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(42, SetRoomInfo);
        }
    }

    void Update()
    {
        // Normal frames refresh both views incrementally; the frame after a sort or response
        // rebuilds both windows from scratch and clears the flag.
        if (!isSortRefreash)
        {
            RefreashRoomPageMes();
            RefreashRoomPageMesH();
        }
        else
        {
            isSortRefreash = false;
            ResetPageMes();
            SetActiveListMes();
        }
    }

    void LrorHHandle(UIWhirlScp.WindowsMode mode)
    {
        // Horizontal resets the plain pot display and Vertical the S one; other modes do nothing.
        if (mode == UIWhirlScp.WindowsMode.Horizontal)
        {
            ActiveRefThing();
        }
        else if (mode == UIWhirlScp.WindowsMode.Vertical)
        {
            ActiveRefThingH();
        }
    }

    void Click_YJDH()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(CommonAudio.ButtonSe);
        Debug.Log("现金兑换");

        // Other app identifiers, or the Windows player, open the page at GetStoreOrBankPagePath;
        // the live identifier on any other platform opens the page at GetBankGartaroPagePath.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject tag = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
            if (tag != null)
            {
                // IsBankRequireRule picks which component on the opened page receives
                // OpenBankPage.
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical script = tag.GetComponent<UIBankPageForVertical>();
                    if (script != null)
                        script.OpenBankPage(false, true, string.Empty, false);
                }
                else
                {
                    UIBankPage script = tag.GetComponent<UIBankPage>();
                    if (script != null)
                        script.OpenBankPage(false, true, string.Empty);
                }
            }
        }
        else
        {
            GameObject tag = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
            if (tag != null)
            {
                UIBankGartaroPage script = tag.GetComponent<UIBankGartaroPage>();
                if (script != null)
                    script.OpenBankPage(false, true, string.Empty);
            }
        }
    }

    void BackToHomeBtn()
    {
        Debug.Log("返回主界面");

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(CommonAudio.ButtonSe);

        // Dropping the event 42 listener first keeps later room-list results from rebuilding this
        // page after it is left.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(42, SetRoomInfo);
        }

        UILobbyForVerticalReal.GetInstance().back2LobbyPage();

    }

    void OnSearchInputV(string content)
    {
        // Same suffix filter as OnSearchInput, resizing and refreshing the S list instead.
        IEnumerable<RoomItemStrct> result = mRoomAllLst.Where(f => f.roomId.ToString().EndsWith(content));

        mRoomCatchLst = result.ToList();

        mTableRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObjS.GetComponent<RectTransform>().sizeDelta.x, mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        //重新设置列表
        for (int i = 0; i < mItemCatchS.Length; i++)
        {
            mItemCatchS[i].gameObject.SetActive(false);
        }
        RefreashRoomPageMesH();
    }

    void RefreashRoomPageMesH()
    {
        // Incremental refresh of the S rows; does nothing until the pool, the list and both layout
        // objects exist.
        if (mItemCatchS == null || mRoomCatchLst == null)
            return;

        if (mTableRootObjS == null || mTableItemObjS == null)
            return;

        // Window from the content's scroll y: with y = 450 and row height 90, start = 5 - 2 = 3
        // and end = 16. A negative start is clamped to 0 in the fill loop.
        int start = (int)((mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y) - READ_AHEAD_COUNT);

        int end = start + ITEM_COUNT_MAX;

        for (int catchIndex = 0; catchIndex < mItemCatchS.Length; ++catchIndex)
        {
            // IndexOf compares the item's current row with the list entries by value; -1 means the
            // row has left the filtered list, e.g. after a search.
            int dataIndex = mRoomCatchLst.IndexOf(mItemCatchS[catchIndex].GetNowGridPoker());
            if (dataIndex < start || dataIndex >= end || dataIndex == -1)
            {
                if (mItemCatchS[catchIndex].gameObject.activeSelf)
                {
                    mItemCatchS[catchIndex].gameObject.SetActive(false);
                }
            }
        }
        for (int dataIndex = start >= 0 ? start : 0; dataIndex < end && dataIndex < mRoomCatchLst.Count; dataIndex++)
        {
            RoomItemStrct data = mRoomCatchLst[dataIndex];
            // A row already shown by an active item stays where it is, so only newly visible rows
            // are assigned.
            bool need = false;
            for (int catchIndex = 0; catchIndex < mItemCatchS.Length; ++catchIndex)
            {
                if (mItemCatchS[catchIndex].gameObject.activeSelf)
                {
                    if (mItemCatchS[catchIndex].GetNowGridPoker().roomId == data.roomId)
                    {
                        need = true;
                        break;
                    }
                }
            }
            if (!need)
            {
                UIRoomFivePageItem item = null;
                for (int catchIndex = 0; catchIndex < mItemCatchS.Length; catchIndex++)
                {
                    if (!mItemCatchS[catchIndex].gameObject.activeSelf)
                    {
                        item = mItemCatchS[catchIndex];
                        break;
                    }
                }
                // When every pooled item is active, the row is skipped.
                if (item != null)
                {
                    item.gameObject.name = data.roomId.ToString();
                    item.gameObject.SetActive(true);
                    // Row n sits at ITEM_POSITION_LOCAL_Y minus n row heights: row 4 with height
                    // 90 is at -70 - 360 = -430.
                    item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * dataIndex);
                    item.Init(mGameId, data);
                    // Even and odd indices in the filtered list get different cell colors.
                    item.CellColor(dataIndex % 2 == 0);
                }
            }
        }
    }

    void SetActiveListMes()
    {
        // Full rebuild of the S rows: every pooled item is hidden, then the window's rows are
        // assigned in order.
        if (mTableRootObjS == null || mTableItemObjS == null)
            return;

        int start = (int)((mTableRootObjS.transform.localPosition.y / mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y) - READ_AHEAD_COUNT);

        int end = start + ITEM_COUNT_MAX;

        for (int catchIndex = 0; catchIndex < mItemCatchS.Length; ++catchIndex)
        {
            mItemCatchS[catchIndex].gameObject.SetActive(false);
        }
        for (int dataIndex = start >= 0 ? start : 0; dataIndex < end && dataIndex < mRoomCatchLst.Count; dataIndex++)
        {
            RoomItemStrct data = mRoomCatchLst[dataIndex];
            UIRoomFivePageItem item = null;
            for (int catchIndex = 0; catchIndex < mItemCatchS.Length; catchIndex++)
            {
                if (!mItemCatchS[catchIndex].gameObject.activeSelf)
                {
                    item = mItemCatchS[catchIndex];
                    break;
                }
            }
            if (item != null)
            {
                item.gameObject.name = data.roomId.ToString();
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObjS.GetComponent<RectTransform>().sizeDelta.y * dataIndex);
                item.Init(mGameId, data);
                item.CellColor(dataIndex % 2 == 0);
            }
        }
    }

    void OnDisable()
    {
        // Clears the shared lists and hides rows; only the home, event 26 and orientation
        // listeners are removed here.
        LastResetPageMes();
        LastResetPageMesH();
        mHomeButton.onClick.RemoveListener(BackToHomeBtn);
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(26, OnReceiveBoxMes);
        if (transform.GetComponent<UIWhirlScp>() != null)
        {
            transform.GetComponent<UIWhirlScp>().RemoveOrientationChangeListener(LrorHHandle);
        }


    }

    void ActiveRefThingH()
    {
        // Resets the S pot display to 0; LrorHHandle calls this for Vertical mode.
        mOnlineBoundsS.SetIninValue(0);
    }

    void OnEnterGameH(string gameId, int roomType)
    {
        MonoSingleton<LobbyManager>.GetInstance().GetRoomInfo(gameId, roomType);
    }

    void Click_Reflash()
    {
        // Same combined id as FreshButtonAction, using rmType as the multiplier: 2 and 5 give
        // 2005.
        OnEnterGameH(mGameId.ToString(), CurRoomNumIndex * rmType + CurRoomIDIndex); // 全新刷新
    }

    void ResetPageMes()
    {
        // Full rebuild of the plain rows, placed from ITEM_POSITION_LOCAL_YH: row 3 with height
        // 100 is at -25 - 300 = -325.
        if (mTableRootObj == null || mTableItemObj == null)
            return;

        int start = (int)((mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y) - READ_AHEAD_COUNT);

        int end = start + ITEM_COUNT_MAX;

        for (int catchIndex = 0; catchIndex < mItemCatch.Length; ++catchIndex)
        {
            mItemCatch[catchIndex].gameObject.SetActive(false);
        }
        for (int dataIndex = start >= 0 ? start : 0; dataIndex < end && dataIndex < mRoomCatchLst.Count; dataIndex++)
        {
            RoomItemStrct data = mRoomCatchLst[dataIndex];
            UIRoomFivePageItem item = null;
            for (int catchIndex = 0; catchIndex < mItemCatch.Length; catchIndex++)
            {
                if (!mItemCatch[catchIndex].gameObject.activeSelf)
                {
                    item = mItemCatch[catchIndex];
                    break;
                }
            }
            if (item != null)
            {
                item.gameObject.name = data.roomId.ToString();
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_YH - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * dataIndex);
                item.Init(mGameId, data);
                item.CellColor(dataIndex % 2 == 0);
            }
        }
    }

    void LastResetPageMes()
    {
        // Both reset methods clear the same shared lists; they differ only in which pool they
        // hide.
        if (mRoomAllLst != null)
            mRoomAllLst.Clear();
        if (mRoomCatchLst != null)
            mRoomCatchLst.Clear();
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].gameObject.SetActive(false);
            }
        }
    }

    void LastResetPageMesH()
    {
        if (mRoomAllLst != null)
            mRoomAllLst.Clear();
        if (mRoomCatchLst != null)
            mRoomCatchLst.Clear();
        if (mItemCatchS != null)
        {
            for (int i = 0; i < mItemCatchS.Length; i++)
            {
                mItemCatchS[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 接收盒子信息
    /// </summary>
    void OnReceiveBoxMes(int msgid, object data)
    {
        Debug.Log("接收盒子信息");
        ClientProto.SC_CMD_LOBBY_WORD_GAME_body body = (ClientProto.SC_CMD_LOBBY_WORD_GAME_body)data;
        string word = body.word;
        // A null or empty word opens no box.
        if (string.IsNullOrEmpty(word))
            return;

        GameObject tag = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (tag)
        {
            UIMessageBoxPage script = tag.GetComponent<UIMessageBoxPage>();
            if (script != null)
            {
                // OK/Cancel box whose callback ShowBoxNotice closes it only on OK.
                script.Init(MessageBoxType.enMessageBoxType_OK_CANCEL,
                    MonoSingleton<LocManager>.GetInstance().GetText(TextKey.KEY_GAME6_LOBBY_BOX_TITLE), word, ShowBoxNotice);
            }
        }
    }

    /// <summary>
    /// 发送查询jokerpot请求
    /// </summary>
    void SendJokerpotScore()
    {
        Debug.Log("发送查询jokerpot的消息");

        // Sends a CS_SUBS_GAME_START with iBet 0 as game message 19 for game "30".
        var Jjson = JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GAME_START() { iBet = 0 });
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 19, Jjson);
    }

    void Start()
    {
        // Only the plain cashier button follows the login state; the S cashier button is not
        // touched here.
        if (MonoSingleton<LoginManager>.GetInstance().isLogin())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }
    }

    void RefreashRoomPageMes()
    {
        // Incremental refresh of the plain rows, the same steps as RefreashRoomPageMesH with the
        // plain pool and layout objects.
        if (mItemCatch == null || mRoomCatchLst == null)
            return;

        if (mTableRootObj == null || mTableItemObj == null)
            return;

        // Window from the content's scroll y: y = 500 and row height 100 give start 3 and end 16.
        int start = (int)((mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y) - READ_AHEAD_COUNT);

        int end = start + ITEM_COUNT_MAX;

        for (int catchIndex = 0; catchIndex < mItemCatch.Length; ++catchIndex)
        {
            // A pooled item whose row is outside the window or no longer in the filtered list is
            // hidden, freeing it for reuse below.
            int dataIndex = mRoomCatchLst.IndexOf(mItemCatch[catchIndex].GetNowGridPoker());
            if (dataIndex < start || dataIndex >= end || dataIndex == -1)
            {
                if (mItemCatch[catchIndex].gameObject.activeSelf)
                {
                    mItemCatch[catchIndex].gameObject.SetActive(false);
                }
            }
        }
        for (int dataIndex = start >= 0 ? start : 0; dataIndex < end && dataIndex < mRoomCatchLst.Count; dataIndex++)
        {
            RoomItemStrct data = mRoomCatchLst[dataIndex];
            bool need = false;
            for (int catchIndex = 0; catchIndex < mItemCatch.Length; ++catchIndex)
            {
                if (mItemCatch[catchIndex].gameObject.activeSelf)
                {
                    if (mItemCatch[catchIndex].GetNowGridPoker().roomId == data.roomId)
                    {
                        need = true;
                        break;
                    }
                }
            }
            if (!need)
            {
                UIRoomFivePageItem item = null;
                for (int catchIndex = 0; catchIndex < mItemCatch.Length; catchIndex++)
                {
                    if (!mItemCatch[catchIndex].gameObject.activeSelf)
                    {
                        item = mItemCatch[catchIndex];
                        break;
                    }
                }
                if (item != null)
                {
                    item.gameObject.name = data.roomId.ToString();
                    item.gameObject.SetActive(true);
                    // Row n sits at ITEM_POSITION_LOCAL_YH minus n row heights: row 5 with height
                    // 100 is at -25 - 500 = -525.
                    item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_YH - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * dataIndex);
                    item.Init(mGameId, data);
                    item.CellColor(dataIndex % 2 == 0);
                }
            }
        }
    }
}
