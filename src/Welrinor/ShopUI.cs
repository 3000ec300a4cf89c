namespace Welrinor
{
    /// <summary>
    /// The gem shop popup; remembers where it was opened from for the purchase reports.
    /// </summary>
    public class ShopUI : WelrinorSingletonSafe<ShopUI>
    {
        public PlaneTweener content;

        public string ShopSource { get; private set; }

        public void Show(string source)
        {
            ShopSource = source;
            content.Show(null);
        }
    }
}
