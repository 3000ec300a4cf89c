/// <summary>
/// The baby birds freed from bubbles.
/// </summary>
public enum RescueBirdTheme
{
    None,
    NONE_RANDOMIZE,
    FlyAway_Bird_Blue,
    FlyAway_Bird_Red,
    FlyAway_Bird_Yellow,
    FlyAway_Bird_Green,
    FlyAway_Bird_Pink,
    FlyAway_Bird_Purple,
    Attacking_Bird_First,
    Attacking_Bird_Second,
    Bird_DarkGreen_Obsolete,
    Bird_LightGreen_Obsolete
}
