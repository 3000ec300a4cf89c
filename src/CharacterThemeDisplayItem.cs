/*
 * Displays a character theme as a Spine skeleton. On enable it hides itself if unlockedOnly is set
 * and the theme is locked, unless AppConfig.TEST is on. Otherwise it makes sure a
 * SkeletonAnimation exists, reusing a child one or loading a prefab from Resources.
 */
using UnityEngine;
using Google2u;
using Welrinor;
using Spine.Unity;

public class CharacterThemeDisplayItem : MonoBehaviour {
	public CharacterTheme me;
	public bool unlockedOnly;
	
	public SkeletonAnimation item;

	// Use this for initialization
	void OnEnable () {
		if( !AppConfig.TEST && unlockedOnly && !UnlockManager.Instance.IsUnlocked(me))
			gameObject.SetActive(false);
		else
			Validate ();
	}

	public string GetName() {
		return me.GetName ();
	}

	public int GetMyUnlockLevel() {
		if( UnlockManager.HasInstance && UnlockManager.Instance.characterThemeUnlockMap != null && UnlockManager.Instance.characterThemeUnlockMap.ContainsKey(me) ) {
			return UnlockManager.Instance.characterThemeUnlockMap [me];
		}
		// Returns 0 when the manager, its map or this theme's entry is absent.
		return 0;
	}

	public void Validate() {
		if (item == null) {
			item = GetComponentInChildren<SkeletonAnimation> ();
		}
		if (item == null) {
			GameObject clone = Instantiate (Resources.Load (GetPath ())) as GameObject;
			clone.transform.SetParent (transform, false);
			item = clone.GetComponent<SkeletonAnimation> ();
		}
	}

	private string GetPath() {
		// During Christmas the Kid theme loads the Santa prefab; other themes use their enum name,
		// e.g. CharacterUI/Players/Chef.
		return "CharacterUI/Players/" + (me == CharacterTheme.Kid && SeasonalPackManager.Instance.IsChristmas ? "Santa" : me.ToString());
	}
}
