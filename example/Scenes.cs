/*
 * Builds each scene in code: Build records the live objects, runs the scene's builder from the
 * scenes table, then FillPlaceholders fills the empty object references of scripts on objects made
 * since then. It queues any script it creates, so that script's fields are filled too. The helpers
 * below make the objects; Ui puts parentless UI under one canvas per scene, kept in the static
 * canvas field that Build clears first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// The scenes, built in code from the game's classes with the objects the scripts find by
    /// name and the fields they use. A public or [SerializeField] reference left empty gets a
    /// blank placeholder named after the field; arrays are empty unless the scene gives a length.
    /// </summary>
    public partial class Host
    {
        /// <summary>The build list: the names the code loads, in build order.</summary>
        public static readonly string[] SceneNames =
        {
            "intro", "ActionCheck", "Locomotion", "juegoparejas", "musical", "salabailechica", "cocina",
            "habitacion", "realidad", "Jumpgame", "plataforma", "conectatres", "chatmain", "criatura"
        };

        /// <summary>
        /// A name missing here, such as conectatres, runs no builder, so that scene loads with no
        /// objects of its own.
        /// </summary>
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
        {
            { "intro", Intro },
            { "ActionCheck", MainRoom },
            { "cocina", Kitchen },
            { "habitacion", Bedroom },
            { "realidad", CameraRoom },
            { "juegoparejas", MemoryGame },
            { "Locomotion", Training },
            { "musical", DanceGame },
            { "salabailechica", DanceShow },
            { "Jumpgame", JumpGame },
            { "criatura", PetRoom },
            { "chatmain", ChatEntry },
            { "plataforma", MapScreen },
        };

        static Transform canvas;

        static void Build(string name)
        {
            // LiveObjects returns a copy, so this holds what existed before the builder ran, kept
            // objects included; none of those get placeholders.
            var before = new HashSet<GameObject>(Engine.LiveObjects());
            canvas = null;
            if (scenes.TryGetValue(name, out Action build)) build();
            // Runs after the builder, so only fields the builder left empty are filled.
            FillPlaceholders(before);
        }

        static void FillPlaceholders(HashSet<GameObject> before)
        {
            // Placeholder adds each script it creates to this same queue, so the loop ends only
            // when no unvisited script is left.
            var pending = new Queue<MonoBehaviour>(Engine.LiveObjects().Where(g => !before.Contains(g)).SelectMany(g => g.GetComponents<MonoBehaviour>()));
            while (pending.Count > 0)
            {
                MonoBehaviour mb = pending.Dequeue();
                // DeclaredOnly gives each class its own fields once, and walking up the base
                // classes is how their private fields are reached.
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                        Type type = f.FieldType;
                        // value is typed object, so the null tests below compare references: a
                        // field holding a destroyed object still counts as set.
                        object value = f.GetValue(mb);
                        // A null array becomes an empty one of the element type; an existing array
                        // keeps its length and only its null slots are filled, each named after
                        // the field plus its index, so slot 2 of a field named targets gets an
                        // object named targets2.
                        if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
                        {
                            if (value == null) f.SetValue(mb, Array.CreateInstance(type.GetElementType(), 0));
                            else for (int i = 0; i < ((Array)value).Length; i++)
                                    if (((Array)value).GetValue(i) == null) ((Array)value).SetValue(Placeholder(type.GetElementType(), f.Name + i, pending), i);
                        }
                        else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && value == null)
                            f.SetValue(mb, Placeholder(type, f.Name, pending));
                    }
            }
        }

        /// <summary>
        /// A GameObject field gets a new object; a type that is not a component, such as a clip, is
        /// made by its parameterless constructor and named; a component is added to a new object
        /// named after the field.
        /// </summary>
        static UnityEngine.Object Placeholder(Type type, string name, Queue<MonoBehaviour> pending)
        {
            if (type == typeof(GameObject)) return new GameObject(name);
            if (!typeof(Component).IsAssignableFrom(type))
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            var go = new GameObject(name);
            if (type == typeof(Transform)) return go.transform;
            Component c = go.AddComponent(type);
            // Queued so this new script's own empty fields are filled in a later turn of the loop.
            if (c is MonoBehaviour mb) pending.Enqueue(mb);
            return c;
        }

        static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null)
        {
            var go = new GameObject(name);
            // Parenting comes first, so position is local to the parent, or in world space for a
            // root.
            go.transform.SetParent(parent);
            go.transform.localPosition = position;
            return go;
        }

        static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

        static Camera MainCamera(Vector3 position, float fieldOfView = 60f)
        {
            GameObject go = Obj("Main Camera", position);
            // The tag is how Camera.main finds this camera, and Engine.Frame calls OnPostRender
            // only on the scripts of that camera.
            go.tag = "MainCamera";
            Camera cam = Add<Camera>(go);
            cam.fieldOfView = fieldOfView;
            return cam;
        }

        static AudioSource Sound(GameObject go, string clip = null)
        {
            AudioSource source = Add<AudioSource>(go);
            // The clip is an empty AudioClip that carries only the name; with no name the source
            // gets no clip.
            if (clip != null) source.clip = new AudioClip { name = clip };
            return source;
        }

        /// <summary>The scene's music object, whose clip the scripts mute; it plays from the start
        /// (the engine's play-on-awake) unless a script starts it.</summary>
        static GameObject Music(string name, bool playOnAwake = true)
        {
            GameObject go = Obj(name);
            AudioSource source = Sound(go, "musica");
            if (playOnAwake) source.Play();
            return go;
        }

        /// <summary>Status buttons (controlboton) with their text, ring pulse and sound.</summary>
        static void StatusButtons(Transform parent, params string[] names)
        {
            foreach (string name in names)
            {
                GameObject status = Ui(name, parent);
                Add<Image>(status);
                controlboton control = Add<controlboton>(status);
                // The press ignores both the pressed object and the argument, and always calls
                // BotonPulsado.
                Add<Button>(status).onClick.AddListener((pressed, argument) => control.BotonPulsado());
                // Disabled, so the engine neither starts nor updates it until something enables
                // it.
                Add<botonvibra>(status).enabled = false;
                Sound(status);
                Label("Text", status.transform);
            }
        }

        static T Collider<T>(GameObject go, float radius = 0.5f, bool trigger = false) where T : Collider, new()
        {
            T c = Add<T>(go);
            c.radius = radius;
            c.isTrigger = trigger;
            return c;
        }

        static GameObject Ui(string name, Transform parent = null)
        {
            // !canvas holds both when no canvas exists and when it was destroyed; a call given a
            // parent never makes a canvas.
            if (!canvas && parent == null)
            {
                GameObject c = Obj("Canvas");
                c.AddComponent<RectTransform>();
                Add<Canvas>(c);
                canvas = c.transform;
            }
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent ?? canvas);
            return go;
        }

        static Text Label(string name, Transform parent = null)
        {
            return Add<Text>(Ui(name, parent));
        }

        static GameObject Panel(string name, bool active = true, Transform parent = null)
        {
            GameObject go = Ui(name, parent);
            Add<Image>(go);
            // While inactive, the panel and its children get no Awake, Start or update calls until
            // it is activated.
            go.SetActive(active);
            return go;
        }

        /// <summary>A UI button whose press calls the listener with the pressed object and the argument.</summary>
        static GameObject Button(string name, Action<GameObject, string> call, Transform parent = null)
        {
            GameObject go = Ui(name, parent);
            Add<Image>(go);
            Add<Button>(go).onClick.AddListener(call);
            return go;
        }

        /// <summary>One button a method of the target, named after the method, as the scene wires them.</summary>
        static void Buttons(Component target, Transform parent, params string[] methods)
        {
            // Each pass captures its own method name. CallMessage picks the overload by the
            // argument's type, converting the argument if needed, and reaches non-public methods
            // too.
            foreach (string method in methods) Button(method, (go, argument) => Engine.CallMessage(target, method, argument), parent);
        }
    }
}
