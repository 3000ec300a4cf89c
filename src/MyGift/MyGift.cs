namespace MyGift
{
    /// <summary>
    /// The gift screens import this namespace; it holds nothing else.
    /// </summary>
    internal static class MyGiftNamespace
    {
    }
}
