using Welrinor;

/// <summary>
/// The game's level count.
/// </summary>
public class ScoreManager : WelrinorSingleton<ScoreManager>
{
    public int MAX_LEVELS = BranchPairSetup.MAXLEVEL;
}
