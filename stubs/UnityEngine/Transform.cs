// Stand-in for UnityEngine's Transform (Unity is not available here): local position, rotation and
// scale under a parent, world values computed through the parents, children found by name or path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        // As Unity's Transform, an assigned rotation is normalized (the game assigns new Quaternion(0, 180, 0, 0)).
        public Quaternion localRotation { get { return lr; } set { lr = Quaternion.Normalized(value); } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return p == null ? lp : p.TransformPoint(lp); }
            set { lp = p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = Quaternion.Normalized(p == null ? value : Quaternion.Inverse(p.rotation) * value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>World scale, parent scales multiplied per axis (rotation ignored, as Unity's is approximate too).</summary>
        public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent { get { return p; } set { SetParent(value, true); } }

        public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }

        /// <summary>Moves this under parent (null: to the root); with worldPositionStays it keeps its world position, rotation and scale.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.p)
                if (t == (object)this) { Debug.LogError("Cannot make a transform a child of itself."); return; }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Detach();
            if (parent != null) Attach(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshTree(go);
        }

        internal void Attach(Transform parent)
        {
            p = parent;
            parent.children.Add(this);
        }

        internal void Detach()
        {
            if (p != null) p.children.Remove(this);
            p = null;
        }

        /// <summary>A direct child by name, or a path "a/b/c" down the children (inactive ones too).</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 r = lp + lr * Vector3.Scale(ls, point);
            return p == null ? r : p.TransformPoint(r);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (p != null) point = p.InverseTransformPoint(point);
            Vector3 v = Quaternion.Inverse(lr) * (point - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        /// <summary>Rotates by these Euler angles in its own space.</summary>
        public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        /// <summary>Moves along its own axes.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }
}
