/*
 * Shows flying coin icons for a reward and credits the coins as each icon nears its target.
 * AddCoins spawns one icon for the main amount and a second for any sale bonus, each after a
 * LeanTween delayed call. StartTweening then fades the icon in, moves it to the current target,
 * fades it out, credits CoinManager and destroys it.
 */
using Welrinor;
using UnityEngine;

public class GlobalCoinsUI : WelrinorSingletonSafe<GlobalCoinsUI>
{
    public CoinsUI coinsUIPrefab;

    public Transform finalPosition;

    public Transform finalBackupPosition;

    public Transform defaultPosition;

    /// <summary>
    /// Length of the fade-in, and also the minimum for both the wait before flight and the
    /// fade-out.
    /// </summary>
    private float alphaCoinsTime = 0.5f;

    public void AddCoinsDefault(int value, int saleCoins = 0, float animationStartDelay = 0f, bool ignoreTimeScale = false)
    {
        AddCoins(defaultPosition.position, value, saleCoins, animationStartDelay, 2f, 0f, 1.25f, ignoreTimeScale);
    }

    public void AddCoins(Vector3 spawnPosition, int value, int saleCoins = 0, float animationStartDelay = 0f, float animationTime = 2f, float spawnDelay = 0f, float saleAddSpawnDelay = 1.25f, bool ignoreTimeScale = false)
    {
        // Zero or negative amounts are logged with a stack trace and nothing is spawned, not even
        // the sale coins.
        if (value <= 0)
        {
            WelrinorLog.Error(gameObject.name + " : asking me to add zero coins at: " + StackTraceUtility.ExtractStackTrace());
            return;
        }
        SpawnBonusCoins(spawnPosition, value, spawnDelay, animationStartDelay, animationTime, ignoreTimeScale);
        if (saleCoins > 0)
        {
            // Sale coins start half a world unit below the main coins and saleAddSpawnDelay later.
            // With AddCoinsDefault that is 1.25 s after the main icon.
            Vector3 saleSpawnPosition = spawnPosition + 0.5f * Vector3.down;
            SpawnBonusCoins(saleSpawnPosition, saleCoins, spawnDelay + saleAddSpawnDelay, animationStartDelay, animationTime, ignoreTimeScale);
        }
    }

    private void SpawnBonusCoins(Vector3 spawnPosition, int value, float spawnDelay = 0f, float animationStartDelay = 0f, float animationTime = 2f, bool ignoreTimeScale = false)
    {
        LeanTween.delayedCall(spawnDelay, delegate
        {
            if (coinsUIPrefab != null)
            {
                CoinsUI coinsUI = Instantiate(coinsUIPrefab);
                // Parenting with worldPositionStays false and then setting the world position
                // places the icon under this object. The later SetParent keeps that world
                // position.
                coinsUI.transform.SetParent(transform, false);
                coinsUI.transform.position = spawnPosition;
                coinsUI.transform.rotation = Quaternion.Euler(Vector3.zero);
                coinsUI.Set(value);
                coinsUI.transform.SetParent(GetFinalPosition());
                StartTweening(coinsUI.GetComponent<CanvasGroup>(), value, animationStartDelay, animationTime, ignoreTimeScale);
            }
        }).setIgnoreTimeScale(ignoreTimeScale);
    }

    private void StartTweening(CanvasGroup canvasGroup, int value, float startAnimationDelay, float animationTime, bool ignoreTimeScale = false)
    {
        canvasGroup.alpha = 0f;
        LeanTween.value(canvasGroup.gameObject, delegate (float v)
        {
            canvasGroup.alpha = v;
        }, 0f, 1f, alphaCoinsTime).setIgnoreTimeScale(ignoreTimeScale);
        // This call is keyed to this manager, not to the icon. With animationTime 2, the flight
        // lasts 2 s and the fade-out runs from 1 s to 2 s. Coins are credited at 1.6 s and the
        // icon is destroyed at 1.8 s, all counted from the start of flight.
        LeanTween.delayedCall(gameObject, Mathf.Max(startAnimationDelay, alphaCoinsTime), delegate
        {
            LeanTween.move(canvasGroup.gameObject, GetFinalPosition().position, animationTime).setEase(LeanTweenType.easeOutExpo).setIgnoreTimeScale(ignoreTimeScale);
            LeanTween.value(canvasGroup.gameObject, delegate (float v)
            {
                canvasGroup.alpha = v;
            }, 1f, 0f, Mathf.Max(0.5f * animationTime, alphaCoinsTime)).setDelay(0.5f * animationTime).setIgnoreTimeScale(ignoreTimeScale);
            LeanTween.delayedCall(0.8f * animationTime, delegate
            {
                AddCurrency(value);
            }).setIgnoreTimeScale(ignoreTimeScale);
            LeanTween.delayedCall(0.9f * animationTime, delegate
            {
                Destroy(canvasGroup.gameObject);
            }).setIgnoreTimeScale(ignoreTimeScale);
        }).setIgnoreTimeScale(ignoreTimeScale);
    }

    private Transform GetFinalPosition()
    {
        // The target is read once when the icon is reparented and again when the flight starts, so
        // the two can differ if the backup is toggled in between.
        if (finalBackupPosition.gameObject.activeInHierarchy)
        {
            return finalBackupPosition;
        }
        return finalPosition;
    }

    private void AddCurrency(int value)
    {
        CoinManager.Instance.Add(value);
    }
}
