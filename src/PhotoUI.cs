/*
 * Takes a screenshot, animates it like a camera flash, then passes it with the game's sharing text
 * to the share sheet. Show starts a capture when photo sharing is allowed and storage permission
 * is held or can be requested; otherwise it shares text only. HandleScreenCaptured receives the
 * capture and animates it, then SharePhoto requests permission and ends in ShareNow. The last
 * capture is kept in prevTex for sharing until Close or the next capture frees it.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor ;

public class PhotoUI : WelrinorSingletonSafe<PhotoUI>
{
    public Image myImageToShow;
    public TweenMe myTweener ;
    bool isCapturing ;
    public Image blackBground;
    public GameObject screenshotItems;
    public AudioClip cameraClicked;
    Texture2D prevTex ;
    
    private LeanTweenType scaleEase = LeanTweenType.easeInCirc;
    private float initialScale = 2.2f;
    private float scaleTweenTime = 0.9f;
    bool canSharePhoto = true;
    
    void Start () 
    {
        blackBground.gameObject.SetActive(false); 
        myTweener.gameObject.SetActive(false);
        screenshotItems.SetActive(false);
    }

    public void Show(bool canSharePhoto)
    {
        // A repeated tap while a capture is pending is ignored.
        if (isCapturing)
        {
            return;
        }
        
        this.canSharePhoto = canSharePhoto;
        
        if (this.canSharePhoto &&
            (WelrinorPermissionRequester.Instance.HasExtPermission() ||
            WelrinorPermissionRequester.Instance.CanPromptForExtPermission(true)))
        {
            isCapturing = true;
            // The handler is added per capture and removed inside the handler, so each capture is
            // handled once.
            WelrinorScreenshot.Instance.ScreenCaptured += this.HandleScreenCaptured;
            screenshotItems.SetActive(true);
            WelrinorScreenshot.Instance.CaptureScreen(0);
        }
        else
        {
            ShareNow();
        }
    }
    
    void HandleScreenCaptured(Texture2D screenCapture)
    {
        WelrinorScreenshot.Instance.ScreenCaptured -= HandleScreenCaptured;
        isCapturing = false;
        screenshotItems.SetActive(false);
        if (screenCapture != null)
        {
            // The previous texture is destroyed before being replaced, so earlier screenshots do
            // not stay in memory.
            if(prevTex != null)
                Destroy(prevTex);
            
            prevTex = screenCapture;
            myImageToShow.sprite = Welrinor.WelrinorUILib.SpriteFromTexture2d(screenCapture);
            Transform scaledObject = myImageToShow.transform.parent;
            
            // The photo's parent starts at 2.2 times its size and eases down to 1 over 0.9
            // seconds, with the shutter sound at the start. The share step begins 0.15 seconds
            // after it lands.
            LeanTween.scale(scaledObject.gameObject, Vector3.one, scaleTweenTime).setOnStart( ()=>
            {
                scaledObject.localScale = initialScale * Vector3.one;
                BaseManager.Instance.CreatePlayAudioObject(cameraClicked); 
            }).setOnComplete(()=>{
                LeanTween.delayedCall(scaledObject.gameObject,0.15f,()=>{
                    scaledObject.localScale = Vector3.one;
                    blackBground.gameObject.SetActive(true);
                    SharePhoto();
                });
            }).setEase(scaleEase);
            
            myTweener.Show();
        }            
    }
    
    public void SharePhoto()
    {
        WelrinorPermissionRequester.Instance.RequestExtPermForPhoto(ShareNow);
    }
    
    void ShareNow()
    {
        string sharingText = Communicator.GetSharingText();
        
        UniPasteBoard.SetClipBoardString(sharingText);
        
        // The image is attached only when photo sharing was requested, permission is now held and
        // a capture exists; otherwise only the text is shared.
        if(canSharePhoto 
           && WelrinorPermissionRequester.Instance.HasExtPermission()
           && prevTex != null)
        {
            WelrinorSocialShareUtility.ShareMedia(Communicator.GAME_NAME, sharingText, prevTex);
        }
        else
        {
            WelrinorSocialShareUtility.ShareMedia(Communicator.GAME_NAME, sharingText);
        }
     }

    /// <summary>
    /// Cancels pending tweens and the delayed share so they do not run on a disabled panel.
    /// </summary>
    void OnDisable()
    {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(myImageToShow.transform.parent.gameObject);
    }

    public void Close()
    {
        myTweener.Close(()=>{
            blackBground.gameObject.SetActive(false);  
            myTweener.gameObject.SetActive(false);
            
             if(this != null &&  prevTex != null)
                Destroy(prevTex);
        });
    }
}
