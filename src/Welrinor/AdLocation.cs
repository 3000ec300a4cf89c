namespace Welrinor
{
    /// <summary>
    /// The places in the game where AdvLocationManager may show an interstitial.
    /// </summary>
    public enum AdLocation
    {
        QUEST_COMPLETE,
        SPIN_WHEEL,
        LOCAL_GIFT,
        MAP_FORCE,
        MENU_SCREEN
    }
}
