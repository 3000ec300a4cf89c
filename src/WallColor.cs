/// <summary>
/// The colour of the level walls.
/// </summary>
public enum WallColor
{
    NONE,
    BLACK,
    BLUE,
    WHITE
}
