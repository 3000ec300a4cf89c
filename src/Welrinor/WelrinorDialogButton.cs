/*
 * A dialog button that shows a label and, when clicked, passes that same label to the callback
 * given in Set. This happens after the inherited sound and tween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor {
    public class WelrinorDialogButton : WelrinorButtonInteractable {
        public WelrinorText myText;
        private Action<string> onClick;
        private string buttonText = string.Empty;

        public void Set(string text, Action<string> onClick) {
            buttonText = text;
            myText.Set(text);
            this.onClick = onClick;
        }

        public void SetBg(Sprite bg) {
            if (bg != null) {
                // GetComponentInChildren also checks this object, so the first Image found here or
                // below gets the override. A null sprite leaves the image unchanged.
                this.GetComponentInChildren<Image>().overrideSprite = bg;
            }
        }

        protected override void OnClick() {
            base.OnClick();
            if (onClick != null) {
                onClick(buttonText);
            }
        }
    }
}
