/*
 * Tracks how many of each boost type the player owns, saved as JSON in ObscuredPrefs, and a queue
 * of pre-level boosts chosen before a level. Public accessors call Check first, which loads the
 * counts on first use. LevelStarted hands each queued boost to BoostDialogUI.AwardBoost, then
 * empties the queue. BoostChanged fires after stock is added or spent, after toggles, and once the
 * queue has been awarded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using static Google2u.Localization;
using Welrinor;
using Newtonsoft.Json;
using UnityEngine;

public class BoostManager : WelrinorSingleton<BoostManager>
{
	private const string PP_KEY = "ppKeyBoostPurchased";

	public static Action BoostChanged = delegate
	{
	};

	public Dictionary<BoostType, int> boostPurchased;

	private List<BoostType> preLevelBoosts = new List<BoostType>();

	/// <summary>
	/// The level's unlock boost is looked up before the initial delay, and queued boosts are
	/// awarded one second apart. preLevelBoosts must not change while the loop runs, because
	/// modifying a List during foreach throws.
	/// </summary>
	private IEnumerator AwardPreLevelBoosters(float spawnDelay)
	{
		BoostType levelBooster = UnlockManager.Instance.ToUnlockBoost(GlobalData.GetCurrentLevel(), false);
		yield return new WaitForSeconds(spawnDelay);
		foreach (BoostType boost in preLevelBoosts)
		{
			BoostDialogUI.Instance.AwardBoost(boost, levelBooster == boost);
			yield return new WaitForSeconds(1f);
		}
		preLevelBoosts.Clear();
		BoostChanged();
	}

	public void LevelStarted(float spawnDelay = 0.25f)
	{
		StartCoroutine(AwardPreLevelBoosters(spawnDelay));
	}

	public bool IsPreLevelBoostActivated(BoostType boost)
	{
		if (!boost.IsPreLevelBoost())
		{
			WelrinorLog.Error("Asking me to activate boost : " + boost + " before level started..");
			return false;
		}
		return preLevelBoosts.Contains(boost);
	}

	/// <summary>
	/// Removing a queued boost refunds its unit only when addBack is true; adding one takes no
	/// stock, so callers spend it first, as BoostDialogUI does.
	/// </summary>
	public void TogglePreLevelBoost(BoostType boost, bool addBack)
	{
		if (!boost.IsPreLevelBoost())
		{
			WelrinorLog.Error("Asking me to activate boost : " + boost + " before level started..");
			return;
		}
		if (preLevelBoosts.Contains(boost))
		{
			preLevelBoosts.Remove(boost);
			if (addBack)
			{
				AddBoost(boost, 1);
			}
		}
		else
		{
			preLevelBoosts.Add(boost);
		}
		BoostChanged();
	}

	/// <summary>
	/// Stored counts replace the current ones. Any type missing from them, or every type when
	/// nothing is stored, starts at 1. This also makes every enum value a key, which AddBoost and
	/// SpendBoost rely on when they index the dictionary.
	/// </summary>
	public void Initialize()
	{
		boostPurchased = null;
		if (ObscuredPrefs.HasKey(PP_KEY))
		{
			boostPurchased = WelrinorJsonConvert.DeserializeObject<Dictionary<BoostType, int>>(ObscuredPrefs.GetString(PP_KEY));
		}
		if (boostPurchased == null)
		{
			boostPurchased = new Dictionary<BoostType, int>();
		}
		foreach (BoostType value in Enum.GetValues(typeof(BoostType)))
		{
			if (!boostPurchased.ContainsKey(value))
			{
				boostPurchased.Add(value, 1);
			}
		}
		BoostChanged();
	}

	protected override void Save()
	{
		base.Save();
		ObscuredPrefs.SetString(PP_KEY, JsonConvert.SerializeObject(boostPurchased));
	}

	private void Check()
	{
		if (boostPurchased == null)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Base gem price per unit before BoostDialogUI's adjustment factor; unknown types cost 0.
	/// </summary>
	public int GetOrigCost(BoostType myBoost)
	{
		Check();
		switch (myBoost)
		{
		case BoostType.Magic:
			return 35;
		case BoostType.Bomb:
			return 35;
		case BoostType.Arrow:
			return 35;
		case BoostType.PeekUp:
			return 25;
		case BoostType.ThreeBubbles:
			return 35;
		case BoostType.DoubleScore:
			return 35;
		case BoostType.Fireball:
			return 40;
		case BoostType.Snake:
			return 40;
		case BoostType.PlusBalls:
			return 35;
		default:
			WelrinorLog.Error("Asking cost for unknown boost: " + myBoost);
			return 0;
		}
	}

	public int GetBoostCount(BoostType myBoost)
	{
		Check();
		if (boostPurchased.ContainsKey(myBoost))
		{
			return boostPurchased[myBoost];
		}
		return 0;
	}

	/// <summary>
	/// Sends two analytics events, raises the count, then optionally shows a toast and plays the
	/// boost sound.
	/// </summary>
	public void AddBoost(BoostType boost, int quantity = 1, bool showToast = false, ReasonLabel reasonLabel = ReasonLabel.Unknown, bool playAudio = true)
	{
		Check();
		WelrinorGoogleAnalytics.Instance.SendEventHit("Boost", boost.ToString(), reasonLabel.ToString(), quantity);
		WelrinorFirebaseAnalytics.SendBoostAddedHit(boost, reasonLabel.ToString(), quantity);
		boostPurchased[boost] += quantity;
		if (showToast)
		{
			switch (boost)
			{
			case BoostType.Bomb:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_BOMB, quantity));
				break;
			case BoostType.Magic:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_MAGIC, quantity));
				break;
			case BoostType.Arrow:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_ARROW, quantity));
				break;
			case BoostType.PeekUp:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_PEEK, quantity));
				break;
			case BoostType.ThreeBubbles:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_THREE_BUBBLE, quantity));
				break;
			case BoostType.Fireball:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_FIREBALL, quantity));
				break;
			case BoostType.Snake:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_SNAKE, quantity));
				break;
			case BoostType.PlusBalls:
				WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_PLUS_BALLS, quantity, 5));
				break;
			}
		}
		if (playAudio)
		{
			BaseManager.Instance.CreatePlayAudioObject(BaseManager.GetInstance().boostAdded);
		}
		BoostChanged();
	}

	public bool BuyBoost(BoostType boost, int quantity, int price)
	{
		Check();
		// A zero price falls back to the base cost per unit: 3 PeekUp boosts cost 3 × 25 = 75
		// gems.
		if (price == 0)
		{
			WelrinorLog.Error("Price is zero");
			price = quantity * GetOrigCost(boost);
		}
		// Stock only grows if the gems were actually taken.
		if (ItemManager.Instance.TrySpendGems(price, boost.ToString() + ReasonLabel.BoostBuy))
		{
			AddBoost(boost, quantity, false, ReasonLabel.Purchased);
			return true;
		}
		return false;
	}

	public bool SpendBoost(BoostType boost)
	{
		Check();
		// At zero the count is left untouched and false is returned, which callers read as out of
		// stock.
		if (boostPurchased[boost] > 0)
		{
			WelrinorLog.Info("Awarding boost: " + boost);
			boostPurchased[boost]--;
			WelrinorFirebaseAnalytics.SendBoostSpendHit(boost, GlobalData.GetCurrentLevel());
			BoostChanged();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A free boost already queued goes into stock silently, without sound; otherwise it is queued
	/// without touching stock.
	/// </summary>
	public void AddFreeAwardedBoost(BoostType freeBoostType)
	{
		if (preLevelBoosts.Contains(freeBoostType))
		{
			AddBoost(freeBoostType, 1, false, ReasonLabel.Unknown, false);
		}
		else
		{
			preLevelBoosts.Add(freeBoostType);
		}
	}
}
