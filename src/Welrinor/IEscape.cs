namespace Welrinor
{
    /// <summary>
    /// Told when the back key is pressed while it is the newest one registered with WelrinorEscape.
    /// </summary>
    public interface IEscape
    {
        void Escaped();
    }
}
