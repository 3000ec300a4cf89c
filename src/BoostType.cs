/// <summary>
/// The boosts a player can hold and use in a level.
/// </summary>
public enum BoostType
{
    /// <summary>
    /// None is the empty value that IsSpecific rejects and that Rows maps to the generic texts.
    /// </summary>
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

public static class BoostTypeExtensions
{
    /// <summary>
    /// A real boost, not the empty value.
    /// </summary>
    public static bool IsSpecific(this BoostType boost)
    {
        return boost != BoostType.None;
    }

    /// <summary>
    /// Chosen before a level and given when it starts.
    /// </summary>
    public static bool IsPreLevelBoost(this BoostType boost)
    {
        // Exactly these four are pre-level boosts; a new pre-level boost has to be added here, or
        // it will count as a gameplay boost.
        return boost == BoostType.Arrow || boost == BoostType.PlusBalls || boost == BoostType.DoubleScore || boost == BoostType.ThreeBubbles;
    }

    /// <summary>
    /// Used while a level is played.
    /// </summary>
    public static bool IsGameplayBoost(this BoostType boost)
    {
        // This makes the gameplay boosts everything else except None: Magic, Bomb, PeekUp,
        // Fireball, Snake and Star.
        return boost.IsSpecific() && !boost.IsPreLevelBoost();
    }

    public static string GetName(this BoostType boost)
    {
        // Element 0 of the pair from Rows is the name row.
        return TextStrings.Get(Rows(boost)[0]);
    }

    public static string GetDescription(this BoostType boost)
    {
        // Element 1 of the pair is the description row.
        return TextStrings.Get(Rows(boost)[1]);
    }

    /// <summary>
    /// The rows of the boost's name and description.
    /// </summary>
    private static Google2u.Localization.rowIds[] Rows(BoostType boost)
    {
        // Each call builds a new two-element array holding the name row first and the description
        // row second.
        switch (boost)
        {
            case BoostType.Magic: return new[] { Google2u.Localization.rowIds.ID_MAGIC, Google2u.Localization.rowIds.ID_MAGIC_DETAILS };
            case BoostType.Bomb: return new[] { Google2u.Localization.rowIds.ID_BOMB, Google2u.Localization.rowIds.ID_BOMB_DETAILS };
            case BoostType.Arrow: return new[] { Google2u.Localization.rowIds.ID_ARROW, Google2u.Localization.rowIds.ID_ARROW_DETAILS };
            case BoostType.PeekUp: return new[] { Google2u.Localization.rowIds.ID_PEEK, Google2u.Localization.rowIds.ID_PEEK_DESCRIPTION };
            case BoostType.Fireball: return new[] { Google2u.Localization.rowIds.ID_FIREBALL, Google2u.Localization.rowIds.ID_FIREBALL_DETAILS };
            case BoostType.Snake: return new[] { Google2u.Localization.rowIds.ID_SNAKE, Google2u.Localization.rowIds.ID_SNAKE_DETAILS };
            case BoostType.PlusBalls: return new[] { Google2u.Localization.rowIds.ID_PLUS_BALLS, Google2u.Localization.rowIds.ID_PLUS_BALLS_DETAILS };
            case BoostType.ThreeBubbles: return new[] { Google2u.Localization.rowIds.ID_THREE_BUBBLE, Google2u.Localization.rowIds.ID_THREE_BUBBLE_DETAILS };
            case BoostType.DoubleScore: return new[] { Google2u.Localization.rowIds.ID_DOUBLE_SCORE, Google2u.Localization.rowIds.ID_DOUBLE_SCORE_DETAILS };
            case BoostType.Star: return new[] { Google2u.Localization.rowIds.ID_STARFALL, Google2u.Localization.rowIds.ID_STARFALL_DESCRIPTION };
        }
        // None, or any value the switch does not list (such as an integer cast to BoostType), gets
        // the generic boost name and the not-applicable description.
        return new[] { Google2u.Localization.rowIds.ID_BOOST, Google2u.Localization.rowIds.ID_BOOST_NOT_APPLICABLE };
    }
}
