// Stand-in for UnityEngine's immediate-mode GUI and GUILayout (Unity 4 API shape): nothing is drawn; each OnGUI pass
// records the texts drawn, and a button or toggle that the host named with GUI.Press is pressed once in the next pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static List<string> _requested = new List<string>();
        static List<string> _pressing = new List<string>();

        /// <summary>The texts drawn in the last OnGUI pass.</summary>
        public static readonly List<string> drawnTexts = new List<string>();

        public static Matrix4x4 matrix { get; set; }

        /// <summary>The host presses the button or toggle with this text in the next OnGUI pass.</summary>
        public static void Press(string text)
        {
            _requested.Add(text);
        }

        internal static void BeginPass()
        {
            drawnTexts.Clear();
            _pressing = _requested;
            _requested = new List<string>();
        }

        internal static void Clear()
        {
            drawnTexts.Clear();
            _requested.Clear();
            _pressing.Clear();
        }

        internal static void Draw(string text)
        {
            drawnTexts.Add(text);
        }

        internal static bool Pressed(string text)
        {
            Draw(text);
            return _pressing.Remove(text);
        }

        public static bool Button(Rect position, string text)
        {
            return Pressed(text);
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Draw(text);
            func(id);
            return clientRect;
        }

        public static void DragWindow(Rect position)
        {
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Pressed(text) ? !value : value; }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
