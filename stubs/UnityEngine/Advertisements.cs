// Stand-in for the game engine's ads namespace (UnityEngine.Advertisements): imported by the game but none of it is
// used, so it holds no members.
namespace UnityEngine.Advertisements
{
    internal class NamespaceHolder { }
}
