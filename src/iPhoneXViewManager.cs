/*
 * On Awake, for tall screens, moves the header and footer anchors to the vertical middle of their
 * parents and shifts the header up and the footer down by 960.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
public class iPhoneXViewManager : MonoBehaviour
{
    private const float ORTHO_ERROR_VALUE = 0.0f;
    private const float REF_WIDTH = 1080.0f;
    private const float REF_HEIGHT = 1920.0f;

    [SerializeField]
    private Transform topWorldPosition;
    [SerializeField]
    private Transform bottomWorldPosition;
    [SerializeField]
    private CanvasScaler canvasScaler;
    [SerializeField]
    private RectTransform iPhoneXContainer;
    [SerializeField]
    private RectTransform headerRT;
    [SerializeField]
    private RectTransform footerRT;
    [SerializeField]
    private bool forceUIUpdate;

    // Use this for initialization
    void Awake()
    {
        // && binds tighter than ||, so IsIphoneX() alone triggers the update; forceUIUpdate only
        // gates the MORE_IPHONE case.
        if (WelrinorUILib.IsIphoneX() || WelrinorUILib.ScreenAspectRatio == WelrinorUILib.ARRange.MORE_IPHONE && forceUIUpdate)
        {
            UpdateUElements();
        }
    }

    private void UpdateUElements()
    {
        // Each position is read before its anchors change and written back afterwards with y
        // shifted by 960, half of REF_HEIGHT.
        var position = headerRT.anchoredPosition;
        headerRT.anchorMin = new Vector2(0, 0.5f);
        headerRT.anchorMax = new Vector2(1, 0.5f);
        position.y += 960;
        headerRT.anchoredPosition = position;
        position = footerRT.anchoredPosition;
        footerRT.anchorMin = new Vector2(0, 0.5f);
        footerRT.anchorMax = new Vector2(1, 0.5f);
        position.y -= 960;
        footerRT.anchoredPosition = position;
    }
}
