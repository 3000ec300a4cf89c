/*
 * Each of the four Unlock methods sets the popup's name text to the unlocked item's GetName, opens
 * the popup plane, and then hands the same item to CharactersUI for its preview.
 */
using Welrinor;

/// <summary>
/// The popup that shows what the player has just unlocked: its preview and its name.
/// </summary>
public class UnlockUI : WelrinorSingletonSafe<UnlockUI>
{
    public PlaneTweener plane;
    public WelrinorText nameText;

    private void Show(string name)
    {
        // The name is set before the plane opens.
        nameText.Set(name);
        plane.Show(null);
    }

    public void UnlockCharacterTheme(CharacterTheme character)
    {
        Show(character.GetName());
        // CharactersUI.Instance.Show is called for each of the four item types.
        CharactersUI.Instance.Show(character);
    }

    public void UnlockBabyBirdTheme(RescueBirdTheme babyBird)
    {
        Show(babyBird.GetName());
        CharactersUI.Instance.Show(babyBird);
    }

    public void UnlockDragonTheme(EnemyTheme dragon)
    {
        Show(dragon.GetName());
        CharactersUI.Instance.Show(dragon);
    }

    public void UnlockAnimal(Animals animal)
    {
        Show(animal.GetName());
        CharactersUI.Instance.Show(animal);
    }
}
