using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// Timing helpers that outlive the objects asking for them.
    /// </summary>
    public class WelrinorTween : WelrinorSingleton<WelrinorTween>
    {
        /// <summary>
        /// Locks the button for the given real time, so a second tap can't land while the first one acts.
        /// </summary>
        public void ButtonInteractable(Button button, float time)
        {
            button.interactable = false;
            LeanTween.delayedCall(button.gameObject, time, () =>
            {
                if (button != null)
                {
                    button.interactable = true;
                }
            }).setIgnoreTimeScale(true);
        }

        public void DelayFrame(Action toAct)
        {
            StartCoroutine(NextFrame(toAct));
        }

        private IEnumerator NextFrame(Action toAct)
        {
            yield return null;
            toAct();
        }
    }
}
