// Stand-in for the game engine (Unity): assets and the components that play, show or collide. They hold their state
// (what was asked to play, whether it plays); nothing is drawn and no sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Bilinear = 1 }
    public enum TextureFormat { RGB24 = 3 }
    public enum AudioRolloffMode { Linear = 1 }

    public partial class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        /// <summary>A blank clip lasts one second.</summary>
        public float length { get { return 1f; } }
    }

    public class Font : Object { }
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
    }
    public class RuntimeAnimatorController : Object { }

    public class Renderer : Component
    {
        public Material material { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>();
                foreach (Camera c in all) if (c.CompareTag("MainCamera")) return c;
                // With no camera tagged MainCamera this gives the first camera found, where
                // Unity's Camera.main gives null.
                return all.Length > 0 ? all[0] : null;
            }
        }
        public float orthographicSize { get; set; } = 5f;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // Every camera is treated as orthographic, unrotated and filling the whole screen;
            // Unity also uses the camera's rotation, projection and viewport rectangle.
            Vector3 v = p - transform.position;
            float unit = Screen.height / (2f * orthographicSize);
            return new Vector3(v.x * unit + Screen.width / 2f, v.y * unit + Screen.height / 2f, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = Screen.height / (2f * orthographicSize);
            return transform.position + new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, p.z);
        }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>The state last asked to play, and the triggers set since.</summary>
        public string playing { get; private set; }
        public readonly List<string> triggers = new List<string>();

        public void Play(string stateName) { playing = stateName; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
    }

    public sealed class AnimationClip : Object { }

    public sealed class Animation : Behaviour
    {
        float startedAt = -1f;
        public AnimationClip clip { get; set; }
        /// <summary>A clip plays for its length (one second for a blank clip).</summary>
        public bool isPlaying { get { return startedAt >= 0f && Time.time - startedAt < 1f; } }
        public bool Play() { return Play(clip != null ? clip.name : "default"); }
        /// <summary>
        /// The name is ignored, true is always returned, and play ends one second later whatever
        /// the clip; Unity returns false when the animation can't be played and plays a clip for
        /// its own length.
        /// </summary>
        public bool Play(string animation) { startedAt = Time.time; return true; }
    }

    /// <summary>Plays nothing aloud: a clip plays for its length, a looping one until stopped.</summary>
    public sealed class AudioSource : Behaviour
    {
        float startedAt = -1f;
        float oneShotUntil = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        /// <summary>The clips played with PlayOneShot, oldest first.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying
        {
            get
            {
                // Pitch is ignored here, while in Unity a higher pitch shortens the time a clip
                // plays.
                if (startedAt >= 0f && (loop || Time.unscaledTime - startedAt < (clip != null ? clip.length : 0f))) return true;
                return Time.unscaledTime < oneShotUntil;
            }
        }

        public void Play() { if (clip != null) startedAt = Time.unscaledTime; }
        public void Stop() { startedAt = -1f; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            oneShots.Add(c);
            oneShotUntil = Mathf.Max(oneShotUntil, Time.unscaledTime + c.length);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public class ColorOverLifetimeModule { public Gradient color; }
        public Color startColor { get; set; } = Color.white;
        public ColorOverLifetimeModule colorOverLifetime { get; } = new ColorOverLifetimeModule();
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true from here on; in Unity a system that does not loop stops once its
        /// duration has passed and its particles are gone.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Collider2D : Behaviour { }

    /// <summary>A body that gravity pulls down and forces push, moved once a frame; it collides with nothing.</summary>
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }

        /// <summary>A force applied for one physics step.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }

        internal void Simulate(float dt)
        {
            if (isKinematic) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        /// <summary>No collider has a shape here, so no point falls inside one.</summary>
        public static Collider2D OverlapPoint(Vector2 point) { return null; }
    }

    /// <summary>Immediate-mode buttons: each frame's labels are kept in Host.GuiLabels, and the one that
    /// Host.ClickGui names is pressed in the next frame.</summary>
    public static class GUI
    {
        internal static string pressed;
        internal static int pressedFrame = -1;

        public static bool Button(Rect position, string text)
        {
            Host.GuiLabels.Add(text);
            return pressedFrame == Time.frameCount && pressed == text;
        }
    }
}
