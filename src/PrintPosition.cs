/*
 * Logs the object's name, screen height by width and world position at Start.
 */
using UnityEngine;

public class PrintPosition : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Debug.LogError(gameObject.name +" :  Screen[" + Screen.height + "x" + Screen.width +"]: " + transform.position);
	}
}
