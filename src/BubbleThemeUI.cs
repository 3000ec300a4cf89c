/*
 * Opens and closes a panel through its PlaneTweener, deactivating the tweener's object only once
 * the close tween completes.
 */
using UnityEngine;
using Welrinor;

public class BubbleThemeUI : MonoBehaviour {
	public PlaneTweener myTweener;

	public void Show() {
		gameObject.SetActive (true);
		myTweener.Show (null);
	}

	public void Close() {
		myTweener.Close (() => {
			myTweener.gameObject.SetActive (false);
		});
	}
}
