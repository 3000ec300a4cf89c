using Welrinor;
using Welrinor.Mogas;
using UnityEngine;

/// <summary>
/// Hides its object on enable when Mogas is off; it stays hidden until reactivated elsewhere.
/// </summary>
public class MogasEnableOnly : MonoBehaviour
{
    private void OnEnable()
    {
        // Only show the button if Mogas is enabled
        if (!Mogas.Instance.ENABLED)
        {
            gameObject.SetActive(false);
        }
    }
}
