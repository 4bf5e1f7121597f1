/*
 * Drives a slot-machine lobby room whose game entries appear in two mirrored layouts, horizontal
 * and vertical, and opens each game's page. On wake it trims each layout's item array down to the
 * variants the guide state allows. While no game is open, Update keeps asking LobbyManager for the
 * slot game list. LazyDownloadHotUpdateEndHandler merges each reply into _slotGameList, and
 * InitDragonInfo pushes those entries into items matched by GameObject name. Entering a game first
 * lets CheckPkDownload start any needed package download, then reuses or opens the cached page,
 * hides the list and stops polling until PlayGameListPlayer restarts it.
 */
using System.Collections.Generic;
using System.Linq;
using ClientProto;
using Game17;
using UnityEngine;
using UnityEngine.UI;

internal sealed partial class UIRoomSlotMachine : MonoBehaviour
{


	/// <summary>
	/// Latest SoltUnitInfo per game id, filled from list replies; InitDragonInfo looks items up
	/// here by their GameObject name, and EnterPlayer refuses any id missing from it.
	/// </summary>
	Dictionary<string, SoltUnitInfo> _slotGameList = new Dictionary<string, SoltUnitInfo>();
	/// <summary>
	/// Seconds until the next list request once a reply has arrived.
	/// </summary>
	private float _requreGameListClipTime = 40f;
	/// <summary>
	/// Seconds to wait before asking again when a request is sent, so an unanswered request is
	/// retried after this delay.
	/// </summary>
	private float _messageWaiteTime = 5f;
	/// <summary>
	/// Time.time at which Update sends the next list request; -1 switches polling off and Time.time
	/// means at once.
	/// </summary>
	private float _nextRequreTime = -1f;

	/// <summary>
	/// Format arguments for the open-room tip shown by RefreshBtnAndText when no page can be
	/// opened.
	/// </summary>
	private string _showTipsLeft = "1";
	private string _showTipsRight = "100";

	/// <summary>
	/// Game ids the login server reports as open, used to filter list replies; when empty, every
	/// reply entry is kept.
	/// </summary>
	private List<string> tempCurGameIdFromServer = new List<string>();

	[HeaderAttribute("Horizontal")]
	[SerializeField] Button m_CloseButton;
	[SerializeField] Button m_BankButton;
	[SerializeField] GameObject m_GameListRoot;
	[SerializeField] ViewForDragons m_DragonScroll;
	[SerializeField] UIRoomSlotMachineItem[] m_SlotMachineItemArray;

	[HeaderAttribute("Vertical")]
	[SpaceAttribute(10)]
	[SerializeField] Button m_CloseButtonV;
	[SerializeField] Button m_BankButtonV;
	[SerializeField] GameObject m_GameListRootV;
	[SerializeField] ViewForDragons m_DragonScrollV;
	[SerializeField] UIRoomSlotMachineItem[] m_SlotMachineItemArrayV;

	#region 游戏状态
	/// <summary>
	/// Polling in Update only runs while the status is None.
	/// </summary>
	private enum CurGameStatus
	{
		None,		//空
		FiveDragon,	//五龙游戏中
	}
	CurGameStatus _enCurGameStatus = CurGameStatus.None;
	#endregion

	/// <summary>
	/// Cached page objects, one per game with its own opener; a non-null reference is reactivated
	/// instead of reopened, and ClearPageInfo closes each page and nulls it.
	/// </summary>
	private GameObject _dragonPageGo = null;
	private GameObject _telrivexPageGo = null;
	private GameObject _sdDeluxePageGo = null;
	private GameObject _superDragonPageGo = null;
	private GameObject _birdpartyPageGo = null;
	private GameObject _NostrumGemsPageGo = null;

	/// <summary>
	/// Page path opened through GameIDToOpenPage, kept so the same page is not reopened and the
	/// previous one can be closed.
	/// </summary>
	private string _pageOpenByGameIDStr = null;

	private static UIRoomSlotMachine _instance;

    private void Awake()
	{
		// Set before Init so GetInstance works as soon as the component wakes; OnDestroy resets it
		// to null.
		_instance = this;
		// Runs before OnEnable, so InitDragonInfo there already sees the filtered item arrays.
		Init();
	}
    /// <summary>
    /// Starts looping lobby music, wires the close and bank buttons on both layouts, and starts
    /// both scroll views on page 1.
    /// </summary>
    void Start()
    {
		(MonoSingleton<SoundManager>.GetInstance()).UIChangeStart();
		(MonoSingleton<SoundManager>.GetInstance()).PlayEffect((MonoSingleton<LocManager>.GetInstance()).GetSoundName(SoundStrings.FIVEDRAGON_BG_LOBBY), true);

		if(m_CloseButton != null)
		{
            m_CloseButton.onClick.AddListener(this.Close);
        }
		if(m_CloseButtonV != null)
		{
            m_CloseButtonV.onClick.AddListener(this.Close);
        }
		if(m_DragonScroll != null)
		{
			m_DragonScroll.MyStart();
            m_DragonScroll.GoToPage(1);
		}
		if(m_DragonScrollV != null)
		{
			m_DragonScrollV.MyStart();
            m_DragonScrollV.GoToPage(1);
		}

		if (m_BankButton != null)
        {
            m_BankButton.onClick.AddListener(OpenBankPage);
        }

        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.AddListener(OpenBankPage);
        }
	}
	void OnDestroy()
	{
		// Clears the static reference first, then closes every cached page and unhooks the button
		// listeners added in Start.
		_instance = null;
		ClearPageInfo();
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.RemoveListener(this.Close);
        }
        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.RemoveListener(this.Close);
        }
        if (m_BankButton != null)
        {
            m_BankButton.onClick.RemoveListener(OpenBankPage);
        }

        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.RemoveListener(OpenBankPage);
        }

		// Uses GetInstanceWithoutCreate for the singletons, not GetInstance as elsewhere, so both
		// steps are skipped when no instance exists.
		if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			(MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate ()).RemoveEventListener(EventTypeEnum.LazyLoadHotUpdateFinished, LazyDownloadHotUpdateEndHandler);
		}

		if (MonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
		{
			// Puts the Sound_bgm track back in place of the lobby music started in Start.
			MonoSingleton<SoundManager>.GetInstanceWithoutCreate().PlayEffect(SoundType.Sound_bgm, true);
		}
	}

	void OnEnable()
	{
		// Each time the room is shown it closes that page, drops cached list data and blanks every
		// item, then sets polling to fire on the next Update.
		UIManager.ClosePage(LobbySlotScrollView.SlotMachinePage);
		_slotGameList.Clear();
		InitDragonInfo();
		_nextRequreTime = Time.time;
	}

	static internal readonly string GameDragonId = "17";
	static internal readonly string GameTelriVexId = "18";
    static internal readonly string GameSuperDragonId = "19";
    static internal readonly string GameSuperDragonDeluxeId = "20";
    static internal readonly string GameNostrumGemsID = "25";
	/// <summary>
	/// 初始化数据
	/// </summary>
	void Init()
	{
		// Replaces each serialized array with a filtered copy, so later code sees only the items
		// GetItemArray kept.
		m_SlotMachineItemArray = GetItemArray(m_SlotMachineItemArray);
		m_SlotMachineItemArrayV = GetItemArray(m_SlotMachineItemArrayV);
	}
   
    //关闭按钮
	internal void Close()
	{
        (MonoSingleton<SoundManager>.GetInstance()).PlayEffect((MonoSingleton<LocManager>.GetInstance()).GetSoundName(SoundStrings.FIVEDRAGON_CLICK));
        //会刷新大游戏入口显示状态
        if (UILobbyForVerticalReal.GetInstance() != null)
        {
			UILobbyForVerticalReal.GetInstance().Retrun();
        }
    }


	/// <summary>
	/// Same flow as the other Open*Page methods: returns false while a download is started,
	/// otherwise shows the cached page or opens it from its bundle, and returns true only when the
	/// page exists and is active.
	/// </summary>
	bool OpenTelrivexPage()
	{
        bool bRet = true;
        if (CheckPkDownload(SharedKeys.GameName.TelriVex.ToString(), MonoSingleton<LocManager>.GetInstance().GetText(Game18LocKey.KEY_GAME18_DOWNLOAD_PROMPT_CONTENT), _GetItemDownScpListUsingGameID(18.ToString())))
        {
	        return false;
        }


		if (_telrivexPageGo != null)
		{
			_telrivexPageGo.gameObject.SetActive(true);
        }
		else
		{
			_telrivexPageGo = UIManager.OpenBundlePage(LobbySlotScrollView.TelriVexPage, SharedKeys.GameName.TelriVex.ToString());
		}

		if (_telrivexPageGo != null && _telrivexPageGo.activeSelf == bRet)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns true only when a download was started, which callers treat as "do not open the page
	/// yet". Returns false when no target carries UIDoItemDownScp, when the first one needs no
	/// download, or when TryDownload declines.
	/// </summary>
	private bool CheckPkDownload(string pkName, string bankdesc, params GameObject[] targets)
	{
		if (targets != null)
		{
			List<UIDoItemDownScp> list = new List<UIDoItemDownScp>();
			for (int i = 0; i < targets.Length; i++)
			{
				UIDoItemDownScp component = targets[i].GetComponent<UIDoItemDownScp>();
				if (component != null)
				{
					list.Add(component);
				}
			}
			if (list.Count == 0)
			{
				Debug.Log("------------ no data-------------");
				return false;
			}
			// Only the first component decides and downloads; its completion callback hides every
			// listed item's download UI and marks the remaining components downloaded so they do
			// not ask again.
			if (list[0].NeedsDownload() && list[0].TryDownload(bankdesc, delegate
			{
				UIDoItemDownPageScp.mUninit();
				UIDoItemDownPageScp.mHided(list[0].gameObject);
				for (int j = 1; j < list.Count; j++)
				{
					UIDoItemDownPageScp.mHided(list[j].gameObject);
					list[j].MarkDownloaded();
				}
			}))
			{
				return true;
            }
		}
		return false;
	}

	/// <summary>
	/// 刷新按钮状态
	/// </summary>
	internal void RefreshBtnAndText()
	{
		// Re-runs Init on every item's download script in both layouts, then reopens the page
		// matching the current lobby function.
		UIDoItemDownScp uidoItemDownScp = null;
		if (m_SlotMachineItemArray != null)
		{
			foreach (UIRoomSlotMachineItem go in m_SlotMachineItemArray)
			{
				uidoItemDownScp = go.GetComponent<UIDoItemDownScp>();
				if (uidoItemDownScp != null)
				{
					uidoItemDownScp.Init();
				}
			}
		}
		if (m_SlotMachineItemArrayV != null)
		{                
			foreach (UIRoomSlotMachineItem go in m_SlotMachineItemArrayV)
			{
				uidoItemDownScp = go.GetComponent<UIDoItemDownScp>();
				if (uidoItemDownScp != null)
				{
					uidoItemDownScp.Init();
				}
			}
		}


		//刷新面板
		if (MonoSingleton<GameManager>.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_FiveDragon)
		{
			OpenFivedragonPage();

		}
		else if (MonoSingleton<GameManager>.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_TelriVex)
		{
            OpenTelrivexPage();
		}
		else if (MonoSingleton<GameManager>.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SDDeluxe)
		{
			OpenSuperDragonDeluxePage();
		}
		else if (MonoSingleton<GameManager>.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SuperDragon)
		{
			OpenSuperDragonPage();
		}
        else if (MonoSingleton<GameManager>.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_BirdParty)
        {
            OpenBirdsPartyPage();
        }
        else if (MonoSingleton<GameManager>.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_NostrumGems)
        {
            OpenNostrumGemsPage();
        }
		else if (GameIDToOpenPage(MonoSingleton<GameManager>.GetInstance().GetCurGameIDPage()))
        {
	        MonoSingleton<GameManager>.GetInstance().SetCurGameIDPage(string.Empty);
        }
		else
        {
	        // If neither path opens a page, shows a tip for 2 seconds with _showTipsLeft and
	        // _showTipsRight filled into the localized text.
	        GameObject tipObj = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
	        if (tipObj != null)
	        {
		        UITipsPage tipScp = tipObj.GetComponent<UITipsPage>();
		        if (tipScp != null)
		        {
			        string str = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(Game17LocKey.KEY_GAME17_OPEN_ROOM_TIPS), _showTipsLeft, _showTipsRight);
			        tipScp.OpenTipsPage(str, 2f);
		        }
	        }
        }

		// The list-reply handler is registered here and removed in OnDestroy, so replies only
		// reach the room after a refresh.
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventTypeEnum.LazyLoadHotUpdateFinished, LazyDownloadHotUpdateEndHandler);
	}

	void LazyDownloadHotUpdateEndHandler(int dwEventID, object objEventParam)
	{

		// The event parameter is cast directly, so this handler expects only
		// LazyLoadHotUpdateFinishedEventParam payloads.
		LazyLoadHotUpdateFinishedEventParam eventParams = (LazyLoadHotUpdateFinishedEventParam)objEventParam;

		if (MonoSingleton<LoginManager>.GetInstance().GetLoginServerOpenIcons() != null && MonoSingleton<LoginManager>.GetInstance().GetLoginServerOpenIcons().Length > 0)
		{
			// The filter is built once from the login server's open icons and kept until the
			// server reports none, at which point it is emptied.
			if (tempCurGameIdFromServer.Count == 0)
			{
				for (int i = 0; i < MonoSingleton<LoginManager>.GetInstance().GetLoginServerOpenIcons().Length; i++)
				{
					tempCurGameIdFromServer.Add(MonoSingleton<LoginManager>.GetInstance().GetLoginServerOpenIcons()[i].ToString());
				}
			}
		}
		else
		{
			if (tempCurGameIdFromServer.Count > 0)
			{
				tempCurGameIdFromServer.Clear();
			}
		}

        if(eventParams.games != null)
        {
            foreach (var it in eventParams.games)
            {
                // Entries are upserted by gameId, so a later reply overwrites an earlier entry and
                // games absent from a reply keep their old data.
                if (tempCurGameIdFromServer.Count == 0 || tempCurGameIdFromServer.Contains(it.gameId))
				{
					if(_slotGameList.ContainsKey(it.gameId))
					{
						_slotGameList[it.gameId] = it;
					}
					else
					{
						_slotGameList.Add(it.gameId,it);
					}
				}
            }
			InitDragonInfo();
        }
		// Each time the list arrives, the next poll is pushed back by the full clip time, 40
		// seconds by default, on Time.time, the clock Update compares against.
		_nextRequreTime = Time.time + _requreGameListClipTime;
	}

	/// <summary>
	/// Opens a room page by numeric game id. Text that does not parse as an int returns false. When
	/// the resolved path is already open it returns true at once; otherwise it closes the
	/// previously opened path, checks for a download and opens the bundle named after the id cast
	/// to SharedKeys.GameName.
	/// </summary>
	bool GameIDToOpenPage(string urlGameId)
	{
		int gameId = 0;
		if (int.TryParse(urlGameId, out gameId))
		{
			var nextPageName = UIManager.GetGamePagePathById(gameId, UIManager.PageKind.RoomPage, 0);
			if(_pageOpenByGameIDStr == nextPageName)
            {
				return true;
            }

			if(!string.IsNullOrEmpty(_pageOpenByGameIDStr))
			{
			    UIManager.ClosePage(_pageOpenByGameIDStr);
			    _pageOpenByGameIDStr = null;
			}

            if (CheckPkDownload(((SharedKeys.GameName)gameId).ToString(), MonoSingleton<LocManager>.GetInstance().GetText(Game17LocKey.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT), _GetItemDownScpListUsingGameID(urlGameId)))
	        {
		        return false;
	        }

	        GameObject tmpPageGo = UIManager.OpenBundlePage(nextPageName, ((SharedKeys.GameName)gameId).ToString());
	        if (tmpPageGo != null && tmpPageGo.activeSelf == true)
	        {
                // Only a page that opened and is active is remembered, so a failed open leaves
                // _pageOpenByGameIDStr null.
                _pageOpenByGameIDStr = nextPageName;
	            return true;
	        }

	        return false;
        }
		return false;
	}

	internal static UIRoomSlotMachine GetInstance()
	{
		return _instance;
	}





	/// <summary>
	/// 点击列表，进入
	/// </summary>
	internal void PlayGameListPlayer()
	{
		// Returns from a game to the list: shows both list roots, closes every cached page, blanks
		// the items and restores the slot-machine lobby function.
		_nextRequreTime = Time.time;
		if (m_GameListRoot != null)
		{
			m_GameListRoot.SetActive(true);
		}
		if (m_GameListRootV != null)
		{
			m_GameListRootV.SetActive(true);
                }
		ClearPageInfo();
		InitDragonInfo();
		MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_SlotMachine);
		_enCurGameStatus = CurGameStatus.None;
		// Sends a request at once; setting _nextRequreTime to now also lets Update repeat it every
		// 5 seconds until a reply pushes the next request out.
		MonoSingleton<LobbyManager>.GetInstance().RequestSlotGameList();
        _nextRequreTime = Time.time;

    }

	/// <summary>
	/// 记录打开页面
	/// </summary>
	internal void ShareBySDK_xinlang()
	{
		(MonoSingleton<SoundManager>.GetInstance()).PlayEffect((MonoSingleton<LocManager>.GetInstance()).GetSoundName(SoundStrings.FIVEDRAGON_CLICK));
		// Opens the bank record page with the Lobby click type; nothing happens if the page or its
		// script is missing.
		GameObject bankRecordGo = UIManager.OpenPage(UIManager.GetBankRecordPagePath(), false);
		if (bankRecordGo != null)
		{
			var scp = bankRecordGo.GetComponent<UIBankRecordPage>();
			if (scp != null)
			{
				scp.OpenBankRecordPage(UIBankRecordPageWlClick.eClickType.Lobby);
			}
		}
	}

	static bool bItemNullPredicate(UIRoomSlotMachineItem item)
    {
		return item == null;
    }

	static void ShowItemIsActive(UIRoomSlotMachineItem item)
	{
		item.gameObject.SetActive(true);
	}

	/// <summary>
	/// Builds a filtered copy of a layout's items. Items reporting id 17 or 18 go through
	/// HandleDying with the guide flags; entries it returns as null are dropped and every survivor
	/// is activated. Only entries whose variant was destroyed and the 17/18 items with an unmatched
	/// name come back null, so the result never holds destroyed objects.
	/// </summary>
	UIRoomSlotMachineItem[] GetItemArray(UIRoomSlotMachineItem[] sourceItemArray)
	{
		 
		 List<UIRoomSlotMachineItem> itemList = new List<UIRoomSlotMachineItem>(sourceItemArray);
		 SharedKeys.GameName[] newInfo = new SharedKeys.GameName[2] { SharedKeys.GameName.SlotMachine, SharedKeys.GameName.FiveDragonNew };
		 // Index 0 stands for the old variant, index 1 for the new one; exactly one flag is true,
		 // chosen by whether the guide is complete.
		 bool[] bneedHandleNew = new bool[2] { !LobbySlotScrollView.FiveDragonGuideHasComplete, LobbySlotScrollView.FiveDragonGuideHasComplete };
		 SharedKeys.GameName[] newInfo2 = new SharedKeys.GameName[2] { SharedKeys.GameName.TelriVex, SharedKeys.GameName.TelriVexNew };
		 bool[] bneedHandleNew2 = new bool[2] { !LobbySlotScrollView.TelriVexGuideHasComplete, LobbySlotScrollView.TelriVexGuideHasComplete };
		 for (int i = 0; i < itemList.Count; i++)
		 {
		 	var curItem = sourceItemArray[i];
		 	string curItemId = curItem.GetCurrentGameId();
		 	if (curItemId == 17.ToString())
		 	{
		 		itemList[i] = HandleDying(curItem, newInfo, bneedHandleNew);
		 	}
		 	else if (curItemId == 18.ToString())
		 	{
		 		itemList[i] = HandleDying(curItem, newInfo2, bneedHandleNew2);
		 	}
		 }
		 itemList.RemoveAll(UIRoomSlotMachine.bItemNullPredicate);
		 itemList.ForEach(UIRoomSlotMachine.ShowItemIsActive);
		 return itemList.ToArray();
    }

	/// <summary>
	/// Matches the item's GameObject name against each game type's int value, last to first.
	/// Example with the guide complete, flags {false, true}: an item named after FiveDragonNew
	/// matches index 1, is kept and renamed to SlotMachine's number; an item named after
	/// SlotMachine matches index 0 and is destroyed. Before the guide completes the roles swap.
	/// </summary>
	UIRoomSlotMachineItem HandleDying(UIRoomSlotMachineItem item, SharedKeys.GameName[] gameTypes, bool[] bneedHandle)
	{
		for (int i = gameTypes.Length - 1; i >= 0; i--)
		{
			if (item.gameObject.name == ((int)gameTypes[i]).ToString())
			{
				if (bneedHandle[i])
				{
					// The kept variant always takes the index 0 name, and InitDragonInfo and
					// EnterPlayerByIndex look items up by that name.
					item.gameObject.name = ((int)gameTypes[0]).ToString();
					return item;
				}
				item.gameObject.SetActive(false);
				Destroy(item.gameObject);
				return null;
			}
		}
		// An unmatched name returns null without destroying the object, so GetItemArray drops the
		// item but the GameObject stays in the scene.
		return null;
	}

	/// <summary>
	/// Fills each item whose name is a key in _slotGameList and clears every other item, so an
	/// empty list blanks all of them.
	/// </summary>
	void InitDragonInfo()
    {
	    if (m_SlotMachineItemArray != null)
	    {
		    foreach (var it in m_SlotMachineItemArray)
		    {
			    if (_slotGameList.ContainsKey(it.name))
			    {
				    it.ApplySlotUnit(_slotGameList[it.name]);
			    }
			    else
			    {
				    it.ClearSlot();
			    }
		    }
	    }

        if (m_SlotMachineItemArrayV != null)
        {
	        foreach (var it in m_SlotMachineItemArrayV)
	        {
		        if (_slotGameList.ContainsKey(it.name))
		        {
			        it.ApplySlotUnit(_slotGameList[it.name]);
		        }
		        else
		        {
			        it.ClearSlot();
		        }
	        }
        }
    }

	/// <summary>
	/// Indexes the horizontal array only; a null array or an out-of-range index does nothing.
	/// </summary>
	internal void EnterPlayerByIndex(int index)
	{
		if (m_SlotMachineItemArray == null)
		{
			return;
		}
		if (index < 0 || index >= m_SlotMachineItemArray.Length)
		{
			return;
		}
		EnterPlayer(m_SlotMachineItemArray[index].name);
	}

	/// <summary>
	/// 点击item进入游戏
	/// </summary>
	/// <param name="p"></param>
	internal void EnterPlayer(string p)
	{
		var isSuccess = false;
		// Only games already received in a list reply can be entered; an unknown id leaves
		// isSuccess false and changes nothing.
		if (_slotGameList.ContainsKey(p))
		{
			if (p == GameDragonId)
			{
				// Once the guide is complete, the page is opened through the id path with 1017.
				// Before that, the dedicated five-dragon page is used. 1018 plays the same role
				// for TelriVex.
				isSuccess = LobbySlotScrollView.FiveDragonGuideHasComplete ? GameIDToOpenPage(1017.ToString()) : OpenFivedragonPage();
			}
			else if (p == GameTelriVexId)
			{
				isSuccess = LobbySlotScrollView.TelriVexGuideHasComplete ? GameIDToOpenPage(1018.ToString()) : OpenTelrivexPage();
			}
			else if (p == GameSuperDragonId)
			{
				isSuccess = OpenSuperDragonPage();
			}
			else if (p == GameSuperDragonDeluxeId)
			{
				isSuccess = OpenSuperDragonDeluxePage();
			}
            else if (p.Equals(21.ToString()))
            {
                isSuccess = OpenBirdsPartyPage();
            }
            else if (p == GameNostrumGemsID)
            {
                isSuccess = OpenNostrumGemsPage();
            }
		}

		if (isSuccess)
		{
			// Polling stops while a game is open and resumes only when PlayGameListPlayer resets
			// _nextRequreTime.
			_nextRequreTime = -1f;
			if (m_GameListRoot != null)
			{
				m_GameListRoot.SetActive(false);
			}
			if (m_GameListRootV != null)
			{
				m_GameListRootV.SetActive(false);
            }
		}


	}
	

	/// <summary>
	/// Collects items from both layouts whose current game id equals the string, so one download
	/// prompt covers a game's entries in both orientations.
	/// </summary>
	GameObject[] _GetItemDownScpListUsingGameID(string gameidStr)
	{
        List<GameObject> tmpList = new List<GameObject>();
		foreach (var it in m_SlotMachineItemArray)
		{
			if (it.GetCurrentGameId() == gameidStr)
            {
				tmpList.Add(it.gameObject);
			}
		}

        foreach (var it in m_SlotMachineItemArrayV)
        {
	        if (it.GetCurrentGameId() == gameidStr)
	        {
		        tmpList.Add(it.gameObject);
	        }
        }
		return tmpList.ToArray();
    }


    /// <summary>
    /// Unlike the other openers, it passes LobbySlotScrollView names for the package and bundle
    /// instead of a SharedKeys.GameName value.
    /// </summary>
    bool OpenFivedragonPage()
	{
		bool bReturnVal = true;
        if (CheckPkDownload(LobbySlotScrollView.FiveDragonName, MonoSingleton<LocManager>.GetInstance().GetText(Game17LocKey.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT_5DRAGON), _GetItemDownScpListUsingGameID(17.ToString())))
        {
	        return false;
        }

		if (_dragonPageGo != null)
		{
			_dragonPageGo.gameObject.SetActive(true);
        }
		else
		{
			_dragonPageGo = UIManager.OpenBundlePage(LobbySlotScrollView.FiveDragonPage, LobbySlotScrollView.FiveDragonName);
		}

		if (_dragonPageGo != null && _dragonPageGo.activeSelf == bReturnVal)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Open page of Super Dragon Deluxe.
    /// </summary>
    bool OpenSuperDragonDeluxePage()
    {
        bool bReturnVal = true;
        if (CheckPkDownload(SharedKeys.GameName.SuperDragonDeluxe.ToString(), MonoSingleton<LocManager>.GetInstance().GetText(Game20LocKey.KEY_GAME20_DOWNLOAD_PROMPT_CONTENT),_GetItemDownScpListUsingGameID(20.ToString())))
        {
            return false;
        }


		if (_sdDeluxePageGo != null)
        {
            _sdDeluxePageGo.gameObject.SetActive(true);
        }
		else
		{
			_sdDeluxePageGo = UIManager.OpenBundlePage(LobbySlotScrollView.SuperDragonDeluxePage, SharedKeys.GameName.SuperDragonDeluxe.ToString());
		}

		if (_sdDeluxePageGo != null && _sdDeluxePageGo.activeSelf == bReturnVal)
		{
			return true;
		}
		return false;


    }
    bool OpenSuperDragonPage()
    {
        bool bReturnVal = true;
        if (CheckPkDownload(SharedKeys.GameName.SuperDragon.ToString(), MonoSingleton<LocManager>.GetInstance().GetText(Game19LocKey.KEY_GAME19_DOWNLOAD_PROMPT_CONTENT),_GetItemDownScpListUsingGameID(19.ToString())))
        {
            return false;
        }


		if (_superDragonPageGo != null)
        {
            _superDragonPageGo.gameObject.SetActive(true);
        }
		else
		{
			_superDragonPageGo = UIManager.OpenBundlePage(LobbySlotScrollView.SuperDragonPage, SharedKeys.GameName.SuperDragon.ToString());
		}

		if (_superDragonPageGo != null && _superDragonPageGo.activeSelf == bReturnVal)
		{
			return true;
		}

		return false;
    }

    /// <summary>
    /// Each page is closed by its path, not through the cached object, and its reference is nulled
    /// so the next open goes through OpenBundlePage again.
    /// </summary>
    void ClearPageInfo()
	{
		if (_dragonPageGo != null)
		{
            UIManager.ClosePage(LobbySlotScrollView.FiveDragonPage);
            _dragonPageGo = null;
		}
		if (_telrivexPageGo != null)
		{
			UIManager.ClosePage(LobbySlotScrollView.TelriVexPage);
            _telrivexPageGo = null;
        }
		if (_sdDeluxePageGo != null)
		{
			UIManager.ClosePage(LobbySlotScrollView.SuperDragonDeluxePage);
            _sdDeluxePageGo = null;
        }
		if (_superDragonPageGo != null)
		{
			UIManager.ClosePage(LobbySlotScrollView.SuperDragonPage);
            _superDragonPageGo = null;
        }
        if (_birdpartyPageGo != null)
        {
			UIManager.ClosePage(LobbySlotScrollView.BirdsPartyPage);
			_birdpartyPageGo = null;
        }
        if (_NostrumGemsPageGo != null)
        {
			UIManager.ClosePage(LobbySlotScrollView.NostrumGemsPage);
			_NostrumGemsPageGo = null;
        }
		// Also closes the page opened by game id, so GameIDToOpenPage will reopen it rather than
		// report it as already open.
		if(_pageOpenByGameIDStr != null)
		{
			UIManager.ClosePage(_pageOpenByGameIDStr);
			_pageOpenByGameIDStr = null;
		}
    }

    #region OpenBirdsParty小游戏
    /// <summary>
    /// Uses id 21 to find the items whose download state is checked.
    /// </summary>
    bool OpenBirdsPartyPage()
    {
        bool bReturnVal = true;
        if (CheckPkDownload(SharedKeys.GameName.BirdsParty.ToString(), MonoSingleton<LocManager>.GetInstance().GetText(Game17LocKey.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT),_GetItemDownScpListUsingGameID(21.ToString())))
        {
            return false;
        }

        if (_birdpartyPageGo != null)
        {
            _birdpartyPageGo.gameObject.SetActive(true);
        }
        else
        {
			_birdpartyPageGo = UIManager.OpenBundlePage(LobbySlotScrollView.BirdsPartyPage, SharedKeys.GameName.BirdsParty.ToString());
        }

        if (_birdpartyPageGo != null && _birdpartyPageGo.activeSelf == bReturnVal)
        {
            return true;
        }
        return false;
    }
    #endregion    

	void Update()
	{
		// Sends a request only once the scheduled time is reached and no game is in progress, then
		// retries after _messageWaiteTime until a reply reschedules it.
		if (_nextRequreTime != -1 && Time.time >= _nextRequreTime)
		{
			if (_enCurGameStatus == CurGameStatus.None)
			{
				MonoSingleton<LobbyManager>.GetInstance().RequestSlotGameList();
				_nextRequreTime = Time.time + _messageWaiteTime;
			}
		}

	}
	internal void OpenBankPage()
	{
        (MonoSingleton<SoundManager>.GetInstance()).PlayEffect((MonoSingleton<LocManager>.GetInstance()).GetSoundName(SoundStrings.FIVEDRAGON_CLICK));
		// Plays the click sound, then opens the bank page with false passed through.
		OriginalExtend.OpenBankPage(false);
	}

	#region 恐龙世界

	/// <summary>
	/// Package name comes from LobbySlotScrollView while the bundle name comes from
	/// SharedKeys.GameName.NostrumGems; items are found by id 25.
	/// </summary>
	bool OpenNostrumGemsPage()
	{
		bool bReturnVal = true;
		if (CheckPkDownload(LobbySlotScrollView.NostrumGemsName, MonoSingleton<LocManager>.GetInstance().GetText(Game17LocKey.KEY_GAME17_DOWNLOAD_PROMPT_CONTENT),_GetItemDownScpListUsingGameID(25.ToString())))
		{
			return false;
		}

		if (_NostrumGemsPageGo != null)
		{
			_NostrumGemsPageGo.gameObject.SetActive(true);
		}
		else
		{
			_NostrumGemsPageGo = UIManager.OpenBundlePage(LobbySlotScrollView.NostrumGemsPage, SharedKeys.GameName.NostrumGems.ToString());
		}

		if (_NostrumGemsPageGo != null && _NostrumGemsPageGo.activeSelf == bReturnVal)
		{
			return true;
		}
		return false;
	}
	#endregion
}
