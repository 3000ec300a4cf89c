using UnityEngine;

/// <summary>
/// The ribbon that shows a product's discount; hidden without one.
/// </summary>
public class SaleItem : MonoBehaviour
{
    public WelrinorText percentText;

    public void SetSale(int percent)
    {
        gameObject.SetActive(percent > 0);
        percentText.Set(percent + "%");
    }
}
