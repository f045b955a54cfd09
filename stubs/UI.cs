// Stand-in for the game engine's UI (Text, Image, Button, InputField, Toggle, Canvas,
// CanvasRenderer, pointer events) and immediate-mode GUI (OnGUI): they hold their values; GUI
// labels and boxes are recorded so the Host can print what is on screen, and GUI.Button answers
// true when the Host clicks its caption.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>What a press calls: each listener gets the pressed object and the Host's argument.</summary>
    public class UnityEvent
    {
        readonly List<Action<GameObject, string>> listeners = new List<Action<GameObject, string>>();
        public void AddListener(Action<GameObject, string> call) { listeners.Add(call); }
        public void Invoke(GameObject sender, string argument) { foreach (var call in listeners.ToArray()) call(sender, argument); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public static Material defaultGraphicMaterial { get; } = new Material { name = "Default UI Material" };
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : UIBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn = true;
        public Events.UnityEvent onValueChanged = new Events.UnityEvent();
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasRenderer : Component
    {
        public Material material { get; private set; }
        public Texture texture { get; private set; }

        public void SetMaterial(Material material, Texture texture)
        {
            this.material = material;
            this.texture = texture;
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        static readonly List<string> drawing = new List<string>();
        static string click;

        public static GUISkin skin { get; set; } = new GUISkin();
        /// <summary>What the last OnGUI pass put on screen.</summary>
        public static List<string> Shown { get; private set; } = new List<string>();

        /// <summary>The Host's click on a GUI button, answered in the next OnGUI pass.</summary>
        public static void Click(string caption) { click = caption; }

        public static void Label(Rect position, string text) { drawing.Add("label: " + text); }
        public static void Box(Rect position, string text) { drawing.Add("box: " + text); }
        public static void DrawTexture(Rect position, Texture image) { }

        public static bool Button(Rect position, string text)
        {
            drawing.Add("button: " + text);
            if (click != text) return false;
            click = null;
            return true;
        }

        internal static void BeginFrame() { drawing.Clear(); }

        internal static void EndFrame()
        {
            Shown = new List<string>(drawing);
            if (click != null) { Engine.Print("gui: no button " + click); click = null; }
        }

        internal static void Reset() { drawing.Clear(); Shown = new List<string>(); click = null; skin = new GUISkin(); }
    }
}
