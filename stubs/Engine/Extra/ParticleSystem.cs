// Stand-in piece for the engine's particle main module settings the slot games set (start colour,
// play on awake); the stand-in draws nothing, so the values are only kept.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public partial struct MainModule
        {
            public Color startColor { get; set; }
            public bool playOnAwake { get; set; }
        }
    }
}
