/// <summary>
/// Why gems, lives or boosts were given or spent, for the reports.
/// </summary>
public enum ReasonLabel
{
    Unknown,
    Purchased,
    LocalGift,
    SpinWheelGift,
    SpinWheelBuy,
    QuestGift,
    AchievementBoxGift,
    SocialReward,
    BoostBuy,
    ContinueBuy,
    LifeBuy,
    AdminGift
}
