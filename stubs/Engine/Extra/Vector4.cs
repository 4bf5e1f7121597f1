// Stand-in piece for the engine's Vector4.Lerp (used by the lobby widgets' gradient text).
namespace UnityEngine
{
    public partial struct Vector4
    {
        public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
        {
            t = t < 0f ? 0f : (t > 1f ? 1f : t);
            return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
        }
    }
}
