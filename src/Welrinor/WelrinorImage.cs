using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// Sets the sprite of the Image on its object.
    /// </summary>
    public class WelrinorImage : MonoBehaviour
    {
        private Image image;

        public void Set(Sprite sprite)
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            image.sprite = sprite;
        }
    }
}
