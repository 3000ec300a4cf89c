using System;
using Welrinor;

/// <summary>
/// A balance of coins that tells its listeners when it changes.
/// </summary>
public abstract class BaseCoinManager : WelrinorSingleton<CoinManager>
{
    public event Action NumCoinsChanged = () => { };

    protected void RaiseNumCoinsChanged()
    {
        NumCoinsChanged();
    }

    public abstract int GetCoins();
}

/// <summary>
/// The player's gems, as ItemManager keeps them.
/// </summary>
public class CoinManager : BaseCoinManager
{
    private void OnEnable()
    {
        ItemManager.GemsChanged += RaiseNumCoinsChanged;
    }

    private void OnDisable()
    {
        ItemManager.GemsChanged -= RaiseNumCoinsChanged;
    }

    public override int GetCoins()
    {
        return ItemManager.Gems;
    }

    public void Add(int count)
    {
        ItemManager.Instance.AddGems(count, ReasonLabel.Unknown);
    }

    /// <summary>
    /// Takes the gems if there are enough; false, and nothing taken, if not.
    /// </summary>
    public bool Subtract(int count)
    {
        return ItemManager.Instance.TrySpendGems(count, ReasonLabel.Unknown);
    }
}
