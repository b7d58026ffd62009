// Stand-in for the Unity engine, not Unity itself: the engine's part of a run (the frame loop,
// time, input and scene loads), driven by a host program or a test in place of the phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string levelToLoad;
        static bool building;

        /// <summary>Builds objects as a scene load does: Awake runs once everything is built.</summary>
        public static void Scene(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToList()) AwakeTree(g);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && g.activeInHierarchy)
                {
                    mb.awoken = true;
                    mb.Call("Awake");
                }
            foreach (Transform child in g.transform) AwakeTree(child.gameObject);
        }

        /// <summary>The live objects active in the hierarchy; what is destroyed has left the list.</summary>
        internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy); }

        static List<MonoBehaviour> ActiveScripts() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        static bool Runs(MonoBehaviour mb) { return mb.enabled && mb.gameObject.activeInHierarchy; }

        /// <summary>One frame: Start where due, Update on every enabled script, then what was destroyed goes.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour mb in scripts.Where(m => !m.started && Runs(m)))
            {
                mb.started = true;
                mb.Call("Start");
            }
            foreach (MonoBehaviour mb in scripts.Where(m => m.started && Runs(m))) mb.Call("Update");
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject g) DestroyTree(g);
                else if (o is Component c) c.gameObject.components.Remove(c);
            }
            destroyQueue.Clear();
            if (levelToLoad != null)
            {
                foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.keptOnLoad).ToList()) DestroyTree(g);
                Application.loadedLevelName = levelToLoad;
                levelToLoad = null;
            }
        }

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        /// <summary>As in Unity, OnDestroy runs on the scripts that were ever awake.</summary>
        static void DestroyTree(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) mb.Call("OnDestroy");
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform) DestroyTree(child.gameObject);
            g.transform.parent = null;
        }

        /// <summary>What the phone sends when the game goes to the background and back.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in ActiveScripts()) mb.Call("OnApplicationPause", paused);
        }

        /// <summary>The pointer for the next frames, in world units, and whether it is pressed.</summary>
        public static void Pointer(float x, float y, bool pressed)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.held = pressed;
        }

        public static void Key(string name, bool held)
        {
            if (held) Input.keys.Add(name); else Input.keys.Remove(name);
        }

        /// <summary>A press on (x, y) for one frame and its release on the next.</summary>
        public static void Tap(float x, float y, float deltaTime = 0.02f)
        {
            Pointer(x, y, true);
            Frame(deltaTime);
            Pointer(x, y, false);
            Frame(deltaTime);
        }

        /// <summary>A new process: no objects, no saved keys, no input, and every stand-in service as new.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            levelToLoad = null;
            building = false;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Input.held = Input.heldBefore = false;
            Input.keys.Clear();
            Input.keysBefore.Clear();
            Application.loadedLevelName = string.Empty;
            Application.lastOpenedURL = null;
            Application.systemLanguage = Application.CultureLanguage();
            Cloud.Analytics.UnityAnalytics.sent.Clear();
            GooglePlayGames.PlayGamesPlatform.Instance.ResetStandIn();
            FB.ResetStandIn();
            Soomla.Store.SoomlaStore.ResetStandIn();
            Soomla.Store.Example.ExampleWindow.ResetStandIn();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool held, heldBefore;
        internal static HashSet<string> keys = new HashSet<string>(), keysBefore = new HashSet<string>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !heldBefore; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKey(string name) { return keys.Contains(name); }

        public static bool GetKeyDown(KeyCode key)
        {
            string name = key.ToString().ToLowerInvariant();
            return keys.Contains(name) && !keysBefore.Contains(name);
        }

        internal static void EndFrame()
        {
            heldBefore = held;
            keysBefore = new HashSet<string>(keys);
        }
    }

    public enum SystemLanguage { English, French, German, Italian, Spanish, Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Not in Unity: the last address OpenURL was given, for a run to read.</summary>
        public static string lastOpenedURL { get; internal set; }
        /// <summary>From the machine's culture; the host may set it.</summary>
        public static SystemLanguage systemLanguage { get; set; } = CultureLanguage();

        /// <summary>The scene ends at the end of the frame; scenes are not written, so none is built.</summary>
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
        public static void OpenURL(string url) { lastOpenedURL = url; }

        internal static SystemLanguage CultureLanguage()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (!culture.IsNeutralCulture) culture = culture.Parent;
            return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts only name this namespace in `using`; scenes are loaded through Application.
    static class SceneManager { }
}
