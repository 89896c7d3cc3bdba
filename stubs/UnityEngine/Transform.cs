// Stand-in for the Unity engine (not Unity's code): Transform and RectTransform, the hierarchy,
// local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal void CopyTransform(Transform o)
        {
            localPos = o.localPos; localRot = o.localRot; localScl = o.localScl;
            parentRef = o.parentRef;
            children.AddRange(o.children);
            if (parentRef != null) parentRef.children[parentRef.children.IndexOf(o)] = this;
            foreach (Transform c in children) c.parentRef = this;
        }

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value, true); }
        }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }
        public bool hasChanged { get; set; }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; hasChanged = true; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; hasChanged = true; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentRef == null ? localPos : parentRef.TransformPoint(localPos); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRot : parentRef.rotation * localRot; }
            set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentRef == null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

        static Vector3 Div(Vector3 a, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
        }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 TransformVector(Vector3 v) { return rotation * Vector3.Scale(lossyScale, v); }
        public Vector3 InverseTransformVector(Vector3 v) { return Div(Quaternion.Inverse(rotation) * v, lossyScale); }

        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Translate(Vector3 translation, Transform relativeTo)
        {
            position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
        }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { if (target != null) LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot set a child as its own parent"); return; }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                localScale = p == null ? ws : Div(ws, p.lossyScale);
            }
            hasChanged = true;
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.OnActiveChanged(gameObject, nowActive);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        [Obsolete] public int GetChildCount() { return children.Count; }
        public int GetSiblingIndex() { return parentRef == null ? Engine.RootIndex(gameObject) : parentRef.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, while Unity reorders the roots of the scene
            // instead.
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(Mathf.Clamp(index, 0, parentRef.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentRef) if (t == p) return true;
            return false;
        }

        /// <summary>Finds a child by name or "a/b/c" path; inside a placeholder a missing one is made blank.</summary>
        public Transform Find(string n)
        {
            Transform found = FindExisting(n);
            if (found == null && gameObject.placeholder && !string.IsNullOrEmpty(n)) found = MakeBlankPath(n);
            return found;
        }
        public Transform FindChild(string n) { return Find(n); }

        internal Transform FindExisting(string path)
        {
            if (path == null) return null;
            if (path.Length == 0) return this;
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.parentRef; if (t == null) return null; continue; }
                Transform next = null;
                foreach (Transform c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        Transform MakeBlankPath(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.FindExisting(part);
                if (next == null)
                {
                    var go = new GameObject(part, gameObject.isAsset, true, this is RectTransform);
                    go.layer = gameObject.layer;
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        /// <summary>
        /// The size comes from sizeDelta alone, so anchors never stretch it. In Unity the rect is
        /// the parent's size times the anchor spread plus sizeDelta, so the two agree only when
        /// anchorMin equals anchorMax. offsetMin, offsetMax and SetSizeWithCurrentAnchors share
        /// this simplification.
        /// </summary>
        public Rect rect { get { Vector2 s = sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size; else s.y = size;
            sizeDelta = s;
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Only the size is set here: the inset is ignored and the anchors and position stay as
            // they were. Unity also anchors the rect to that edge of its parent and places it
            // inset from it.
            SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
