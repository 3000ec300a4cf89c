/*
 * Each frame that shake is set, jitters a UI element around the position cached in Awake by a
 * random offset of up to factor in any direction.
 */
using UnityEngine;

public class ShakeEffectUI : MonoBehaviour
{
    public bool shake;
    [SerializeField]
    private float factor;

    private Vector3 startPosition;
    private RectTransform rectTransform;

    // Use this for initialization
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        startPosition = rectTransform.anchoredPosition3D;
    }

    // Update is called once per frame
    void Update()
    {
        if (shake)
        {
            // Clearing shake leaves the element at its last offset.
            rectTransform.anchoredPosition3D = startPosition + Random.insideUnitSphere * factor;
        }
    }
}
