/*
 * Slot that holds one level-select button, scaled in Awake by WelrinorUILib.LerpResolution(0.85f,
 * 1f).
 */
using UnityEngine;

using Welrinor;
using Google2u;

public class LevelButtonParent : MonoBehaviour
{

    const bool POOL_ENABLED = false;

    public SelectLevel child = null;

    public int ID;

    public bool flipMe = false;

    void Awake()
    {
        transform.localScale = WelrinorUILib.LerpResolution(0.85f, 1f) * Vector3.one;
    }

    /// <summary>
    /// Records the id on every call, but spawns a button only when activate is true and no child
    /// exists yet, so later calls never replace it. The spawned button's parent transform is
    /// attached here. flipMe turns the slot 180 degrees about Y, and the map name's world rotation
    /// is then reset to zero so its label is not mirrored.
    /// </summary>
    public void SetLevel(int id, bool activate)
    {
        ID = id;
        if (activate && child == null)
        {
            // Initiate
            child = BranchPairSetup.Instance.SpawnLevelButton(id);
            child.name = ID + ".Button(Clone)";
            child.transform.parent.SetParent(transform, false);
            child.SetLevel(ID);

            if (flipMe)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            child.MapName.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
