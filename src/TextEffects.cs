/*
 * Shows animated combo, win and game-over text using GEAnim MoveIn and MoveOut, timed by nested
 * LeanTween delayed calls on estimated time. While text is showing, GUIAnimSystem's speed is
 * forced to 4. The three effects share prevSpeed to hold the earlier speed and restore it when the
 * text hides. Combo messages are throttled, while Win and GameOver enable the sound object and
 * report completion through a callback.
 */
using Google2u;
using Welrinor;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;

public class TextEffects : MonoBehaviour {
    public GEAnim gameOver;
    public GEAnim win;
    public GEAnim combo;
    public AudioSource winsfxEffect;
    public TMPro.TextMeshProUGUI comboText;
    public TMPro.TextMeshProUGUI comboCountText;


    /// <summary>
    /// Shared by all effects; it is overwritten only when the speed is not already 4, so
    /// overlapping effects keep the original value.
    /// </summary>
    private float prevSpeed;
    /// <summary>
    /// MinValue lets the very first combo pass the 12-second check.
    /// </summary>
    private DateTime lastCombo = DateTime.MinValue;

    public void Combo(int counter) {
        {
            // Combos within 12 seconds of the last shown one are dropped entirely, count included;
            // e.g. a call 5 seconds later changes nothing.
            if (DateTime.Now.Subtract(lastCombo).TotalSeconds > 12) {

                comboCountText.text = counter.ToString();

                // Picks one of six localized praise words at random.
                comboText.text = TextStrings.Get(WelrinorRandom.pickRandom(rowIds
                    .ID_GOOD, rowIds.ID_CUTE, rowIds.ID_WONDERFUL, rowIds.ID_GREAT, rowIds.ID_AWESOME, rowIds.ID_LOVABLE));
                lastCombo = DateTime.Now;
                if (GUIAnimSystem.Instance == null) {
                    return;
                }

                // The GUI speed is raised to 4 while the text moves, and the value from before any
                // text raised it is restored once it hides.
                if (GUIAnimSystem.Instance.m_GUISpeed != 4f) prevSpeed = GUIAnimSystem.Instance.m_GUISpeed;
                GUIAnimSystem.Instance.m_GUISpeed = 4f;

                combo.gameObject.SetActive(true);

                combo.MoveIn(eGUIMove.Code);

                // The text stays for 1.8 seconds, moves out, then hides after its move-out time
                // capped at 1 second.
                LeanTween.delayedCall(gameObject, 1.8f, () => {
                    combo.MoveOut();
                    LeanTween.delayedCall(gameObject, Mathf.Min(1, combo.m_MoveOut.Time), () =>
                    {
                        combo.gameObject.SetActive(false);
                        GUIAnimSystem.Instance.m_GUISpeed = prevSpeed;
                    }).setUseEstimatedTime(true);
                }).setUseEstimatedTime(true);
            }
        }
    }

    public void GameOver(Action onCompletion = null) {
        Play(gameOver, 2.5f, onCompletion);
    }


    public void Win(Action onCompletion = null) {
        Play(win, 3f, onCompletion);
    }

    private void Play(GEAnim anim, float delay, Action onCompletion = null) {
        winsfxEffect.gameObject.SetActive(true);
        // In non-English languages no text animates and the speed is untouched; the callback runs
        // immediately, after only the sound object is enabled.
        if (TextStrings.Instance.IsEnglish() == false) {
            if (null != onCompletion) {
                onCompletion();
            }
            return;
        }
        if (GUIAnimSystem.Instance.m_GUISpeed != 4f) prevSpeed = GUIAnimSystem.Instance.m_GUISpeed;
        GUIAnimSystem.Instance.m_GUISpeed = 4f;

        anim.gameObject.SetActive(true);

        anim.MoveIn(eGUIMove.Code);

        LeanTween.delayedCall(gameObject, delay, () => {
            anim.gameObject.SetActive(true);
            anim.MoveOut();
            // Waits the move-out time capped at 2 seconds, then hides the text and restores the
            // speed before calling onCompletion.
            LeanTween.delayedCall(gameObject, Mathf.Min(2, anim.m_MoveOut.Time), () => {
                anim.gameObject.SetActive(false);
                GUIAnimSystem.Instance.m_GUISpeed = prevSpeed;

                if (null != onCompletion) {
                    onCompletion();
                }

            }).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);
    }
}
