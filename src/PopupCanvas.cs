/*
 * Opens shared popups by PopupType and keeps their planes hidden across scene loads. Show routes
 * the diamond shop to ShopUI and uses this object's planes for the life shop, settings and
 * leaderboard. Types without a case, including HOW_TO_PLAY, log an error.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;
using Mogas = Welrinor.Mogas;

public class PopupCanvas : WelrinorSingletonSafe<PopupCanvas>
{
    public PlaneTweener settingPlane;
    public PlaneTweener lifeShop;
    public PlaneTweener mogasLeaderboardPlane;

    public void Show(PopupType popup, string source = "")
    {
        this.ShowPopup(popup, source);
    }

    private void ShowPopup(PopupType popup, string source)
    {
        switch (popup)
        {
            case PopupType.DIAMOND_SHOP:
                // Before opening the shop, the sale is marked viewed and billing is initialized if
                // the purchase client is not connected.
                SaleManager.Instance.SaleViewed();
                if (!UM_InAppPurchaseManager.Client.IsConnected)
                {
                    BillingManager.Instance.Initialize();
                }
                ShopUI.Instance.Show(source);
                break;

            case PopupType.LIFE_SHOP:
                this.lifeShop.Show(null);
                break;

            case PopupType.SETTING:
                this.settingPlane.Show(null);
                break;

            case PopupType.MOGAS_LEADERBOARD:
                // The leaderboard opens only when enabled. For a logged-in player the plane is
                // closed first, then shown again when MogasLBCanvas.Show calls back.
                if (Mogas.Mogas.Instance.ENABLED)
                {
                    if (FacebookManager.Instance.IsLoggedIn)
                    {
                        mogasLeaderboardPlane.CloseWithoutDisable();
                        mogasLeaderboardPlane.GetComponent<MogasLBCanvas>().Show(() =>
                        {
                            this.mogasLeaderboardPlane.Show(null);
                        });
                    }
                    else
                    {
                        this.mogasLeaderboardPlane.Show(null);
                    }
                }
                break;
            default:
                WelrinorLog.Error("Invalid popup:" + popup);
                break;
        }
    }

    void Start()
    {
        DisableAll();
        // Removing before adding avoids registering the scene handler twice.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Closes the three planes with their close animations, unlike DisableAll, which just
    /// deactivates them.
    /// </summary>
    private void HideAll()
    {
        lifeShop.Close();
        settingPlane.Close();
        mogasLeaderboardPlane.Close();
    }

    private void DisableAll()
    {
        settingPlane.gameObject.SetActive(false);
        lifeShop.gameObject.SetActive(false);
        mogasLeaderboardPlane.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each loaded scene hides all three planes without animation.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        DisableAll();
    }

    public enum PopupType
    {
        DIAMOND_SHOP,
        LIFE_SHOP,
        SETTING,
        MOGAS_LEADERBOARD,
        HOW_TO_PLAY,
    }
}
