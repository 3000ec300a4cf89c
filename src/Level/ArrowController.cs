using UnityEngine;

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
