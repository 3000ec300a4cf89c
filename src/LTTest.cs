/*
 * On start, calls Show(0, null, false) on every MoveMe component among this object's children.
 */
using UnityEngine;

public class LTTest : MonoBehaviour {



	// Use this for initialization
	void Start () {
		MoveMe[] all = GetComponentsInChildren<MoveMe>();
		foreach (var item in all) {
			item.Show(0,null,false);
		}
	}
}
