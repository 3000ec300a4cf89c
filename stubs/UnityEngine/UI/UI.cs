// Stand-in for the game engine's UI (UnityEngine.UI): components that hold their state; nothing is drawn.
// A tap is Button.onClick.Invoke().
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// Each graphic here makes its own material with the default's name on first read, whereas
        /// in Unity graphics without a set material share one default UI material.
        /// </summary>
        Material mat;
        /// <summary>The default material until one is set.</summary>
        public Material material { get { return mat ?? (mat = new Material { name = "Default UI Material" }); } set { mat = value; } }

        Coroutine fade;

        /// <summary>The renderer that draws this graphic, holding the alpha that CrossFadeAlpha fades.</summary>
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }

        /// <summary>Moves the renderer's alpha to the target over the duration; the colour stays as it is.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (fade != null) StopCoroutine(fade);
            fade = StartCoroutine(Fade(canvasRenderer, alpha, duration, ignoreTimeScale));
        }

        static System.Collections.IEnumerator Fade(CanvasRenderer renderer, float alpha, float duration, bool ignoreTimeScale)
        {
            float from = renderer.GetAlpha();
            for (float t = 0f; t < duration; t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
            {
                renderer.SetAlpha(Mathf.Lerp(from, alpha, t / duration));
                yield return null;
            }
            renderer.SetAlpha(alpha);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return overridden ?? sprite; } set { overridden = value; } }
        Sprite overridden;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        float fill = 1f;
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { ColorTint = 1, Animation = 3 }
        public bool interactable { get; set; } = true;
        public Transition transition { get; set; } = Transition.ColorTint;
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    /// <summary>Takes the canvas's taps while enabled.</summary>
    public class GraphicRaycaster : UIBehaviour { }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing { get; set; }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing { get; set; } }
}
