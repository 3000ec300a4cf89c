/*
 * Insets a RectTransform by a border inside its parent, deferring the work: enabling, a size
 * change or SetNewBorder only set a flag, and the next Update applies the offsets once and clears
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform)), ExecuteInEditMode]
public class SetBorder : MonoBehaviour {
    private RectTransform rt;
    public bool setHeaderOnly;
    private bool triggerRefresh;
    public float border = 100f;

    private void Awake() {
        this.rt = GetComponent<RectTransform>();
    }

    private void OnEnable() {
        this.QueueRefresh();
    }

    private void OnRectTransformDimensionsChange() {
        this.QueueRefresh();
    }

    public void QueueRefresh() {
        this.triggerRefresh = true;
    }

    public void SetNewBorder(float val)
    {
        this.border = val;
        this.QueueRefresh();
    }

    private void Update() {
        if (this.triggerRefresh) {
            if (this.setHeaderOnly) {
                this.rt.offsetMax = new Vector2(0f, -this.border);
                this.rt.offsetMin = new Vector2(0f, 0f);
            }
            else {
                // With border 100 the rect is pulled in 100 units on every side; header-only mode
                // insets just the top edge.
                this.rt.offsetMax = new Vector2(-this.border, -this.border);
                this.rt.offsetMin = new Vector2(this.border, this.border);
            }
            this.triggerRefresh = false;
        }
    }
}
