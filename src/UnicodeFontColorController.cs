/*
 * Once, at Start, colours the TextMeshPro text on this object according to whether the current
 * TextStrings language is Unicode; without the text or a TextStrings instance, nothing changes.
 */
using Welrinor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnicodeFontColorController : MonoBehaviour {
    [SerializeField]
    private Color normalColor;
    [SerializeField]
    private Color unicodeColor;
    // Use this for initialization
    private void Start()
    {
        var text = GetComponent<TextMeshProUGUI>();
        if (text != null && TextStrings.HasInstance)
            text.color = TextStrings.Instance.IsUnicode ? unicodeColor : normalColor;
    }
}
