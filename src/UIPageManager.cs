using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page switching of the hand-card peek page (UICheckCardPage), on top of UIManager's page stack: SetPage
/// opens a page over the current one (unless it is already open), or, given the previous page, closes the current one.
/// </summary>
public static partial class UIPageManager
{
	public static string CheckCardPage = "Prefabs/UI/CheckCardPage";

	private static List<string> mPageHistory = new List<string>();

	/// <summary>Opens a page from its view (the point game's pages), as UIManager.OpenPageFromPrefab does.</summary>
	public static GameObject ShowPage(GameObject prefab)
	{
		return UIManager.OpenPageFromPrefab(prefab);
	}

	public static void HidePage(string pageName)
	{
		UIManager.ClosePage(pageName);
	}

	public static string GetPreviousPage()
	{
		return mPageHistory.Count > 1 ? mPageHistory[mPageHistory.Count - 2] : string.Empty;
	}

	public static void SetPage(string page)
	{
		if (mPageHistory.Count > 0 && mPageHistory[mPageHistory.Count - 1] == page)
		{
			return;
		}
		if (mPageHistory.Count > 0 && page == GetPreviousPage() || page == string.Empty)
		{
			if (mPageHistory.Count > 0)
			{
				UIManager.ClosePage(mPageHistory[mPageHistory.Count - 1]);
				mPageHistory.RemoveAt(mPageHistory.Count - 1);
			}
			return;
		}
		if (mPageHistory.Count == 0)
		{
			mPageHistory.Add(string.Empty);
		}
		mPageHistory.Add(page);
		if (!UIManager.IsPageOpen(page.Substring(page.LastIndexOf('/') + 1)) && UIManager.OpenPage(page) == null)
		{
			Debug.LogError("UIPageManager: no page " + page);
		}
	}
}
