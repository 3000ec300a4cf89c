/*
 * Switches a layout group's spacing and anchored position between two presets by screen width over
 * height, once each time the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ResolutionLayout : MonoBehaviour {
    [SerializeField]
    private bool isGridLayout;
    [SerializeField]
    private Vector3 minPosition;
    [SerializeField]
    private Vector3 maxPosition;
    [SerializeField]
    private Vector2 minSpacing;
    [SerializeField]
    private Vector2 maxSpacing;
    [SerializeField]
    private LayoutGroup layoutGroup;
    [SerializeField]
    private float threshold = 0.74f;

    private void Check() {
        float ratio = (float) Screen.width / Screen.height;
        // isGridLayout must match the real component type or the cast fails; a horizontal or
        // vertical group uses only the x of each spacing preset.
        if (this.isGridLayout) {
            ((GridLayoutGroup) this.layoutGroup).spacing = (ratio < this.threshold) ? this.minSpacing : this.maxSpacing;
        } else {
            ((HorizontalOrVerticalLayoutGroup) this.layoutGroup).spacing = (ratio < this.threshold) ? this.minSpacing.x : this.maxSpacing.x;
        }
        this.layoutGroup.GetComponent<RectTransform>().anchoredPosition = (ratio < this.threshold) ? this.minPosition : this.maxPosition;
    }

    private void OnEnable() {
        this.Check();
    }
}
