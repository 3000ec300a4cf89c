/*
 * Reacts only once the player has unlocked at least BranchPairSetup.MAXLEVEL, and then shows an
 * all-levels-completed dialog. If the configured NewLevelsTime is still in the future, the
 * remaining time is appended after a space; otherwise only the space is added.
 */
using Google2u;
using Welrinor;
using UnityEngine;
using rowIds = Google2u.Localization.rowIds;

public class ComingSoonButton : WelrinorButtonInteractable
{
    protected override void OnClick()
    {
        if (UnlockManager.Instance.MaxLevelUnlocked >= BranchPairSetup.MAXLEVEL)
        {
            base.OnClick();
            ShowComingSoonDialog();
        }
    }

    public void ShowComingSoonDialog()
    {
        var tail = " ";
        var time = ConfigDownloader.Instance.config.setting.NewLevelsTime;
        if (time > System.DateTime.UtcNow)
        {
            tail += time.Subtract(System.DateTime.UtcNow).ToWelrinorString();
        }
        WelrinorDialog.Instance.Show(TextStrings.Get(rowIds.ID_ALL_LEVELS_COMPLETED) + tail, TextStrings.Get(rowIds.ID_THANK_YOU),
            showClose: true, showEffect: TweenMe.ShowEffect.FromBottom);
    }
}
