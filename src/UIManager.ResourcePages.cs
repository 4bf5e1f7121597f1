using UnityEngine;

public partial class UIManager
{
    /// <summary>
    /// Opens a page by its resource path: loads the view and pushes it like OpenPageFromPrefab. A path with no
    /// view returns null. The flag chooses asset-bundle loading in the engine build; here every
    /// view comes from Resources.
    /// </summary>
    public static GameObject OpenPage(string path, bool fromBundle = false)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        return OpenPageFromPrefab(prefab);
    }

    /// <summary>
    /// Opens a page of a game's bundle by its page name. Views of every bundle sit in Resources
    /// under the page name, so the bundle only names where the page comes from.
    /// </summary>
    public static GameObject OpenBundlePage(string page, string bundle)
    {
        GameObject prefab = Resources.Load<GameObject>(page);
        return OpenPageFromPrefab(prefab);
    }

    /// <summary>The hint shown when a room's game is not installed (StateMachineManager).</summary>
    public const LanguageId KEY_UPDATE_RESOURCE_HINT = LanguageId.KEY_UPDATE_RESOURCE_HINT;

    /// <summary>
    /// Pops the tips page with the text of the key.
    /// </summary>
    public static void PopUpSettingPanel(LanguageId key)
    {
        GameObject o = OpenPage(GetTipsPagePath());
        if (o != null && o.GetComponent<UITipsPage>() != null)
        {
            o.GetComponent<UITipsPage>().OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(key), 1);
        }
    }
}
