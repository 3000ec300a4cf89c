/*
 * Starts endless coroutines that log every frame and stops them all on disable. Each enable makes
 * 100 passes, starting Cor1 with 80% weight and Cor2 with 65% weight per pass, so up to 200 can
 * run.
 */
using UnityEngine;
using System.Collections;
using Welrinor;

public class TestStopCoroutines : MonoBehaviour {
	int startNum;

	void OnDisable () {
		Debug.LogWarning ("--- Stopping All ----");
		StopAllCoroutines();
	}

	void OnEnable()
	{
		Debug.LogWarning ("--- Starting All ----");
		// Counts enables; every log line shows the current count.
		startNum++;
		for (int i = 0; i < 100; i++) {
			if( WelrinorRandom.getRandomWeightageBool(80f) ) StartCoroutine (Cor1 ());
			if( WelrinorRandom.getRandomWeightageBool(65f) ) StartCoroutine (Cor2 ());
		}
	}

	private IEnumerator Cor1() {
		Debug.LogWarning ("-- Started Cor1 ---");
		while (true) {
			Debug.Log ("" + startNum + " --- Cor 1 ----");
			yield return null;
		}
	}

	private IEnumerator Cor2() {
		Debug.LogWarning ("-- Started Cor2 ---");
		while (true) {
			Debug.Log ("" + startNum + " --- Cor 2 ----");
			yield return null;
		}
	}
}
