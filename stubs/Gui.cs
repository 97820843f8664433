// Stands in for the Unity engine: the immediate-mode GUI and GUITexture. Nothing is rendered: what
// OnGUI draws in a frame is recorded in GUI.drawn, and GUI.Button answers a mouse release inside its
// rect (GUI y runs down from the top of the screen).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    /// <summary>One thing that OnGUI drew: "texture", "label", "box" or "button".</summary>
    public class GUIDrawn
    {
        public string kind;
        public Rect position;
        public string text;
        public GUIStyle style;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static GUISkin skin;
        public static Matrix4x4 matrix;
        /// <summary>What OnGUI drew in the last frame, in order.</summary>
        public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();
        /// <summary>The GUITextures on the screen after the last frame: object active, component enabled.</summary>
        public static readonly List<GUITexture> textures = new List<GUITexture>();

        internal static void Begin()
        {
            drawn.Clear();
            textures.Clear();
            color = Color.white;
            depth = 0;
            skin = null;
            matrix = Matrix4x4.identity;
        }

        static void Add(string kind, Rect position, string text, GUIStyle style)
        {
            drawn.Add(new GUIDrawn { kind = kind, position = position, text = text, style = style });
        }

        public static void DrawTexture(Rect position, Texture image) { Add("texture", position, image == null ? null : image.name, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Add("label", position, text, style); }
        public static void Box(Rect position, string text) { Add("box", position, text, null); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Add("button", position, text, style);
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one)
                * Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    /// <summary>A flat screen element; pixelInset is its rect in screen pixels, y from the bottom.</summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(new Vector2(screenPosition.x, screenPosition.y)); }
    }
}
