/*
 * Plays the game's sound effects from one shared instance that holds the clips as inspector
 * fields. Short interface sounds use PlayOneShot on the single assigned source.
 * CreatePlayAudioObject instead plays a clip on a pooled child AudioSource, so clips can overlap
 * and can loop. Both paths first pass CanPlaySound, which reads the user's sound setting at the
 * moment a sound plays.
 */
using System.Collections.Generic;
using Welrinor;
using UnityEngine;

public class BaseManager : WelrinorSingletonSafe<BaseManager>
{
	public WelrinorAudioSource mySource;
	public AudioClip sfxButton, sfxBomb, sfxMagic, sfxFireBall, sfxSnake, sfxSwap, sfxTouched, sfxDrop;
	public AudioClip sfxReady, sfxGo, sfxThrow;
	public AudioClip[] sfxVictory;
	public AudioClip sfxFailed, sfxWitchLaughing, sfxThunderBubble, sfxSpinWheel, sfxPeek;
	public AudioClip myPop, boostAdded, coinAdded, fullLife;
	public AudioClip birdFree, birdFlying, birdReached;
	public AudioClip minionEntry, minionHit, minionDie, minionHappy;
	public AudioClip miniBossEntry, miniBossHit, miniBossDie, miniBossHappy;
	public AudioClip bossEntry, bossHit, bossDie, bossHappy;
	public AudioClip tap, open, close;

	/// <summary>
	/// Pool of child sources built by NewSource; it grows when every source is busy and is never
	/// trimmed.
	/// </summary>
	private List<AudioSource> audioSources = new List<AudioSource>();

    public void Tap()
    {
    }

    public void PlaneOpen()
    {
    	if (!CanPlaySound())
		{
			return;
		}
		
		mySource.PlayOneShot(open, 0.9f);
    }
    
    /// <summary>
    /// The CanPlaySound check in PlaneOpen runs when the delayed call fires, not when it is
    /// scheduled, so a sound setting changed during the delay is respected; the call is registered
    /// against this GameObject.
    /// </summary>
    public void PlaneOpenD(float delay = 0.2f)
    {
    	LeanTween.delayedCall(gameObject, delay, () => PlaneOpen());
    }

    public void PlaneClose()
    {
    	if (!CanPlaySound())
		{
			return;
		}

		mySource.PlayOneShot(close);
    }

    bool CanPlaySound()
    {
    	// The this != null test uses Unity's comparison, which is false once the component is
    	// destroyed, so calls arriving after teardown play nothing.
    	return this != null && mySource != null && WelrinorSetting.HasInstance && WelrinorSetting.Instance.userSetting.soundOn;
    }

	public static BaseManager GetInstance()
    {
        return BaseManager.Instance;
    }

    public void CreatePlayAudioObject(AudioClip aClip)
    {
        CreatePlayAudioObject(aClip, 1.0f);
    }

    public void CreatePlayAudioObject(AudioClip aClip, float vol)
    {
        CreatePlayAudioObject(aClip, vol, "AudioPlayObject", false);
    }

    public void CreatePlayAudioObject(AudioClip aClip, float vol, bool loop)
    {
        CreatePlayAudioObject(aClip, vol, "AudioPlayObject", loop);
    }

    public void CreatePlayAudioObject(AudioClip aClip, float vol, string objName)
    {
        CreatePlayAudioObject(aClip, vol, objName, false);
    }

    /// <summary>
    /// Returns the first pooled source that is not playing; a looping clip keeps its source busy
    /// until it stops, so each active loop forces one more source into the pool.
    /// </summary>
    AudioSource GetSource()
    {
        foreach (AudioSource source in audioSources)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }

        AudioSource newSource = NewSource();
        audioSources.Add(newSource);

        return newSource;
    }

    AudioSource NewSource()
    {
        // The name uses the pool size before the new source is added, so sources are numbered 0,
        // 1, 2 in creation order.
        GameObject newObject = new GameObject("BaseManager.Audio." + audioSources.Count);
        newObject.transform.SetParent(transform);
        newObject.transform.position = Vector3.zero;
        newObject.AddComponent<AudioSource>();

        AudioSource newSource = newObject.GetComponent<AudioSource>();
        newSource.playOnAwake = false;
        newSource.rolloffMode = AudioRolloffMode.Linear;
        newSource.loop = false;

        return newSource;
    }

    void CreatePlayAudioObject(AudioClip aClip, float vol, string objName, bool loop)
    {
        if (!CanPlaySound())
        {
            return;
        }
        
        if (aClip == null)
        {
        	WelrinorLog.Error("Clip is null");
            return;
        }

        AudioSource audioSource = GetSource();
        audioSource.clip = aClip;
        audioSource.volume = vol;
        audioSource.loop = loop;
        audioSource.Play();
    }
}
