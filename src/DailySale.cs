using System;

/// <summary>
/// The sales of the day. The in-app bonus sale runs every weekend, Saturday and Sunday by the game's
/// clock, and gives that much more gems for each gem pack.
/// </summary>
public static class DailySale
{
    private const int WEEKEND_BONUS_PERCENT = 50;

    public class SaleInfo
    {
        public enum Type
        {
            IN_APP_BONUS
        }

        public int percent;
        public DateTime start;
        public DateTime end;

        public bool IsActive()
        {
            DateTime now = UnbiasedTime.Instance.Now();
            return start <= now && now < end;
        }

        public TimeSpan TimeRemaining()
        {
            DateTime now = UnbiasedTime.Instance.Now();
            return start <= now && now < end ? end - now : TimeSpan.Zero;
        }
    }

    /// <summary>
    /// The running sale of that type with the largest percent, or null when none runs. The one sale
    /// there is: the weekend's gem bonus, from Saturday to the end of Sunday.
    /// </summary>
    public static SaleInfo GetLargestSale(SaleInfo.Type type)
    {
        DateTime today = UnbiasedTime.Instance.Now().Date;
        if (type != SaleInfo.Type.IN_APP_BONUS || (today.DayOfWeek != DayOfWeek.Saturday && today.DayOfWeek != DayOfWeek.Sunday))
        {
            return null;
        }
        DateTime saturday = today.DayOfWeek == DayOfWeek.Saturday ? today : today.AddDays(-1);
        var sale = new SaleInfo { percent = WEEKEND_BONUS_PERCENT, start = saturday, end = saturday.AddDays(2) };
        return sale.IsActive() ? sale : null;
    }
}
