/*
 * Every member goes through the Source property, which runs Check first, so the AudioSource is
 * looked up or added on first use rather than at load, and that one reference is reused
 * afterwards. Calling Check directly creates it ahead of time.
 */
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Plays through the AudioSource on its object, adding one when there is none.
    /// </summary>
    public class WelrinorAudioSource : MonoBehaviour
    {
        /// <summary>
        /// Unity's overloaded == makes a destroyed component compare equal to null, so Check
        /// fetches or adds a fresh one.
        /// </summary>
        private AudioSource source;

        private AudioSource Source
        {
            get
            {
                Check();
                return source;
            }
        }

        public void Check()
        {
            if (source == null)
            {
                source = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
            }
        }

        public AudioClip clip { get { return Source.clip; } set { Source.clip = value; } }
        public float volume { get { return Source.volume; } set { Source.volume = value; } }
        public float pitch { get { return Source.pitch; } set { Source.pitch = value; } }
        public bool loop { get { return Source.loop; } set { Source.loop = value; } }

        public void Play()
        {
            Source.Play();
        }

        /// <summary>
        /// Clip, volume and loop stay set on the source, so later Play() calls and property reads
        /// see them.
        /// </summary>
        public void Play(AudioClip toPlay, float vol, bool isLoop)
        {
            Source.clip = toPlay;
            Source.volume = vol;
            Source.loop = isLoop;
            Source.Play();
        }

        /// <summary>
        /// Plays over whatever the source is already playing and leaves its clip unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip toPlay)
        {
            Source.PlayOneShot(toPlay);
        }

        public void PlayOneShot(AudioClip toPlay, float volumeScale)
        {
            Source.PlayOneShot(toPlay, volumeScale);
        }

        public void Stop()
        {
            Source.Stop();
        }
    }
}
