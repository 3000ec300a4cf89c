/*
 * Singleton holder for a tweened menu panel that is hidden in Awake. Show tweens the panel in only
 * if it isn't already active, and Close tweens it out before deactivating it.
 */
using Welrinor;

public class MenuButtonsUI : WelrinorSingletonSafe<MenuButtonsUI>
{
    public TweenMe menu;

    private void Awake()
    {
        base.Awake();
        Hide();
    }

    public void Show()
    {
        if (this != null && !menu.isActiveAndEnabled)
        {
            menu.Show();
        }
    }

    public void Hide()
    {
        if (this != null && menu != null && menu.gameObject != null)
        {
            menu.gameObject.SetActive(false);
        }
    }

    public void Close()
    {
        if (this != null)
        {
            menu.Close(() =>
            {
                Hide();
            });
        }
    }
}
