// Stand-in for the Unity engine's immediate-mode GUI: buttons answer the click the host queued, labels are recorded.
namespace UnityEngine
{
    public static class GUI
    {
        internal static Vector2? click;

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, null);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            EngineHost.buttons.Add(position);
            if (click.HasValue && position.Contains(click.Value))
            {
                click = null;
                return true;
            }
            return false;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            EngineHost.labels.Add(text);
        }

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the texture into the rectangle.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public class GUIStyle
    {
        public int fontSize;

        public Font font;

        public GUIStyleState normal = new GUIStyleState();

        public TextAnchor alignment;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
}
