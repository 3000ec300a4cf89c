/// <summary>
/// The dragons and witches that attack on dragon levels. Invalid (0) is what an unsaved choice reads as.
/// </summary>
public enum EnemyTheme
{
    Invalid,
    Random,
    Minion_First,
    Minion_Second,
    Minion_Third,
    MiniBoss_Darla,
    Boss_MadDoc,
    Witch_1,
    Witch_2
}
