// Stand-in for the game engine's physics, camera and input: Rigidbody moved by its velocity and
// gravity each step and slowed by its drag, sphere colliders that make one contact when they meet
// (a body stops at a collider without a Rigidbody) and are hit by Physics.Raycast, a pinhole
// Camera, and Input whose state the Host sets (mouse, touches, keys, tilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        /// <summary>Linear drag: the share of its velocity a body loses each second.</summary>
        public float drag;

        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // There is no mass here, so every body acts as mass 1. In Unity, Force and Impulse are
            // divided by the body's mass.
            velocity += mode == ForceMode.Force ? force * Engine.Step : force;
        }
    }

    /// <summary>A collider is a sphere round its object, of radius times its largest scale.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }

    public class CapsuleCollider : Collider
    {
        /// <summary>
        /// Height and center are never read, so this is treated as a plain sphere of radius, unlike
        /// Unity's capsule shape.
        /// </summary>
        public float height = 2f;
        public Vector3 center;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void Simulate(float dt)
        {
            if (dt <= 0) return;
            foreach (GameObject go in Engine.LiveObjects().Where(g => g.activeInHierarchy))
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (!body) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity *= Math.Max(0f, 1f - body.drag * dt);
                go.transform.position += body.velocity * dt;
            }
            Collide();
        }

        /// <summary>Pairs of colliders touching after the last step.</summary>
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Colliders of different objects, one of them with a Rigidbody, that come to touch make one
        /// contact; a body that meets a collider without one, neither a trigger, stops moving into it.</summary>
        static void Collide()
        {
            List<Collider> all = Engine.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            Rigidbody[] bodies = all.Select(c => c.gameObject.GetComponent<Rigidbody>()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var met = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((!bodies[i] && !bodies[j]) || a.transform.root == b.transform.root) continue;
                    float reach = Radius(a) + Radius(b);
                    if ((a.transform.position - b.transform.position).magnitude > reach + 1e-3f) continue;
                    if (!a.isTrigger && !b.isTrigger && (!bodies[i] || !bodies[j]))
                    {
                        Collider moving = bodies[i] ? a : b, fixedOne = bodies[i] ? b : a;
                        Rigidbody body = bodies[i] ?? bodies[j];
                        Vector3 normal = (moving.transform.position - fixedOne.transform.position).normalized;
                        moving.transform.position = fixedOne.transform.position + normal * reach;
                        float into = Vector3.Dot(body.velocity, normal);
                        if (into < 0) body.velocity -= normal * into;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) met.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in met) Engine.Contact(a.gameObject, b.gameObject);
        }

        /// <summary>Radius times the largest scale.</summary>
        static float Radius(Collider c)
        {
            Vector3 s = c.transform.lossyScale;
            return c.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        /// <summary>The nearest active collider along the ray within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in Engine.LiveObjects().Where(g => g.activeInHierarchy))
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    float r = Radius(c);
                    Vector3 toCentre = go.transform.position - ray.origin;
                    float along = Vector3.Dot(toCentre, ray.direction);
                    float d2 = toCentre.sqrMagnitude - along * along;
                    if (d2 > r * r) continue;
                    float half = (float)Math.Sqrt(r * r - d2);
                    // When the ray starts inside the sphere, along minus half is negative, so the
                    // far exit point is taken and the collider still counts as hit. Unity's
                    // Raycast does not report a collider that the ray starts inside.
                    float t = along - half >= 0 ? along - half : along + half;
                    if (t < 0 || t > maxDistance || t >= best) continue;
                    best = t;
                    hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c };
                }
            return best < float.MaxValue;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 LocalDirection(Vector3 screen)
        {
            return new Vector3((screen.x / Screen.width * 2 - 1) * TanHalf * Aspect, (screen.y / Screen.height * 2 - 1) * TanHalf, 1f);
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * LocalDirection(position)); }

        /// <summary>The world point at the screen point, position.z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (LocalDirection(position) * position.z); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2, (local.y / (local.z * TanHalf) + 1) / 2, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    /// <summary>
    /// Only some of Unity's keys are here, and their numbers follow their order from 0. Unity
    /// numbers its KeyCode values differently, for example Backspace is 8, so any integer cast from
    /// or to a KeyCode means a different key.
    /// </summary>
    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input as the Host sets it for the next frame; "down" and "up" last one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Only button 0 is ever reported, so right and middle buttons always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>The pointer this frame: pressed, held or released at a screen point, with its touch.</summary>
        public static void SetPointer(Vector3 position, TouchPhase phase)
        {
            Vector3 before = mousePosition;
            mousePosition = position;
            mouseDown = phase == TouchPhase.Began;
            mouseUp = phase == TouchPhase.Ended;
            mouseHeld = !mouseUp;
            Vector3 delta = phase == TouchPhase.Began ? Vector3.zero : position - before;
            touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
        }

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void ReleaseKey(KeyCode key) { up.Add(key); }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            mouseDown = false;
            if (mouseUp) { mouseUp = false; touches = new Touch[0]; }
            else if (touches.Length > 0) touches = new[] { new Touch { position = touches[0].position, phase = TouchPhase.Stationary } };
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero; acceleration = Vector3.zero; touches = new Touch[0];
        }
    }
}
