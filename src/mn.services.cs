using UnityEngine;

public partial class mn
{
    /// <summary>
    /// Opens a page by its resource path: loads the view and pushes it like bay. A path with no
    /// view returns null. The flag chooses asset-bundle loading in the engine build; here every
    /// view comes from Resources.
    /// </summary>
    public static GameObject bax(string path, bool fromBundle = false)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        return bay(prefab);
    }

    /// <summary>
    /// Opens a page of a game's bundle by its page name. Views of every bundle sit in Resources
    /// under the page name, so the bundle only names where the page comes from.
    /// </summary>
    public static GameObject baw(string page, string bundle)
    {
        GameObject prefab = Resources.Load<GameObject>(page);
        return bay(prefab);
    }
}
