using UnityEngine;
using Welrinor;
using UnityEngine.SceneManagement;

public class BgMusicManager : WelrinorSingletonSafe<BgMusicManager>
{
	public AudioClip menuMusic;
	public AudioClip mapMusic;
	
	const string CHRISTMAS_MUSIC_PATH = "Xmas";
	
	public AudioClip[] winClips;
	public WelrinorAudioSource s1;
	public WelrinorAudioSource s2;

	public const float FADE_TIME = 3f;
	
	bool toggle;
	private bool useEstimatedTime = true;
	
	void Awake ()
	{
		base.Awake ();
		
		// May cause problems if the manager is used from more than one scene.. Shouldn't be.
		SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneLoaded += OnSceneLoaded;
	}
	
	public void Mute ()
	{
		// Stops both sources without touching prevClip, so UnMute resumes the clip that was last
		// assigned.
		s1.Stop ();
		s2.Stop ();
	}

	public void UnMute ()
	{
		MusicSettingChanged (WelrinorSetting.Instance.userSetting.musicOn);
	}
	
	public void PlayMenuClip()
	{
		if (SeasonalPackManager.Instance.IsChristmas)
		{
			PlayChristmasClip ();
		}
		else
		{
			// Arguments are max volume, fade time and pitch.
			Play(menuMusic, 0.5f, FADE_TIME, 1);
		}
	}
	
	public void PlayMapClip()
	{
		
		if (SeasonalPackManager.Instance.IsChristmas)
		{
			PlayChristmasClip ();
		}
		else
		{
			Play(mapMusic, 0.5f, FADE_TIME, 1);
		}
	}
	
	public void PlayChristmasClip ()
	{
		Play(ResourceLoader.Instance.GetAudio(CHRISTMAS_MUSIC_PATH, true), 0.75f, FADE_TIME, 1);
	}
	
	public void PlayGameClip(AudioClip clip)
	{
		if(clip == null)
		{
			WelrinorLog.Error("Asking me to play null game clip");
			return;
		}
		
		Play(clip, 0.5f, FADE_TIME, 1);
	}
	
	public void PlayWinClip ()
	{
		Play(WelrinorRandom.pickRandom(winClips), 0.7f, 1, 1);
	}
	
	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// Only the menu and map scenes start music on load; other scenes keep whatever is playing.
		if (SceneManager.GetActiveScene ().buildIndex == Constants.Levels.MENU)
			PlayMenuClip ();
		else if (SceneManager.GetActiveScene ().buildIndex == Constants.Levels.MAP)
			PlayMapClip ();
	}
	
	AudioClip prevClip;
	
	// Scheduling in some future is cool, but if sound for some reason is distorted.. the rhythm gets destroyed.. So lets not schedule.. but just tween for fade effect.
	void Play(AudioClip clip, float maxVol = 1.0f, float time = 3f, float pitch = 1.0f)
	{
		// A request for the clip already playing is ignored, so calling again does not restart it.
		if(this == null || clip == null || clip == prevClip) return;
		
		// With music off the clip is only assigned, not played; MusicSettingChanged later plays
		// that assigned source.
		if(!WelrinorSetting.Instance.userSetting.musicOn)
		{
			prevClip = clip;
			if(toggle)
				s1.clip = clip;
			else
				s2.clip = clip;

			return;
		}
		// Set but not played!, if play clip again.. while its already stopping we have problems.

		prevClip = null;
		// Cancels any pending fade so two crossfades never drive the same sources.
		Clear();
		
		WelrinorAudioSource toPlay = s1;
		WelrinorAudioSource toFade = s2;
		
		if(toggle){
			toPlay = s2;
			toFade = s1;
		}
		// After the flip, toggle points at the source now playing, which MusicSettingChanged
		// relies on.
		toggle = !toggle;

		toPlay.pitch = pitch;

		volDownTween = TweenVol(toFade, toFade.volume, 0f, 0.7f*time);

		// With time 3, the old source fades out over 2.1 seconds, the new clip starts at 0.75
		// seconds and fades in over 2.4, so the two overlap.
		delayTween = LeanTween.delayedCall(gameObject, (0.25f*time), () =>
		{
			toPlay.clip = clip;
			prevClip = clip;
			toPlay.Play();
			volUpTween = TweenVol(toPlay, 0, maxVol, 0.8f*time);
		}).setUseEstimatedTime(useEstimatedTime).id;
	}

	 int TweenVol(WelrinorAudioSource audio, float from, float to, float time) {
		if(audio != null) audio.volume = from; 
		return LeanTween.value(gameObject, (float val) => { if(audio != null) audio.volume = val; }, from, to, time).setUseEstimatedTime(useEstimatedTime).id;
	}

	void Clear()
	{
		if (volUpTween != null) LeanTween.cancel(volUpTween.Value);
		if (volDownTween != null) LeanTween.cancel(volDownTween.Value);
		if (delayTween != null) LeanTween.cancel(delayTween.Value);
	}

	public void MusicSettingChanged(bool newVal)
	{
		s1.Stop ();
		s2.Stop ();

		if(newVal){
			// The flipped toggle means true points at s1 as the current source.
			if(toggle){
				s1.Play();
			}
			else {
				s2.Play();
			}
		}
	}

	int? volUpTween = null;
	int? volDownTween = null;
	int? delayTween = null;
}
