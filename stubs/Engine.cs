// Stand-in for the Unity engine (UnityEngine): input, time, screen, preferences, level loading, the log
// and the immediate-mode GUI, answering from what a host sets. Nothing is rendered: each GUI call of
// a frame is recorded with its rectangle on the screen so that a host can print it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
        R,
        Z
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime;

        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width;

        public static int height;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static int loadedLevel;

        /// <summary>
        /// The level asked for by the last LoadLevel, by name or index, for the host to load.
        /// </summary>
        public static object requestedLevel;

        public static void LoadLevel(string name)
        {
            requestedLevel = name;
        }

        public static void LoadLevel(int index)
        {
            requestedLevel = index;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        /// <summary>
        /// The host's pointer in screen pixels: a tap lasts one frame, a hold until it is released.
        /// </summary>
        public static Vector2? tap;

        public static Vector2? hold;

        /// <summary>
        /// Each call of the frame: its kind, its rectangle on the screen and its text, style or texture.
        /// </summary>
        public static readonly List<string> drawn = new List<string>();

        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        static Vector2 offset;

        static Rect Place(string kind, Rect position, string content)
        {
            Vector3 min = matrix.MultiplyPoint(new Vector3(offset.x + position.x, offset.y + position.y, 0));
            Vector3 max = matrix.MultiplyPoint(new Vector3(offset.x + position.x + position.width,
                                                           offset.y + position.y + position.height,
                                                           0));
            Rect screen = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
            drawn.Add(kind + " " + screen + " " + content);
            return screen;
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup()
        {
            offset = groups.Pop();
        }

        public static void Label(Rect position, string text)
        {
            Place("Label", position, text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Place("Label", position, text);
        }

        public static void Box(Rect position, string text)
        {
            Place("Box", position, text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Place("DrawTexture", position, image.name);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect screen = Place("Button", position, text + style.name);
            return tap.HasValue && screen.Contains(tap.Value);
        }

        public static bool RepeatButton(Rect position, string text, GUIStyle style)
        {
            Rect screen = Place("RepeatButton", position, text + style.name);
            return hold.HasValue && screen.Contains(hold.Value);
        }
    }
}
