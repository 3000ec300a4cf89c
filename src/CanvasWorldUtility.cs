/*
 * Scales points between world units and canvas units for an orthographic camera, taking the view
 * height of 2 * orthographicSize to equal the scaler's reference height; the second method inverts
 * the first.
 */
using UnityEngine;
using UnityEngine.UI;
public static class CanvasWorldUtility
{
    /// <summary>
    /// Both axes use the height ratio, and the camera's x and y are not subtracted: with
    /// orthographicSize 5 and reference height 1920, world (1, 2) maps to (192, 384).
    /// </summary>
    public static Vector2 WorldToCanvasPoint(Vector3 worldPosition, CanvasScaler canvasScaler, Camera camera)
    {
        return new Vector2()
        {
            x = worldPosition.x * canvasScaler.referenceResolution.y / (camera.orthographicSize * 2),
            y = worldPosition.y * canvasScaler.referenceResolution.y / (camera.orthographicSize * 2)
        };
    }

    public static Vector3 CanvasToWorldPoint(Vector2 canvasPoint, CanvasScaler canvasScaler, Camera camera)
    {
        // z comes from the camera so the point lies in the camera's plane.
        return new Vector3()
        {
            x = canvasPoint.x * camera.orthographicSize * 2 / canvasScaler.referenceResolution.y,
            y = canvasPoint.y * camera.orthographicSize * 2 / canvasScaler.referenceResolution.y,
            z = camera.transform.position.z
        };
    }

}
