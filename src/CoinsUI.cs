using UnityEngine;

/// <summary>
/// A bunch of coins flying to the counter, with the number it brings.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class CoinsUI : MonoBehaviour
{
    public WelrinorText valueText;

    public void Set(int value)
    {
        valueText.Set("+" + value);
    }
}
