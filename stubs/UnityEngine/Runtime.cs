// Stand-in for the Unity engine (host code, not the product): time, input, application, screen,
// saved settings and scene-wide settings, all set or read by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The key the host released this frame, or null; the host clears it after the frame.</summary>
        public static KeyCode? releasedKey;

        public static bool GetKeyUp(KeyCode key) => releasedKey == key;
    }

    public static class Application
    {
        public static bool hasQuit;
        public static string loadedLevelName = "";

        public static void Quit() => hasQuit = true;

        // Scenes are not written, so loading one only records its name.
        public static void LoadLevel(string name) => loadedLevelName = name;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    /// <summary>Saved settings, kept in a small text file outside the project so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static readonly string path = Path.Combine(Path.GetTempPath(), "unity-playerprefs.txt");
        private static readonly Dictionary<string, int> values = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
        public static Material skybox;
    }
}
