using UnityEngine;

/// <summary>
/// Keeps the name on its text short enough to fit.
/// </summary>
[RequireComponent(typeof(WelrinorText))]
public class TruncateName : MonoBehaviour
{
    public int maxLength = 12;

    public void Refresh()
    {
        WelrinorText text = GetComponent<WelrinorText>();
        text.Set(text.Get().TruncateMaxLength(maxLength));
    }
}
