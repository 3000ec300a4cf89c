using System;
using System.Text.RegularExpressions;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// Display names of the characters, dragons, baby birds and background creatures.
/// </summary>
public static class ThemeExtensions
{
    /// <summary>
    /// The name's words spaced: "ShopKeeper" is "Shop Keeper", "FlyAway_Bird_Red" is "Fly Away Bird Red".
    /// </summary>
    private static string Spaced(string name)
    {
        return Regex.Replace(name.Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
    }

    /// <summary>
    /// The text of the string table's row of that name; the spaced name where the table has no such row.
    /// </summary>
    private static string FromTable(string row, string name)
    {
        rowIds id;
        return Enum.TryParse(row, out id) ? TextStrings.Get(id) : Spaced(name);
    }

    public static string GetName(this CharacterTheme character)
    {
        return FromTable("ID_CHARACTER_" + character.ToString().ToUpperInvariant(), character.ToString());
    }

    public static string GetName(this EnemyTheme dragon)
    {
        return DragonThemeDisplayItem.GetName(dragon);
    }

    public static string GetName(this RescueBirdTheme babyBird)
    {
        return FromTable(babyBird.ToString().Replace("FlyAway_Bird_", "ID_BIRDY_").ToUpperInvariant(), babyBird.ToString());
    }

    public static string GetName(this Animals animal)
    {
        return Spaced(animal.ToString());
    }

    /// <summary>
    /// A real character, not a choice such as Random.
    /// </summary>
    public static bool IsSpecific(this CharacterTheme character)
    {
        return character != CharacterTheme.Invalid && character != CharacterTheme.Random && character != CharacterTheme.None;
    }

    /// <summary>
    /// A real dragon or witch, not a choice such as Random.
    /// </summary>
    public static bool IsSpecific(this EnemyTheme dragon)
    {
        return dragon != EnemyTheme.Invalid && dragon != EnemyTheme.Random;
    }

    /// <summary>
    /// The first two creatures walk the ground; the other two fly.
    /// </summary>
    public static bool IsWalkAnimal(this Animals animal)
    {
        return animal == Animals.Bg_Creature_1 || animal == Animals.Bg_Creature_2;
    }

    public static bool IsFlyBird(this Animals animal)
    {
        return animal == Animals.Bg_Creature_3 || animal == Animals.Bg_Creature_4;
    }

    /// <summary>
    /// A baby bird that flies off once freed.
    /// </summary>
    public static bool IsFlyBird(this RescueBirdTheme babyBird)
    {
        return babyBird.ToString().StartsWith("FlyAway_");
    }

    /// <summary>
    /// A baby bird that attacks the dragon.
    /// </summary>
    public static bool IsDragonBird(this RescueBirdTheme babyBird)
    {
        return babyBird == RescueBirdTheme.Attacking_Bird_First || babyBird == RescueBirdTheme.Attacking_Bird_Second;
    }
}
