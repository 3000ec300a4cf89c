/*
 * A button whose image is visible only while a screen recording can be made and is in progress.
 * Clicking opens a dialog offering stop or start, depending on the current state, and blocks game
 * touches until the dialog closes. Choosing stop ends the recording and waits for the stop event,
 * which shares the recording on success and refreshes the image. Start events from the recording
 * kit also refresh the image.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class WelrinorIosRecordingImage : WelrinorButtonInteractable
{
    private Image img;
    private GameplayController controller { get { return GameplayController.Instance; } }

    private void Awake()
    {
        base.Awake();
        img = GetComponent<Image>();
        ISN_ReplayKit.ActionRecordStarted -= HandleActionRecordStarted;
        ISN_ReplayKit.ActionRecordStarted += HandleActionRecordStarted;
        Check();
    }

    private void OnDestroy()
    {
        ISN_ReplayKit.ActionRecordStarted -= HandleActionRecordStarted;
        ISN_ReplayKit.ActionRecordStoped -= HandleActionRecordStoped;
    }

    private void Check()
    {
        // The conditions are evaluated left to right, so Instance isn't touched when no recorder
        // exists.
        img.enabled = WelrinorIosRecorder.HasInstance && WelrinorIosRecorder.Instance.CanRecord && WelrinorIosRecorder.Instance.IsRecording;
    }

    private void HandleActionRecordStoped(SA.Common.Models.Result res)
    {
        // Unsubscribing here makes the handler one-shot, so each stop requested through this
        // button leads to at most one share.
        ISN_ReplayKit.ActionRecordStoped -= HandleActionRecordStoped;
        if (res.IsSucceeded)
        {
            WelrinorIosRecorder.Instance.ShareRec();
        }

        Check();
    }

    private void HandleActionRecordStarted(SA.Common.Models.Result res)
    {
        Check();
    }

    protected override void OnClick()
    {
        base.OnClick();

        if (WelrinorIosRecorder.Instance.IsRecording)
        {
            string stopped = TextStrings.Get(Google2u.Localization.rowIds.ID_STOP);
            GameTouch(false);
            // Game touches come back whenever the dialog closes, whichever button was pressed.
            WelrinorDialog.Instance.Show(TextStrings.Get(Google2u.Localization.rowIds.ID_RECORDING_ON), TextStrings.Get(Google2u.Localization.rowIds.ID_RECORD), new string[] { stopped }, true, null, TweenMe.ShowEffect.FromBottom).Closed += buttonPressedText =>
            {
                GameTouch(true);
                if (buttonPressedText == stopped)
                {
                    WelrinorIosRecorder.Instance.StopRec();
                    // Removing the handler before adding it prevents a double subscription when
                    // stop is chosen more than once.
                    ISN_ReplayKit.ActionRecordStoped -= HandleActionRecordStoped;
                    ISN_ReplayKit.ActionRecordStoped += HandleActionRecordStoped;
                    return;
                }
            };
        }
        else
        {
            string startButtonText = TextStrings.Get(Google2u.Localization.rowIds.ID_START);
            GameTouch(false);
            WelrinorDialog.Instance.Show(TextStrings.Get(Google2u.Localization.rowIds.ID_RECORDING_OFF), TextStrings.Get(Google2u.Localization.rowIds.ID_RECORD), new string[] { startButtonText }, true, null, TweenMe.ShowEffect.FromBottom).Closed += buttonPressedText =>
            {
                GameTouch(true);
                if (buttonPressedText == startButtonText)
                {
                    WelrinorIosRecorder.Instance.StartRec();
                    return;
                }
            };
        }
    }

    private void GameTouch(bool enable)
    {
        controller.IsGameTouchActive = enable;
    }
}
