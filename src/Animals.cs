/// <summary>
/// The creatures in the level background.
/// </summary>
public enum Animals
{
    None,
    Bg_Creature_1,
    Bg_Creature_2,
    Bg_Creature_3,
    Bg_Creature_4
}
