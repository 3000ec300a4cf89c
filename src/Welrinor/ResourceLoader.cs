using System.Collections.Generic;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Loads assets from Resources. With cache set the asset is kept after loading and handed back again
    /// on later calls (used for assets asked for again and again, like characters and seasonal music);
    /// without it every call loads anew and nothing is kept (one-off assets like tutorials).
    /// Sprites are always kept.
    /// </summary>
    public class ResourceLoader : WelrinorSingleton<ResourceLoader>
    {
        private readonly Dictionary<string, Object> cached = new Dictionary<string, Object>();

        public GameObject GetObj(string path, bool cache)
        {
            return Get<GameObject>(path, cache);
        }

        public Sprite GetSprite(string name)
        {
            return Get<Sprite>(name, true);
        }

        public AudioClip GetAudio(string path, bool cache = false)
        {
            return Get<AudioClip>(path, cache);
        }

        private T Get<T>(string path, bool cache) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            Object found;
            if (cached.TryGetValue(key, out found) && found != null)
            {
                return (T)found;
            }
            T asset = Resources.Load<T>(path);
            if (asset == null)
            {
                WelrinorLog.Error("Resource not found: " + path + " (" + typeof(T).Name + ")");
            }
            else if (cache)
            {
                cached[key] = asset;
            }
            return asset;
        }
    }
}
