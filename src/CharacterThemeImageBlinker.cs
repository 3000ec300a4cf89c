/// <summary>
/// Points the base blinker at this character's "GameCharacters/&lt;theme&gt;/Images/Normal/" folder
/// before the base enable logic runs.
/// </summary>
public class CharacterThemeImageBlinker : ResourceImageBlinker
{
    public CharacterTheme me;

    void OnEnable()
    {
        folderPath = GetPath();
        base.OnEnable();
    }

    string GetPath()
    {
        return "GameCharacters/" + me + "/Images/Normal/";
    }
}
