using UnityEngine;

/// <summary>
/// Empty editor-only component.
/// </summary>
public class EditorLoader : MonoBehaviour {

}
