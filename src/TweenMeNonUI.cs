using UnityEngine;

/// <summary>
/// Shows a scene (non-UI) object by scaling it up from nothing to its own scale, in real time.
/// </summary>
public class TweenMeNonUI : MonoBehaviour
{
    public float time = 0.3f;

    private Vector3 shownScale;
    private bool hasShownScale;

    public void Show()
    {
        if (!hasShownScale)
        {
            hasShownScale = true;
            shownScale = transform.localScale;
        }
        gameObject.SetActive(true);
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, shownScale, time).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
    }
}
