/*
 * Every set of MaxRange or CurValue immediately recomputes the fill image's amount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar filled by its value out of its range.
/// </summary>
public class ProgressBar_Controller : MonoBehaviour
{
    public Image fill;

    private float maxRange = 1f;
    private float curValue;

    public float MaxRange
    {
        get { return maxRange; }
        set { maxRange = value; Refresh(); }
    }

    public float CurValue
    {
        get { return curValue; }
        set { curValue = value; Refresh(); }
    }

    public void SetFillToZero()
    {
        CurValue = 0;
    }

    private void Refresh()
    {
        // A zero or negative range shows an empty bar instead of dividing by it; a value of 3 in a
        // range of 4 fills 0.75.
        fill.fillAmount = maxRange > 0 ? curValue / maxRange : 0f;
    }
}
