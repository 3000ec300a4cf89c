/*
 * Label showing the current life count, either alone or as count/cap, and blank while life is
 * infinite. Awake subscribes to ItemManager.LifeChanged and OnDestroy unsubscribes. OnEnable
 * refreshes the text. A rise in lives also fires the optional spawner.
 */
using UnityEngine;
using Welrinor;

[RequireComponent(typeof(WelrinorText))]
public class LifeCounter : MonoBehaviour
{
    WelrinorText label;
    int currentLife;

    public PrefabSpawner spawner;
    public bool showTotal;

    void Awake()
    {
        label = GetComponent<WelrinorText>();
        // Removing before adding keeps a repeated Awake from registering the handler twice.
        ItemManager.LifeChanged -= LifeChanged;
        ItemManager.LifeChanged += LifeChanged;
    }

    void OnEnable()
    {
        Set();
    }

    void OnDestroy()
    {
        ItemManager.LifeChanged -= LifeChanged;
    }

    void LifeChanged()
    {
        // Compares the static count with currentLife, which Set refreshes from GetLife, so an
        // unchanged value causes no work.
        if (currentLife != ItemManager.Lifes)
        {
            if (spawner != null && ItemManager.Lifes > currentLife)
            {
                // Spawn size is twice the gain, clamped to 3–10. A gain of 1 gives 3, 4 gives 8,
                // and 6 gives 10.
                spawner.maxLife = Mathf.Clamp(2 * (ItemManager.Lifes - currentLife), 3, 10);
                spawner.Spawn();
            }
            Set();
        }
    }

    void Set()
    {
        if (label != null && ItemManager.HasInstance)
        {
            currentLife = ItemManager.Instance.GetLife();
            if (showTotal)
            {
                label.Set(currentLife + "/" + ItemManager.CapOfLife);
            }
            else
            {
                label.Set(currentLife.ToString());
            }
            // This runs last, so infinite life blanks the label whichever format was just written.
            if (ItemManager.Instance.HasInfiniteLife)
            {
                label.Set(string.Empty);
            }
        }
    }
}
