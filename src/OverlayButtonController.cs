/*
 * Switches between a dark background button and an overlay button. Show with a real item wires the
 * overlay button to run the given action and then the background's own click. It then shows the
 * overlay button and disables the background button. Reset undoes this.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class OverlayButtonController : MonoBehaviour
{
    public enum OverlayItem
    {
        NONE = 0,
        SPIN_WHEEL = 1,
        FREE_TREASURE = 2
    };
    [SerializeField]
    private Button darkBGOverlay;
    [SerializeField]
    private WelrinorButtonInteractable overlayButton;
    public float threshold = 0.74f;

    private void ResetValues(OverlayItem overlayItem, System.Action onClick)
    {
        overlayButton.AddOnClick(() => 
        {
            onClick();
            // The background's onClick is invoked from code, so its listeners still run while that
            // component is disabled.
            darkBGOverlay.onClick.Invoke();
        });

        overlayButton.gameObject.SetActive(true);
        darkBGOverlay.enabled = false;
    }

    public void Reset()
    {
        darkBGOverlay.image.material.SetTextureOffset("_BlendTex", new Vector2(-10, -10));
        overlayButton.GetComponent<Button>().onClick.RemoveAllListeners();
        overlayButton.gameObject.SetActive(false);
        darkBGOverlay.enabled = true;
    }

    public void Show(OverlayItem overlayItem, System.Action onClick)
    {
        if (overlayItem != OverlayItem.NONE)
        {
            ResetValues(overlayItem, onClick);
        }
    }
}
