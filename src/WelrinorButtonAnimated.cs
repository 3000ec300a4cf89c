/*
 * An animated button that, according to the user's animation setting, either drives its
 * transitions with the Animator or falls back to colour tint. It can play Help, Happy and Normal
 * triggers and show an optional arrow pointing at itself.
 */
using Welrinor;
using UnityEngine;

[RequireComponent(typeof(Animator), typeof(UnityEngine.UI.Button))]
public class WelrinorButtonAnimated : WelrinorButtonInteractable {
    public Mode mode;
    public GameObject arrowPrefab;
    public RuntimeAnimatorController buttonController;
    public bool IsHappyOnEnable;

    private Animator anim;
    private GameObject helpArrow;

    public enum Mode {
        UP,
        DOWN,
        NONE,
    }

    void Awake() {
        // This Awake hides the base one, so this call is needed to fill the button field that
        // Start uses.
        base.Awake();
        anim = GetComponent<Animator>();
    }

    void Start() {
        if (WelrinorSetting.Instance.userSetting.animationOn) {
            anim.enabled = true;
            button.transition = UnityEngine.UI.Selectable.Transition.Animation;
        } else {
            button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
            anim.enabled = false;
        }
    }


    public void ShowHelp(bool playAnimation = true) {
        // The isActiveAndEnabled checks skip the triggers when Start has disabled the Animator.
        if (playAnimation && anim.isActiveAndEnabled) {
            anim.SetTrigger("Help");
        }

        // The arrow is created once and then reused, and mode NONE never creates one. With its
        // pivot at the top, UP places the arrow below the button's bottom edge. DOWN rotates it
        // 180 degrees and places it above the top edge.
        if (helpArrow == null && mode != Mode.NONE) {
            helpArrow = Instantiate(arrowPrefab);
            // Passing false keeps the prefab's local layout rather than its world position.
            helpArrow.transform.SetParent(transform, false);
            RectTransform arrowRect = helpArrow.GetComponent<RectTransform>();
            arrowRect.pivot = new Vector2(0.5f, 1f);
            if (mode == Mode.UP) {
                arrowRect.anchorMin = new Vector2(0.5f, 0);
                arrowRect.anchorMax = new Vector2(0.5f, 0);
            } else if (mode == Mode.DOWN) {
                arrowRect.rotation = Quaternion.Euler(new Vector3(0,0,180));
                arrowRect.anchorMin = new Vector2(0.5f, 1);
                arrowRect.anchorMax = new Vector2(0.5f, 1);
            }
        }

        if (helpArrow != null) {
            helpArrow.SetActive(true);
        }
    }


    void OnEnable() {
        base.OnEnable();
        if (IsHappyOnEnable) {
            ShowHappy();
        }
    }

    public void ShowHappy() {
        if (anim && anim.isActiveAndEnabled) {
            anim.SetTrigger("Happy");
        }
    }

    public void HideHelp() {
        if (anim && anim.isActiveAndEnabled) {
            anim.SetTrigger("Normal");
        }
        if (helpArrow != null) {
            helpArrow.SetActive(false);
        }
    }
}
