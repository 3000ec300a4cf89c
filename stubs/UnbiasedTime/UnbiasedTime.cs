// Stand-in for UnbiasedTime: the machine's clock, moved by an offset that only a test sets.
using System;

public class UnbiasedTime
{
    static readonly UnbiasedTime instance = new UnbiasedTime();

    /// <summary>For tests only: added to the machine's clock by Now() and UtcNow(); zero unless a test sets it.</summary>
    public static TimeSpan TestOffset { get; set; } = TimeSpan.Zero;

    public static UnbiasedTime Instance { get { return instance; } }

    UnbiasedTime() { }

    /// <summary>Local time now.</summary>
    public DateTime Now() { return DateTime.Now + TestOffset; }

    /// <summary>UTC time now.</summary>
    public DateTime UtcNow() { return DateTime.UtcNow + TestOffset; }
}
