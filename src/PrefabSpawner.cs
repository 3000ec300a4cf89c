using UnityEngine;
using Welrinor;

/// <summary>
/// Spawns a burst of copies of its prefab where it stands, each gone after its life.
/// </summary>
public class PrefabSpawner : MonoBehaviour
{
    public GameObject prefab;
    public float life = 1f;

    /// <summary>
    /// How many copies the next burst has.
    /// </summary>
    public int maxLife = 3;

    public void Spawn()
    {
        for (int i = 0; i < maxLife; i++)
        {
            GameObject spawned = Instantiate(prefab, transform.position, Quaternion.identity, transform);
            spawned.AddComponent<SelfDestroy>().Initialize(life);
        }
    }
}
