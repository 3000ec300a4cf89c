// Stand-in for StrangeIoC (strange.extensions.mediation.impl): imported by the game but none of it is used, so it holds
// no members.
namespace strange.extensions.mediation.impl
{
    internal class NamespaceHolder { }
}
