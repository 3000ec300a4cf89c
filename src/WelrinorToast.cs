/*
 * Shows short messages in two ways: Show forwards text to the Android native toast, and
 * ShowWelrinor queues messages for an in-game label. While the object is enabled, the update
 * manager polls every 0.25 s. Each poll that finds nothing on screen dequeues one message, fades
 * it in over 0.3 s, keeps it for its time and then clears it. Disabling the object or loading a
 * scene cancels the tweens and clears the current toast, but queued messages stay.
 */
using Welrinor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WelrinorToast : WelrinorSingletonSafe<WelrinorToast>, IUpdate {
    private class ToastMessage {
        public string message;
        public float time;
        public ToastMessage(string message, float time = SHOW_TIME) {
            this.message = message;
            this.time = time;
        }
    }

    private const float APPEAR_TIME = 0.3f;
    private const float SHOW_TIME = 4f;
    public Text textUI;
    public CanvasGroup canvasGroup;
    private volatile bool isToasting = false;
    private Queue<ToastMessage> pendingToast = new Queue<ToastMessage>();

    private int? updaterId;

    public void Show(string text, float time = SHOW_TIME) {
        SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(text);
    }

    public void ShowWelrinor(string text, float time = SHOW_TIME) {
        ShowWelrinor(new ToastMessage(text, time));
    }

    private void ShowWelrinor(ToastMessage toastMessage) {
        // Contains compares object references, and each public call makes a new ToastMessage, so
        // the same text sent twice is queued twice. Null or empty text is dropped.
        if (toastMessage != null && !string.IsNullOrEmpty(toastMessage.message) && !pendingToast.Contains(toastMessage)) {
            pendingToast.Enqueue(toastMessage);
        }
    }

    void OnEnable() {
        canvasGroup.gameObject.SetActive(false);
        updaterId = WelrinorUpdateManager.Register(this, 0.25f, true);
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable() {
        updaterId = WelrinorUpdateManager.DeRegister(updaterId);
        SceneManager.sceneLoaded -= OnSceneLoaded;
        ClearToast();
        LeanTween.cancel(gameObject);
    }

    private void Toasting(ToastMessage toastMessage) {
        canvasGroup.alpha = 0;
        if (canvasGroup != null && canvasGroup.gameObject != null) {
            canvasGroup.gameObject.SetActive(true);
        } else {
            WelrinorLog.Error("CanvasGroup is null");
        }

        textUI.text = toastMessage.message;
        // Estimated time is unscaled, so the fade and the delay keep running even when
        // Time.timeScale is 0.
        LeanTween.value(gameObject, (float v) => {
            canvasGroup.alpha = v;
        }, 0, 1, APPEAR_TIME).setUseEstimatedTime(true).setOnComplete(() => {
            LeanTween.delayedCall(this.gameObject, toastMessage.time, ClearToast).setUseEstimatedTime(true);
        });
    }

    private void ClearToast() {
        // The this != null check uses Unity's destroyed-object test, because the delayed call can
        // fire after the toast has been destroyed.
        if (this != null && textUI != null && canvasGroup != null && canvasGroup.gameObject != null) {
            textUI.text = string.Empty;
            canvasGroup.gameObject.SetActive(false);
            isToasting = false;
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        LeanTween.cancel(gameObject);
        ClearToast();
    }

    public bool IsVisible {
        get {
            return isToasting;
        }
    }

    void IUpdate.WelrinorUpdate() {
        // With the default 4 s, one toast is on screen for about 4.3 s. The next one starts at the
        // following poll, up to 0.25 s later.
        if (!isToasting && pendingToast.Count > 0) {
            isToasting = true;
            Toasting(pendingToast.Dequeue());
        }
    }
}
