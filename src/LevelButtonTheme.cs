/// <summary>
/// The look of the map level buttons of a region.
/// </summary>
public enum LevelButtonTheme
{
    Default
}
