/*
 * When ads cannot be shown, this object is removed on Awake, either deactivated or destroyed
 * depending on disableOnly.
 */
using UnityEngine;

public class NoAdsObjectOnly : MonoBehaviour
{

    public bool disableOnly;

    void Awake()
    {
        if (!Welrinor.AdvManager.Instance.CanShowAds())
        {
            if (disableOnly)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
