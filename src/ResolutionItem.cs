/*
 * Activates minObj when screen width divided by height is below threshold, otherwise maxObj, on
 * each enable; a 1080x1920 screen gives 0.5625, showing minObj.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResolutionItem : MonoBehaviour {
    public GameObject minObj;
    public GameObject maxObj;
    public float threshold = 0.74f;

    private void Check() {
        float ratio = (float) Screen.width / Screen.height;
        this.minObj.SetActive(ratio < this.threshold);
        this.maxObj.SetActive(ratio >= this.threshold);
    }

    private void OnEnable() {
        this.Check();
    }
}
