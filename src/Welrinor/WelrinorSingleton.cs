using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// What the singletons share: the one instance of T, found in the scene while not yet known, and
    /// Instance creating it where there is none.
    /// </summary>
    public abstract class WelrinorInstance<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T instance;

        public static bool HasInstance
        {
            get { return instance != null || (instance = FindObjectOfType<T>()) != null; }
        }

        public static T Instance
        {
            get
            {
                if (!HasInstance)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        public bool IsMe()
        {
            return instance == this;
        }

        /// <summary>
        /// Becomes the instance, or destroys this copy when another one is; true when this one is kept.
        /// </summary>
        protected bool Claim(bool warnDuplicate)
        {
            if (instance == null || instance == this)
            {
                instance = this as T;
                return true;
            }
            if (warnDuplicate)
            {
                WelrinorLog.Warn("Duplicate " + typeof(T).Name + " destroyed: " + gameObject.name);
            }
            Destroy(gameObject);
            return false;
        }
    }

    /// <summary>
    /// Persistent singleton: the first instance is kept across scene loads and later copies destroy
    /// themselves. Instance finds the one in the scene or creates it when there is none.
    /// Save runs when the app pauses or quits, RefreshPause when it comes back.
    /// </summary>
    public class WelrinorSingleton<T> : WelrinorInstance<T> where T : MonoBehaviour
    {
        protected void Awake()
        {
            if (Claim(true))
            {
                DontDestroyOnLoad(gameObject);
            }
        }

        protected void OnApplicationPause(bool pauseStatus)
        {
            if (!IsMe())
            {
                return;
            }
            if (pauseStatus)
            {
                Save();
            }
            else
            {
                RefreshPause();
            }
        }

        protected void OnApplicationQuit()
        {
            if (IsMe())
            {
                Save();
                AppIsQuiting();
            }
        }

        protected virtual void Save() { }

        protected virtual void RefreshPause() { }

        protected virtual void AppIsQuiting() { }
    }

    /// <summary>
    /// Singleton of an object that the scene holds with its references set: Instance finds it but never
    /// creates one, so callers check HasInstance where it may be missing.
    /// </summary>
    public class WelrinorSingletonSafe<T> : WelrinorInstance<T> where T : MonoBehaviour
    {
        public static new T Instance
        {
            get
            {
                if (!HasInstance)
                {
                    WelrinorLog.Error(typeof(T).Name + " is not in the scene");
                }
                return instance;
            }
        }

        protected void Awake()
        {
            Claim(true);
        }
    }

    /// <summary>
    /// Singleton that lives and dies with its scene: Instance finds the one in the current scene or creates
    /// it there.
    /// </summary>
    public class WelrinorSingletonScene<T> : WelrinorInstance<T> where T : MonoBehaviour
    {
        protected void Awake()
        {
            Claim(false);
        }
    }
}
