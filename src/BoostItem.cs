/*
 * On each enable, hides this object when it is marked unlockedOnly and its boost is still locked
 * (unless AppConfig.TEST), and optionally shows the boost's icon.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class BoostItem : MonoBehaviour
{
	public BoostType me;

	public bool unlockedOnly;

	public bool setMyIcon;

	private void OnEnable()
	{
		if (!AppConfig.TEST && unlockedOnly && !UnlockManager.Instance.IsUnlocked(me))
		{
			gameObject.SetActive(false);
		}
		if (setMyIcon)
		{
			GetComponent<Image>().sprite = SpriteLoader.Instance.GetBoostIconSprite(me);
		}
	}
}
