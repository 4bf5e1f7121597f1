/*
 * Drives a quick-seat filter page for one game. Opening it registers the quick-seat info listener
 * and the tab and button handlers, then highlights the tabs from static indices kept on
 * UIQuickSeatPage. It then either asks LobbyManager for the game's open-room info or reuses the
 * cached copy. Whenever that info is present, RefreshQuickSeatInfo moves the player and speed
 * indices onto options the server offers and shows only the speed tabs that exist. The search
 * button sends those indices and stays disabled for one second, until Update enables it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIGame14SeatPage : MonoBehaviour
{
    /// <summary>
    /// The same constant is used to add and to remove the listener, so both calls refer to the same
    /// event.
    /// </summary>
    private const int QuickSeatInfoEvent = GlobalEventNotify.GAME_EVENT_KEY.GME_QUICK_SEAT_INFO;

    [SerializeField]
    private Button mSearchBtn;
    [SerializeField]
    private Button[] mTableLimitTapBar;
    [SerializeField]
    private Button[] mSpeedLimitTapBar;

    [SerializeField]
    private Button mCloseButton;

    public static int sPlayerLimitIndex;

    public static int sSpeedLimitIndex;

    public static int sTableLimitIndex = 0;

    Color mTextChooseBlack = new Color(0, 0, 0, 1);
    Color mTextUnChooseWhite = new Color(1, 1, 1, 1);

    //参数--------------------------
    private string mGameId = string.Empty;

    /// <summary>
    /// Realtime second at which the search button becomes usable again; -1 means no re-enable is
    /// pending.
    /// </summary>
    private float mNextShowSearchButtonTime = -1f;

    #region unity回调

    void Update()
    {
		//防多点
		if (mNextShowSearchButtonTime > 0.0f && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
		{
			// Resetting to -1 makes the re-enable run once per click.
			mNextShowSearchButtonTime = -1.0f;
			mSearchBtn.enabled = true;
		}
    }

    void OnDestroy()
    {
        // Removal runs only when GetInstanceWithoutCreate returns an instance.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(QuickSeatInfoEvent, JoinCallBack);
        }
    }

	void Start()
	{

	}

    private void OnEnable()
    {
		
    }

    private void OnDisable()
    {

    }

    #endregion

    /// <summary>
    /// Shows or hides the child "Image" and colours the child "Text" black or white; a missing
    /// child is skipped. Both tab bars use it.
    /// </summary>
    private void SetSpeedLimitSelect(Button button, bool select)
    {
        Transform selectImage = button.transform.Find("Image");
        if (selectImage != null)
        {
            if (select == true)
            {
                selectImage.gameObject.SetActive(true);
            }
            else
            {
                selectImage.gameObject.SetActive(false);
            }
        }

        Transform selectText = button.transform.Find("Text");
        if (selectText != null)
        {
            if (select == true)
            {
                selectText.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                selectText.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    //模仿window open
    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;
        //增加事件侦听
        GlobalEventNotify.GetInstance().AddEventListener(QuickSeatInfoEvent, this.JoinCallBack);

        //初始化底注选项
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            // The per-iteration local gives each lambda its own button; capturing i would leave
            // every handler with the loop's final value.
            Button tableButton = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(() => { this.OnTablePlayerFilterTapClick(int.Parse(tableButton.gameObject.name)); });
        }

        //初始化速度选项
        for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
        {
            Button speedButton = mSpeedLimitTapBar[i];
            mSpeedLimitTapBar[i].onClick.AddListener(() => { this.OnSpeedFilterTapClick(int.Parse(speedButton.gameObject.name)); });
        }

        mSearchBtn.onClick.AddListener(OnSearchBtnClick);

        //初始化关闭按钮
        mCloseButton.onClick.AddListener(delegate { OnCloseBtnClick(); });

        //如果lobbyManager中存储有快速开桌信息 更新低倍场选项与快速开桌选项
        Debug.LogError("OpenQuickSeatPage");
        RefreshTablePlayerFilterTap();
        RefreshSpeedTap();

        // Requests fresh info when nothing is cached or the cache belongs to another game id; the
        // reply arrives through QuickSeatInfoEvent into JoinCallBack.
        if (LobbyManager.GetInstance().GetCacheOpenThingsInfo() == null || LobbyManager.GetInstance().GetCacheRequestOpenGameID().CompareTo(gameId) != 0)
        {
            LobbyManager.GetInstance().SetGameID(gameId);
            LobbyManager.GetInstance().RequestOpenThingsInfo(mGameId);
        }
        else
        {
            RefreshQuickSeatInfo();
        }
    }

    #region 数据回调

    //检测到匹配按钮按下
    void OnSearchBtnClick()
    {
		// Disabling the button and setting a time one second ahead blocks repeated taps until
		// Update enables it again.
		mSearchBtn.enabled = false;
		mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.Click);
        // Table and player indices are sent plus 2 (index 0 means 2), speed as is; e.g. table 1
        // and player 2 send 3 and 4.
        LobbyManager.GetInstance().RequestQuickStart(mGameId, UIQuickSeatPage.sTableLimitIndex + 2, UIQuickSeatPage.sPlayerLimitIndex + 2, UIQuickSeatPage.sSpeedLimitIndex);
    }

    //点击低倍场选项 发送请求时 +2
    private void OnTablePlayerFilterTapClick(int tableLimit)
    {
        Debug.LogError("onClick:" + tableLimit);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.Click);
        // Stored on UIQuickSeatPage's static field, so the choice persists across openings;
        // RefreshQuickSeatInfo then re-validates the player and speed choices for the new table.
        UIQuickSeatPage.sTableLimitIndex = tableLimit;
        RefreshTablePlayerFilterTap();
        RefreshQuickSeatInfo();
    }

    //点击速度选项
    private void OnSpeedFilterTapClick(int speed)
    {
        Debug.LogError("onClick:" + speed);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.Click);
        UIQuickSeatPage.sSpeedLimitIndex = speed;
        RefreshSpeedTap();
    }

    #endregion

    #region 界面刷新

    //底注选择重置
    private void RefreshTablePlayerFilterTap()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            // Tab i is highlighted only when i equals the stored table index.
            SetSpeedLimitSelect(mTableLimitTapBar[i], i == UIQuickSeatPage.sTableLimitIndex);
        }
    }

    //速度选项重置
    private void RefreshSpeedTap()
    {
        for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
        {
            SetSpeedLimitSelect(mSpeedLimitTapBar[i], i == UIQuickSeatPage.sSpeedLimitIndex);
        }
    }

    /// <summary>
    /// 刷新快速开始层信息
    /// </summary>
    private void RefreshQuickSeatInfo()
    {
        // Does nothing until cached info exists.
        ClientProto.SC_CMD_QUICKSEAT_INFO_body quickSeatCenterInfo = LobbyManager.GetInstance().GetCacheOpenThingsInfo();
        if (quickSeatCenterInfo != null)
        {
            //找出所有玩家选项
            bool lastChoose = false;
            // 10000 is a sentinel for "no match"; the later checks treat anything above 100 as
            // none found.
            int firstChoose = 10000;
            for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
            {
                // All speed tabs are hidden first, so only speeds found in the second loop become
                // visible again.
                mSpeedLimitTapBar[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < quickSeatCenterInfo.openThings.Length; ++i)
            {
                // Only entries for roomType = table index + 2 with 2 to 9 players count. Example:
                // table index 1 gives roomType 3; entries with 4 and 6 players give player indices
                // 2 and 4; a current index of 3 is not among them, so it becomes 2.
                if (UIQuickSeatPage.sTableLimitIndex + 2 == quickSeatCenterInfo.openThings[i].roomType && quickSeatCenterInfo.openThings[i].maxPlayer < 10 && quickSeatCenterInfo.openThings[i].maxPlayer > 1)
                {
                    if (quickSeatCenterInfo.openThings[i].maxPlayer - 2 == UIQuickSeatPage.sPlayerLimitIndex)
                    {
                        lastChoose = true;
                    }
                    if (firstChoose > quickSeatCenterInfo.openThings[i].maxPlayer - 2)
                    {
                        firstChoose = quickSeatCenterInfo.openThings[i].maxPlayer - 2;
                    }
                }
            }
            Debug.LogError("player:" + UIQuickSeatPage.sPlayerLimitIndex + ":" + lastChoose + ":" + firstChoose);
            // The current player index is kept if offered, otherwise the smallest offered one, or
            // 0 when none match.
            if (lastChoose == false)
            {
                if (firstChoose > 100)
                {
                    UIQuickSeatPage.sPlayerLimitIndex = 0;
                }
                else
                {
                    UIQuickSeatPage.sPlayerLimitIndex = firstChoose;
                }
            }

            //刷新速度选项
            bool lastSpeedChoose = false;
            int firstSpeedChoose = 10000;
            for (int i = 0; i < quickSeatCenterInfo.openThings.Length; ++i)
            {
                // A speed counts only for entries matching both roomType and the resolved player
                // count; isFast maps to 1, else 0, and that value picks the tab to show.
                if (UIQuickSeatPage.sTableLimitIndex + 2 == quickSeatCenterInfo.openThings[i].roomType && UIQuickSeatPage.sPlayerLimitIndex + 2 == quickSeatCenterInfo.openThings[i].maxPlayer)
                {
                    int loopData = 0;
                    if (quickSeatCenterInfo.openThings[i].isFast) loopData = 1;
                    if (UIQuickSeatPage.sSpeedLimitIndex == loopData)
                    {
                        lastSpeedChoose = true;
                    }
                    if (firstSpeedChoose > loopData)
                    {
                        firstSpeedChoose = loopData;
                    }
                    if (mSpeedLimitTapBar[loopData].gameObject.activeSelf == false) mSpeedLimitTapBar[loopData].gameObject.SetActive(true);
                }
            }
            // Same fallback as for players: keep the speed if offered, else the lowest offered (0
            // before 1), else 0.
            if (lastSpeedChoose == false)
            {
                if (firstSpeedChoose > 100)
                {
                    UIQuickSeatPage.sSpeedLimitIndex = 0;
                }
                else
                {
                    UIQuickSeatPage.sSpeedLimitIndex = firstSpeedChoose;
                }
            }
            //刷新tab选择状态
            RefreshSpeedTap();
        }
    }

    #endregion


    #region lobbyManager消息的CALLBACK

    /// <summary>
    /// 数据完成回调
    /// </summary>
    /// <param name="data"></param>
    private void JoinCallBack(int eid, object data)
    {
        // The event arguments are ignored; the cached info is read instead.
        ClientProto.SC_CMD_QUICKSEAT_INFO_body body = LobbyManager.GetInstance().GetCacheOpenThingsInfo();
        if (body != null)
        {
            RefreshQuickSeatInfo();
        }
    }

    #endregion

    #region ui事件回调
    /// <summary>
    /// 关闭界面
    /// </summary>
    void OnCloseBtnClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.Close);
        UIManager.ClosePage(UIManager.Big2Seat);
    }
	#endregion


}
