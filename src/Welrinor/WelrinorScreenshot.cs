using System;
using System.Collections;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Takes a picture of the screen as it is drawn at the end of a frame.
    /// </summary>
    public class WelrinorScreenshot : WelrinorSingleton<WelrinorScreenshot>
    {
        public event Action<Texture2D> ScreenCaptured = texture => { };

        /// <summary>
        /// Captures after the given number of frames, at the end of that frame.
        /// </summary>
        public void CaptureScreen(int delayFrames)
        {
            StartCoroutine(Capture(delayFrames));
        }

        private IEnumerator Capture(int delayFrames)
        {
            for (int i = 0; i < delayFrames; i++)
            {
                yield return null;
            }
            yield return new WaitForEndOfFrame();
            var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.name = "Screenshot";
            texture.Apply();
            ScreenCaptured(texture);
        }
    }
}
