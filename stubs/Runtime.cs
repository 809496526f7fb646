// A stand-in for the Unity engine: time, input, the cursor, the log, settings and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1f;
    }

    public enum KeyCode { E, Alpha1, Alpha2, Alpha3, Alpha4 }

    // This frame's input, set by the host before the frame.
    public static class Input
    {
        internal static float mouseX, mouseY;
        internal static bool click;
        internal static KeyCode? key;

        public static bool GetMouseButtonDown(int button) => button == 0 && click;
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // Kept in a file in the working directory: read on first use, written by Save.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        internal static Dictionary<string, float> values;

        static Dictionary<string, float> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, float>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    values[line.Substring(0, eq)] = float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                }
            return values;
        }

        public static float GetFloat(string key, float defaultValue) => Values().TryGetValue(key, out float v) ? v : defaultValue;
        public static void SetFloat(string key, float value) { Values()[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var pair in Values()) lines.Add(pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // No scene files exist here: the index asked for is recorded for the host.
        public static int requestedScene = -1;

        public static void LoadScene(int sceneBuildIndex) { requestedScene = sceneBuildIndex; }
    }
}
