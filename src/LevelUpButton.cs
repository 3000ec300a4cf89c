/*
 * Offers the level-up purchase during play and enforces level-up mode while it is on. A click
 * opens the buy dialog only when level-up is not already in use and the game is active. It then
 * blocks touch, refreshes the minimum ball count, and restores touch one second after the dialog
 * closes. Every frame while level-up is in use and the game is touchable, Update disables the
 * button, tops remaining shots up to the minimum, and makes sure a booster ball is waiting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Welrinor;
using System.Collections.Generic;

public class LevelUpButton : WelrinorButtonInteractable
{
    List<int> ValidBoosters;

    public GameplayController controller{ get { return GameplayController.Instance; }}

    int minBalls{ get { return controller.LevelUpMinBalls; }}
    protected override void OnClick()
    {
 		base.OnClick();
		if (!LevelSelectController.UsingLevelUp && controller.IsGameActive()) {
			var dialog = BuyDialog.Instance.BuyItem(BuyDialog.Instance.GetProbableLevelUpSku(), null, null, true, "LevelUpButton");
            // When BuyItem returns null, nothing else happens and touch stays enabled.
            if (dialog != null) {
                controller.IsGameTouchActive = false;
                controller.RefreshLevelUpMinBalls();
                // Touch is re-enabled only through this close callback, after the coroutine's
                // one-second wait.
                dialog.SubscribeClosed(delegate(string buttonText) {
                    StartCoroutine(ActivateScreen());
                });
            }
		}       
    }

    IEnumerator ActivateScreen() {
        yield return new WaitForSeconds(1);
        controller.IsGameTouchActive = true;
    }

    void Start()
    {
        // Bomb and Star are always eligible. Fireball and Snake join only if already unlocked when
        // Start runs.
        ValidBoosters = new List<int>();
		ValidBoosters.Add((int)BoostType.Bomb);
        ValidBoosters.Add((int)BoostType.Star);
        if (UnlockManager.Instance.IsUnlocked(BoostType.Fireball))
        {
            ValidBoosters.Add((int)BoostType.Fireball);
        }
        if (UnlockManager.Instance.IsUnlocked(BoostType.Snake))
        {
            ValidBoosters.Add((int)BoostType.Snake);
        }
    }

    void Update()
	{
		if (LevelSelectController.UsingLevelUp && controller.IsGameTouchable())
		{
			button.interactable = false;
			// We need to increment the new bubbles at runtime since when cells disappear, a new row might appear
			// forcing more bubbles to appear
			if (controller.RemainBubbleShoot < minBalls)
			{
				controller.RemainBubbleShoot = minBalls;
			}
			if (!controller.HasWaitingBoostBall(ValidBoosters))
			{
                // A conversion happens only when no waiting ball is already one of ValidBoosters,
                // so an existing booster is kept.
                controller.ConvertWaitingToBoostBubble(WelrinorRandom.pickRandom(ValidBoosters));
			}
		}
	}
}
