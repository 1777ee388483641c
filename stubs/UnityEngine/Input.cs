// Stands in for the Unity engine's input, screen, GUI, log and attributes. The host sets what the
// player does in the coming frame; pressed and released keys and buttons, and the mouse axes, last
// that one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, A, D, S, LeftShift }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        public static readonly bool[] mouseHeld = new bool[3], mousePressed = new bool[3], mouseReleased = new bool[3];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool touchSupported { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Count;

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key) || keysPressed.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysPressed.Contains(key);
        public static bool GetMouseButton(int button) => mouseHeld[button] || mousePressed[button];
        public static bool GetMouseButtonDown(int button) => mousePressed[button];
        public static bool GetMouseButtonUp(int button) => mouseReleased[button];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static Touch GetTouch(int index) => touches[index];

        internal static void EndFrame()
        {
            keysPressed.Clear();
            Array.Clear(mousePressed);
            Array.Clear(mouseReleased);
            axes.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            keysHeld.Clear();
            Array.Clear(mouseHeld);
            touches.Clear();
            touchSupported = false;
            mousePosition = Vector3.zero;
        }
    }

    public class TouchScreenKeyboard
    {
        public enum Status { Visible, Done, Canceled, LostFocus }
    }

    public static class Screen
    {
        /// <summary>
        /// The size here is fixed and settable, while Unity reports the real window size through
        /// read-only properties.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>The boxes drawn in the current frame's GUI pass.</summary>
        public static readonly List<Rect> boxes = new List<Rect>();
        /// <summary>
        /// Nothing is drawn here, and the text and style are ignored; only the position is
        /// recorded, while Unity draws the box.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style) => boxes.Add(position);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>The stand-in loads no assets, so there is nothing to unload.</summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
