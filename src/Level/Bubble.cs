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
        BLUE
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
        if (sprite != null && BubbleHolder.HasInstance && (int)color < BubbleHolder.Instance.BubbleSprites.Length)
        {
            sprite.sprite = BubbleHolder.Instance.BubbleSprites[(int)color];
        }
    }
}

/// <summary>
/// The layout of a level's board.
/// </summary>
public class MapData
{
}
