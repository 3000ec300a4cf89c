/// <summary>
/// Whether the player may scroll the map by touch; turned off while the map plays an animation of its own.
/// </summary>
public static class TouchScroller
{
    public static bool Enabled = true;

    public static bool IsEnabled()
    {
        return Enabled;
    }
}
