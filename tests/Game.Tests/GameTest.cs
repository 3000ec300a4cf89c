using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty engine and builds the few objects its job needs, as the scene or prefab holds them.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly List<string> logs = new List<string>();

        protected GameTest()
        {
            Host.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
            Host.Reset();
            UnbiasedTime.TestOffset = TimeSpan.Zero;
            ItemManager.CapOfLife = 4;
            Application.logMessageReceived += (text, stack, type) => logs.Add(text);
        }

        /// <summary>Deletes the test's saved-data folder.</summary>
        public void Dispose()
        {
            if (Directory.Exists(Host.DataPath)) Directory.Delete(Host.DataPath, true);
        }

        /// <summary>An object holding the component, its fields set before it wakes, as a scene holds it.</summary>
        protected static T Make<T>(Action<T> setup = null, Transform parent = null, bool active = true) where T : Component
        {
            var go = new GameObject(typeof(T).Name, typeof(RectTransform));
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            T c = go.AddComponent<T>();
            setup?.Invoke(c);
            go.SetActive(active);
            return c;
        }

        /// <summary>A prefab that Resources.Load answers under its name: built once, never awake, copied by Instantiate.</summary>
        protected static T Prefab<T>(string name, Action<T> setup = null) where T : Component
        {
            Host.Prefabs[name] = () => Make(setup).gameObject;
            return Resources.Load<GameObject>(name).GetComponent<T>();
        }

        /// <summary>A UI text of the game's own kind, with the engine text it writes to.</summary>
        protected static T Label<T>(Transform parent = null, Action<T> setup = null) where T : WelrinorText
        {
            return Make<T>(t => { t.gameObject.AddComponent<UnityEngine.UI.Text>(); setup?.Invoke(t); }, parent);
        }

        /// <summary>Sets a serialized field, as the scene file would.</summary>
        protected static void Set(object target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
        }

        protected static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }

        static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f;
            }
            throw new MissingFieldException(name);
        }

        /// <summary>The settings and the sound-effect pool, as the preloader scene holds them; every button click plays through them.</summary>
        protected static BaseManager SoundPool()
        {
            Make<Welrinor.WelrinorSetting>();
            return Make<BaseManager>(b =>
            {
                b.mySource = b.gameObject.AddComponent<Welrinor.WelrinorAudioSource>();
                b.sfxButton = Resources.Load<AudioClip>("Sounds/button");
            });
        }

        /// <summary>The preloader's sound pool, string table, sprites and toast, and the player's saved items loaded.</summary>
        protected static ItemManager Items()
        {
            SoundPool();
            Make<TextStrings>();
            Make<SpriteLoader>();
            Toast();
            ItemManager.Instance.Initialize();
            return ItemManager.Instance;
        }

        /// <summary>The toast that the game's messages show in.</summary>
        protected static WelrinorToast Toast()
        {
            return Make<WelrinorToast>(t => t.canvasGroup = Make<CanvasGroup>(null, t.transform));
        }

        /// <summary>The popup canvas with its planes, and the gem shop closed, as the preloader holds them.</summary>
        protected static PopupCanvas Popups()
        {
            Make<Welrinor.ShopUI>(s => s.content = Make<PlaneTweener>(null, null, false));
            return Make<PopupCanvas>(p => { p.settingPlane = Make<PlaneTweener>(); p.lifeShop = Make<PlaneTweener>(); p.mogasLeaderboardPlane = Make<PlaneTweener>(); });
        }

        /// <summary>The game's clock set to that day of this year, at this time of day.</summary>
        protected static void SetDate(int month, int day)
        {
            DateTime now = DateTime.Now;
            UnbiasedTime.TestOffset = new DateTime(now.Year, month, day) - now;
        }

        protected static AnimationCurve Linear() { return AnimationCurve.Linear(0, 0, 1, 1); }
    }
}
