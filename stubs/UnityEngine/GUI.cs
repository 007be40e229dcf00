// Part of the Unity engine stand-in: immediate-mode GUI types; OnGUI is never called, no control is ever pressed.
using System;

namespace UnityEngine
{
    [Serializable]
    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    [Serializable]
    public sealed class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>
        /// Copies only the name, the normal and hover text colours and the fixed width and height,
        /// while Unity's copy constructor copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            normal = new GUIStyleState { textColor = other.normal.textColor };
            hover = new GUIStyleState { textColor = other.hover.textColor };
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
        }

        public static implicit operator GUIStyle(string str) { return GUI.skin.FindStyle(str) ?? new GUIStyle { name = str }; }

        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        internal GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle s in new[] { horizontalSlider, horizontalSliderThumb })
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            if (customStyles != null)
                foreach (GUIStyle s in customStyles)
                    if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
    }

    /// <summary>The controls report "not pressed" and return the value given (nothing is drawn).</summary>
    public class GUI
    {
        private static GUISkin s_Skin;

        public static GUISkin skin
        {
            get
            {
                if (s_Skin == null) s_Skin = ScriptableObject.CreateInstance<GUISkin>();
                return s_Skin;
            }
            set { s_Skin = value; }
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return value; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { return value; }
    }
}
