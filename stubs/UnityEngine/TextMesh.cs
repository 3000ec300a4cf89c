// Stand-in for the game engine (Unity): a text drawn in the scene; it holds its colour.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public Color color { get; set; } = Color.white;
    }
}
