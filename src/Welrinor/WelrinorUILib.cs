using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Screen shape helpers for a portrait game laid out for a 1080x1920 (9:16) reference screen.
    /// </summary>
    public static class WelrinorUILib
    {
        /// <summary>
        /// The screen's shape, by its long side over its short side: up to 16:9, or taller than
        /// that.
        /// </summary>
        public enum ARRange
        {
            IPHONE,
            MORE_IPHONE
        }

        private const float REF_HEIGHT = 1920f;
        private const float NARROW_ASPECT = 9f / 16f;
        private const float WIDE_ASPECT = 3f / 4f;
        private const float IPHONE_RATIO = 16f / 9f;
        private const float IPHONE_X_RATIO = 2.1f;
        private const float TOLERANCE = 0.01f;

        /// <summary>
        /// Long side over short side, e.g. 1.78 for 1080x1920.
        /// </summary>
        private static float LongOverShort
        {
            get
            {
                return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
            }
        }

        public static ARRange ScreenAspectRatio
        {
            get
            {
                float ratio = LongOverShort;
                if (ratio <= IPHONE_RATIO + TOLERANCE)
                {
                    return ARRange.IPHONE;
                }
                return ARRange.MORE_IPHONE;
            }
        }

        /// <summary>
        /// narrowValue on a 9:16 phone screen (or narrower), wideValue on a 3:4 tablet screen (or wider),
        /// and in between by the screen's width over height.
        /// </summary>
        public static float LerpResolution(float narrowValue, float wideValue)
        {
            float aspect = 1f / LongOverShort;
            return Mathf.Lerp(narrowValue, wideValue, (aspect - NARROW_ASPECT) / (WIDE_ASPECT - NARROW_ASPECT));
        }

        /// <summary>
        /// An iPhone with the notch and rounded corners: iOS with a screen taller than 2.1:1.
        /// </summary>
        public static bool IsIphoneX()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer && LongOverShort >= IPHONE_X_RATIO;
        }

        /// <summary>
        /// How far the bottom-left edges of the safe area lie inside the screen, in reference canvas units;
        /// zero except on an iPhone X.
        /// </summary>
        public static Vector2 MinUIOffset
        {
            get
            {
                if (!IsIphoneX())
                {
                    return Vector2.zero;
                }
                Rect safe = Screen.safeArea;
                return new Vector2(safe.xMin, safe.yMin) * CanvasScale;
            }
        }

        /// <summary>
        /// The same for the top-right edges, as negative offsets.
        /// </summary>
        public static Vector2 MaxUIOffset
        {
            get
            {
                if (!IsIphoneX())
                {
                    return Vector2.zero;
                }
                Rect safe = Screen.safeArea;
                return new Vector2(safe.xMax - Screen.width, safe.yMax - Screen.height) * CanvasScale;
            }
        }

        private static float CanvasScale
        {
            get { return REF_HEIGHT / Screen.height; }
        }

        /// <summary>
        /// A sprite showing the whole texture, pivot at its centre.
        /// </summary>
        public static Sprite SpriteFromTexture2d(Texture2D texture)
        {
            if (texture == null)
            {
                return null;
            }
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
