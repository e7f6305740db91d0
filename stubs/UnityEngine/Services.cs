// Stand-in for the Unity engine's services: time, random numbers, input fed by the host,
// application and scene loading, resources, stored settings, logging, immediate-mode GUI buttons,
// the orthographic camera, trigger colliders and raycasts, and a social platform nobody is signed
// in to (only a test may sign in).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random rng = new System.Random(0);

        public static int seed { set { rng = new System.Random(value); } }

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>max included.</summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static List<Touch> touches = new List<Touch>();
        static List<KeyCode> keys = new List<KeyCode>();
        static bool mouse;

        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>Host: one finger (and the mouse) at a screen point for the next frame.</summary>
        public static void Feed(Vector3 screen, TouchPhase phase)
        {
            touches.Add(new Touch { phase = phase, position = screen });
            mousePosition = screen;
            mouse = phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
        }

        /// <summary>Host: a key that goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame() { touches.Clear(); keys.Clear(); }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        internal static List<AsyncOperation> operations = new List<AsyncOperation>();
        public static int targetFrameRate = -1;
        public static int loadedLevel;
        public static string loadedLevelName;
        /// <summary>Host: the last address OpenURL was given.</summary>
        public static string openedURL;
        /// <summary>Host: true once Quit was called; the run then ends.</summary>
        public static bool isQuit;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>Loads the named scene at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLoad = Engine.SceneIndex(name);
            if (Engine.pendingLoad < 0) Debug.LogError("Level '" + name + "' couldn't be loaded");
        }

        /// <summary>Loads at the end of the first frame that allows the scene to activate.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { sceneIndex = index };
            operations.Add(op);
            return op;
        }

        public static void Quit()
        {
            if (isQuit) return;
            isQuit = true;
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (!mb.destroyed) Engine.Call(mb, "OnApplicationQuit", null);
        }

        public static void OpenURL(string url) { openedURL = url; }

        internal static void Reset()
        {
            operations.Clear();
            targetFrameRate = -1; loadedLevel = 0; loadedLevelName = null; openedURL = null; isQuit = false;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object o) ? o : null; }
    }

    /// <summary>Stored settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>Host: every stored setting, for printing.</summary>
        public static IEnumerable<KeyValuePair<string, int>> All { get { return values; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class GUI
    {
        /// <summary>True in the frame the host clicks the button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            if (Engine.guiClick != text) return false;
            Engine.guiClick = null;
            return true;
        }
    }

    /// <summary>An orthographic camera looking along +z at its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 480;
        public int pixelHeight = 800;
        public float aspect { get { return pixelWidth / (float)pixelHeight; } }

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.ActiveOf<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x / pixelWidth * 2 - 1) * orthographicSize * aspect,
                p.y + (screen.y / pixelHeight * 2 - 1) * orthographicSize, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3(((world.x - p.x) / (orthographicSize * aspect) + 1) / 2 * pixelWidth,
                ((world.y - p.y) / orthographicSize + 1) / 2 * pixelHeight, world.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 screen) { return new Ray(ScreenToWorldPoint(screen), Vector3.forward); }

        internal bool Sees(Vector3 point, Vector2 extents)
        {
            Vector3 p = transform.position;
            return Math.Abs(point.x - p.x) <= orthographicSize * aspect + extents.x && Math.Abs(point.y - p.y) <= orthographicSize + extents.y;
        }
    }

    /// <summary>A trigger collider: a box of half size radius around the object's position.</summary>
    public class Collider : Component
    {
        public Vector2 radius = new Vector2(0.5f, 0.5f);

        internal bool Overlaps(Vector3 point, Vector2 extra)
        {
            Vector3 p = transform.position;
            return Math.Abs(point.x - p.x) < radius.x + extra.x && Math.Abs(point.y - p.y) < radius.y + extra.y;
        }
    }

    public static class Physics
    {
        /// <summary>True when an active collider lies under the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (Collider c in Engine.ActiveOf<Collider>())
                if (c.Overlaps(ray.origin, new Vector2(0, 0))) { hit.collider = c; return true; }
            return false;
        }
    }

    public class LocalUser
    {
        /// <summary>Nobody signs in through the stand-in; only a test sets this.</summary>
        public bool authenticated { get; set; }
        public void Authenticate(Action<bool> callback) { callback(authenticated); }
    }

    /// <summary>Stand-in for the games platform's sign-in and leaderboard: not signed in.</summary>
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        /// <summary>Host: scores the leaderboard took, and how often it was shown.</summary>
        public static List<long> reported = new List<long>();
        public static int shownLeaderboard;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) reported.Add(score);
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            if (localUser.authenticated) shownLeaderboard++;
        }
    }
}
