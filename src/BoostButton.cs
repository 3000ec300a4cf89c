/*
 * Button for one boost type that redraws itself from UnlockManager and BoostManager. While enabled
 * it listens to BoostManager.BoostChanged, and RefreshMe switches between a locked look and an
 * unlocked look. The locked look shows the first child, the locked material and the unlock info,
 * and hides the counters. The unlocked look shows the count or a selected marker. Clicking a
 * locked boost shows a toast; clicking an unlocked one hands the boost to BoostDialogUI.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;

public class BoostButton : WelrinorButtonInteractable
{
	public BoostType myBoost;
	public GameObject counterObj;
	public GameObject selectedObj;
	public WelrinorText counterText;

	[SerializeField] GameObject unlockInfo;
	[SerializeField] Material matLocked;
	[SerializeField] Material matUnlocked;

	Image myImg;

	public bool autoSetBoostSprite = true;
	bool toastShown;
	
	void Awake ()
	{
		base.Awake ();
		myImg = transform.GetComponent<Image> ();
	}
	
	void OnEnable ()
	{
		base.OnEnable ();
		// Removing before adding prevents a double subscription if OnEnable runs again without
		// OnDisable.
		BoostManager.BoostChanged -= RefreshMe;
		BoostManager.BoostChanged += RefreshMe;
		RefreshMe ();
	}
	
	void OnDisable ()
	{
		base.OnDisable ();
		BoostManager.BoostChanged -= RefreshMe;
	}
	
	protected override void OnClick ()
	{
		base.OnClick ();
		// Edge, multiple taps
		if(!UnlockManager.Instance.IsUnlocked(myBoost)){
			// Nothing here clears toastShown, so each button instance shows the toast at most
			// once, and never while another toast is visible.
			if(!toastShown && !WelrinorToast.Instance.IsVisible)
			{
				toastShown = true;
				WelrinorToast.Instance.ShowWelrinor(TextStrings.Get(Google2u.Localization.rowIds.ID_PLAY_MORE), 1.5f);
			}
		}
		else{
			if (BoostDialogUI.HasInstance)
				BoostDialogUI.Instance.BoostButtonPressed(myBoost, transform);
		}
	}
	
	void RefreshMe()
	{
		// HACK: When quitting ...
		if (this == null) return;
		
		bool unlocked = UnlockManager.Instance.IsUnlocked(myBoost);

		if(!unlocked) {
			myImg.enabled = false;
			// Assumes the first child is the locked overlay and that the parent has an Image
			// carrying the material.
			transform.GetChild(0).gameObject.SetActive(true);
			
			transform.parent.GetComponent<Image>().material = matLocked;

			if(selectedObj != null) selectedObj.SetActive(false);
			if(counterText != null) counterText.gameObject.SetActive(false);
		} else {
			// With autoSetBoostSprite off, the unlocked image and overlay are left as they are.
			if (autoSetBoostSprite) {
				myImg.enabled = true;
				transform.GetChild(0).gameObject.SetActive(false);

				transform.parent.GetComponent<Image>().material = matUnlocked;
			}

		}

		if(unlockInfo != null)
			unlockInfo.SetActive(! unlocked);

		int count = BoostManager.Instance.GetBoostCount(myBoost);
		// The badge appears only for a positive count on an unlocked boost; the selected-marker
		// block below may override it.
		if(counterObj != null) counterObj.SetActive(count > 0 && unlocked);
		
		if(counterText != null) counterText.Set (count.getNumberString());
		
		if(counterText != null) counterText.gameObject.SetActive(unlocked);
		
		if(selectedObj != null) {
			// An activated pre-level boost swaps the counter badge for the selected marker.
			bool preBoostActivated = myBoost.IsPreLevelBoost() && BoostManager.Instance.IsPreLevelBoostActivated(myBoost);
			selectedObj.SetActive(preBoostActivated && unlocked);
			if(counterObj != null) counterObj.SetActive(!preBoostActivated && unlocked);
		}
	}
}
