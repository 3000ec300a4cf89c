/*
 * While isEnabled is set, every GUI pass draws two buttons showing UnbiasedTime's current time, as
 * given and converted to UTC.
 */
using UnityEngine;

public class TestUnbiasedTIme : MonoBehaviour {
	public bool isEnabled = true;
	// Use this for initialization
	void Start () {
	
	}

	void OnGUI () {
		if (isEnabled) {
			GUI.Button (new Rect (20, 20, 200, 100), UnbiasedTime.Instance.Now ().ToString ());
			GUI.Button (new Rect (20, 200, 200, 100), UnbiasedTime.Instance.Now ().ToUniversalTime ().ToString ());
		}
	}
}
