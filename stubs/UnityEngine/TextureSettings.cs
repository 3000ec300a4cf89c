// Stand-in for the game engine (Unity): a texture's sampling settings, held as set with the engine's defaults; nothing
// is drawn.
namespace UnityEngine
{
    public enum TextureWrapMode { Repeat = 0 }

    public partial class Texture
    {
        public int anisoLevel { get; set; } = 1;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public float mipMapBias { get; set; }
    }
}
