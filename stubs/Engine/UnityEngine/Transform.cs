// Stand-in for Unity's Transform: a hierarchy of local position, rotation and scale, with world values
// worked out through the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return up; }
            set
            {
                if (up == value) return;
                bool was = gameObject.activeInHierarchy;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                localPosition = up == null ? p : up.InverseTransformPoint(p);
                localRotation = up == null ? r : Quaternion.Inverse(up.rotation) * r;
                localScale = up == null ? s : Div(s, up.lossyScale);
                Engine.ActiveChanged(gameObject, was);
            }
        }
        internal void Attach(Transform p) { up = p; p.children.Add(this); }
        public Transform root { get { return up == null ? this : up.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        internal IEnumerable<Transform> All() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.All())); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return up == null ? localRotation : up.rotation * localRotation; }
            set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
        }
        public Vector3 position
        {
            get { return up == null ? localPosition : up.TransformPoint(localPosition); }
            set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>
        /// World points here come from the rotation and the component-wise lossyScale alone, so a
        /// child under a rotated parent with non-uniform scale gets no skew. Unity instead applies
        /// the full local-to-world matrix, and its lossyScale is only an approximation when skew is
        /// present.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

        public void Translate(Vector3 v) { Translate(v, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
        public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }
        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
    }
}
