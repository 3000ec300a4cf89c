/// <summary>
/// The boosts a player can hold and use in a level.
/// </summary>
public enum BoostType
{
    None,
    Magic,
    Bomb,
    Arrow,
    PeekUp,
    Fireball,
    Snake,
    PlusBalls,
    ThreeBubbles,
    DoubleScore,
    Star
}
