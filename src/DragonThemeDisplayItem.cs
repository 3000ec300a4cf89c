/*
 * Displays an enemy theme as a Spine skeleton in the same way: it hides when locked and
 * unlockedOnly is set (unless AppConfig.TEST is on), otherwise it finds or loads the skeleton.
 * After that it toggles a lock overlay to match the unlock state. A static helper maps enemy
 * themes to localized names.
 */
using UnityEngine;
using Google2u;
using Welrinor;
using Spine.Unity;
using rowIds = Google2u.Localization.rowIds;

public class DragonThemeDisplayItem : MonoBehaviour {
	public EnemyTheme me;
	public bool unlockedOnly;
	public GameObject lockOnlyObj;

	public SkeletonAnimation item;

	// Use this for initialization
	void OnEnable () {
		if( !AppConfig.TEST && unlockedOnly && !UnlockManager.Instance.IsUnlocked(me))
			gameObject.SetActive(false);
		else
			Validate ();

		if( lockOnlyObj != null )
			lockOnlyObj.SetActive(!UnlockManager.Instance.IsUnlocked(me));
	}

	private void Validate() {
		if (item == null) {
			item = GetComponentInChildren<SkeletonAnimation> ();
		}
		if (item == null) {
			// A prefab is loaded only when no child skeleton exists. Parenting with
			// worldPositionStays false keeps the prefab's local position, rotation and scale under
			// this object.
			GameObject clone = Instantiate (Resources.Load (GetPath ())) as GameObject;
			clone.transform.SetParent (transform, false);
			item = clone.GetComponent<SkeletonAnimation> ();
		}
	}

	private string GetPath() {
		// Uses the enum name directly, e.g. CharacterUI/Enemies/Boss_MadDoc.
		return "CharacterUI/Enemies/"+me.ToString();
	}

	public static string GetName(EnemyTheme me) {

		switch (me) {
		case EnemyTheme.Minion_First:
			return TextStrings.Get (rowIds.ID_DRAGONRED);
		case EnemyTheme.Minion_Second:
			return TextStrings.Get (rowIds.ID_DRAGONVIOLET);
		case EnemyTheme.Minion_Third:
			return TextStrings.Get (rowIds.ID_DRAGONGREEN);
		case EnemyTheme.MiniBoss_Darla:
			return TextStrings.Get (rowIds.ID_DRAGONBABYWITCH);
		case EnemyTheme.Boss_MadDoc:
			return TextStrings.Get (rowIds.ID_DRAGONWITCH);
		case EnemyTheme.Random:
			return TextStrings.Get (rowIds.ID_RANDOM);
		// Any theme without a case gets an empty name.
		default:
			return string.Empty;
		}
	}
}
