namespace Welrinor
{
    /// <summary>
    /// A canvas that WelrinorBlockableCanvasManager stacks: only the top one takes input.
    /// </summary>
    public interface IBlockableCanvas
    {
        void Active();
        void DeActive();
        bool IsBlockable();
        SortOrder GetOrder();
        void SetOrder(SortOrder val);
    }
}
