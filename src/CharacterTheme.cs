/// <summary>
/// The character standing by the shooter. Invalid (0) is what an unsaved choice reads as.
/// </summary>
public enum CharacterTheme
{
    Invalid,
    Random,
    None,
    Kid,
    Waitress,
    Vendor,
    ShopKeeper,
    CandyMaker,
    Chef
}
