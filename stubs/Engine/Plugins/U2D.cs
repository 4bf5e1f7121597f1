// Stand-in for the engine's UnityEngine.U2D sprite atlas. No atlas art is loaded: the atlas holds
// only a sprite count, and GetSprite gives a blank Sprite named as asked.
namespace UnityEngine.U2D
{
    public partial class SpriteAtlas : Object
    {
        public int spriteCount { get; internal set; }
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
