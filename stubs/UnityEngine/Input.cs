// Stand-in for the Unity engine (input, screen, device and the rest), written from the game's callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Gives the game's input, screen, device, GUI and network calls fixed answers in place of the
    /// engine, so every query reports an idle device and each call returns at once.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        B = 98,
        I = 105,
        T = 116,
        W = 119,
        Y = 121,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadMinus = 269,
        KeypadPlus = 270,
        UpArrow = 273,
        LeftAlt = 308,
        Mouse0 = 323,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    // No device here: no key is down and no finger touches; the program's taps go through messages.
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }

        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3,
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields fixed at 1280 by 720 in this stub, unlike Unity, where width and height are
        /// read-only properties reporting the real screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public enum TouchScreenKeyboardType
    {
        NumberPad = 4,
    }

    // No keyboard comes up: the text stays as it was opened, never done.
    public class TouchScreenKeyboard
    {
        public static bool hideInput;

        public string text;
        public bool done;

        private TouchScreenKeyboard(string text) { this.text = text; }

        public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard(text); }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return new TouchScreenKeyboard(text);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// These are fixed strings and sizes in this stub, unlike Unity, which reports the running
        /// device's own model, identifier and memory.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "standin-device"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType { get { return "stand-in"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static string graphicsDeviceVersion { get { return "stand-in"; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        /// <summary>
        /// Always false here, unlike Unity, which returns true when the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public sealed class HostData
    {
        public string gameName;
        public int connectedPlayers;
        public string[] ip;
        public string comment;
    }

    public struct NetworkPlayer
    {
    }

    public struct NetworkMessageInfo
    {
        public double timestamp;
        public NetworkPlayer sender;
    }

    // The engine's old network layer: its clock is the engine's real time; no peer answers a ping.
    public static class Network
    {
        public static double time { get { return Time.realtimeSinceStartup; } }

        public static int GetAveragePing(NetworkPlayer player) { return 0; }
    }

    // The engine's state stream of the old network layer; nothing streams here.
    public sealed class BitStream
    {
        public bool isWriting;

        public void Serialize(ref float value) { }
        public void Serialize(ref int value) { }
        public void Serialize(ref Vector3 pos) { }
        public void Serialize(ref Quaternion rotation) { }
    }
}
