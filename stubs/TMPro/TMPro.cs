// Stand-in for TextMesh Pro: text components that hold their text, font and colour; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : Font { }

    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public bool isRightToLeftText { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
