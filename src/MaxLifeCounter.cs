/*
 * Shows the life cap as text each time it is enabled.
 */
using UnityEngine;

public class MaxLifeCounter : WelrinorText
{
    private void OnEnable()
    {
        this.Set(ItemManager.CapOfLife.ToString());
    }
}
