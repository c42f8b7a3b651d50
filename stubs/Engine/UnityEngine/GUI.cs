// Stand-in for Unity's immediate-mode GUI as OnGUI uses it (GUILayout): the engine calls OnGUI once a
// frame; what it draws (buttons as [caption], labels, boxes as <picture>) is printed as one [gui] line
// whenever it differs from the frame before, and a button the host pressed by its caption returns true
// once, in the next frame that draws it. Layout groups and sizes only group; nothing is measured.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        static List<string> drawn = new List<string>(), last = new List<string>();
        static string pressed;

        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Label(string text, params GUILayoutOption[] options) { drawn.Add(text ?? ""); }
        public static void Box(Texture image, params GUILayoutOption[] options) { drawn.Add("<" + (image == null ? "" : image.name) + ">"); }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            drawn.Add("[" + text + "]");
            if (text != pressed) return false;
            pressed = null;
            return true;
        }

        /// <summary>Whether the last frame drew a button with this caption.</summary>
        internal static bool Shows(string caption) { return last.Contains("[" + caption + "]"); }
        internal static void Press(string caption) { pressed = caption; }

        internal static void EndFrame()
        {
            if (!drawn.SequenceEqual(last)) Engine.Print("gui", string.Join(" | ", drawn));
            last = drawn;
            drawn = new List<string>();
        }
    }
}
