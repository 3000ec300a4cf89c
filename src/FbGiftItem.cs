/*
 * Shows one Facebook app request as a list row. Initialize stores the request and the accept
 * callback; SetConfiguration picks the message, icon and background from the action type and
 * object id; LoadContentFromFb fills in the sender's name and photo. Because the friends list may
 * arrive later, the row listens for the friends-loaded event for its whole life and refills itself
 * when it fires. Pressing the action button disables it and passes the request to the callback,
 * which answers through Accepted.
 */
using UnityEngine;
using System;
using Welrinor;

[Obsolete("No gifts from BBP onwards. Only is Blossom and BSM")]
public class FbGiftItem : MonoBehaviour {

    public UnityEngine.UI.Image playerPhoto;
    public WelrinorText playerName;

    public WelrinorText message;
    public UnityEngine.UI.Image actionImage;
    public UnityEngine.UI.Image bground;

    public Sprite acceptLife;
    public Sprite acceptGold;
    public Sprite completedSprite;

    public Sprite acceptBg;
    public Sprite giveBg;

    Sprite sendLife { get {return acceptLife;} }
    Sprite sendGold { get { return acceptGold; } }

    Action<FB_AppRequest, Action<bool>> onAccept;

    FB_AppRequest req;

    void Awake() {
        SPFacebook.OnFriendsDataRequestCompleteAction += FbFriendsLoaded;
    }
    //sometimes needed
    void OnDestroy()
    {
        SPFacebook.OnFriendsDataRequestCompleteAction -= FbFriendsLoaded;
    }

    public void Initialize(FB_AppRequest req, Action<FB_AppRequest, Action<bool>> onAccept = null) {

        // A request with no attached object is logged and dropped before any field is set. req
        // then keeps its previous value, null for a new row, so friend-load events do nothing for
        // it.
        if (req.Object == null)
        {
            WelrinorLog.Error("FbGiftItem. Initialize Exception Request: " + req);
            return;
        }

        if (actionImage != null)
        {
            // Clears the icon from any earlier request, so the row shows no old art when the
            // object id matches neither known id.
            actionImage.overrideSprite = null;
        }

        this.onAccept = onAccept;

        this.req = req;
        SetConfiguration();
        LoadContentFromFb();
    }

    private void LoadContentFromFb() {
        playerName.Set(req.FromName);
        FB_UserInfo friend = null;
        // The request's own FromName is shown first. It is replaced by the friend's name, and a
        // photo load is started, only when the user is logged in and the sender is in the loaded
        // friends map.
        if (SPFacebook.Instance.IsLoggedIn && SPFacebook.Instance.friends != null && SPFacebook.Instance.friends.TryGetValue(req.FromId, out friend))
        {
            playerName.Set(friend.Name);
            WelrinorSPFacebook.Instance.LoadFbUserPhoto(friend, SetFriendPhoto, true);
        }

        //need to refres explicitly
        playerName.GetComponent<TruncateName>().Refresh();
    }


    //====== fb friend downloads =====
    private void SetFriendPhoto(Texture2D photo) {
        // The photo callback can arrive after the row is destroyed; Unity's null checks on this
        // and playerPhoto cover that case. Only textures that pass IsValidTex2D become sprites.
        if (this != null && playerPhoto != null && DownloadImage.Instance.IsValidTex2D(photo)) {
            playerPhoto.overrideSprite = WelrinorUILib.SpriteFromTexture2d(photo);
        }
    }

    void FbFriendsLoaded(FB_Result res) {
        if (req != null)
            LoadContentFromFb();
    }

    private void SetConfiguration()
    {
        // AskFor rows offer to give, using sendLife or sendGold (which return the accept sprites),
        // on the give background. Send rows offer to accept, on the accept background. An object
        // id matching neither check leaves the message and icon unchanged.
        if (req.ActionType == FB_RequestActionType.AskFor)
        {
            if (req.Object.Id == "<FB_OBJECT_ID_GEMS>")
            {
                message.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_NEED_GEMS));
                actionImage.overrideSprite = sendGold;
            }
            if (req.Object.Id == "<FB_OBJECT_ID_LIFE>")
            {
                message.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_NEED_LIFE));
                actionImage.overrideSprite = sendLife;
            }
            bground.overrideSprite = giveBg;
        }
        else if (req.ActionType == FB_RequestActionType.Send)
        {
            if (req.Object.Id == "<FB_OBJECT_ID_GEMS>")
            {
                message.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_SENT_GEMS));
                actionImage.overrideSprite = acceptGold;
            }
            if (req.Object.Id == "<FB_OBJECT_ID_LIFE>")
            {
                message.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_SENT_LIFE));
                actionImage.overrideSprite = acceptLife;
            }

            bground.overrideSprite = acceptBg;
        }
    }

    //---------------- button controls ---------------
    public void ButtonClicked() {
        actionImage.GetComponent<UnityEngine.UI.Button>().interactable = false;
        if (onAccept != null) {
            // The button stays disabled until the callback calls Accepted; with no callback, it is
            // never re-enabled.
            onAccept.Invoke(req, Accepted);
        }
    }

    /// <summary>
    /// On success, the completed sprite is shown and the button stays disabled; on failure, the
    /// button is re-enabled for another try. The null checks cover a row destroyed while the
    /// request was pending.
    /// </summary>
    void Accepted(bool success) {
        if(this != null && actionImage != null) {
            if(success) {
                actionImage.overrideSprite = completedSprite;    
            } else {
                actionImage.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
        }
    }
}
