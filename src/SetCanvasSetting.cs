/*
 * Keeps a canvas bound to the current main camera, both at start and after each scene load. In
 * play mode it also picks the CanvasScaler match side from the screen's height-to-width ratio.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Canvas), typeof(CanvasScaler))]
public class SetCanvasSetting : MonoBehaviour {
    private Canvas c;

    [SerializeField]
    private bool enablePixelPerfect = true;

    [SerializeField]
    private bool changeRefResolution = true;

    void Awake() {
        c = GetComponent<Canvas>();
        CheckCamera();
        // Removing the handler first keeps this instance subscribed only once, and OnDestroy
        // removes it again.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy() {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode) {
        CheckCamera();
    }

    public void CheckCamera() {
        // A camera set in the inspector is kept. Only an empty or destroyed reference is replaced
        // with Camera.main.
        if (c.worldCamera == null) {
            c.worldCamera = Camera.main;
        }
    }

    void OnEnable() {
        if (Application.isPlaying) {
            CheckCamera();
            ValidateMatching();
        }
    }

    private void ValidateMatching() {
        if (Application.isPlaying) {
            CanvasScaler scaler = GetComponent<CanvasScaler>();
            // With a height of 2340 and a width of 1080 the ratio is 2.17, so width is matched
            // (0). With 1920 over 1536 it is 1.25, so height is matched (1). Ratios in between,
            // including exact 16:9 at 1.7777..., leave the serialized value unchanged.
            var ratio = (float)Screen.height / Screen.width;
            if (ratio >= 1.7778f) {
                scaler.matchWidthOrHeight = 0;
            } else if (ratio <= 1.3333f) {
                scaler.matchWidthOrHeight = 1;
            }
        }
    }
}
