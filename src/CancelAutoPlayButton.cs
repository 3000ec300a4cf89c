/*
 * After the base click handling, clears LevelSelectController's needShowPlayDialog flag.
 */
using Welrinor;

public class CancelAutoPlayButton : WelrinorButtonInteractable
{
    protected override void OnClick()
    {
        base.OnClick();
        LevelSelectController.needShowPlayDialog = false;
    }
}
