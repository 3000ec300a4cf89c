using UnityEngine;

using Welrinor;

/// <summary>
/// Recorder that never records: every flag returns false and every action does nothing, so callers always take
/// their non-recording paths.
/// </summary>
public class WelrinorIosRecorder : WelrinorSingleton<WelrinorIosRecorder>{
    public bool IsRecording{
        get{
        return false;
        }
    }
    public bool ShouldRecord{
        get{
            return false;
        }
    }
    public bool HasRecording{
        get{
        return false;
        }
    }
    public bool CanRecord{
        get{
            return false;
        }
    }

    /// <summary>
    /// Kept to match the singleton pause flow although Initialize does nothing.
    /// </summary>
    protected override void RefreshPause()
    {
        base.RefreshPause();
        Initialize();
    }
    public void Initialize(){
    }
    public void StartRec(){
    }
    public void StopRec(){
    }
    public void ShareRec(){
    }
}
