/*
 * Keeps a static list of open UI page objects and the rules for adding to it and removing from it.
 * A page opens when a prefab is instantiated under the scene object "DyUIRoot", renamed to the
 * prefab's name, given canvas orders above those of the current top page, and appended to
 * openPages. A page closes when the oldest entry with a matching name is destroyed and removed
 * from the list. Game pages are found through the pageGroups table, where a PageKind plus an
 * offset indexes that game's path array. Most other members pick a prefab path from LoginManager
 * flags such as vertical mode, skin or account type; the rest lazily load a head sprite atlas or
 * send a game command as JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public partial class UIManager
{
    /// <summary>
    /// Resource paths of shared pages. These fields are public static but not readonly, so any code
    /// may reassign them, and readers get whatever value is current.
    /// </summary>
    public static string RegisterPage = "Prefabs/UI/RegisterPage";
    public static string Game4ConfirmPage = "Prefabs/UI/Game4ConfirmPage";
    public static string RoomPage = "Prefabs/UI/RoomPage";
    public static string InputNamePage = "Prefabs/UI/InputNamePage";
    public static string NetTipsPage = "Prefabs/UI/NetTipsPage";
    /// <summary>
    /// This value starts with a lower-case letter. Name matching in ClosePage and IsPageOpen is
    /// case sensitive, so the exact spelling must be kept when this value is used to find or close
    /// the page.
    /// </summary>
    public static string WaitTipsPage = "Prefabs/UI/waitTipsPage";
    public static string TutorialPage = "Prefabs/UI/TutorialPage";
    public static string BonusPage = "Prefabs/UI/BonusPage";
    public static string AnnouncementPage = "Prefabs/UI/AnnouncementPage";
    public static string HistoryPage = "Prefabs/UI/HistoryPage";
    public static string JackpotPage = "Prefabs/UI/JackpotPage";
    public static string Game4JackpotPage = "Prefabs/UI/Game4JackpotPage";
    public static string Game4ResultPage = "Prefabs/UI/Game4ResultPage";
    public static string Game4TopTipsPage = "Prefabs/UI/Game4TopTipsPage";
    public static string WinJackpotPage = "Prefabs/UI/WinJackpotPage";
    public static string QuickSeatPage = "Prefabs/UI/QuickSeatPage";
    public static string UrlAdsPage = "Prefabs/UI/urlAdsPage";
    public static string NotificationTopTipsPagePath = "Prefabs/UI/NotificationTopTipsPage";
    /// <summary>
    /// This is the same string that GetStoreOrBankPagePath returns for non-chip accounts when the
    /// bank rule flag is set.
    /// </summary>
    public static string BankPageVertical = "Prefabs/Special/BankPageVertical";
    /// <summary>
    /// This is the same string that GetBankRecordPagePath returns in vertical mode.
    /// </summary>
    public static string BankRecordPageVertical = "Prefabs/Special/BankRecordPageVertical";

    /// <summary>
    /// Holds pages in the order they were opened. The last entry is the top page, and the next page
    /// builds its canvas order on it. PushPagePrefab and OpenPageFromPrefab append to it, and
    /// ClosePage and PopPage remove from it. A page destroyed elsewhere stays in the list and then
    /// compares equal to null.
    /// </summary>
    private static List<GameObject> openPages = new List<GameObject>();
    private static Dictionary<int, Sprite> headSprites = new Dictionary<int, Sprite>();

    /// <summary>
    /// Game5 pages sit in their own resource folder rather than in Prefabs/UI.
    /// </summary>
    public static string Game5ConfirmPage = "Prefabs/Game5/Game5ConfirmPage";
    public static string Game5JackpotPage = "Prefabs/Game5/Game5JackpotPage";
    public static string Game5ProfilePage = "Prefabs/Game5/Game5ProfilePage";
    public static string Game5TopTipsPage = "Prefabs/Game5/Game5TopTipsPage";
    public static string Game5RulesPage2 = "Prefabs/Game5/Game5RulesPage2";
    public static string Game5HistoryPage = "Prefabs/Game5/Game5HistoryPage";
    public static string Game5WinJackpotPage = "Prefabs/Game5/Game5WinJackpotPage";
    /// <summary>
    /// From here on most values are bare names with no folder. ClosePage can match a bare name only
    /// by exact equality with a page name, because its suffix test needs a "/".
    /// </summary>
    public static string NumberGameRoomPage = "NumberGameRoomPage";

    /// <summary>
    /// Caches the head atlas and is filled on the first head sprite request. If it already holds a
    /// non-null atlas, the Resources load is skipped and that atlas is used.
    /// </summary>
    public static SpriteAtlas HeadAtlas = null;
    public static string BandarDaDuRoomPage = "BandarDaDuRoomPage";
    public static string BandarSeat = "BandarSeat";
    public static string BandarBuy = "BandarBuy";
    public static string BandarRules = "BandarRules";
    public static string BandarHistor = "BandarHistor";
    public static string BandarStakes = "BandarStakes";
    public static string BandarTip = "BandarTip";
    public static string BandarTipsPage = "BandarTipsPage";

    public static string BandarQRoomPage = "BandarQRoomPage";
    public static string BandarQSeat = "BandarQSeat";
    public static string BandarQBuy = "BandarQBuy";
    public static string BandarQRules = "BandarQRules";
    public static string BandarQHistor = "BandarQHistor";
    public static string BandarQStakes = "BandarQStakes";
    public static string BandarQTip = "BandarQTip";

    public static string BandarADuQRoomPage = "BandarADuQRoomPage";
    public static string BandarADuQSeat = "BandarADuQSeat";
    public static string BandarADuQBuy = "BandarADuQBuy";
    public static string BandarADuQRules = "BandarADuQRules";
    public static string BandarADuQHistor = "BandarADuQHistor";
    public static string BandarADuQStakes = "BandarADuQStakes";
    public static string BandarADuQTip = "BandarADuQTip";

	public static string BandarSaKongRoomPage		= "BandarSaKongRoomPage";
	public static string SaKongSeat		= "SaKongSeat";
	public static string SaKongBuy		= "SaKongBuy";
	public static string SaKongRules		= "SaKongRules";
	public static string SaKongHistor		= "SaKongHistor";
	public static string SaKongStakes		= "SaKongStakes";
	public static string SaKongTip		= "SaKongTip";
	
	public static string Big2RoomPage		= "Big2RoomPage";
	public static string Big2Seat		= "Big2Seat";
	
	public static string Game14Options		= "Game14Options";
	public static string Game14ProfilePage		= "Game14ProfilePage";
	public static string Game14Rule		= "Game14Rule";
	public static string Game14ChatPage 	= "Game14ChatPage";
	public static string Game14HistoryPage 	= "Game14HistoryPage";
	public static string Game14Buy 	= "Game14Buy";
	public static string Game14Result		= "Game14Result";
	
	/// <summary>
	/// These fields are readonly, so unlike the public fields above they cannot be reassigned after
	/// type initialisation. This is the only one in the block that carries a folder prefix.
	/// </summary>
	internal static readonly string UIRoomSlotMachineInLobby     = "Prefabs/Special/UIRoomSlotMachineInLobby";
	internal static readonly string UIRoomFiveDragonForVertical     = "UIRoomFiveDragonForVertical";
	internal static readonly string UIGame17RulePage     = "UIGame17RulePage";
	internal static readonly string UIGame17ChoiceDragonPagePath     = "UIGame17ChoiceDragonPage";
	internal static readonly string UIGame17GamblePage     = "UIGame17GamblePage";
	internal static readonly string UIGame17RecordPage     = "UIGame17RecordPage";
	internal static readonly string UIRoomTelriVexForVertical     = "UIRoomTelriVexForVertical";
	internal static readonly string UIGame18RulePage     = "UIGame18RulePage";
	internal static readonly string UIGame18RecordPagePath     = "UIGame18RecordPage";
	internal static readonly string UIRoomSuperDragonForVertical     = "UIRoomSuperDragonForVertical";
	internal static readonly string UIGame19RulePagePath     = "UIGame19RulePage";
	internal static readonly string UIGame19RecordPage     = "UIGame19RecordPage";
	internal static readonly string UIRoomSuperDragonDeluxeForVertical     = "UIRoomSuperDragonDeluxeForVertical";
	internal static readonly string UIGame20RulePage     = "UIGame20RulePage";
	internal static readonly string UIGame20RecordPage     = "UIGame20RecordPage";
	internal static readonly string UIRoomBirdsPartyForVertical     = "UIRoomBirdsPartyForVertical";
	internal static readonly string UIGame21RulePagePath     = "UIGame21RulePage";
	internal static readonly string UIGame21RecordPagePath     = "UIGame21RecordPage";
	internal static readonly string Game25Page     = "Game25Page";
	internal static readonly string UIGame25RulePath     = "UIGame25Rule";
	internal static readonly string UIGame25RecordPage     = "UIGame25RecordPage";
	
	public static string FiveJokerRoomPage = "FiveJokerRoomPage";
	public static string FiveJokerGamble = "FiveJokerGamble";
	public static string FivejokerRoomHistroyPage = "FivejokerRoomHistroyPage";
	
	public static string UIGame30RecordPage     = "UIGame30RecordPage";
	public static string UIGame30RulePath     = "UIGame30Rule";

	public static string LotteryPage     = "LotteryPage";
	public static string LotteryBetList     = "LotteryBetList";
	public static string LotterySendBet     = "LotterySendBet";
	public static string LotteryGameGuide     = "LotteryGameGuide";
	public static string LotteryNumbar     = "LotteryNumbar";
	public static string LotteryNumbarData     = "LotteryNumbarData";
	public static string LotteryNumbarDetails     = "LotteryNumbarDetails";
	public static string LotteryTransction     = "LotteryTransction";
	
	public static string SettingGame40Page = "SettingGame40Page";
	
	/// <summary>
	/// Holds one game's page list. pagePaths is indexed by a PageKind value plus an offset, so its
	/// order must follow the enum: root, room, rule, record, then any extra pages.
	/// </summary>
	class PageGroup {
        internal int	   gameId		 = 0;
        internal string[] pagePaths		 = null;
    }
	/// <summary>
	/// Searched linearly by gameId. Its single entry gives game 1017 seven paths at indexes 0 to 6.
	/// Indexes 4 to 6 are reached as ExtraPage with offsets 0, 1 and 2.
	/// </summary>
	static  PageGroup[]	pageGroups	= new PageGroup[] {
        new PageGroup() { gameId = 1017, pagePaths = new string[] { "Game17Root", "UIRoomFiveDragonNewForVertical", "UIGame17NewRulePage", "UIGame17NewRecordPage", "UIGame17NewChoiceDragonPage", "UIGame17NewGamblePage", "UIGame17NewBigWinPage" } },
	};
	/// <summary>
	/// Each value is the base index of its page kind within a PageGroup's pagePaths. For game 1017,
	/// RecordPage (3) selects "UIGame17NewRecordPage".
	/// </summary>
	internal enum PageKind
	{
        RootPage	  = 0,
        RoomPage	  = 1,
        RulePage	  = 2,
        RecordPage	  = 3,
        ExtraPage	  = 4,
    }
	
    /// <summary>
    /// Exact name match against open pages, the same as IsPageOpen.
    /// </summary>
    public static bool HasOpenPage(string pageName)
    {
        // Every entry's name is read with no null test, so a null or destroyed entry makes this
        // throw rather than return false. A full path such as "Prefabs/UI/TipsPage" does not match
        // a page named "TipsPage" here, unlike in ClosePage.
        for (int i = 0; i < openPages.Count; i++)
        {
            if (openPages[i].name.Equals(pageName)) return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the most recently opened entry still in the list, or null when the list is empty.
    /// The entry itself is not checked, so it may be a destroyed object, which GetTopPageName would
    /// treat as no page.
    /// </summary>
    public static GameObject PeekTopPage()
    {
        GameObject result = null;
        if (openPages.Count > 0)
        {
            result = openPages[openPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// Same as GetTopPageName: returns an empty string when there is no usable top page.
    /// </summary>
    public static string PeekTopPageName()
    {
        string result = string.Empty;
        if(openPages.Count>0 && openPages[openPages.Count - 1]!=null)
        {
            result = openPages[openPages.Count - 1].name;
        }
        return result;
    }
    /// <summary>
    /// Same as ClosePage: closes the earliest open page whose name equals the argument or is its suffix.
    /// Nothing happens when there is no match.
    /// </summary>
    public static void PopPage(string pageName)
    {
        Debug.LogError("Pop:" + pageName);
        int removeIndex = -1;
        for(int i=0;i<openPages.Count;i++)
        {
            // Entries whose objects were destroyed elsewhere are skipped, because Unity's
            // overloaded equality makes them compare equal to null.
            if(openPages[i]!=null)
            {
                if(openPages[i].name.Equals(pageName) || pageName.EndsWith("/" + openPages[i].name))
                {
                    removeIndex = i;
                    break;
                }
            }
        }
        if (removeIndex >= 0)
        {
            // Unity defers Destroy until after the current update, but the entry is removed at
            // once, so HasOpenPage and IsPageOpen stop reporting the page immediately.
            GameObject.Destroy(openPages[removeIndex]);
            openPages.RemoveAt(removeIndex);
        }
    }
    /// <summary>
    /// Opens a page of a game listed in pageGroups. When GetGamePagePathById finds no path (unknown game or index
    /// out of range) it returns null and loads nothing. Otherwise it hands the path and the enum
    /// name of the game to OpenBundlePage.
    /// </summary>
    internal static GameObject OpenGamePage(SharedKeys.GameName game, PageKind page, int offset = 0)
    {
        string path = GetGamePagePathById((int)game, page, offset);
        // An empty string from the lookup means an unknown game or an index out of range.
        // Returning early keeps OpenBundlePage from being given an empty path.
        if (string.IsNullOrEmpty(path)) return null;
        // game.ToString() gives the enum member name, or the digits of the number when the value
        // has no named member.
        return OpenBundlePage(path, game.ToString());
    }
    /// <summary>
    /// Closes the page resolved by GetGamePagePathById. An empty path closes nothing unless an open page has an
    /// empty name.
    /// </summary>
    internal static void CloseGamePage(SharedKeys.GameName game, PageKind page, int offset = 0)
    {
        string path = GetGamePagePathById((int)game, page, offset);
        ClosePage(path);
    }
    /// <summary>
    /// Same as CloseGamePage: resolves the path and closes that page.
    /// </summary>
    internal static void PopGamePage(SharedKeys.GameName game, PageKind page, int offset = 0)
    {
        string path = GetGamePagePathById((int)game, page, offset);
        ClosePage(path);
    }
    /// <summary>
    /// This is a lookup only: no page is opened or closed.
    /// </summary>
    internal static string GetGamePagePath(SharedKeys.GameName game, PageKind page, int offset = 0)
    {
        return GetGamePagePathById((int)game, page, offset);
    }

    public static void ClosePage(string pageName)
    {
        Debug.LogError("Pop:" + pageName);
        int removeIndex = -1;
        // The scan starts at the oldest entry and stops at the first match, so a single call
        // closes one page even when several pages share the name.
        for (int i = 0; i < openPages.Count; i++)
        {
            // A null pageName throws at the EndsWith test once a live entry fails the equality
            // check. An empty list returns without any test being made.
            if (openPages[i] != null)
            {
                // The suffix test lets a caller pass a full resource path. For example,
                // "Prefabs/UI/TipsPage" closes the page named "TipsPage".
                if (openPages[i].name.Equals(pageName) || pageName.EndsWith("/" + openPages[i].name))
                {
                    removeIndex = i;
                    break;
                }
            }
        }
        // When nothing matches, removeIndex stays -1 and the list is left unchanged.
        if (removeIndex >= 0)
        {
            GameObject.Destroy(openPages[removeIndex]);
            openPages.RemoveAt(removeIndex);
        }
    }
    /// <summary>
    /// Uses the same exact, case-sensitive name test as HasOpenPage, with no suffix matching and no
    /// null check.
    /// </summary>
    public static bool IsPageOpen(string pageName)
    {
        for (int i = 0; i < openPages.Count; i++)
        {
            if (openPages[i].name.Equals(pageName)) return true;
        }
        return false;
    }
    /// <summary>
    /// Identical to PeekTopPage: returns the last list entry or null, with no check that the object
    /// still exists.
    /// </summary>
    public static GameObject GetTopPage()
    {
        GameObject result = null;
        if (openPages.Count > 0)
        {
            result = openPages[openPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// Returns the top page's name. An empty list or a null or destroyed top entry gives an empty
    /// string, never null.
    /// </summary>
    public static string GetTopPageName()
    {
        string result = string.Empty;
        if (openPages.Count > 0 && openPages[openPages.Count - 1] != null)
        {
            result = openPages[openPages.Count - 1].name;
        }
        return result;
    }

    /// <summary>
    /// Opens a page from an already loaded prefab and returns the clone, or returns null when
    /// prefab is null.
    /// </summary>
    public static GameObject PushPagePrefab(GameObject prefab)
    {
        GameObject newObj = null;
        GameObject obj = prefab;
        if (obj != null)
        {
            newObj = GameObject.Instantiate(obj);
            if (newObj != null)
            {
                // GameObject.Find sees only active objects. The camera result is not checked, so
                // whenever the new page contains a canvas, an active object named "Camera" must
                // exist or the worldCamera assignment below throws.
                GameObject camera = GameObject.Find("Camera");
                GameObject root = GameObject.Find("DyUIRoot");
                // Without the root, the clone is still returned, but it stays unparented,
                // SetActive is not called and it is not added to openPages, so ClosePage cannot
                // find it.
                if (root != null)
                {
                    // The clone takes the prefab's exact name because Instantiate appends
                    // "(Clone)". The name lookups in IsPageOpen, HasOpenPage and ClosePage compare against this name.
                    newObj.name = prefab.name;
                    // SetParent keeps the world position by default, so the local position and
                    // scale are reset right after it to put the page at the root's origin at unit
                    // scale.
                    newObj.transform.SetParent(root.transform);
                    newObj.transform.localPosition = Vector3.zero;
                    newObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Worked example: with no open page the base is 100, so the first two canvases
                    // of the new page get 102 and the rest get 103. If the top page's first canvas
                    // has order 107, they get 109 and 110. Mathf.Abs turns a negative order such
                    // as -40 into a base of 40.
                    int sortOrder = 100;
                    if (openPages.Count > 0 && openPages[openPages.Count - 1]!=null)
                    {
                        // Only the first active canvas of the top page, on the page itself or a
                        // child, sets the base. Later canvases of that page, which may sit one
                        // step higher, are not consulted.
                        Canvas c = openPages[openPages.Count - 1].GetComponentInChildren<Canvas>();
                        if (c != null)
                        {
                            sortOrder = Mathf.Abs(c.sortingOrder);
                        }
                    }
                    // By default, canvases on inactive objects are left out, so they keep the
                    // sorting order saved in the prefab.
                    Canvas[] cs = newObj.GetComponentsInChildren<Canvas>();
                    if (cs != null)
                    {
                        for (int i = 0; i < cs.Length; i++)
                        {
                            if (cs[i] != null)
                            {
                                // The index follows depth-first child order, so the third canvas
                                // and beyond sit one step above the first two.
                                if (i < 2)
                                {
                                    cs[i].sortingOrder = sortOrder + 2;
                                }
                                else
                                {
                                    cs[i].sortingOrder = sortOrder + 2 + 1;
                                }
                                cs[i].worldCamera = camera.GetComponent<Camera>();
                            }
                        }
                    }
                    // The page is appended after sorting so that it does not use its own canvas as
                    // the base. From here on it is the top page that the next opening builds on.
                    openPages.Add(newObj);
                    newObj.SetActive(true);
                }
                else
                {
                    Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            // A null prefab only logs an error: nothing is instantiated and null is returned.
            Debug.LogError("Prefab not found !!!!");
        }
        return newObj;
    }

    /// <summary>
    /// Casts a raw game id to SharedKeys.GameName. Ids outside the enum still reach GetGamePagePathById, which returns an empty
    /// path for them, so no page opens.
    /// </summary>
    internal static GameObject ShowGamePageById(int gameId, PageKind page, int offset = 0)
    {
        return ShowGamePage((SharedKeys.GameName)gameId, page, offset);
    }
   
    /// <summary>
    /// Identical to ShowGamePageById.
    /// </summary>
    internal static GameObject OpenGamePageById(int gameId, PageKind page, int offset = 0)
    {
        return ShowGamePage((SharedKeys.GameName)gameId, page, offset);
    }
    /// <summary>
    /// Same as OpenGamePage. An empty path returns null before anything is loaded.
    /// </summary>
    internal static GameObject ShowGamePage(SharedKeys.GameName game, PageKind page, int offset = 0)
    {
        string path = GetGamePagePathById((int)game, page, offset);
        if (string.IsNullOrEmpty(path)) return null;
        return OpenBundlePage(path, game.ToString());
    }
  
    /// <summary>
    /// Same behaviour as PushPagePrefab: parents under "DyUIRoot", renames, sorts above the top page, pushes
    /// and activates.
    /// </summary>
    public static GameObject OpenPageFromPrefab(GameObject prefab)
    {
        GameObject newObj = null;
        GameObject obj = prefab;
        if (obj != null)
        {
            newObj = GameObject.Instantiate(obj);
            if (newObj != null)
            {
                // As in PushPagePrefab, a missing active "Camera" object makes the worldCamera
                // assignment throw once a canvas is found.
                GameObject camera = GameObject.Find("Camera");
                GameObject root = GameObject.Find("DyUIRoot");
                // If "DyUIRoot" is absent, the clone is returned but is not parented or tracked.
                if (root != null)
                {
                    newObj.name = prefab.name;
                    newObj.transform.SetParent(root.transform);
                    newObj.transform.localPosition = Vector3.zero;
                    newObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Base order when nothing suitable is on top. See the worked numbers in PushPagePrefab.
                    int sortOrder = 100;
                    // The top entry is null-checked, so when the top page was destroyed elsewhere
                    // the base falls back to 100 instead of throwing.
                    if (openPages.Count > 0 && openPages[openPages.Count - 1] != null)
                    {
                        Canvas c = openPages[openPages.Count - 1].GetComponentInChildren<Canvas>();
                        if (c != null)
                        {
                            sortOrder = Mathf.Abs(c.sortingOrder);
                        }
                    }
                    Canvas[] cs = newObj.GetComponentsInChildren<Canvas>();
                    if (cs != null)
                    {
                        for (int i = 0; i < cs.Length; i++)
                        {
                            if (cs[i] != null)
                            {
                                // As in PushPagePrefab, the first two canvases get base + 2 and the others
                                // get base + 3.
                                if (i < 2)
                                {
                                    cs[i].sortingOrder = sortOrder + 2;
                                }
                                else
                                {
                                    cs[i].sortingOrder = sortOrder + 2+1;
                                }
                                cs[i].worldCamera = camera.GetComponent<Camera>();
                            }
                        }
                    }
                    openPages.Add(newObj);
                    newObj.SetActive(true);
                }
                else
                {
                    Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            Debug.LogError("Prefab not found !!!!");
        }
        return newObj;
    }


    public static Sprite LoadHeadSprite(int headId)
    {
        // The atlas is loaded from Resources once and cached in HeadAtlas. If the asset is missing
        // or is not a SpriteAtlas, HeadAtlas stays null, GetSprite throws, and the load is tried
        // again on the next call.
        if (HeadAtlas == null)
        {
            UnityEngine.Object info = Resources.Load("SpriteAtlas/headAtlas");
            HeadAtlas = info as SpriteAtlas;
        }

        // The sprite name is "actor_head_" followed by the id, for example "actor_head_7" for 7.
        // GetSprite gives null when the atlas has no sprite of that name.
        return HeadAtlas.GetSprite("actor_head_" + headId);
    }
    /// <summary>
    /// Same as LoadHeadSprite: lazily loads the shared atlas and returns the sprite for that head id.
    /// </summary>
    public static Sprite GetHeadSprite(int headId)
    {
        if (HeadAtlas == null)
        {
            UnityEngine.Object info = Resources.Load("SpriteAtlas/headAtlas");
            HeadAtlas = info as SpriteAtlas;
        }
        
        return HeadAtlas.GetSprite("actor_head_" + headId);
    }
    /// <summary>
    /// Collects heads by probing the names "actor_head_0" up to spriteCount minus one and skipping
    /// gaps. With three sprites named actor_head_0, actor_head_1 and actor_head_5, spriteCount is
    /// 3, ids 0 to 2 are probed and two sprites come back, because actor_head_5 is never reached.
    /// </summary>
    public static Sprite[] GetAllHeadSprites()
    {
        if (HeadAtlas == null)
        {
            HeadAtlas = Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas;
        }
        List<Sprite> sprites = new List<Sprite>();
        Sprite sprite = null;
        for (int i = 0; i < HeadAtlas.spriteCount; i++)
        {
            sprite = HeadAtlas.GetSprite("actor_head_" + i);
            if (sprite != null)
            {
                sprites.Add(sprite);
            }
        }
        // Copies the list into an array of exact length. An atlas with no matching names gives an
        // empty array, never null.
        Sprite[] results = new Sprite[sprites.Count];
        for (int i = 0; i < sprites.Count; i++)
        {
            results[i] = sprites[i];
        }
        return results;
    }
    /// <summary>
    /// Same as GetAllHeadSprites: returns the existing heads among ids below spriteCount, in ascending order.
    /// </summary>
    public static Sprite[] LoadAllHeadSprites()
    {
        if (HeadAtlas == null)
        {
            // Shares the HeadAtlas cache with the other head methods, so whichever of them runs
            // first does the load.
            HeadAtlas = Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas;
        }
        List<Sprite> sprites = new List<Sprite>();
        Sprite sprite = null;
        for (int i = 0; i < HeadAtlas.spriteCount; i++)
        {
            sprite = HeadAtlas.GetSprite("actor_head_" + i);
            if (sprite != null)
            {
                sprites.Add(sprite);
            }
        }
        Sprite[] results = new Sprite[sprites.Count];
        for (int i = 0; i < sprites.Count; i++)
        {
            results[i] = sprites[i];
        }
        return results;
    }
    /// <summary>
    /// Vertical mode picks the variant under Prefabs/Special, otherwise the Prefabs/UI one is used.
    /// The flag is read on every call, so the result follows the current mode.
    /// </summary>
    public static string GetMessageBoxPagePath()
    {
        if(LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    /// <summary>
    /// Identical to GetMessageBoxPagePath.
    /// </summary>
    public static string ResolveMessageBoxPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    /// <summary>
    /// Follows the same orientation rule as the message box path.
    /// </summary>
    public static string GetSendMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    public static string ResolveSendMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    /// <summary>
    /// When IsChipsAccount() is true, a store page is chosen: useStorePage3 is checked before IsInNewSkinGroup(), so StorePage3 wins
    /// when both hold. Otherwise a bank page is chosen according to the bank rule flag.
    /// </summary>
    public static string GetStoreOrBankPagePath()
    {
        // Each condition asks MonoSingleton for the LoginManager instance again, so every flag is
        // read at the moment it is checked.
        if (MonoSingleton<LoginManager>.GetInstance().IsChipsAccount())
        {
            if (MonoSingleton<LoginManager>.GetInstance().useStorePage3)
            {
                return "Prefabs/Special/StorePage3";
            }
            else if (MonoSingleton<LoginManager>.GetInstance().IsInNewSkinGroup())
            {
                return "Prefabs/Special/StorePage2";
            }
            else
            {
                return "Prefabs/Special/StorePage";
            }
        }
        else
        {
            // The bank branch ignores IsVerticalMode: IsBankRequireRule alone selects
            // BankPageVertical, even in landscape mode.
            if(LoginManager.IsBankRequireRule)
            {
                return "Prefabs/Special/BankPageVertical";
            }
            else
            {
                return "Prefabs/UI/BankPage";
            }
        }
    }

    /// <summary>
    /// Returns bare names without a folder, chosen by orientation.
    /// </summary>
    public static string ResolveSevenPokerRoomPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "SevenPokerRootVertical";
        }
        else
        {
            return "SevenPokerRoomPage";
        }
    }

    /// <summary>
    /// Identical to ResolveSevenPokerRoomPagePath.
    /// </summary>
    public static string GetSevenPokerRoomPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "SevenPokerRootVertical";
        }
        else
        {
            return "SevenPokerRoomPage";
        }
    }

    /// <summary>
    /// Skin 11 gets the PointGame helper's room path in either orientation. Only other skins branch
    /// on IsVerticalMode.
    /// </summary>
    public static string ResolveDuominoRoomPagePath()
    {
        if (LoginManager.IsSkin11)
        {
            return PointGame.UGUIHelper.S_ROOMPAGE_POINTGAME;
        }
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/DuominoRoomPageVertical";
        }
        else
        {
            return "Prefabs/RoomPage/DuominoRoomPage";
        }
    }

    /// <summary>
    /// Same as ResolveDuominoRoomPagePath: the skin 11 check comes before the orientation check.
    /// </summary>
    public static string GetDuominoRoomPagePath()
    {
        if (LoginManager.IsSkin11)
        {
            return PointGame.UGUIHelper.S_ROOMPAGE_POINTGAME;
        }
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/DuominoRoomPageVertical";
        }
        else
        {
            return "Prefabs/RoomPage/DuominoRoomPage";
        }
    }

    /// <summary>
    /// Landscape room pages live under Prefabs/RoomPage and vertical ones under Prefabs/Special.
    /// </summary>
    public static string ResolveRoomPagePath()
    {
        if(LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }else
        {
            return "Prefabs/RoomPage/RoomPage";
        }
    }

    /// <summary>
    /// Identical to ResolveRoomPagePath.
    /// </summary>
    public static string GetRoomPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }
        else
        {
            return "Prefabs/RoomPage/RoomPage";
        }
    }


    /// <summary>
    /// Same as GetGamePagePath.
    /// </summary>
    internal static string ResolveGamePagePath(SharedKeys.GameName game, PageKind page, int offset = 0)
    {
        return GetGamePagePathById((int)game, page, offset);
    }

    /// <summary>
    /// Same lookup as GetGamePagePathById: index = page + offset, with an empty string when the game or index is
    /// not found.
    /// </summary>
    internal static string ResolveGamePagePathById(int gameId, PageKind page, int offset = 0)
    {
        string result = string.Empty;
        // The loop does not stop at a match, so if two groups shared a gameId, the later group's
        // path would replace the earlier one whenever its index is in range.
        for (int i = 0; i < pageGroups.Length; i++)
        {
            if (pageGroups[i].gameId == gameId)
            {
                int idx = (int)page + offset;
                if (0 <= idx && idx < pageGroups[i].pagePaths.Length)
                {
                    result = pageGroups[i].pagePaths[idx];
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Worked examples for game 1017: RoomPage (1) with offset 3 gives index 4,
    /// "UIGame17NewChoiceDragonPage". ExtraPage (4) with offset 2 gives index 6,
    /// "UIGame17NewBigWinPage". ExtraPage with offset 3 gives index 7, which is past the end, so
    /// the result is empty. A negative sum, such as RootPage with offset -1, is also empty.
    /// </summary>
    internal static string GetGamePagePathById(int gameId, PageKind page, int offset = 0)
    {
        string result = string.Empty;
        for (int i = 0; i < pageGroups.Length; i++)
        {
            if (pageGroups[i].gameId == gameId)
            {
                int idx = (int)page + offset;
                if (0 <= idx && idx < pageGroups[i].pagePaths.Length)
                {
                    result = pageGroups[i].pagePaths[idx];
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Vertical Game5 pages come from Prefabs/Game5/Vertical with a ForVertical suffix, and
    /// landscape ones come from Prefabs/Game5.
    /// </summary>
    public static string GetGame5ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5ChatPageForVertical";
        }
        else
        {
            return "Prefabs/Game5/Game5ChatPage";
        }
    }

    /// <summary>
    /// Identical to GetGame5ChatPagePath.
    /// </summary>
    public static string ResolveGame5ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5ChatPageForVertical";
        }
        else
        {
            return "Prefabs/Game5/Game5ChatPage";
        }
    }

    /// <summary>
    /// Follows the same orientation rule as the Game5 chat path.
    /// </summary>
    public static string ResolveGame5BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5BackPageForVertical";
        }
        else
        {
            return "Prefabs/Game5/Game5BackPage";
        }
    }

    public static string GetGame5BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5BackPageForVertical";
        }
        else
        {
            return "Prefabs/Game5/Game5BackPage";
        }
    }

    /// <summary>
    /// Unlike the bank page choice, this follows IsVerticalMode rather than IsBankRequireRule.
    /// </summary>
    public static string GetBankRecordPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }
        else
        {
            return "Prefabs/UI/BankRecordPage";
        }
    }

    public static string ResolveBankRecordPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }
        else
        {
            return "Prefabs/UI/BankRecordPage";
        }
    }
    /// <summary>
    /// Wraps a game command as a CS_CMD_GAME_MESSAGE, serialises it with JsonUtility and hands the
    /// JSON to LMNetManager.SendRequest. The command enum is sent as its integer value, and the game id stays a
    /// string.
    /// </summary>
    public static void PostGameMessage(enMSGID cmd, string gameId, int subCmd, string privateData)
    {
        // A new message and a new body are built on each call, so no state carries over between
        // sends.
        ClientProto.CS_CMD_GAME_MESSAGE data = new ClientProto.CS_CMD_GAME_MESSAGE();
        data.cmd = (int)cmd;
        data.gameid = gameId;
        data.subcmd = subCmd;
        data.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        data.body.privatedata = privateData;
        string jsonStr = JsonUtility.ToJson(data);
        LMNetManager.SendRequest(jsonStr, false);
    }
    /// <summary>
    /// Same message building and sending as PostGameMessage.
    /// </summary>
    public static void SendGameMessage(enMSGID cmd, string gameId, int subCmd, string privateData)
    {
        ClientProto.CS_CMD_GAME_MESSAGE data = new ClientProto.CS_CMD_GAME_MESSAGE();
        data.cmd = (int)cmd;
        data.gameid = gameId;
        data.subcmd = subCmd;
        data.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        data.body.privatedata = privateData;
        string jsonStr = JsonUtility.ToJson(data);
        LMNetManager.SendRequest(jsonStr, false);
    }

    /// <summary>
    /// Vertical Game4 pages come from Prefabs/Game4/Vertical, while their landscape forms sit in
    /// Prefabs/UI rather than in a Game4 folder.
    /// </summary>
    public static string GetGame4BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4BackPageForVertical";
        }
        else
        {
            return "Prefabs/UI/Game4BackPage";
        }
    }

    /// <summary>
    /// Identical to GetGame4BackPagePath.
    /// </summary>
    public static string ResolveGame4BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4BackPageForVertical";
        }
        else
        {
            return "Prefabs/UI/Game4BackPage";
        }
    }

    /// <summary>
    /// Follows the same orientation rule as the Game4 back page.
    /// </summary>
    public static string GetGame4ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ChatPageForVertical";
        }
        else
        {
            return "Prefabs/UI/Game4ChatPage";
        }
    }

    public static string ResolveGame4ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ChatPageForVertical";
        }
        else
        {
            return "Prefabs/UI/Game4ChatPage";
        }
    }

    /// <summary>
    /// Vertical and landscape Game5 rule pages differ in both folder and suffix, as with the other
    /// Game5 helpers.
    /// </summary>
    public static string GetGame5RulesPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5RulesPageForVertical";
        }
        else
        {
            return "Prefabs/Game5/Game5RulesPage";
        }
    }

    public static string ResolveGame5RulesPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5RulesPageForVertical";
        }
        else
        {
            return "Prefabs/Game5/Game5RulesPage";
        }
    }

    /// <summary>
    /// Returns the shared profile page; the Game4 variant below uses its own prefabs.
    /// </summary>
    public static string GetProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/ProfilePageVertical";
        }
        else
        {
            return "Prefabs/UI/ProfilePage";
        }
    }

    public static string ResolveProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/ProfilePageVertical";
        }
        else
        {
            return "Prefabs/UI/ProfilePage";
        }
    }

    /// <summary>
    /// Uses the same folder pattern as the other Game4 helpers.
    /// </summary>
    public static string GetGame4ProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical";
        }
        else
        {
            return "Prefabs/UI/Game4ProfilePage";
        }
    }

    public static string ResolveGame4ProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical";
        }
        else
        {
            return "Prefabs/UI/Game4ProfilePage";
        }
    }

    /// <summary>
    /// The flag is read on each call, so the path used to close a tips page must be computed under
    /// the same mode as the path used to open it, or ClosePage will not match.
    /// </summary>
    public static string GetTipsPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TipsPageVertical";
        }
        else
        {
            return "Prefabs/UI/TipsPage";
        }
    }

    public static string ResolveTipsPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TipsPageVertical";
        }
        else
        {
            return "Prefabs/UI/TipsPage";
        }
    }

    /// <summary>
    /// The vertical variant carries a ForVertical suffix, unlike the Vertical suffix used by most
    /// Prefabs/Special pages.
    /// </summary>
    public static string GetTakeCoinPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }
        else
        {
            return "Prefabs/UI/TakeCoinPage";
        }
    }

    public static string ResolveTakeCoinPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }
        else
        {
            return "Prefabs/UI/TakeCoinPage";
        }
    }

    /// <summary>
    /// The vertical check card page lives in the Game4 vertical folder and the landscape one in
    /// Prefabs/UI.
    /// </summary>
    public static string GetCheckCardPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }
        else
        {
            return "Prefabs/UI/CheckCardPage";
        }
    }

    public static string ResolveCheckCardPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }
        else
        {
            return "Prefabs/UI/CheckCardPage";
        }
    }

    /// <summary>
    /// Same choice as GetStoreOrBankPagePath: store variants first, with useStorePage3 taking priority over IsInNewSkinGroup(), and bank
    /// pages otherwise.
    /// </summary>
    public static string ResolveStoreOrBankPagePath()
    {
        if (MonoSingleton<LoginManager>.GetInstance().IsChipsAccount())
        {
            if (MonoSingleton<LoginManager>.GetInstance().useStorePage3)
            {
                return "Prefabs/Special/StorePage3";
            }
            else if (MonoSingleton<LoginManager>.GetInstance().IsInNewSkinGroup())
            {
                return "Prefabs/Special/StorePage2";
            }
            else
            {
                return "Prefabs/Special/StorePage";
            }
        }
        else
        {
            if(LoginManager.IsBankRequireRule)
            {
                return "Prefabs/Special/BankPageVertical";
            }
            else
            {
                return "Prefabs/UI/BankPage";
            }
        }
    }

    /// <summary>
    /// Chosen by IsBankRequireRule, the same flag as the plain bank page, with a _gartaro variant
    /// in each folder.
    /// </summary>
    public static string GetBankGartaroPagePath()
    {
        if(LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPage_gartaroVertical";
        }
        else
        {
            return "Prefabs/UI/BankPage_gartaro";
        }
    }

    /// <summary>
    /// Same as GetBankGartaroPagePath: the choice depends on IsBankRequireRule only.
    /// </summary>
    public static string ResolveBankGartaroPagePath()
    {
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPage_gartaroVertical";
        }
        else
        {
            return "Prefabs/UI/BankPage_gartaro";
        }
    }

    /// <summary>
    /// Picks the settings page by orientation, with the vertical form in Prefabs/Special.
    /// </summary>
    public static string GetSettingPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SettingPageVertical";
        }
        else
        {
            return "Prefabs/UI/SettingPage";
        }
    }

    /// <summary>
    /// Identical to GetSettingPagePath.
    /// </summary>
    public static string ResolveSettingPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SettingPageVertical";
        }
        else
        {
            return "Prefabs/UI/SettingPage";
        }
    }

    /// <summary>
    /// Picks the mail page by orientation, following the same folder rule as the send mail page.
    /// </summary>
    public static string GetMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MailPageVertical";
        }
        else
        {
            return "Prefabs/UI/MailPage";
        }
    }

    /// <summary>
    /// Identical to GetMailPagePath.
    /// </summary>
    public static string ResolveMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MailPageVertical";
        }
        else
        {
            return "Prefabs/UI/MailPage";
        }
    }
}
