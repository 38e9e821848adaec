// Stand-in for the Unity engine (no Unity runs here): the static services the game's scripts call,
// on the engine's simulated clock and the input the host feeds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        /// <summary>
        /// Only button 0 is ever reported, so buttons 1 and 2, which Unity also reports, are always
        /// false here.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.buttonHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.buttonUp;
        // Unity's default axes: pointer movement this frame times 0.1.
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? Engine.pointerDelta.x * 0.1f : axisName == "Mouse Y" ? Engine.pointerDelta.y * 0.1f : 0;
        public static int touchCount => Engine.touches.Count;
        public static Touch GetTouch(int index) => new Touch { position = Engine.touches[index] };
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    // Inside FixedUpdate, deltaTime is fixedDeltaTime.
    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// This reads the same simulated clock as Time.time, whereas Unity's counts real seconds
        /// whatever the game clock does.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.now;
        public static float deltaTime => Engine.delta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 here, where Unity gives the actual window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.sceneIndex;
        public static string loadedLevelName => Engine.sceneName;
        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLoad(name); return new AsyncOperation(); }
        public static void OpenURL(string url) => Engine.UrlOpened?.Invoke(url);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        internal static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);
        internal static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (float)(generator.Next(0, 1 << 24) / (double)((1 << 24) - 1));
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Logged?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// This draws nothing, where Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Box colliders only: the nearest enabled collider on an active object.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Engine.Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Engine.Raycast(ray, out hitInfo, maxDistance);
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
