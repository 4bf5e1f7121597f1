using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public partial class mn
{
    /// <summary>
    /// The UI paths below are resource paths loaded from Resources. The bare names further down
    /// carry no folder.
    /// </summary>
    public static string si = "Prefabs/UI/RegisterPage";
    public static string sj = "Prefabs/UI/Game4ConfirmPage";
    public static string sk = "Prefabs/UI/RoomPage";
    public static string sl = "Prefabs/UI/InputNamePage";
    public static string sm = "Prefabs/UI/NetTipsPage";
    public static string sn = "Prefabs/UI/waitTipsPage";
    public static string so = "Prefabs/UI/TutorialPage";
    public static string sp = "Prefabs/UI/BonusPage";
    public static string sq = "Prefabs/UI/AnnouncementPage";
    public static string sr = "Prefabs/UI/HistoryPage";
    public static string ss = "Prefabs/UI/JackpotPage";
    public static string st = "Prefabs/UI/Game4JackpotPage";
    public static string su = "Prefabs/UI/Game4ResultPage";
    public static string sv = "Prefabs/UI/Game4TopTipsPage";
    public static string sw = "Prefabs/UI/WinJackpotPage";
    public static string sx = "Prefabs/UI/QuickSeatPage";
    public static string sy = "Prefabs/UI/urlAdsPage";
    public static string sz = "Prefabs/UI/NotificationTopTipsPage";
    public static string ta = "Prefabs/Special/BankPageVertical";
    public static string tb = "Prefabs/Special/BankRecordPageVertical";

    private static List<GameObject> openPages = new List<GameObject>();
    private static Dictionary<int, Sprite> headSprites = new Dictionary<int, Sprite>();

    public static string te = "Prefabs/Game5/Game5ConfirmPage";
    public static string tf = "Prefabs/Game5/Game5JackpotPage";
    public static string tg = "Prefabs/Game5/Game5ProfilePage";
    public static string th = "Prefabs/Game5/Game5TopTipsPage";
    public static string ti = "Prefabs/Game5/Game5RulesPage2";
    public static string tj = "Prefabs/Game5/Game5HistoryPage";
    public static string tk = "Prefabs/Game5/Game5WinJackpotPage";
    public static string tl = "NumberGameRoomPage";

    public static SpriteAtlas tm = null;
    public static string tn = "BandarDaDuRoomPage";
    public static string to = "BandarSeat";
    public static string tp = "BandarBuy";
    public static string tq = "BandarRules";
    public static string tr = "BandarHistor";
    public static string ts = "BandarStakes";
    public static string tt = "BandarTip";
    public static string tu = "BandarTipsPage";

    public static string tv = "BandarQRoomPage";
    public static string tw = "BandarQSeat";
    public static string tx = "BandarQBuy";
    public static string ty = "BandarQRules";
    public static string tz = "BandarQHistor";
    public static string ua = "BandarQStakes";
    public static string ub = "BandarQTip";

    public static string uc = "BandarADuQRoomPage";
    public static string ud = "BandarADuQSeat";
    public static string ue = "BandarADuQBuy";
    public static string uf = "BandarADuQRules";
    public static string ug = "BandarADuQHistor";
    public static string uh = "BandarADuQStakes";
    public static string ui = "BandarADuQTip";

	public static string uj		= "BandarSaKongRoomPage";
	public static string uk		= "SaKongSeat";
	public static string ul		= "SaKongBuy";
	public static string um		= "SaKongRules";
	public static string un		= "SaKongHistor";
	public static string uo		= "SaKongStakes";
	public static string up		= "SaKongTip";
	
	public static string uq		= "Big2RoomPage";
	public static string ur		= "Big2Seat";
	
	public static string us		= "Game14Options";
	public static string ut		= "Game14ProfilePage";
	public static string uu		= "Game14Rule";
	public static string uv 	= "Game14ChatPage";
	public static string uw 	= "Game14HistoryPage";
	public static string ux 	= "Game14Buy";
	public static string uy		= "Game14Result";
	
	internal static readonly string uz     = "Prefabs/Special/UIRoomSlotMachineInLobby";
	internal static readonly string va     = "UIRoomFiveDragonForVertical";
	internal static readonly string vb     = "UIGame17RulePage";
	internal static readonly string vc     = "UIGame17ChoiceDragonPage";
	internal static readonly string vd     = "UIGame17GamblePage";
	internal static readonly string ve     = "UIGame17RecordPage";
	internal static readonly string vf     = "UIRoomTelriVexForVertical";
	internal static readonly string vg     = "UIGame18RulePage";
	internal static readonly string vh     = "UIGame18RecordPage";
	internal static readonly string vi     = "UIRoomSuperDragonForVertical";
	internal static readonly string vj     = "UIGame19RulePage";
	internal static readonly string vk     = "UIGame19RecordPage";
	internal static readonly string vl     = "UIRoomSuperDragonDeluxeForVertical";
	internal static readonly string vm     = "UIGame20RulePage";
	internal static readonly string vn     = "UIGame20RecordPage";
	internal static readonly string vo     = "UIRoomBirdsPartyForVertical";
	internal static readonly string vp     = "UIGame21RulePage";
	internal static readonly string vq     = "UIGame21RecordPage";
	internal static readonly string vr     = "Game25Page";
	internal static readonly string vs     = "UIGame25Rule";
	internal static readonly string vt     = "UIGame25RecordPage";
	
	public static string vu = "FiveJokerRoomPage";
	public static string vv = "FiveJokerGamble";
	public static string vw = "FivejokerRoomHistroyPage";
	
	public static string vx     = "UIGame30RecordPage";
	public static string vy     = "UIGame30Rule";

	public static string vz     = "LotteryPage";
	public static string wa     = "LotteryBetList";
	public static string wb     = "LotterySendBet";
	public static string wc     = "LotteryGameGuide";
	public static string wd     = "LotteryNumbar";
	public static string we     = "LotteryNumbarData";
	public static string wf     = "LotteryNumbarDetails";
	public static string wg     = "LotteryTransction";
	
	public static string wh = "SettingGame40Page";
	
	class PageGroup {
        internal int	   gameId		 = 0;
        internal string[] pagePaths		 = null;
    }
	/// <summary>
	/// The order of pagePaths is significant. Positions 0 to 4 must line up with the enum a values,
	/// and later entries are reached only through an offset from ExtraPage or from an earlier page.
	/// </summary>
	static  PageGroup[]	pageGroups	= new PageGroup[] {
        new PageGroup() { gameId = 1017, pagePaths = new string[] { "Game17Root", "UIRoomFiveDragonNewForVertical", "UIGame17NewRulePage", "UIGame17NewRecordPage", "UIGame17NewChoiceDragonPage", "UIGame17NewGamblePage", "UIGame17NewBigWinPage" } },
	};
	/// <summary>
	/// These values are array indexes into PageGroup.pagePaths, not identifiers. Renumbering them
	/// changes which page every caller opens.
	/// </summary>
	internal enum a
	{
        RootPage	  = 0,
        RoomPage	  = 1,
        RulePage	  = 2,
        RecordPage	  = 3,
        ExtraPage	  = 4,
    }
	
    /// <summary>
    /// Exact name match against open pages, the same as bat.
    /// </summary>
    public static bool uzn(string pageName)
    {
        for (int i = 0; i < openPages.Count; i++)
        {
            if (openPages[i].name.Equals(pageName)) return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the top of the open-page stack, or null when it is empty.
    /// </summary>
    public static GameObject uzp()
    {
        GameObject result = null;
        if (openPages.Count > 0)
        {
            result = openPages[openPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// Same as bau: returns an empty string when there is no usable top page.
    /// </summary>
    public static string uzo()
    {
        string result = string.Empty;
        if(openPages.Count>0 && openPages[openPages.Count - 1]!=null)
        {
            result = openPages[openPages.Count - 1].name;
        }
        return result;
    }
    /// <summary>
    /// Same as bas: closes the earliest open page whose name equals the argument or is its suffix.
    /// Nothing happens when there is no match.
    /// </summary>
    public static void uzm(string pageName)
    {
        Debug.LogError("Pop:" + pageName);
        int removeIndex = -1;
        for(int i=0;i<openPages.Count;i++)
        {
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
            GameObject.Destroy(openPages[removeIndex]);
            openPages.RemoveAt(removeIndex);
        }
    }
    /// <summary>
    /// Opens a page of a game listed in pageGroups. When bao finds no path (unknown game or index
    /// out of range) it returns null and loads nothing. Otherwise it hands the path and the enum
    /// name of the game to baw.
    /// </summary>
    internal static GameObject uzk(SharedKeys.GameName game, a page, int offset = 0)
    {
        string path = bao((int)game, page, offset);
        if (string.IsNullOrEmpty(path)) return null;
        return baw(path, game.ToString());
    }
    /// <summary>
    /// Closes the page resolved by bao. An empty path closes nothing unless an open page has an
    /// empty name.
    /// </summary>
    internal static void uzl(SharedKeys.GameName game, a page, int offset = 0)
    {
        string path = bao((int)game, page, offset);
        bas(path);
    }
    /// <summary>
    /// Same as uzl: resolves the path and closes that page.
    /// </summary>
    internal static void bar(SharedKeys.GameName game, a page, int offset = 0)
    {
        string path = bao((int)game, page, offset);
        bas(path);
    }
    /// <summary>
    /// Returns the resolved name without opening anything. The result is empty when nothing
    /// matches.
    /// </summary>
    internal static string ban(SharedKeys.GameName game, a page, int offset = 0)
    {
        return bao((int)game, page, offset);
    }

    /// <summary>
    /// Closes one open page by name. The scan runs from the oldest page upward, so only the
    /// earliest match is destroyed, even if the same page was opened twice.
    /// </summary>
    public static void bas(string pageName)
    {
        Debug.LogError("Pop:" + pageName);
        int removeIndex = -1;
        for (int i = 0; i < openPages.Count; i++)
        {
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
        if (removeIndex >= 0)
        {
            // Destroy takes effect at the end of the frame, but the entry is removed from the list
            // at once. Queries made later in the same frame no longer see the page.
            GameObject.Destroy(openPages[removeIndex]);
            openPages.RemoveAt(removeIndex);
        }
    }
    /// <summary>
    /// Exact name match only. Unlike closing, a full path will not match a page named by its last
    /// segment.
    /// </summary>
    public static bool bat(string pageName)
    {
        for (int i = 0; i < openPages.Count; i++)
        {
            if (openPages[i].name.Equals(pageName)) return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the most recently opened page, or null when none is open.
    /// </summary>
    public static GameObject bav()
    {
        GameObject result = null;
        if (openPages.Count > 0)
        {
            result = openPages[openPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// Returns the top page's name. Returns an empty string when the stack is empty or the top
    /// entry is null.
    /// </summary>
    public static string bau()
    {
        string result = string.Empty;
        if (openPages.Count > 0 && openPages[openPages.Count - 1] != null)
        {
            result = openPages[openPages.Count - 1].name;
        }
        return result;
    }

    /// <summary>
    /// Instantiates a prefab under "DyUIRoot" and pushes it on the open-page stack so it draws
    /// above the page that is currently on top. If "DyUIRoot" is missing, the page is neither
    /// parented nor recorded.
    /// </summary>
    public static GameObject uzs(GameObject prefab)
    {
        GameObject newObj = null;
        GameObject obj = prefab;
        if (obj != null)
        {
            newObj = GameObject.Instantiate(obj) as GameObject;
            if (newObj != null)
            {
                GameObject camera = GameObject.Find("Camera");
                GameObject root = GameObject.Find("DyUIRoot");
                if (root != null)
                {
                    // The clone takes the prefab's exact name because Instantiate appends
                    // "(Clone)". The name lookups in bat, uzn and bas compare against this name.
                    newObj.name = prefab.name;
                    newObj.transform.SetParent(root.transform);
                    newObj.transform.localPosition = Vector3.zero;
                    newObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    // With no page open, or when the top page has no Canvas, the base stays at
                    // 100, so the new page's canvases get 102 and 103.
                    int sortOrder = 100;
                    if (openPages.Count > 0 && openPages[openPages.Count - 1]!=null)
                    {
                        Canvas c = openPages[openPages.Count - 1].GetComponentInChildren<Canvas>();
                        if (c != null)
                        {
                            // The base comes from the first Canvas found on the top page, taken as
                            // an absolute value so a negative order still stacks upward. For
                            // example, a top canvas at 105 gives the new page 107 for its first
                            // two canvases and 108 for the rest.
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
                                // The first two canvases found (the page root and its first nested
                                // one) share one order. Any further canvases sit one above them,
                                // so they draw over the page body. Each new page therefore climbs
                                // 2 or 3 above the previous top.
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
                    // The page is recorded before it is activated, so a later open reads this
                    // page's canvas as the new base.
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

    /// <summary>
    /// Casts a raw game id to SharedKeys.GameName. Ids outside the enum still reach bao, which returns an empty
    /// path for them, so no page opens.
    /// </summary>
    internal static GameObject uzj(int gameId, a page, int offset = 0)
    {
        return baq((SharedKeys.GameName)gameId, page, offset);
    }
   
    internal static GameObject bap(int gameId, a page, int offset = 0)
    {
        return baq((SharedKeys.GameName)gameId, page, offset);
    }
    /// <summary>
    /// Same as uzk. An empty path returns null before anything is loaded.
    /// </summary>
    internal static GameObject baq(SharedKeys.GameName game, a page, int offset = 0)
    {
        string path = bao((int)game, page, offset);
        if (string.IsNullOrEmpty(path)) return null;
        return baw(path, game.ToString());
    }
  
    /// <summary>
    /// Same behaviour as uzs: parents under "DyUIRoot", renames, sorts above the top page, pushes
    /// and activates.
    /// </summary>
    public static GameObject bay(GameObject prefab)
    {
        GameObject newObj = null;
        GameObject obj = prefab;
        if (obj != null)
        {
            newObj = GameObject.Instantiate(obj) as GameObject;
            if (newObj != null)
            {
                GameObject camera = GameObject.Find("Camera");
                GameObject root = GameObject.Find("DyUIRoot");
                if (root != null)
                {
                    newObj.name = prefab.name;
                    newObj.transform.SetParent(root.transform);
                    newObj.transform.localPosition = Vector3.zero;
                    newObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Base order when nothing suitable is on top. See the worked numbers in uzs.
                    int sortOrder = 100;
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
                                // As in uzs, the first two canvases get base + 2 and the others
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


    /// <summary>
    /// The head atlas is loaded once and cached in tm for all the avatar helpers below. The sprite
    /// name is "actor_head_" followed by the id, so head 7 looks up "actor_head_7".
    /// </summary>
    public static Sprite uzt(int headId)
    {
        if (tm == null)
        {
            UnityEngine.Object info = Resources.Load("SpriteAtlas/headAtlas");
            tm = info as SpriteAtlas;
        }

        return tm.GetSprite("actor_head_" + headId);
    }
    /// <summary>
    /// Same as uzt: lazily loads the shared atlas and returns the sprite for that head id.
    /// </summary>
    public static Sprite baz(int headId)
    {
        if (tm == null)
        {
            UnityEngine.Object info = Resources.Load("SpriteAtlas/headAtlas");
            tm = info as SpriteAtlas;
        }
        
        return tm.GetSprite("actor_head_" + headId);
    }
    /// <summary>
    /// Probes ids 0 to spriteCount-1 and keeps only the sprites that exist. When ids have gaps, the
    /// array index stops matching the head id. For example, with 3 sprites named for heads 0, 2 and
    /// 5, only heads 0 and 2 are returned, at indexes 0 and 1.
    /// </summary>
    public static Sprite[] bba()
    {
        if (tm == null)
        {
            tm = Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas;
        }
        List<Sprite> sprites = new List<Sprite>();
        Sprite sprite = null;
        for (int i = 0; i < tm.spriteCount; i++)
        {
            sprite = tm.GetSprite("actor_head_" + i);
            if (sprite != null)
            {
                sprites.Add(sprite);
            }
        }
        // Copied into an array of exactly the found count, so the array is empty when no id in
        // range exists.
        Sprite[] results = new Sprite[sprites.Count];
        for (int i = 0; i < sprites.Count; i++)
        {
            results[i] = sprites[i];
        }
        return results;
    }
    /// <summary>
    /// Same as bba: returns the existing heads among ids below spriteCount, in ascending order.
    /// </summary>
    public static Sprite[] uzu()
    {
        if (tm == null)
        {
            tm = Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas;
        }
        List<Sprite> sprites = new List<Sprite>();
        Sprite sprite = null;
        for (int i = 0; i < tm.spriteCount; i++)
        {
            sprite = tm.GetSprite("actor_head_" + i);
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
    /// Each layout helper below returns the vertical prefab when vertical mode is on and the
    /// landscape prefab otherwise. Each name pair returns the same path.
    /// </summary>
    public static string zt()
    {
        if(LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    public static string uyn()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    public static string baa()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    public static string uyu()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    /// <summary>
    /// When bws() is true, a store page is chosen: bei is checked before bwu(), so StorePage3 wins
    /// when both hold. Otherwise a bank page is chosen according to the bank rule flag.
    /// </summary>
    public static string baf()
    {
        if (RenteZo<LoginManager>.GetInstance().bws())
        {
            if (RenteZo<LoginManager>.GetInstance().bei)
            {
                return "Prefabs/Special/StorePage3";
            }
            else if (RenteZo<LoginManager>.GetInstance().bwu())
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
    /// Unlike most pages here, the vertical and horizontal results are bare names without a
    /// "Prefabs/" folder.
    /// </summary>
    public static string uzf()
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

    public static string bal()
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
    /// Skin 11 is checked before orientation, so in that skin the point-game room page is used in
    /// both layouts.
    /// </summary>
    public static string uze()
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
    /// Same as uze: the skin 11 check comes before the orientation check.
    /// </summary>
    public static string bak()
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

    public static string uzg()
    {
        if(LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }else
        {
            return "Prefabs/RoomPage/RoomPage";
        }
    }

    public static string bam()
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
    /// Same as ban.
    /// </summary>
    internal static string uzh(SharedKeys.GameName game, a page, int offset = 0)
    {
        return bao((int)game, page, offset);
    }

    /// <summary>
    /// Same lookup as bao: index = page + offset, with an empty string when the game or index is
    /// not found.
    /// </summary>
    internal static string uzi(int gameId, a page, int offset = 0)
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
    /// Resolves a game page to a resource name. The index is page + offset. For example, for game
    /// 1017, RoomPage (1) with offset 3 gives index 4, which is "UIGame17NewChoiceDragonPage". An
    /// unknown game or an out-of-range index yields an empty string. If two groups shared an id,
    /// the later one would win.
    /// </summary>
    internal static string bao(int gameId, a page, int offset = 0)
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

    public static string bai()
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

    public static string uzc()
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

    public static string uzb()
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

    public static string bah()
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

    public static string bag()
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

    public static string uza()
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
    public static void uzv(enMSGID cmd, string gameId, int subCmd, string privateData)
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
    /// Same message building and sending as uzv.
    /// </summary>
    public static void bbb(enMSGID cmd, string gameId, int subCmd, string privateData)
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

    public static string zu()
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

    public static string uyo()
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

    public static string zv()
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

    public static string uyp()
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

    public static string baj()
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

    public static string uzd()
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

    public static string zw()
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

    public static string uyq()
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

    public static string bab()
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

    public static string uyv()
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

    public static string zx()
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

    public static string uyr()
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

    public static string bac()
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

    public static string uyw()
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

    public static string bad()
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

    public static string uyx()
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
    /// Same choice as baf: store variants first, with bei taking priority over bwu(), and bank
    /// pages otherwise.
    /// </summary>
    public static string uyz()
    {
        if (RenteZo<LoginManager>.GetInstance().bws())
        {
            if (RenteZo<LoginManager>.GetInstance().bei)
            {
                return "Prefabs/Special/StorePage3";
            }
            else if (RenteZo<LoginManager>.GetInstance().bwu())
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
    /// Picks the layout by the bank rule flag, not by vertical mode.
    /// </summary>
    public static string bae()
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
    /// Same as bae: the choice depends on IsBankRequireRule only.
    /// </summary>
    public static string uyy()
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

    public static string zy()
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

    public static string uys()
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

    public static string zz()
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

    public static string uyt()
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
