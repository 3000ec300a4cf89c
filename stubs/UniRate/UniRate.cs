// Stand-in for UniRate (rate-the-app prompt): accepts the calls, logs them, and never shows a prompt or store page.
using UnityEngine;

public class UniRate
{
    static readonly UniRate instance = new UniRate();

    public static UniRate Instance { get { return instance; } }

    UniRate() { }

    /// <summary>The app's version, as the engine reports it.</summary>
    public string applicationVersion { get { return Application.version; } }

    /// <summary>Days of use are not counted here, so none have passed.</summary>
    public int usedDays { get { return 0; } }

    /// <summary>No rating page is ever shown here, so no version has been rated.</summary>
    public bool ratedThisVersion { get { return false; } }

    /// <summary>No rating prompt is due: the stand-in never prompts.</summary>
    public bool ShouldPromptForRating()
    {
        Debug.Log("[UniRate] ShouldPromptForRating: no");
        return false;
    }

    /// <summary>There is no native rating page: answers false (not shown).</summary>
    public bool OpenNativeRatePage()
    {
        Debug.Log("[UniRate] OpenNativeRatePage: not available");
        return false;
    }

    public void OpenRatePage()
    {
        Debug.Log("[UniRate] OpenRatePage: asked; no store page opened");
    }
}
