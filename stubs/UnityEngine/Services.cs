// Stand-in for the Unity engine (UnityEngine): time, screen, application, log, input and WWW,
// only the members the game's scripts call. The host sets the input for each frame. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static string streamingAssetsPath = "Assets/StreamingAssets";
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
        public static bool quitting;
        public static void Quit()
        {
            quitting = true;
            Debug.Log("Application.Quit");
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogError(object message) { if (!quiet) Console.Error.WriteLine(message); }
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>What the player does during the current frame; the host sets it, the frame clears the one-frame parts.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        public static bool GetMouseButtonDown(int b) => mouseDown[b];
        public static bool GetMouseButtonUp(int b) => mouseUp[b];
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int i) => touches[i];

        /// <summary>Presses or releases a mouse button from the next frame on.</summary>
        public static void SetMouseButton(int b, bool held)
        {
            if (held && !mouseHeld[b]) mouseDown[b] = true;
            if (!held && mouseHeld[b]) mouseUp[b] = true;
            mouseHeld[b] = held;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            Array.Clear(mouseDown); Array.Clear(mouseUp);
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
            {
                var t = touches[i];
                if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; t.deltaPosition = new Vector2(0, 0); }
                touches[i] = t;
            }
        }
    }

    /// <summary>Reads the file at a path or file:// address into bytes, at once.</summary>
    public sealed class WWW : IDisposable
    {
        public readonly byte[] bytes;
        public bool isDone => true;
        public WWW(string url)
        {
            bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
        }
        public void Dispose() { }
    }
}
