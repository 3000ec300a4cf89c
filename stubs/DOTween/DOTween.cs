// Stand-in for DOTween: the game's files import the DG.Tweening namespace but call nothing from it.
namespace DG.Tweening
{
    /// <summary>Gives the imported namespace a type; the game uses no member of it.</summary>
    internal class NamespaceHolder { }
}
