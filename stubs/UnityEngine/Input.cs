// Plain stand-in of the Unity engine: the engine is a host program and is not rebuilt; it renders nothing.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum RuntimePlatform { LinuxPlayer = 13, WindowsPlayer = 2, OSXPlayer = 1, Android = 11, IPhonePlayer = 8 }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static Vector3 mouse; static bool down, wasDown, prevDown;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 can ever report pressed here; Unity also tracks the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && down; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && down && !prevDown; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && !down && prevDown; }
        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
        public static bool anyKey { get { return keys.Count > 0 || down; } }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || GetMouseButtonDown(0); } }
        public static string inputString { get; private set; } = "";
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static bool multiTouchEnabled = true;
        public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;
        public static void SetMouse(float x, float y, bool pressed) { mouse = new Vector3(x, y, 0); down = pressed; }
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed) { if (keys.Add(k)) keysDown.Add(k); if (k == KeyCode.Backspace) inputString += "\b"; }
            else if (keys.Remove(k)) keysUp.Add(k);
        }
        public static void AddText(string s) { inputString += s; }
        public static void SetTouches(Touch[] t) { touches = t ?? new Touch[0]; }
        internal static void EndFrame()
        {
            prevDown = down; keysDown.Clear(); keysUp.Clear(); inputString = "";
        }
    }

    public static class Screen
    {
        static int Env(string n, int d) { int v; return int.TryParse(Environment.GetEnvironmentVariable(n), out v) ? v : d; }
        /// <summary>
        /// Size comes from environment variables at startup, defaulting to 1280 by 720, and the
        /// fields can be assigned; in Unity they are read-only and report the window size.
        /// </summary>
        public static int width = Env("SCREEN_WIDTH", 1280), height = Env("SCREEN_HEIGHT", 720);
        public static float dpi = Env("SCREEN_DPI", 96);
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool fullScreen, autorotateToPortrait, autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortraitUpsideDown;
        public static int sleepTimeout;
    }

    public class TouchScreenKeyboard
    {
        public string text; public bool active = true, done, wasCanceled;
        public static bool hideInput, visible;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
        {
            return new TouchScreenKeyboard { text = text };
        }
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType = DeviceType.Desktop;
        public static string deviceUniqueIdentifier = Environment.MachineName, deviceModel = "PC", deviceName = Environment.MachineName, operatingSystem = Environment.OSVersion.ToString();
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
        public static bool isMobilePlatform, isEditor, runInBackground;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string version = "1.0";
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
                System.IO.Directory.CreateDirectory(p); return p;
            }
        }
        /// <summary>
        /// Same folder as persistentDataPath; Unity's dataPath is the game's data folder.
        /// </summary>
        public static string dataPath { get { return persistentDataPath; } }
        public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
        public static void Quit() { Engine.Quit(); quitRequested = true; }
        public static bool quitRequested;
        /// <summary>
        /// Only logs the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
