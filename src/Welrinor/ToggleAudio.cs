/*
 * Enables or disables the sibling AudioSource, applying initialValue on Awake and starting
 * playback when turned on and not already playing.
 */
using UnityEngine;

namespace Welrinor
{
    public class ToggleAudio : MonoBehaviour
    {
        private AudioSource myAudio;
        public bool initialValue = true;

        private void Awake()
        {
            myAudio = GetComponent<AudioSource>();
            Toggle(initialValue);
        }

        public void Toggle(bool value)
        {
            if (myAudio != null)
            {
                // XOR is true only when the current state differs from the requested one, so the
                // flag is written only on change.
                if (myAudio.enabled ^ value)
                {
                    myAudio.enabled = value;
                }
                if (value && !myAudio.isPlaying)
                {
                    myAudio.Play();
                    myAudio.Play();
                }
            }
        }
    }
}
