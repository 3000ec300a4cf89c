/*
 * When enabled in edit mode, this component turns UI world images into sprites. It first empties
 * parent. Then, for each child, it reads the Image two levels down and creates a SpriteRenderer
 * copy at the same position, with sorting order -2 and scale 1.23. The source Image is disabled,
 * and with CLEAN set both that Image and this component are destroyed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorSpawnSprites : MonoBehaviour {

    public Transform parent;
    public bool CLEAN;

    private string GetName(string name) {
        string s = string.Empty;
        foreach(char c in name.ToCharArray()) {
            if(char.IsNumber(c)) {
                s += c.ToString();
            }
        }
        // Only the digits of the name are kept, and a single digit is zero-padded: "Map7" gives
        // "WorldSprite07" and "Map12" gives "WorldSprite12".
        if(s.Length == 1) {
            s = "0" + s;
        }
        return "WorldSprite" + s;
    }
	void Do () {
        // we need to loop through, create a basic game object.
        // make its order -2

        Debug.Log("--- MAP SPRITING -----");

        foreach (Transform t in parent.transform.GetComponentsInChildren<Transform>()) {
            // GetComponentsInChildren also returns parent itself, which has to survive.
            if(t != parent)
                DestroyImmediate(t.gameObject);
        }

        for (int i = 0; i < this.transform.childCount; i++) {
            
            Transform worldSprite = transform.GetChild(i).GetChild(0).GetChild(0);

            GameObject obj = new GameObject();
            obj.name = GetName(worldSprite.name);
            obj.AddComponent<SpriteRenderer>().sprite = worldSprite.GetComponent<UnityEngine.UI.Image>().sprite;
            obj.transform.SetParent(parent);
            obj.transform.position = worldSprite.position;
            obj.GetComponent<SpriteRenderer>().sortingOrder = -2;
            obj.transform.localScale = 1.23f * Vector3.one;
                
            worldSprite.GetComponent<UnityEngine.UI.Image>().enabled = false;

            if (CLEAN)
                DestroyImmediate(worldSprite.GetComponent<UnityEngine.UI.Image>());
        }

        enabled = false;
        if(CLEAN)
            DestroyImmediate(this);
    }

    void OnEnable() {
        if (!Application.isPlaying) {
            Do();
        }
    }
}
