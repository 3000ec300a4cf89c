/*
 * Forwards its own click to another button after the base click handling, either at once or after
 * delayTime through LeanTween. The forward is dropped when the target is missing or not
 * interactable.
 */
using UnityEngine;
using Welrinor;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class DuplicateButton : WelrinorButtonInteractable {

    public WelrinorButtonInteractable dupButton;

    public bool addDelay;
    [SerializeField]
    private bool timeIndependent;
    [SerializeField]
    private float delayTime = .5f;

    protected override void OnClick()
    {
        base.OnClick();
        if (addDelay) {
            // With timeIndependent set, the delay runs on real time rather than on scaled game
            // time.
            LeanTween.delayedCall(gameObject, delayTime, () => {
                Fire();
            }).setUseEstimatedTime(timeIndependent);
        } else {
            Fire();
        }
    }

    void Fire() {
        if (dupButton != null && dupButton.IsInteractable)
            dupButton.FireClick();     
    }
}
