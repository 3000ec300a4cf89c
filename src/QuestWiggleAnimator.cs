/*
 * Wiggles this object while the active quest is completed but not yet awarded. The Animation is
 * toggled only when that state changes.
 */
using UnityEngine;
using Welrinor;

[RequireComponent(typeof(Animation))]
public class QuestWiggleAnimator : WelrinorUpdater
{
    private Animation anim;
    private bool isAnimating;

    private void Awake()
    {
        this.anim = GetComponent<Animation>();
        this.anim.enabled = false;
        this.isAnimating = false;
    }

    protected override void WelrinorUpdate()
    {
        base.WelrinorUpdate();
        this.isAnimating = WelrinorQuestManager.Instance.ActiveQuest.IsCompleted() && !WelrinorQuestManager.Instance.ActiveQuest.IsAwarded;
        if (this.isAnimating != this.anim.enabled)
        {
            this.anim.enabled = this.isAnimating;
            // On stopping, scale and rotation are reset so the object does not stay at a
            // mid-wiggle pose.
            if (!this.isAnimating)
            {
                this.anim.transform.localScale = Vector3.one;
                this.anim.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }
}
