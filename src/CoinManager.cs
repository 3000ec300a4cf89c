using System;
using Welrinor;

/// <summary>
/// A balance of coins that tells its listeners when it changes.
/// </summary>
public class BaseCoinManager : WelrinorSingleton<CoinManager>
{
    public event Action NumCoinsChanged = () => { };

    protected void RaiseNumCoinsChanged()
    {
        NumCoinsChanged();
    }

    public virtual int GetCoins()
    {
        return 0;
    }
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
}
