// Stand-in for the game engine (Unity): a text drawn in the scene; it holds its text and colour.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
