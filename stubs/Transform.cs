// Stand-in for the game engine's Transform and RectTransform: parent and children, local and world
// position, rotation and scale, Rotate, Translate, LookAt and child lookup.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                SetParent(value);
                position = pos;
                rotation = rot;
                Vector3 p = parentTransform ? parentTransform.lossyScale : Vector3.one;
                localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
            }
        }

        /// <summary>Moves under another parent keeping the local values.</summary>
        public void SetParent(Transform value)
        {
            // Unity's one-argument SetParent keeps the world position, rotation and scale, as the
            // parent setter above does, but this stub keeps the local values instead.
            if (parentTransform) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value) value.children.Add(this);
        }

        internal void ResetLinks(Transform newParent)
        {
            parentTransform = null;
            children = new List<Transform>();
            SetParent(newParent);
        }

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition; localRot = t.localRot; localScale = t.localScale;
            foreach (Transform c in t.children.ToList()) c.SetParent(this);
            Transform p = t.parentTransform;
            t.SetParent(null);
            SetParent(p);
        }

        public Transform root { get { return parentTransform ? parentTransform.root : this; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale
        {
            get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
        }

        public Vector3 position
        {
            get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform ? parentTransform.rotation * localRot : localRot; }
            set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        /// <summary>Turns and moves in the object's own axes.</summary>
        public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

        /// <summary>A child by name, or by a path of names separated by "/".</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (!t) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
    }

    /// <summary>
    /// Adds none of Unity's layout members such as anchors or sizeDelta, so it acts only as a plain
    /// Transform.
    /// </summary>
    public class RectTransform : Transform { }
}
