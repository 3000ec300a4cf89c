/*
 * On click, after the base handling, opens a dialog showing the counter's stars out of its total
 * levels, with the star icon.
 */
using UnityEngine;

public class TotalStarButton : Welrinor.WelrinorButtonInteractable
{
    public TotalStarsCounter counter;

    protected override void OnClick()
    {
        base.OnClick();
        WelrinorDialog.Instance.Show( TextStrings.GetFmt(Google2u.Localization.rowIds.ID_EARNED_STARS_TEXT, counter.totalStars, counter.totalLevels),  TextStrings.Get(Google2u.Localization.rowIds.ID_EARNED_STARS), null, true, SpriteLoader.Instance.iconStarPopUp, TweenMe.ShowEffect.FromUp );
    }
}
