// Stand-in for the game engine (Unity): scenes by build index; a scene's objects come from Host.Scenes.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene names, by build index (Welrinor.Constants.Levels).</summary>
        static readonly string[] names = { "Preloader", "UILoader", "GameLoader", "Menu", "Map", "Game" };
        static Scene active = new Scene { buildIndex = -1, name = "" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { Request(sceneBuildIndex, false); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Request(sceneBuildIndex, true); }

        /// <summary>Inside a frame the load happens at its end, as the engine does; outside one, at once, unless it is an
        /// asynchronous load, which always ends with a frame.</summary>
        static AsyncOperation Request(int index, bool async)
        {
            if (index < 0 || index >= names.Length) throw new ArgumentException("Scene " + index + " is not in the build");
            var op = new AsyncOperation();
            if (Host.inFrame || async)
            {
                Host.pendingScene = index;
                Host.pendingOperation = op;
            }
            else
            {
                Load(index);
                op.isDone = true;
            }
            return op;
        }

        internal static void Load(int index)
        {
            Debug.Log("Scene loaded: " + index + " " + names[index]);
            Scene previous = active;
            Host.UnloadScene();
            active = new Scene { buildIndex = index, name = names[index] };
            Time.LevelLoaded();
            if (Host.Scenes.TryGetValue(index, out Action build)) build();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(previous, active);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
            activeSceneChanged = null;
            active = new Scene { buildIndex = -1, name = "" };
        }
    }
}
