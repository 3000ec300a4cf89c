/*
 * On Awake, sets the RectTransform's edge offsets to the UI offsets from WelrinorUILib, negated
 * when reverse is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class iPhoneXContainer : MonoBehaviour {
    [SerializeField]
    private bool reverse;

    void Awake()
    {
        var rect = GetComponent<RectTransform>();
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;
        rect.offsetMin = WelrinorUILib.MinUIOffset * (reverse ? -1 : 1);
        rect.offsetMax = WelrinorUILib.MaxUIOffset * (reverse ? -1 : 1);
    }
}
