using System.Text.RegularExpressions;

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

    public static string GetName(this CharacterTheme character)
    {
        return Spaced(character.ToString());
    }

    public static string GetName(this EnemyTheme dragon)
    {
        return DragonThemeDisplayItem.GetName(dragon);
    }

    public static string GetName(this RescueBirdTheme babyBird)
    {
        return Spaced(babyBird.ToString());
    }

    public static string GetName(this Animals animal)
    {
        return Spaced(animal.ToString());
    }
}
