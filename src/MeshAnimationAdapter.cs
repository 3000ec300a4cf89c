/*
 * Copies the public color onto the TextMesh on the same object every frame, in edit mode as well,
 * so setting this field recolors the text; Start first seeds the field from the mesh's own color.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class MeshAnimationAdapter : MonoBehaviour
{
    public Color color = Color.white;

    private TextMesh textMesh;

    // Use this for initialization	
    void Start()
    {
        this.textMesh = GetComponent<TextMesh>();
        if (textMesh != null)
        {
            this.color = textMesh.color;
        }
    }

    void Update()
    {
        DoUpdate();
    }

    void DoUpdate()
    {
        if (textMesh != null)
        {
            if (textMesh.color != color)
            {
                if (textMesh.color != color)
                {
                    textMesh.color = color;
                }
            }
        }
    }
}
