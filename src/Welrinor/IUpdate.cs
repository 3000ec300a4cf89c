namespace Welrinor
{
    /// <summary>
    /// Called by WelrinorUpdateManager at the interval it was registered with.
    /// </summary>
    public interface IUpdate
    {
        void WelrinorUpdate();
    }
}
