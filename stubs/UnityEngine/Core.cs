// Stand-in for the Unity engine: input, time, preferences, screen and application, kept in memory.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { A, D }

    public enum CursorLockMode { None, Locked }

    //What the host holds: buttons released in this frame, axes and keys held
    public static class Input {
        public static HashSet<string> released = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetButtonUp(string buttonName) {
            // A button name that is not set up gives false here; Unity throws for it.
            return released.Contains(buttonName);
        }

        public static float GetAxis(string axisName) {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key) {
            return keys.Contains(key);
        }
    }

    public static class Time {
        public static float time;
        public static float deltaTime;
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Kept in memory only, unlike Unity, which saves preferences between runs.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) {
            prefs[key] = value;
        }

        public static float GetFloat(string key, float defaultValue) {
            return prefs.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value) {
            prefs[key] = value;
        }

        public static void DeleteAll() {
            prefs.Clear();
        }
    }

    public static class Screen {
        public static int width;
        public static int height;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Cursor {
        public static CursorLockMode lockState;
    }

    public static class Application {
        public static void Quit() {
            Engine.QuitCalled = true;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            System.Console.WriteLine(message);
        }
    }
}
