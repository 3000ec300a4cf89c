/*
 * Handles a press on a boost. Depending on whether a level is in play and on the boost's kind, it
 * logs misuse, toggles a pre-level boost, or shows a toast saying why a gameplay boost can't be
 * used. It can also spend one boost and fly its icon to the loaded bubble, or open a purchase
 * panel. Buy items among the children report back through BuyBoostPressed, which charges gems via
 * BoostManager and may award the boost at once. Pre-level boosts are applied later through
 * AwardBoost during BoostManager's level-start sequence. Gameplay touch is off while the panel is
 * open.
 */
using System;
using static Google2u.Localization;
using Welrinor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoostDialogUI : WelrinorSingletonSafe<BoostDialogUI>
{
	public PlaneTweener content;

	public UnicodeText titleText;

	public UnicodeText descriptionText;

	private BuyBoostItemUI[] buyBoostItems;

	public WelrinorAudioSource myAudio;

	/// <summary>
	/// Boost the panel is currently about; set on each BoostButtonPressed and reused by
	/// BuyBoostPressed when a buy item is clicked.
	/// </summary>
	private BoostType myBoost;

    public Image icon;
    
	public GameObject imgPrefab;

	public GameObject boostPower_Arrow;

	public GameObject boostPower_DoubleScore;

	public GameObject boostPower_ThreeBubble;

	[SerializeField]
	private GameObject boostPower_PlusBalls;

	/// <summary>
	/// Start point of the flying icon, taken from the last BoostButtonPressed call, so a purchase
	/// flies from the button that opened the panel; null leaves the icon at its prefab position
	/// under this object.
	/// </summary>
	private Transform spawnPos;

	private float configAdjustFactor = 1f;


    /// <summary>
    /// Null when no GameplayController exists; IsGameActive treats that as no game in play.
    /// </summary>
    private GameplayController controller
    {
        get
        {
            if (GameplayController.HasInstance)
            {
                return GameplayController.Instance;
            }
            return null;
        }
    }

    private ArrowController arrowController
    {
        get
        {
            if (GameplayController.HasInstance)
            {
	            return GameplayController.Instance._shootArrow;
            }
            return null;
        }
    }

    /// <summary>
    /// Hides the base Awake and runs it first. The public entry points also call this when
    /// buyBoostItems is still null, so the panel works if used before Unity awoke it. Inactive
    /// children are included so hidden buy items are found, and the panel starts hidden.
    /// </summary>
    private new void Awake()
	{
		base.Awake();
		buyBoostItems = GetComponentsInChildren<BuyBoostItemUI>(true);
		content.gameObject.SetActive(false);
		configAdjustFactor = AppConfig.ConfigAdjustFactor;
	}

	/// <summary>
	/// Truncates toward zero: a base of 35 with a factor of 1.5 gives 52.5, returned as 52.
	/// </summary>
	private int GetCost(BoostType myBoost)
	{
		return (int)(BoostManager.Instance.GetOrigCost(myBoost) * configAdjustFactor);
	}

	private void Show()
	{
		// A boost for which IsSpecific is false has no panel, so the dialog closes instead.
		if (myBoost.IsSpecific())
		{
			titleText.Set(myBoost.GetName());
			descriptionText.Set(myBoost.GetDescription());
		}
		else
		{
			ClosePressed();
			return;
		}
		icon.sprite = SpriteLoader.Instance.GetBoostIconSprite(myBoost);
		foreach (BuyBoostItemUI buyBoostItemUI in buyBoostItems)
		{
			// Each item gets the per-unit price and applies its own quantity discount.
			buyBoostItemUI.Set(SpriteLoader.Instance.GetBoostIconSprite(myBoost), GetCost(myBoost));
		}
		content.Show();
		// Blocks gameplay touches while the panel is up; ClosePressed restores them.
		if (controller != null)
		{
			controller.IsGameTouchActive = false;
		}
	}

	public void BoostButtonPressed(BoostType boost, Transform spawnPos = null)
	{
		if (buyBoostItems == null)
		{
			Awake();
		}
		myBoost = boost;
		this.spawnPos = spawnPos;
		// Branch order matters. Misuse checks come first, and CanAwardBoost is tested before
		// SpendBoost so a blocked gameplay boost never consumes stock. The purchase panel is the
		// fallback when no earlier branch applies, for example when stock is zero.
		if (IsGameActive() && boost.IsPreLevelBoost())
		{
			WelrinorLog.Error("Game is active and buying pre level boost");
		}
		else if (!IsGameActive() && boost.IsGameplayBoost())
		{
			WelrinorLog.Error("Game is not active and buying game level boost");
		}
		else if (boost.IsPreLevelBoost() && (BoostManager.Instance.IsPreLevelBoostActivated(myBoost) || BoostManager.Instance.SpendBoost(myBoost)))
		{
			// Reached when the boost is already queued (SpendBoost is then short-circuited) or one
			// unit was just spent; toggling with addBack true removes a queued boost and refunds
			// its unit, or queues the one just spent.
			WelrinorLog.Info("Toggle pre level boost :" + myBoost);
			BoostManager.Instance.TogglePreLevelBoost(myBoost, true);
		}
		else if (boost.IsGameplayBoost() && !CanAwardBoost(myBoost))
		{
			WelrinorToast.Instance.Show(GetBlockingReason(myBoost), 2.5f);
		}
		else if (boost.IsGameplayBoost() && BoostManager.Instance.SpendBoost(myBoost))
		{
			WelrinorLog.Info("Awarding boost: " + myBoost);
			// Stock is already reduced here; the effect lands only when the icon reaches the
			// loaded bubble.
			SpawingBubble(myBoost);
		}
		else
		{
			Show();
		}
	}

	public void ClosePressed()
	{
		if (buyBoostItems == null)
		{
			Awake();
		}
		// Touch is restored and the panel deactivated only once the close animation finishes.
		content.Close(delegate
		{
			if (controller != null)
			{
				controller.IsGameTouchActive = true;
			}
			content.gameObject.SetActive(false);
		});
	}

	public void BuyBoostPressed(int count, int price)
	{
		if (buyBoostItems == null)
		{
			Awake();
		}
		// On success BuyBoost has added the units to stock. If the game allows it, one is spent at
		// once and flown to the bubble; otherwise all stay in stock. Either way the panel closes.
		if (BoostManager.Instance.BuyBoost(myBoost, count, price))
		{
			WelrinorFirebaseAnalytics.SendBoostPackPurchased(count);
			if (CanAwardBoost(myBoost))
			{
				BoostManager.Instance.SpendBoost(myBoost);
				SpawingBubble(myBoost);
			}
			ClosePressed();
		}
		else
		{
			// Not enough gems: the diamond shop opens with a label naming this boost type.
			PopupCanvas.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "Boost." + myBoost);
		}
	}

	private string GetBlockingReason(BoostType boost)
	{
		switch (boost)
		{
		case BoostType.Magic:
			return TextStrings.Get(rowIds.ID_BOOST_MAGIC_WASTE);
		case BoostType.Bomb:
			return TextStrings.Get(rowIds.ID_BOOST_BOMB_WASTE);
		case BoostType.Arrow:
			return TextStrings.Get(rowIds.ID_BOOST_ARROW_WASTE);
		case BoostType.PeekUp:
			return TextStrings.Get(rowIds.ID_BOOST_PEEK_WASTE);
		case BoostType.Fireball:
			return TextStrings.Get(rowIds.ID_FIREBALL_WASTE);
		case BoostType.Snake:
			return TextStrings.Get(rowIds.ID_SNAKE_WASTE);
		case BoostType.PlusBalls:
			return TextStrings.Get(rowIds.ID_PLUS_BALLS_WASTE);
		case BoostType.ThreeBubbles:
			return TextStrings.Get(rowIds.ID_BOOST_THREE_BALL_WASTE);
		case BoostType.DoubleScore:
			return TextStrings.Get(rowIds.ID_BOOST_DOUBLE_SCORE_WASTE);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// False whenever no level is in play, so purchases made outside a level only add stock.
	/// </summary>
	private bool CanAwardBoost(BoostType boost)
	{
		if (!IsGameActive())
		{
			return false;
		}
		switch (boost)
		{
		// Each numeric code here matches the one SpawingBubble converts the loaded bubble to, so
		// the check refuses a second ball of the same kind.
		case BoostType.Magic:
			return !controller.HasLoadedBoostBall(19);
		case BoostType.Bomb:
			return !controller.HasLoadedBoostBall(20);
		case BoostType.Fireball:
			return !controller.HasLoadedBoostBall(23);
		case BoostType.Snake:
			return !controller.HasLoadedBoostBall(24);
		case BoostType.Arrow:
			return arrowController.CanIncreaseLength();
		case BoostType.PeekUp:
			return !controller.IsPeeking;
		case BoostType.ThreeBubbles:
			return controller.CanAwardBonusWaitingBubble();
		case BoostType.DoubleScore:
			return !controller.HasDoubleScore();
		case BoostType.PlusBalls:
			return true;
		default:
			return true;
		}
	}

	/// <summary>
	/// Plays a one-second visual only for the four kinds AwardBoost handles; other kinds log an
	/// error and spawn nothing.
	/// </summary>
	public void SpawnPreLevelBoost(BoostType boost)
	{
		GameObject spawned = null;
		switch (boost)
		{
		case BoostType.Arrow:
			spawned = Instantiate(boostPower_Arrow);
			break;
		case BoostType.ThreeBubbles:
			spawned = Instantiate(boostPower_ThreeBubble);
			break;
		case BoostType.DoubleScore:
			spawned = Instantiate(boostPower_DoubleScore);
			break;
		case BoostType.PlusBalls:
			spawned = Instantiate(boostPower_PlusBalls);
			break;
		default:
			WelrinorLog.Error("Awarding unknown boost: " + boost);
			break;
		}
		if (spawned != null)
		{
			Destroy(spawned, 1f);
		}
	}

	/// <summary>
	/// Applies a queued boost at level start; BoostManager calls it with showToast true only for
	/// the boost the level unlocks. The sound and quest update after the switch run for every kind,
	/// unknown ones included.
	/// </summary>
	public void AwardBoost(BoostType boost, bool showToast = false)
	{
		switch (boost)
		{
		case BoostType.Arrow:
			SpawnPreLevelBoost(boost);
			LevelPlayMonitor.Instance.BoostUsed(2);
			arrowController.IncreaseArrowLength();
			if (showToast)
			{
				WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_ARROW_INCREASED));
			}
			break;
		case BoostType.ThreeBubbles:
			SpawnPreLevelBoost(boost);
			LevelPlayMonitor.Instance.BoostUsed(4);
			controller.ActivateBonusWaitingBubbleBoost();
			if (showToast)
			{
				WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_THREE_BUBBLE_AWARDED));
			}
			break;
		case BoostType.DoubleScore:
			SpawnPreLevelBoost(boost);
			controller.ActivateDoubleScoreBoost();
			if (showToast)
			{
				WelrinorToast.Instance.Show(TextStrings.Get(rowIds.ID_DOUBLE_SCORE_DETAILS));
			}
			break;
		case BoostType.PlusBalls:
			SpawnPreLevelBoost(boost);
			controller.ActivatePlusBallsBoost();
			if (showToast)
			{
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_PLUS_BALLS_AWARDED, 5));
			}
			break;
		default:
			WelrinorLog.Error("Awarding unknown boost: " + boost);
			break;
		}
		if (myAudio != null)
		{
			myAudio.Play();
		}
		WelrinorQuestManager.Instance.BoostUsed(boost);
	}

	/// <summary>
	/// All five conditions must hold: a controller exists, play started, loading finished, the game
	/// hasn't ended and a bubble is loaded to shoot.
	/// </summary>
	private bool IsGameActive()
	{
		return controller != null && controller.gameStarted && controller.allLoadingDone && !controller.gameEnded && controller.HasLoadedBubble();
	}

	/// <summary>
	/// Pauses gameplay for the half-second flight; the callback applies the effect when the icon
	/// lands, and SpawnMoveToBubble unpauses right after it.
	/// </summary>
	private void SpawingBubble(BoostType boost)
	{
		GameplayController.Instance.gamePaused = true;
		SpawnMoveToBubble(SpriteLoader.Instance.GetBoostIconSprite(boost), delegate
		{
			switch (boost)
			{
			case BoostType.Magic:
				LevelPlayMonitor.Instance.BoostUsed(2);
				controller.ConvertToBoostBubble(19);
				break;
			case BoostType.Bomb:
				LevelPlayMonitor.Instance.BoostUsed(3);
				controller.ConvertToBoostBubble(20);
				break;
			case BoostType.PeekUp:
				LevelPlayMonitor.Instance.BoostUsed(0);
				controller.AwardPeekUp();
				BaseManager.Instance.CreatePlayAudioObject(BaseManager.GetInstance().sfxPeek);
				break;
			case BoostType.Fireball:
				LevelPlayMonitor.Instance.BoostUsed(4);
				controller.ConvertToBoostBubble(23);
				break;
			case BoostType.Snake:
				LevelPlayMonitor.Instance.BoostUsed(4);
				controller.ConvertToBoostBubble(24);
				break;
			default:
				WelrinorLog.Error("Awarding unknown boost: " + boost);
				break;
			}
			if (myAudio != null)
			{
				myAudio.Play();
			}
			WelrinorQuestManager.Instance.BoostUsed(boost);
		});
	}

	/// <summary>
	/// The target is the loaded bubble's position read at launch. On arrival onComplete runs before
	/// gameplay is unpaused, so the effect is applied while still paused, and then the icon is
	/// destroyed.
	/// </summary>
	private void SpawnMoveToBubble(Sprite icon, Action onComplete)
	{
		GameObject flyingIcon = Instantiate(imgPrefab);
		flyingIcon.transform.SetParent(transform, false);
		flyingIcon.GetComponent<Image>().sprite = icon;
		if (spawnPos != null)
		{
			flyingIcon.transform.position = spawnPos.position;
		}
		flyingIcon.SetActive(true);
		LeanTween.move(flyingIcon, controller.GetLoadedBubblePos(), 0.5f).setEase(LeanTweenType.easeInOutExpo).setOnComplete(delegate
		{
			onComplete();
			GameplayController.Instance.gamePaused = false;
			Destroy(flyingIcon);
		});
	}
}
