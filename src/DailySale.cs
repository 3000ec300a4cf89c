using System;
using System.Collections.Generic;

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

        public Type type;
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
            return IsActive() ? end - UnbiasedTime.Instance.Now() : TimeSpan.Zero;
        }
    }

    private static List<SaleInfo> TodaysSales()
    {
        var sales = new List<SaleInfo>();
        DateTime today = UnbiasedTime.Instance.Now().Date;
        if (today.DayOfWeek == DayOfWeek.Saturday || today.DayOfWeek == DayOfWeek.Sunday)
        {
            DateTime saturday = today.DayOfWeek == DayOfWeek.Saturday ? today : today.AddDays(-1);
            sales.Add(new SaleInfo { type = SaleInfo.Type.IN_APP_BONUS, percent = WEEKEND_BONUS_PERCENT, start = saturday, end = saturday.AddDays(2) });
        }
        return sales;
    }

    /// <summary>
    /// The running sale of that type with the largest percent, or null when none runs.
    /// </summary>
    public static SaleInfo GetLargestSale(SaleInfo.Type type)
    {
        SaleInfo largest = null;
        foreach (SaleInfo sale in TodaysSales())
        {
            if (sale.type == type && sale.IsActive() && (largest == null || sale.percent > largest.percent))
            {
                largest = sale;
            }
        }
        return largest;
    }
}
