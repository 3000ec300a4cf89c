/*
 * Plays this object's AudioSource each time it is enabled, after delay seconds, optionally fading
 * the volume in.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayAudioOnStart : MonoBehaviour {

    public float delay;
    public float fadeTime ;
    AudioSource source;
    public bool useEstimatedTime = true;

	// Use this for initialization
	void Awake () {
        source = GetComponent<AudioSource>();
	}
	
	void OnEnable()
	{
		Play();
	}

	/// <summary>
	/// Cancels a pending play and any running fade.
	/// </summary>
	void OnDisable()
	{
		LeanTween.cancel(gameObject);
	}

	/// <summary>
	/// Sets the clip and plays it, first fetching the source if Awake has not set it yet.
	/// </summary>
	public void Play(AudioClip clip)
    {
       if(source == null)
            source = GetComponent<AudioSource>();

        source.clip = clip;
        Play();
    }

	public void Play() {

        LeanTween.delayedCall(gameObject, delay, () =>
        {
            if (source == null)
            {
                source = GetComponent<AudioSource>();
            }

            // The fade ramps the volume from 0.2 up to the source's current volume over fadeTime
            // seconds.
            if (fadeTime > 0)
            {
                FadeVol();
            }
            source.Play();
        }).setUseEstimatedTime(useEstimatedTime);
	}

	public void FadeVol()
	{
		float vol = source.volume;
		
		LeanTween.value(this.gameObject,
		                (val) => { source.volume = val ;},
		                0.2f,
		                vol,
		                fadeTime);
	}
}
