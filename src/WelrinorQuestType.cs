/// <summary>
/// What a quest task counts: bubbles of a colour popped, baby birds freed, boosts used, dragons beaten,
/// stars won.
/// </summary>
public enum WelrinorQuestType
{
    BUBBLE,
    BABY_BIRD,
    BOOST,
    DRAGON,
    STARS
}
