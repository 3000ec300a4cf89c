/*
 * Singleton that holds the display items for baby birds, characters, dragons and animals, gathered
 * in Awake from its children, inactive ones included. Each Show overload first hides everything,
 * then activates the first item whose me matches, and logs an error if none does. Characters are
 * shown through a TweenMe Show and then resized. The Random theme instead hands the whole
 * character list to randomChar.
 */
using Welrinor;
using UnityEngine;

public class CharactersUI : WelrinorSingletonSafe<CharactersUI>
{
    public BabyBirdThemeDisplayItem[] myBabyBirds;
    public CharacterThemeDisplayItem[] mycharacters;
    public DragonThemeDisplayItem[] myDragons;
    public AnimalItem[] myAnimals;
    public RandomCharacterThemeDisplay randomChar;

    void Awake()
    {
        base.Awake();
        // Including inactive children matters because CloseAll deactivates them all straight
        // afterwards, and later calls must still find them.
        myBabyBirds = GetComponentsInChildren<BabyBirdThemeDisplayItem>(true);
        mycharacters = GetComponentsInChildren<CharacterThemeDisplayItem>(true);
        myDragons = GetComponentsInChildren<DragonThemeDisplayItem>(true);
        myAnimals = GetComponentsInChildren<AnimalItem>(true);
        CloseAll();
    }

    public void CloseAll()
    {
        // randomChar is the only element not gathered automatically, so it has to be assigned in
        // the inspector before Awake runs.
        randomChar.gameObject.SetActive(false);
        foreach (BabyBirdThemeDisplayItem item in myBabyBirds)
        {
            item.gameObject.SetActive(false);
        }
        foreach (CharacterThemeDisplayItem item in mycharacters)
        {
            item.gameObject.SetActive(false);
        }
        foreach (DragonThemeDisplayItem item in myDragons)
        {
            item.gameObject.SetActive(false);
        }
        foreach (AnimalItem item in myAnimals)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void Show(RescueBirdTheme me)
    {
        CloseAll();
        foreach (BabyBirdThemeDisplayItem item in myBabyBirds)
        {
            if (item != null && item.me == me)
            {
                item.gameObject.SetActive(true);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me);
    }

    /// <summary>
    /// Validate runs before item.item is touched. At the default scale the child sits at 0; any
    /// other scale raises it 64 units. Its scale is 90 times the factor, so 0.5 gives 45.
    /// </summary>
    public void SetItemChildSize(CharacterThemeDisplayItem item, float scale = 1)
    {
        if (item != null)
        {
            item.Validate();
            item.item.transform.localPosition = new Vector3(0, scale == 1 ? 0 : 64, 0);
            item.item.transform.localScale = Vector3.one * 90 * scale;
        }
    }

    public void Show(CharacterTheme me, float scale = 1f)
    {
        CloseAll();
        if (me == CharacterTheme.Random)
        {
            // The Random path neither calls SetItemChildSize nor uses scale.
            randomChar.Refresh(mycharacters);
            return;
        }

        foreach (CharacterThemeDisplayItem item in mycharacters)
        {
            if (item != null && item.me == me)
            {
                item.GetComponent<TweenMeNonUI>().Show();
                SetItemChildSize(item, scale);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me);
    }

    public void Show(EnemyTheme me)
    {
        CloseAll();
        foreach (DragonThemeDisplayItem item in myDragons)
        {
            if (item != null && item.me == me)
            {
                item.gameObject.SetActive(true);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me);
    }

    public void Show(Animals me)
    {
        CloseAll();
        foreach (AnimalItem item in myAnimals)
        {
            if (item != null && item.me == me)
            {
                item.gameObject.SetActive(true);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me);
    }
}
