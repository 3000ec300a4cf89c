/// <summary>
/// Rewards for the player's social actions.
/// </summary>
public class WelrinorSocialRewarder
{
    public class Reward
    {
        public RewardType type;
        public int quantity;
    }
}

public enum RewardType
{
    GOLD,
    LIFE
}

/// <summary>
/// The list of social rewards, told when a reward starts or stops waiting to be collected.
/// </summary>
public static class SocialRewardsUI
{
    public static System.Action RewardStatusChanged = () => { };
}
