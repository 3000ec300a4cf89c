/// <summary>
/// The choices carried from the map into a level.
/// </summary>
public static class LevelSelectController
{
    /// <summary>
    /// A level-up product was bought for the level being played.
    /// </summary>
    public static bool UsingLevelUp;
}
