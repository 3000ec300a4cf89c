/*
 * Activates minObj when screen height divided by width is below threshold, otherwise maxObj, on
 * each enable; a 1920x1080 screen gives 0.5625, showing minObj.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResolutionPotraitItem : MonoBehaviour {
    public GameObject minObj;
    public GameObject maxObj;
    public float threshold = 0.74f;

    private void Check() {
        float ratio = (float) Screen.height / Screen.width;
        this.minObj.SetActive(ratio < this.threshold);
        this.maxObj.SetActive(ratio >= this.threshold);
    }

    private void OnEnable() {
        this.Check();
    }
}
