// Stand-in for the engine's UnityEngine.Rendering namespace, which src only imports. Nothing is
// drawn; the namespace holds the one setting the renderer components name.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
