/*
 * Buttons that play the click sound through BaseManager and then run extra actions added at
 * runtime. The click handler is attached in OnEnable and removed in OnDisable, so toggling the
 * object does not stack listeners. The subclasses add three things: a WelrinorTween call after
 * each click with interactable reset on enable, clicking from the escape key through
 * WelrinorEscape, and opening a rating page through UniRate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor {
    /// <summary>
    /// Base button for clicked button sound playback
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class WelrinorButtonBase : MonoBehaviour {
        protected Button button;
        private List<Action> dynamicActions = new List<Action>();

        protected void Awake() {
            button = GetComponent<Button>();
        }

        protected void OnEnable() {
            if (button == null) {
                button = GetComponent<Button>();
            }

            if (button == null) {
                WelrinorLog.Error(gameObject.name + " - please attach button");
            }

            button.onClick.AddListener(OnClick);
        }

        protected void OnDisable() {
            if (button != null && button.onClick != null) {
                button.onClick.RemoveListener(OnClick);
            }
        }

        protected virtual void OnClick() {
            BaseManager.Instance.CreatePlayAudioObject(BaseManager.Instance.sfxButton, 0.5f);
            // Iterating over a copy lets an action add or remove click actions while the list is
            // being walked.
            foreach (Action a in dynamicActions.ToArray()) {
                if (a != null) {
                    a();
                }
            }
        }

        public void AddOnClick(Action toAct) {
            if (toAct != null) {
                dynamicActions.Add(toAct);
            }
        }

        public void RemoveOnClick(Action toAct) {
            if (toAct != null) {
                dynamicActions.Remove(toAct);
            }
        }
    }

    /// <summary>
    /// Base button that interacts with tweening, inheriting button sfx player
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class WelrinorButtonInteractable : WelrinorButtonBase {
        public float time = 1;

        public bool IsInteractable {
            get {
                // This reads as false while no Button has been found.
                return button == null ? false : button.interactable;
            }
            set {
                if (button != null) {
                    button.interactable = value;
                }
            }
        }

        /// <summary>
        /// Triggers a click event on the button.
        /// </summary>
        public void FireClick() {
            // Invoke runs every onClick listener, including this class's OnClick, the same way a
            // real press does.
            button.onClick.Invoke();
        }

        /// <summary>
        /// Unity calls this most-derived OnEnable. It chains to the base so the click listener is
        /// still attached, then makes the button interactable again on every enable.
        /// </summary>
        protected new void OnEnable() {
            base.OnEnable();
            IsInteractable = true;
        }

        protected override void OnClick() {
            base.OnClick();
            // When no WelrinorTween instance exists, the tween call is skipped and only the sound
            // and the actions run.
            if (WelrinorTween.HasInstance) {
                WelrinorTween.Instance.ButtonInteractable(button, time);
            }
        }
    }

    /// <summary>
    /// Escape key aware button to auto click, with button sfx as well, refer to WelrinorButtonInteractable
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class WelrinorEscapeButton : WelrinorButtonInteractable, IEscape {
        const float DISABLE_ESCAPE_TIME = 2f;
        void IEscape.Escaped() {
            // Escape clicks the button only while it is interactable, which is the same condition
            // a real press needs.
            if (IsInteractable) {
                FireClick();
            }
        }
        void OnEnable() {
            base.OnEnable();
            // Registration happens on enable and is undone in OnDisable, so WelrinorEscape only
            // holds enabled escape buttons.
            WelrinorEscape.Instance.Add(this);
        }

        void OnDisable() {
            base.OnDisable();
            if (WelrinorEscape.HasInstance) {
                WelrinorEscape.Instance.Remove(this);
            }
        }
    }

    /// <summary>
    /// Unirate button
    /// </summary>
    public class RateMeButton : WelrinorButtonInteractable {
        public GameObject backupObjOnDestroy;
        public bool showNativePopup = false;
        public bool destroyIfRated = true;

        void Awake() {
            base.Awake();
            if (backupObjOnDestroy != null) {
                backupObjOnDestroy.SetActive(false);
            }

            // When no rating prompt is due and destroyIfRated is set, the button hides at once and
            // the backup object takes its place. SetActive is needed because Destroy waits until
            // the end of the frame.
            if (!UniRate.Instance.ShouldPromptForRating() && destroyIfRated) {
                gameObject.SetActive(false);
                Destroy(gameObject);
                if (backupObjOnDestroy != null) {
                    backupObjOnDestroy.SetActive(true);
                }
            }
        }

        protected override void OnClick() {
            base.OnClick();
            // If showNativePopup is false, OpenRatePage runs directly. Otherwise the native page
            // is tried first, and OpenRatePage is the fallback when that call returns false.
            if (!showNativePopup || !UniRate.Instance.OpenNativeRatePage()) {
                UniRate.Instance.OpenRatePage();
            }
        }
    }
}
