/*
 * Turns a screenshot share button into a recording share button: on enable it stops any running
 * recording and shows the video sprite and gift icon, else it restores the screenshot look.
 */
using UnityEngine;
using UnityEngine.UI;

using Welrinor;

[System.Obsolete("Not doing recording")]
public class IosRecorderShareButton : ShareScreenshotButton{

    public Sprite videoShareSprite;
    public Image giftIcon;

    public IosRecorderShareButton(){}	
	
    void OnEnable(){
		base.OnEnable();
		Check();
	}
	void Check(){
        if (WelrinorIosRecorder.Instance.IsRecording){
			WelrinorIosRecorder.Instance.StopRec();
			GetComponent<Image>().overrideSprite = videoShareSprite;
            giftIcon.gameObject.SetActive(GiftSharingManager.Instance.CanAwardGift());
		}else{
			GetComponent<Image>().overrideSprite = null;
			SetImage();
            giftIcon.gameObject.SetActive(false);
		}
	}
    protected override void OnClick()
    {
        if (WelrinorIosRecorder.Instance.HasRecording){
            WelrinorIosRecorder.Instance.ShareRec();
			// Re-runs Check after one second; OnDestroy cancels this delayed call.
			LeanTween.delayedCall(gameObject,1,()=>{Check();});
        }else{
            base.OnClick();
        }
    }
	void OnDestroy(){
		LeanTween.cancel(gameObject);
	}
}
