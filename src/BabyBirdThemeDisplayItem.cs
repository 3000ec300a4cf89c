/*
 * Shows a baby bird theme item. On enable it hides itself if unlockedOnly is set and the theme is
 * locked, unless AppConfig.TEST is on. Otherwise it toggles a lock overlay and can loop random
 * animations.
 */
using UnityEngine;
using Google2u;
using Welrinor;

public class BabyBirdThemeDisplayItem : MonoBehaviour {
	public RescueBirdTheme me;
	public bool unlockedOnly;
	public GameObject lockOnlyObj;
	public bool playDisplayAnim;

	// Use this for initialization
	void OnEnable () {
		if( !AppConfig.TEST && unlockedOnly && !UnlockManager.Instance.IsUnlocked(me)) {
			gameObject.SetActive(false);
			return;
		}

		if( lockOnlyObj != null )
			lockOnlyObj.SetActive(!UnlockManager.Instance.IsUnlocked(me));

		if( playDisplayAnim ) {
			PlayRandomAnim ();
		}
	}

	void OnDisable() {
		CancelInvoke ();
	}
	void PlayRandomAnim () {
		GetComponent<Animator> ().Play (WelrinorRandom.pickRandom<string> ("Idle", "Happy", "Sad", "Fly_Down"));
		// Re-invokes itself after 3 to 10 seconds; CancelInvoke in OnDisable ends the loop.
		Invoke ("PlayRandomAnim", Random.Range (3f, 10f));
	}
}
