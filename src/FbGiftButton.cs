/*
 * Opens the gift list panel, loading the FbGiftsUI prefab from Resources on the first click and
 * reusing it afterwards. On start, its Animation is enabled only when Facebook has pending app
 * requests.
 */
using UnityEngine;
using System;
using Welrinor;

[Obsolete("fb gifts are deprecated")]
public class FbGiftButton : WelrinorButtonInteractable {

    public Transform parent;
    FbGiftsUI fbGiftUI;

    
    string resourceName = "FbGiftsUI";
    
    void Start() {
        this.GetComponent<Animation>().enabled = SA.Common.Pattern.Singleton<SPFacebook>.Instance.AppRequests.Count > 0;
    }

    protected override void OnClick()
	{
        base.OnClick();

        {
            // The panel is created inactive and given this button's Animation. Later clicks only
            // reactivate the cached instance.
            if (fbGiftUI == null)
            {
                GameObject fbGiftObj = GameObject.Instantiate(Resources.Load(resourceName)) as GameObject;
                fbGiftObj.transform.SetParent(parent, false);
                fbGiftObj.name = resourceName;
                fbGiftObj.SetActive(false);

                fbGiftUI = fbGiftObj.GetComponent<FbGiftsUI>();
                fbGiftUI.giftButtonAnimator = GetComponent<Animation>();
            }
            fbGiftUI.gameObject.SetActive(true);
        }

        
	}
}
