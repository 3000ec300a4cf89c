/*
 * Sets up and runs the game without the engine's player loop: it picks a data folder, builds the
 * manager objects the preloader scene would hold, loads the menu scene, then advances frames on a
 * real-time clock. A background thread feeds typed lines into a queue that the main loop drains
 * between frames, so a blocked read never stalls play. The loop stops when a quit is requested or
 * input ends, and then shuts the host down.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// The start: does the engine player's part. It creates the objects that the first scenes hold, loads the menu
/// scene and runs frames in real time. Each line typed is a build index to load (3 menu, 4 map, 5 game) or quit.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // The ??= keeps any data path already set before Main runs; only an unset one falls back
        // to a folder under local application data.
        Host.DataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "welrinor-bubble");
        // The managers must exist and be initialized before the menu scene loads, since its
        // objects may look them up as soon as they start.
        CreatePersistentObjects();
        SceneManager.LoadScene(Constants.Levels.MENU);

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            // Marking the queue complete at end of input lets lines.IsCompleted turn true once the
            // queue is drained, which ends the main loop.
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        Console.WriteLine("Type a scene to load (3 menu, 4 map, 5 game) or quit.");
        var clock = Stopwatch.StartNew();
        double frames = 0;
        while (!Host.QuitRequested)
        {
            while (lines.TryTake(out string line))
            {
                line = line.Trim();
                if (line == "quit") Application.Quit();
                else if (int.TryParse(line, out int index) && index >= Constants.Levels.MENU && index <= Constants.Levels.GAME) SceneManager.LoadScene(index);
                else if (line.Length > 0) Console.WriteLine("Unknown command: " + line);
            }
            // Checked after the typed commands are handled, so no more frames are stepped once a
            // quit is requested or input has ended.
            if (Host.QuitRequested || lines.IsCompleted) break;
            // frames counts the steps taken since the clock started, and the loop steps until it
            // matches the elapsed time divided by FrameTime; with a FrameTime of 0.02 and 0.1
            // seconds elapsed the target is 5, so a slow pass catches up with several steps in a
            // row.
            for (; frames < clock.Elapsed.TotalSeconds / Host.FrameTime; frames++) Host.Step();
            // The short sleep keeps the loop from spinning between frames.
            Thread.Sleep(5);
        }
        Host.Quit();
        Console.WriteLine("Bye.");
        return 0;
    }

    /// <summary>The persistent objects that the preloader scene holds, under one root kept across scenes.</summary>
    static void CreatePersistentObjects()
    {
        var root = new GameObject("Preloader");
        UnityEngine.Object.DontDestroyOnLoad(root);
        // While the root is inactive, the added components do not wake, so their fields can all be
        // wired before the SetActive call below starts them.
        root.SetActive(false);
        foreach (Type manager in new[] { typeof(WelrinorSetting), typeof(WelrinorEscape), typeof(WelrinorUpdateManager), typeof(WelrinorTween), typeof(TimeScalor), typeof(DeviceOrientationMonitor), typeof(TextStrings),
            typeof(LocalAnalytics), typeof(CoinManager), typeof(SeasonalPackManager), typeof(ConfigDownloader),
            typeof(LocalNotifications), typeof(GiftManager), typeof(SaleManager), typeof(LoginManager), typeof(WelrinorIosRecorder), typeof(LevelPlayMonitor),
            typeof(WelrinorEventManager), typeof(AdvManager), typeof(AdvLocationManager), typeof(AppInstallChecker), typeof(AdminGiftChecker), typeof(FbAppRequestManager),
            typeof(WelrinorPushManager), typeof(WelrinorPushNotification), typeof(WelrinorDynamicLink), typeof(FbAddTestDevices) })
        {
            // Each manager gets its own child, named after its type.
            Child(root, manager.Name).AddComponent(manager);
        }

        BaseManager sounds = Child(root, "BaseManager").AddComponent<BaseManager>();
        sounds.mySource = sounds.gameObject.AddComponent<WelrinorAudioSource>();
        // Every public AudioClip field of BaseManager is filled from Resources under "Sounds/"
        // plus the field's own name, so the field name is also the asset name.
        foreach (FieldInfo clip in typeof(BaseManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sounds, Resources.Load<AudioClip>("Sounds/" + clip.Name));

        // Passing true also searches inactive objects, which is needed here because the root is
        // still inactive.
        TextStrings strings = root.GetComponentInChildren<TextStrings>(true);
        strings.unicodeFont = Resources.Load<Font>("Fonts/unicode");
        strings.unicodeFontPro = Resources.Load<TMPro.TMP_FontAsset>("Fonts/unicode SDF");

        WelrinorToast toast = Child(root, "Toast").AddComponent<WelrinorToast>();
        toast.textUI = toast.gameObject.AddComponent<Text>();
        toast.canvasGroup = Child(toast.gameObject, "Group").AddComponent<CanvasGroup>();

        WelrinorLoading loading = Child(root, "Loading").AddComponent<WelrinorLoading>();
        loading.content = Child(loading.gameObject, "Content");
        loading.bground = loading.content.AddComponent<Image>();

        BgMusicManager music = Child(root, "Music").AddComponent<BgMusicManager>();
        music.s1 = Child(music.gameObject, "Source1").AddComponent<WelrinorAudioSource>();
        music.s2 = Child(music.gameObject, "Source2").AddComponent<WelrinorAudioSource>();
        music.s1.loop = music.s2.loop = true;
        music.menuMusic = Resources.Load<AudioClip>("Music/menu");
        music.mapMusic = Resources.Load<AudioClip>("Music/map");

        PopupCanvas popups = Child(root, "PopupCanvas").AddComponent<PopupCanvas>();
        popups.settingPlane = Child(popups.gameObject, "Setting").AddComponent<PlaneTweener>();
        popups.lifeShop = Child(popups.gameObject, "LifeShop").AddComponent<PlaneTweener>();
        popups.mogasLeaderboardPlane = Child(popups.gameObject, "Leaderboard").AddComponent<PlaneTweener>();
        popups.mogasLeaderboardPlane.gameObject.AddComponent<MogasLBCanvas>();
        ShopUI shop = Child(root, "Shop").AddComponent<ShopUI>();
        shop.content = Child(shop.gameObject, "Content").AddComponent<PlaneTweener>();
        shop.content.gameObject.SetActive(false);

        // Activating the root wakes every component added above at once, now that their fields are
        // set.
        root.SetActive(true);

        // What the preloader does before the menu: load the saved items, the level data and the services.
        ItemManager.Instance.Initialize();
        // These initializers run in this order, after the root is active; the level data is loaded
        // after the levels config downloader is initialized.
        LevelsConfigDownloader.Instance.Initialize();
        GlobalData.LoadLevelData();
        BillingManager.Instance.Initialize();
        WelrinorGoogleAnalytics.Instance.Initialize();
        WelrinorFirebaseManager.Instance.Initialize();
        GameServiceManager.Instance.Initialize();
        WelrinorMapAchievementManager.Instance.Initialize();
        BubbleThemeManager.Instance.Initialize();
        PlayGiftManager.Instance.Initialize();
        WelrinorQuestManager.Instance.Initialize();
        BoostManager.Instance.Initialize();
        LevelUpMonitor.Instance.Initialize();
        WelrinorPushManager.Instance.Initialize();
        WelrinorPushNotification.Instance.Initialize();
        WelrinorDynamicLink.Instance.Initialize();
    }

    static GameObject Child(GameObject parent, string name)
    {
        // Each child gets a RectTransform so that the UI components added to it can lay out.
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the child's local position, rotation and scale instead of adjusting
        // them to keep its world placement.
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
