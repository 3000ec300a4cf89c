// Stand-in for Stan's Assets (SA.Common.Pattern): the generic singleton behind the plugin managers.
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>One live component of type T: the one already in the world, else a new kept game object holding it.
    /// It goes with the world, so a destroyed instance is made again at the next use.</summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (!HasInstance)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                return instance != null;
            }
        }
    }
}
