// Stand-in for the Unity UI Extensions package (namespace UnityEngine.UI.Extensions): the Domino
// squeeze page imports it and uses none of its types, so the namespace holds one empty marker.
namespace UnityEngine.UI.Extensions
{
    /// <summary>Marks the namespace of the UI extensions package; nothing in the game uses it.</summary>
    public static class UIExtensionsPackage
    {
    }
}
