/*
 * Drives a quick-seat panel where three rows of toggle buttons pick a room type, a player count
 * and a speed, and a search button sends the picks to LobbyManager. The picks live in static
 * indices, so they carry over when the page is destroyed and opened again. OpenQuickSeatPage must
 * be called to wire the buttons and subscribe to the quick-seat info event. It then requests the
 * open-room list for the game, or filters at once if a cached list for the same game exists.
 * RefreshPlayerLimitTapBar reads that cached list, shows only the player counts and speeds that
 * exist for the chosen room type, and moves the indices onto available choices. After a search,
 * the button is disabled until Update re-enables it about a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocol;

public class UIQuickSeatPage : MonoBehaviour
{   
	[SerializeField] private Button mSearchBtn;
	[SerializeField] private Button[] mTableLimitTapBar;
	[SerializeField] private Button[] mPlayerLimitTapBar;
    [SerializeField] private Button[] mSpeedLimitTapBar;
	[SerializeField] private Button mCloseButton;
    private Color mTextChooseBlack = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    private Color mTextUnChooseWhite = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Static, so the choices outlive this instance. The search request adds 2 to the table and
    /// player indices, so index 0 means room type 2 and 2 players.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    public static int sSpeedLimitIndex = 0;
    private string mGameId = string.Empty;
	/// <summary>
	/// Real-time deadline for re-enabling the search button; any value not above zero means nothing
	/// is pending.
	/// </summary>
	private float mNextShowSearchButtonTime = -1.0f;

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        
    }
    
    private void OpenQuickSeatPageAnimationOver()
    {
        
    }

	public void OpenQuickSeatPage(string gameId)
    {
		mGameId = gameId;
		// Registered before the request below is sent, so a reply event raised from it can reach
		// GetOpenThingsBack.
		GlobalEventNotify.GetInstance().AddEventListener(NOTIFY_EVENT.GME_QUICK_SEAT_INFO, GetOpenThingsBack);

		for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
			// Each lambda captures its own copy of the loop variable; capturing i would leave
			// every listener seeing the final value.
			int index = i;
            // The value passed is parsed from the button's GameObject name, not taken from its
            // array slot, and a non-integer name makes int.Parse throw on click. The refresh
            // methods compare indices with array slots, so a button named "3" must sit in slot 3.
            mTableLimitTapBar[i].onClick.AddListener(() => this.onTableLimitClick(int.Parse(mTableLimitTapBar[index].gameObject.name)));
        }

        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
			int index = i;
            mPlayerLimitTapBar[i].onClick.AddListener(() => this.onPlayerLimitClick(int.Parse(mPlayerLimitTapBar[index].gameObject.name)));
        }
		
		for (int i = 0; i < mSpeedLimitTapBar.Length; i++)
        {
			int index = i;
            mSpeedLimitTapBar[i].onClick.AddListener(() => this.onSpeedLimitClick(int.Parse(mSpeedLimitTapBar[index].gameObject.name)));
        }

        mSearchBtn.onClick.AddListener(OnSearchBtnClick);
        mCloseButton.onClick.AddListener(OnClickCloseButton);

        UnityEngine.Debug.LogError("OpenQuickSeatPage");
		RefreshTableLimitTapBar();
        RefreshPlayerTapBar();
        RefreshSpeedTapBar();

        // Requests the list only when nothing is cached or the cache belongs to a different game
        // id; CompareTo returns 0 for equal strings.
        if (LobbyManager.GetInstance().GetCacheOpenThingsInfo() == null || LobbyManager.GetInstance().GetCacheRequestOpenGameID().CompareTo (gameId) != 0)
        {
            LobbyManager.GetInstance().SetGameID(gameId);
            LobbyManager.GetInstance().RequestOpenThingsInfo(mGameId);
        }
        else
        {
            // The cached list already matches this game, so availability is filtered without
            // waiting for a reply.
            RefreshPlayerLimitTapBar();
        }

        
    }

	/// <summary>
	/// Ignores eventid and data and rereads the cached payload from LobbyManager instead.
	/// </summary>
	void GetOpenThingsBack(int eventid, System.Object data)
	{
        ClientProto.SC_CMD_QUICKSEAT_INFO_body payload = LobbyManager.GetInstance().GetCacheOpenThingsInfo();
		if (payload != null)
        {
            RefreshPlayerLimitTapBar();
        }
	}
    
    private void OnDestroy()
    {
        // Checked with GetInstanceWithoutCreate so tearing down does not call GetInstance when no
        // notifier exists.
        if(GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(NOTIFY_EVENT.GME_QUICK_SEAT_INFO, GetOpenThingsBack);
        }
    }

    /// <summary>
    /// Selected buttons show their "Image" child with black text; unselected ones hide it and use
    /// white text. Missing children are skipped.
    /// </summary>
    void RefreshButtonText(Button obj,bool isSelected)
    {
        Transform img = obj.transform.Find("Image");
        if(img != null)
        {
            if(isSelected)
            {
                img.gameObject.SetActive(true);
            }
            else
            {
                img.gameObject.SetActive(false);
            }
            
        }

        Transform text = obj.transform.Find("Text");
        if(text != null)
        {
            if(isSelected)
            {
                text.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                text.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    #region Button Event

    /// <summary>
    /// On Click Close Button.
    /// </summary>
    private void OnClickCloseButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLOSE);
		UIManager.ClosePage(UIManager.QuickSeatPage);
    }

    #endregion

    #region  Event

    private void onTableLimitClick(int ind)
    {
        Debug.LogError("onClick:" + ind);
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        // A new room type changes which player counts and speeds exist, so availability is
        // recomputed.
        sTableLimitIndex = ind;
        RefreshTableLimitTapBar();
        RefreshPlayerLimitTapBar();
    }

    private void onPlayerLimitClick(int ind)
    {
        Debug.LogError("onClick:" + ind);
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        // RefreshPlayerLimitTapBar may still move this index if that count is unavailable.
        sPlayerLimitIndex = ind;
        RefreshPlayerTapBar();
        RefreshPlayerLimitTapBar();
    }

    private void onSpeedLimitClick(int ind)
    {
        Debug.LogError("onClick:" + ind);
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        sSpeedLimitIndex = ind;
        RefreshSpeedTapBar();
    }

    private void OnSearchBtnClick()
    {
		// Blocks repeat searches. Update restores the button after one second of real time, which
		// is unaffected by Time.timeScale.
		mSearchBtn.enabled = false;
		mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1.0f;
		SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
		// Example: indices 1, 2 and 0 send room type 3, 4 players and speed 0. Speed is sent
		// unshifted because slot 1 means fast.
		LobbyManager.GetInstance().RequestQuickStart(mGameId,sTableLimitIndex+2,sPlayerLimitIndex+2,sSpeedLimitIndex);
    }

    #endregion


    #region UI Refresh

    void RefreshTableLimitTapBar()
    {   
        for(int i = 0; i < mTableLimitTapBar.Length;i++)
        {
            RefreshButtonText(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
    }

    void RefreshPlayerTapBar()
    {   
        Debug.LogError("UIQuickSeatPage.sPlayerLimitIndex" + sPlayerLimitIndex);
        for(int i = 0; i < mPlayerLimitTapBar.Length;i++)
        {
            RefreshButtonText(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
    }

    void RefreshSpeedTapBar()
    {   
        for(int i = 0; i < mSpeedLimitTapBar.Length;i++)
        {
            RefreshButtonText(mSpeedLimitTapBar[i], i == sSpeedLimitIndex);
        }
    }

	/// <summary>
	/// Does nothing until a payload is cached. It hides every player and speed button, then makes
	/// two passes. The first passes over entries of the chosen room type to show player slots. The
	/// second uses the resulting player index to show speed slots.
	/// </summary>
	void RefreshPlayerLimitTapBar()
    {   
         ClientProto.SC_CMD_QUICKSEAT_INFO_body payload = LobbyManager.GetInstance().GetCacheOpenThingsInfo();
        if(payload != null)
        {
            bool hasChosenOpenThings = false;
            // 10000 acts as "none found"; any value above 100 is treated that way below.
            int firstAvailableLimit = 10000;

            for(int i = 0; i < mPlayerLimitTapBar.Length;i++)
            {  
                mPlayerLimitTapBar[i].gameObject.SetActive(false);
            }
            for(int i = 0; i < mSpeedLimitTapBar.Length;i++)
            {  
                mSpeedLimitTapBar[i].gameObject.SetActive(false);
            }

            for(int i = 0; i < payload.openThings.Length;i++)
            {
                if(sTableLimitIndex + 2 == payload.openThings[i].roomType)
                {
                    // maxPlayer 2 to 9 maps to slots 0 to 7, and other counts are skipped. The
                    // player bar needs a button at every slot a payload uses.
                    if(payload.openThings[i].maxPlayer < 10 && payload.openThings[i].maxPlayer >1)
                    {

                        if(payload.openThings[i].maxPlayer-2 == sPlayerLimitIndex)
                        {
                            hasChosenOpenThings = true;
                        }
                        // Tracks the smallest available slot. Example: entries with maxPlayer 6
                        // and 4 give slots 4 and 2. A chosen index of 3 is unmatched, so it
                        // becomes 2.
                        if(firstAvailableLimit > payload.openThings[i].maxPlayer-2)
                        {
                            firstAvailableLimit = payload.openThings[i].maxPlayer-2;
                        }
                        if(!mPlayerLimitTapBar[payload.openThings[i].maxPlayer-2].gameObject.activeSelf)
                        {
                            mPlayerLimitTapBar[payload.openThings[i].maxPlayer-2].gameObject.SetActive(true);
                        }
                        
                    }
                    
                }
            }

            Debug.LogError("player:" + sPlayerLimitIndex + ":" + hasChosenOpenThings + ":" + firstAvailableLimit);
            if(!hasChosenOpenThings)
            {
                // No entry exists for this room type, so the index falls back to 0.
                if(firstAvailableLimit > 100)
                {
                    sPlayerLimitIndex = 0;
                }
                else
                {
                    sPlayerLimitIndex = firstAvailableLimit;
                }
                
            }

            bool hasChosenPackageId = false;
            int firstAvailablePackageId = 10000;
            for(int i = 0; i < payload.openThings.Length;i++)
            {
                if(sTableLimitIndex + 2 == payload.openThings[i].roomType && sPlayerLimitIndex + 2 == payload.openThings[i].maxPlayer)
                {
                    // isFast true maps to speed slot 1 and false to slot 0.
                    int speedId = payload.openThings[i].isFast? 1:0;
                    if(sSpeedLimitIndex == speedId)
                    {
                        hasChosenPackageId = true;
                    }
                    // When both speeds exist and the chosen one is missing, slot 0 is chosen.
                    if(firstAvailablePackageId > speedId)
                    {
                        firstAvailablePackageId = speedId;
                    }   
                    
                    if(!mSpeedLimitTapBar[speedId].gameObject.activeSelf)
                    {
                        mSpeedLimitTapBar[speedId].gameObject.SetActive(true);
                    }
                }
            }

            if(!hasChosenPackageId)
            {
                if(firstAvailablePackageId > 100)
                {
                    sSpeedLimitIndex = 0;
                }
                else
                {
                    sSpeedLimitIndex = firstAvailablePackageId;
                }
                
            }
            
            // Re-highlights both bars because either index may have changed. The table bar is left
            // as it is.
            RefreshPlayerTapBar();
            RefreshSpeedTapBar();
        }
    }
    #endregion

	void Update()
    {
		// Only runs while a search cooldown is pending; resetting to -1 stops further checks.
		if(mNextShowSearchButtonTime > 0.0f)
		{
			if(Time.realtimeSinceStartup > mNextShowSearchButtonTime)
			{
				mNextShowSearchButtonTime = -1.0f;
				mSearchBtn.enabled = true;
			}
		}
    }
}
