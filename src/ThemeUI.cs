using UnityEngine;
using Welrinor;

/// <summary>
/// The theme screen: a tab for the characters and one for the dragons, one tab's content shown at a time.
/// </summary>
public class ThemeUI : WelrinorSingletonSafe<ThemeUI>
{
    public enum TabType
    {
        CHARACTER,
        DRAGON
    }

    public PlaneTweener plane;
    public TabButton[] tabs;

    /// <summary>
    /// Each tab's content, in TabType order.
    /// </summary>
    public GameObject[] tabContents;

    public TabType selected;

    public void Show()
    {
        plane.Show(null);
        TabClicked(selected);
    }

    public void TabClicked(TabType type)
    {
        selected = type;
        foreach (TabButton tab in tabs)
        {
            tab.TabValueChanged(type);
        }
        for (int i = 0; i < tabContents.Length; i++)
        {
            tabContents[i].SetActive(i == (int)type);
        }
    }
}
