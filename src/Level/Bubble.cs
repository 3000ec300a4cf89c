using UnityEngine;

/// <summary>
/// The bubble colours.
/// </summary>
public class Colors
{
    public enum ColorType
    {
        YELLOW,
        PINK,
        GREEN,
        BLUE,
        RED,
        PURPLE
    }
}

/// <summary>
/// A bubble; its colour shows as the bubble sprite of that colour.
/// </summary>
public class Bubble : MonoBehaviour
{
    public Colors.ColorType color;

    public void SetBubbleColor(Colors.ColorType color)
    {
        this.color = color;
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null && Welrinor.WelrinorSingletonSafe<BubbleHolder>.HasInstance && (int)color < BubbleHolder.Instance.BubbleSprites.Length)
        {
            sprite.sprite = BubbleHolder.Instance.BubbleSprites[(int)color];
        }
    }
}

/// <summary>
/// The aiming line, its dots in the colour of the loaded bubble; the arrow boost lengthens it once.
/// </summary>
public class ArrowController : MonoBehaviour
{
    public Colors.ColorType dotColor;
    private bool extended;

    public bool CanIncreaseLength()
    {
        return !extended;
    }

    public void IncreaseArrowLength()
    {
        extended = true;
    }

    public void UpdateDotColor(Colors.ColorType color)
    {
        dotColor = color;
    }
}

/// <summary>
/// The layout of a level's board.
/// </summary>
public class MapData
{
}
