/*
 * Shows the toggle only where recording is possible and keeps it in sync with the saved
 * recordingOn user setting.
 */
using UnityEngine;

using Welrinor;

public class IosRecordingToggle : WelrinorToggle{

	public IosRecordingToggle(){}
	
	void OnEnable(){
		base.OnEnable();
        gameObject.SetActive(WelrinorIosRecorder.Instance.CanRecord);
		SetToggle(WelrinorSetting.Instance.userSetting.recordingOn);
	}
    public override void SetToggle(bool value)
    {
        base.SetToggle(value);
		WelrinorSetting.Instance.userSetting.recordingOn = value;		
    }
}
