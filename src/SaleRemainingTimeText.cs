/*
 * Shows the remaining time of the largest in-app bonus sale, looked up once on enable. Each frame
 * in which that sale is missing or inactive, it shows empty text instead.
 */
using Welrinor;
using UnityEngine;

public class SaleRemainingTimeText : WelrinorText
{
    private DailySale.SaleInfo topSale;

    private void OnEnable()
    {
        topSale = DailySale.GetLargestSale(DailySale.SaleInfo.Type.IN_APP_BONUS);
    }

    private void Update()
    {
        if (topSale != null && topSale.IsActive())
        {
            Set(topSale.TimeRemaining().ToWelrinorString());
        }
        else
        {
            Set(string.Empty);
        }
    }
}
