using Welrinor;
using UnityEngine.SceneManagement;

public class MenuLevelButton : WelrinorButtonInteractable
{
    protected override void OnClick()
    {
        base.OnClick();
        // Scene with build index 3, the menu scene as WelrinorSceneActivator maps it.
        SceneManager.LoadSceneAsync(Constants.Levels.MENU);
    }
}
