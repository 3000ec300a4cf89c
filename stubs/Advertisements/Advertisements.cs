// Stand-in for the Advertisements namespace: imported by the game but none of it is used, so it holds no members.
namespace Advertisements
{
    internal class NamespaceHolder { }
}
