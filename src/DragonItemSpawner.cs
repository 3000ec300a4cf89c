/*
 * Loads one enemy prefab from Resources under "Enemies/" plus the theme name, parents it to this
 * transform and caches it. Spawn returns the cached DragonItem and creates it only when none
 * exists; Free destroys its GameObject.
 */
using UnityEngine;


public class DragonItemSpawner : MonoBehaviour {

    public EnemyTheme me;
    //cached component
    public DragonItem item;


    public Transform[] dragonPath;

    public DragonItem Spawn()
    {
        if (item == null) {
            GameObject itemObj = Instantiate(Resources.Load(GetPath())) as GameObject;
            itemObj.transform.SetParent(this.transform, false);
            item = itemObj.GetComponent<DragonItem>();
        }
        return item;
    }

    public void Free() {
        // item is not cleared here. Once destruction completes, Unity's overloaded null check
        // treats it as null, so a later Spawn loads a new copy.
        if(item != null) {
            Destroy(item.gameObject);
        }
    }
    /// <summary>
    /// Returns the path for the respective dragon or enemy
    /// </summary>
    /// <returns></returns>
    private string GetPath()
    {
        return "Enemies/" + this.me.ToString();
    }
}
