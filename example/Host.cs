/*
 * Runs the game without a player: the constructor resets the game's statics and the engine, then
 * registers the scene names and Build as the scene builder, so a Host must be constructed before
 * Start, Run or Do. Do trims a text action and hands it to Act, which turns it into pointer, key,
 * toggle, message or purchase input and then runs at least one Engine.Frame so the effect can
 * show. Find, Press and Show all use the same Visible rule, so a hidden object cannot be acted on
 * or printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Does the engine's part: builds each scene from the game's classes (Scenes), runs frames and
    /// turns typed actions into input, as a player would give it.
    /// </summary>
    public partial class Host
    {
        /// <summary>
        /// Maps each writable static field in the game's assembly to the value it held when the
        /// first Host was built, and is kept for the life of the process.
        /// </summary>
        static Dictionary<FieldInfo, object> statics;

        public Host()
        {
            // Using the invariant culture makes float text use a dot, so "0.5" parses and prints
            // the same on every machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            ResetStatics();
            Engine.Reset();
            Engine.BuildList = SceneNames;
            Engine.SceneBuilder = Build;
        }

        /// <summary>The game's static fields start as in a new process.</summary>
        static void ResetStatics()
        {
            // Open generic types are skipped because their fields cannot be read, and const and
            // readonly fields are skipped because they cannot be written back.
            var fields = typeof(menuini).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            // The first call only takes the snapshot; every later call writes the snapshot back,
            // so each new Host starts from the same values.
            if (statics == null) statics = fields.ToDictionary(f => f, f => f.GetValue(null));
            else foreach (var pair in statics) pair.Key.SetValue(null, pair.Value);
        }

        /// <summary>
        /// After the load, one frame runs so the new scene gets its first update before any action.
        /// </summary>
        public void Start(string scene = "intro")
        {
            Engine.LoadNow(scene);
            Engine.Frame();
        }

        public void Run(params string[] actions) { foreach (string a in actions) Do(a); }

        public void Wait(float seconds)
        {
            // With a Step of 0.02, waiting 0.5 s runs 25 frames; a tiny wait that rounds to 0
            // still runs 1 frame. The loop stops early if the game has quit.
            int frames = Math.Max(1, (int)Math.Round(seconds / Engine.Step));
            for (int i = 0; i < frames && !Engine.HasQuit; i++) Engine.Frame();
        }

        /// <summary>An active object by name; with all, a hidden one too.</summary>
        public static GameObject Find(string name, bool all = false)
        {
            // When several objects share a name, the first one in LiveObjects order wins.
            return Engine.LiveObjects().FirstOrDefault(g => g.name == name && (all || Visible(g)));
        }

        /// <summary>Active and under no disabled Canvas, which hides its objects.</summary>
        static bool Visible(GameObject go)
        {
            // Walks up from the object itself through every ancestor, because a disabled Canvas
            // anywhere above it hides it.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.gameObject.GetComponent<Canvas>();
                if (canvas && !canvas.enabled) return false;
            }
            return go.activeInHierarchy;
        }

        /// <summary>Takes one action and runs the frames it needs.</summary>
        public void Do(string line)
        {
            // Blank lines and lines beginning with # are skipped, and nothing is printed for them.
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            Engine.Print("> " + line);
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // rest is everything after the first space, with inner spacing kept. For "type
            // Nombretx  Ana Maria", w is [type, Nombretx, Ana, Maria] and rest is "Nombretx  Ana
            // Maria".
            string rest = w.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
            // Only a bad number, a missing word or an unknown name is caught; it is printed and
            // the script carries on, while any other exception still propagates.
            try { Act(w, rest); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Engine.Print("host: can't do '" + line + "': " + e.Message);
            }
        }

        void Act(string[] w, string rest)
        {
            switch (w[0])
            {
                case "load": Engine.LoadNow(w[1]); Engine.Frame(); break;
                case "wait": Wait(Number(w[1])); break;
                // With only a name given, the argument is null; otherwise it is the text after the
                // name, so "Ana Maria" stays one argument.
                case "press": Press(w[1], w.Length > 2 ? rest.Substring(w[1].Length).Trim() : null); break;
                case "type": Type(w[1], w.Length > 2 ? rest.Substring(w[1].Length).Trim() : ""); break;
                // Any word other than "on" turns the toggle off.
                case "toggle": SetToggle(w[1], w[2] == "on"); break;
                case "key":
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                    // Press and release get separate frames, so one frame sees the key down and
                    // the next sees it up.
                    Input.PressKey(key); Engine.Frame();
                    Input.ReleaseKey(key); Engine.Frame();
                    break;
                case "tap": TapObject(w[1], w.Length > 2 ? Number(w[2]) : 0f); break;
                // tapat takes raw screen coordinates, so no UI object's pointer handlers are
                // called.
                case "tapat": Tap(new Vector3(Number(w[1]), Number(w[2]), 0), w.Length > 3 ? Number(w[3]) : 0f, null); break;
                case "drag": Drag(new Vector3(Number(w[1]), Number(w[2]), 0), new Vector3(Number(w[3]), Number(w[4]), 0), w.Length > 5 ? Number(w[5]) : 0.5f); break;
                case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); Engine.Frame(); break;
                case "touch":
                    GameObject a = Need(w[1]), b = Need(w[2]);
                    // Both objects must be found before contact is made, but the frame runs either
                    // way.
                    if (a && b) Engine.Contact(a, b);
                    Engine.Frame();
                    break;
                case "gui": GUI.Click(rest); Engine.Frame(); break;
                case "send":
                    GameObject target = Need(w[1]);
                    // Methods in PaidCalls are refused here, so the only way to reach them is buy,
                    // which goes through Store.Purchase.
                    if (PaidCalls.Contains(w[2])) Engine.Print("host: " + w[2] + " is called by the store when a purchase pays, not by send");
                    else if (target) target.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                    Engine.Frame();
                    break;
                case "hear": SpeechRecognizerManager.Hear(rest); Engine.Frame(); break;
                case "buy":
                    // Only active objects are searched, and the first IAPButton with a matching
                    // productId is used.
                    IAPButton iap = Engine.LiveObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<IAPButton>())
                        .FirstOrDefault(x => x && x.productId == w[1]);
                    if (iap) Store.Purchase(iap); else Engine.Print("host: no store button for " + w[1]);
                    Engine.Frame();
                    break;
                // show and prefs only print and run no frame.
                case "show": Show(); break;
                case "prefs":
                    foreach (var pair in PlayerPrefs.All) Engine.Print("pref: " + pair.Key + " = " + pair.Value);
                    break;
                default: Engine.Print("host: unknown action " + w[0]); break;
            }
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// When the object is missing, the name is printed and a null object is returned instead of
        /// throwing, so callers test the result.
        /// </summary>
        static GameObject Need(string name)
        {
            GameObject go = Find(name);
            if (!go) Engine.Print("host: no object " + name);
            return go;
        }

        void Press(string name, string argument)
        {
            // An object with the right name but no Button is passed over, so a later visible
            // object with the same name that has one is pressed instead.
            Button button = Engine.LiveObjects().Where(g => g.name == name && Visible(g))
                .Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x);
            // The handler gets the pressed object and the argument, which matches the (pressed,
            // argument) lambdas used to build the scenes.
            if (button) button.onClick.Invoke(button.gameObject, argument);
            else Engine.Print("host: no button " + name);
            Engine.Frame();
        }

        void Type(string name, string text)
        {
            GameObject go = Need(name);
            InputField field = go ? go.GetComponent<InputField>() : null;
            if (field) field.text = text;
            Engine.Frame();
        }

        void SetToggle(string name, bool on)
        {
            GameObject go = Need(name);
            Toggle toggle = go ? go.GetComponent<Toggle>() : null;
            if (toggle)
            {
                // isOn is set before the listeners run, because listeners such as the sound
                // toggle's read isOn rather than the argument.
                toggle.isOn = on;
                toggle.onValueChanged.Invoke(go, on ? "on" : "off");
            }
            Engine.Frame();
        }

        void TapObject(string name, float hold)
        {
            GameObject go = Need(name);
            if (!go) { Engine.Frame(); return; }
            Camera cam = Camera.main;
            // A world object is tapped where the camera sees it; a UI object, or any object when
            // there is no camera, is tapped at screen centre, for example (400, 300) on an 800×600
            // screen.
            Vector3 at = cam && !go.GetComponent<RectTransform>() ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Tap(new Vector3(at.x, at.y, 0), hold, go);
        }

        /// <summary>Presses at a screen point, holds, and releases; a UI object under it hears the pointer.</summary>
        void Tap(Vector3 at, float hold, GameObject ui)
        {
            Input.SetPointer(at, TouchPhase.Began);
            // Pointer handlers are called directly with a fresh PointerEventData, in the same
            // frame as the Began phase.
            if (ui) foreach (var h in ui.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
            Engine.Frame();
            if (hold > 0) Wait(hold);
            Input.SetPointer(at, TouchPhase.Ended);
            if (ui) foreach (var h in ui.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
            Engine.Frame();
        }

        void Drag(Vector3 from, Vector3 to, float seconds)
        {
            Input.SetPointer(from, TouchPhase.Began);
            Engine.Frame();
            // Over 0.5 s with a Step of 0.02 this gives 25 moves. Move i goes i/25 of the way, so
            // the last move lands exactly on to, and the whole drag takes 27 frames.
            int frames = Math.Max(1, (int)Math.Round(seconds / Engine.Step));
            for (int i = 1; i <= frames; i++)
            {
                Input.SetPointer(from + (to - from) * ((float)i / frames), TouchPhase.Moved);
                Engine.Frame();
            }
            Input.SetPointer(to, TouchPhase.Ended);
            Engine.Frame();
        }

        /// <summary>Prints the visible objects with their texts, states, positions and looks, and the GUI.</summary>
        static void Show()
        {
            foreach (GameObject go in Engine.LiveObjects().Where(Visible))
            {
                Transform tr = go.transform;
                var parts = new List<string> { go.name + " " + tr.position };
                if (tr.localRotation != Quaternion.identity) parts.Add("rotation " + tr.localEulerAngles);
                // Scale is printed only when it differs from 1, comparing the squared length of
                // the difference against 1e-6, which is roughly 0.001 on a single axis.
                if ((tr.localScale - Vector3.one).sqrMagnitude > 1e-6f) parts.Add("scale " + tr.localScale);
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is Text t && t.enabled) parts.Add("text \"" + t.text + "\"");
                    if (c is InputField f) parts.Add("field \"" + f.text + "\"");
                    if (c is Toggle tg) parts.Add("toggle " + (tg.isOn ? "on" : "off"));
                    // An Animator is printed only when its ToString gives some text.
                    if (c is Animator an && an.ToString().Length > 0) parts.Add("animator " + an);
                    if (c is Animation am && am.isPlaying) parts.Add("animation " + am.playing);
                    if (c is Renderer r) parts.Add("renderer " + (r.enabled ? "on" : "off") + (r is SkinnedMeshRenderer sk && sk.sharedMesh ? " mesh " + sk.sharedMesh.name : "")
                        + string.Concat(r.materials.Select(m => " [" + (m.mainTexture ? m.mainTexture.name + " " : "") + m.color + "]")));
                    if (c is Image im) parts.Add("image " + (im.enabled ? "on " : "off ") + im.color);
                    if (c is Light l) parts.Add("light " + (l.enabled ? "on " : "off ") + l.color + " intensity " + l.intensity);
                    if (c is ParticleSystem ps) parts.Add("emission " + (ps.enableEmission ? "on" : "off"));
                    if (c is AudioSource au) parts.Add("audio " + (au.clip ? au.clip.name : "(none)") + (au.isPlaying ? " playing" : "") + (au.mute ? " muted" : "") + " volume " + au.volume);
                    if (c is Camera cam) parts.Add("field of view " + cam.fieldOfView);
                }
                Engine.Print("show: " + string.Join(", ", parts));
            }
            // The GUI lines come after every object's line.
            foreach (string s in GUI.Shown) Engine.Print("show: gui " + s);
        }
    }
}
