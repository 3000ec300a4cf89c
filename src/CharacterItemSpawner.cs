/*
 * Lazily loads and caches one CharacterItem for the theme under this transform; Free destroys it
 * so the next Spawn loads a fresh one. For Kid during Christmas the prefab path picks Santa.
 */
using Welrinor;
using UnityEngine;

public class CharacterItemSpawner : MonoBehaviour
{
    public CharacterTheme me;
    public CharacterItem item;

    public CharacterItem Spawn()
    {
        if (item != null)
        {
            return item;
        }

        GameObject spawned = Instantiate(ResourceLoader.Instance.GetObj(GetPath(), true));
        spawned.transform.SetParent(transform, false);
        // The true argument also searches inactive children. If no CharacterItem is found, one is
        // added to the spawned root.
        item = spawned.GetComponentInChildren<CharacterItem>(true);
        if (item == null)
        {
            item = spawned.AddComponent<CharacterItem>();
        }
        item.me = me;
        return item;
    }

    public void Free()
    {
        if (item != null)
        {
            Destroy(item.gameObject);
            item = null;
        }
    }

    string GetPath()
    {
        // For example, Kid at Christmas gives "Players/Santa"; any other case gives "Players/"
        // plus the enum name.
        return "Players/" + (me == CharacterTheme.Kid && SeasonalPackManager.Instance.IsChristmas ? "Santa" : me.ToString());
    }
}
