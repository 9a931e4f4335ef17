// Stand-in for Unity's immediate-mode GUI: OnGUI runs once a frame; a button is true in the frame
// the player clicked a GUI point inside it (origin top left, window contents relative to their
// window); labels, textures and windows are recorded so the player can print them.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        internal static Vector2? click;
        internal static readonly List<string> drawn = new List<string>();
        private static Vector2 offset;

        public static Color color = Color.white;

        internal static void BeginFrame()
        {
            drawn.Clear();
            offset = Vector2.zero;
        }

        private static bool Clicked(Rect position)
        {
            return click.HasValue && position.Contains(click.Value - offset);
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add("label " + text);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            drawn.Add("button " + (image == null ? "" : image.name) + " " + position);
            return Clicked(position);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add("texture " + (image == null ? "" : image.name) + " alpha " + color.a.ToString("0.00"));
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            drawn.Add("window " + text);
            Vector2 outer = offset;
            offset = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
            func(id);
            offset = outer;
            return clientRect;
        }
    }
}
