// Stand-in for the game engine's sound, animation and rendering parts. They hold their values and
// nothing is drawn or heard: each sound played is printed with its clip's name, Animator and
// Animation remember their states, the microphone records nothing and the device cameras (listed
// by the Host) play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        void Sound(AudioClip played)
        {
            if (!enabled || !gameObject.activeInHierarchy) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            Engine.Print("sound: " + (played ? played.name : "(none)") + " on " + name + (mute ? " (muted)" : ""));
        }

        public void PlayOneShot(AudioClip shot) { Sound(shot); }

        public void Play()
        {
            Sound(clip);
            // isPlaying stays true after Play until Stop or Pause, because nothing here ends the
            // clip, whereas in Unity it turns false by itself when a clip that does not loop
            // finishes.
            isPlaying = enabled;
        }

        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public static class AudioSettings
    {
        /// <summary>
        /// This is always 44100 here, whereas Unity reports the output rate the audio device
        /// actually runs at.
        /// </summary>
        public static int outputSampleRate { get { return 44100; } }
    }

    /// <summary>One device, the phone's microphone, that records silence. A null or empty name
    /// means that device, as in the engine; another name finds no device and records nothing.</summary>
    public static class Microphone
    {
        const string Device = "Phone microphone";
        static readonly HashSet<string> recording = new HashSet<string>();
        public static string[] devices { get { return new[] { Device }; } }
        static string Named(string deviceName) { return string.IsNullOrEmpty(deviceName) ? Device : deviceName; }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (Named(deviceName) != Device) { Debug.LogError("Microphone: no device named " + deviceName); return null; }
            recording.Add(Device);
            Engine.Print("microphone: recording on " + Device);
            return new AudioClip { name = "Microphone" };
        }

        public static bool IsRecording(string deviceName) { return recording.Contains(Named(deviceName)); }

        public static void End(string deviceName)
        {
            if (recording.Remove(Named(deviceName))) Engine.Print("microphone: stopped " + Named(deviceName));
        }
    }

    public class AnimationClip : Object { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Remembers the state set per layer (a state the Host lists under a layer goes to that
    /// layer, any other to layer 0), the bools and the layer weights.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public readonly Dictionary<string, int> stateLayers = new Dictionary<string, int>();

        public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1); }

        /// <summary>
        /// The state is switched at once and transitionDuration is ignored, whereas Unity blends
        /// into the new state over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer)
        {
            if (layer < 0 && !stateLayers.TryGetValue(stateName, out layer)) layer = 0;
            states[layer] = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = State(layerIndex) }; }
        public string State(int layer) { return states.TryGetValue(layer, out string s) ? s : null; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return weights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f; }

        public override string ToString()
        {
            return string.Join(" ", states.OrderBy(p => p.Key).Select(p => "L" + p.Key + "=" + p.Value)
                .Concat(bools.Where(p => p.Value).Select(p => p.Key)));
        }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    /// <summary>The legacy animation player: the clip last played stays playing until another or Stop.</summary>
    public class Animation : Behaviour
    {
        public string playing { get; private set; }
        public bool isPlaying { get { return playing != null; } }
        /// <summary>
        /// This always returns true and the clip never ends by itself. Unity returns false when it
        /// cannot play the named animation and stops a clip that does not loop at its end. The
        /// PlayMode argument of the overload below is ignored as well.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation) { playing = animation; }
        public void Stop() { playing = null; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public int pixelsRead { get; private set; }
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
        public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) { name = "UnityWhite" };
        /// <summary>
        /// This only counts calls and copies no pixels, whereas Unity copies them from the active
        /// render target. Apply below is empty, whereas Unity uploads the changes to the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { pixelsRead++; }
        public void Apply() { }
    }

    public class Sprite : Object { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();

        public void SetTexture(string propertyName, Texture texture)
        {
            // Only _MainTex is kept and any other property name is dropped, whereas Unity stores a
            // texture under every property name.
            if (propertyName == "_MainTex") mainTexture = texture;
        }

        public void SetMatrix(string propertyName, Matrix4x4 matrix) { matrices[propertyName] = matrix; }
        public Matrix4x4 GetMatrix(string propertyName) { return matrices.TryGetValue(propertyName, out Matrix4x4 m) ? m : default(Matrix4x4); }
    }

    public class Renderer : Behaviour
    {
        Material[] mats;
        public Material[] materials
        {
            // The getter hands out the renderer's own array, so writing to its elements changes
            // the renderer. Unity returns a copy, so changing its elements there does nothing
            // until the array is assigned back.
            get { return mats ?? (mats = new[] { new Material { name = name } }); }
            set { mats = value; }
        }
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public int emitted { get; private set; }

        public void Emit(int count)
        {
            emitted += count;
            Engine.Print("particles: " + count + " from " + name);
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>The device cameras the Host gives; two by default.</summary>
        public static string[] Cameras;
        public string deviceName = "";
        public bool isPlaying { get; private set; }
        public static WebCamDevice[] devices { get { return Cameras.Select(c => new WebCamDevice { name = c }).ToArray(); } }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("camera: playing " + deviceName);
        }

        public void Stop() { isPlaying = false; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Draws nothing here, whereas Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
