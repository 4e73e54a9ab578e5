// Stand-in for Unity's API: Transform and RectTransform (ordered hierarchy, paths, local/world values).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        internal Transform() { }

        internal Transform Root()
        {
            var t = this;
            while (!ReferenceEquals(t.parentT, null)) t = t.parentT;
            return t;
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root => Root();
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; !ReferenceEquals(t, null); t = t.parentT)
                if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make " + name + " a child of itself or its descendant"); return; }
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            Engine.Reparent(this, p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = ReferenceEquals(parentT, null) ? Vector3.one : parentT.lossyScale;
                _localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (go.Alive) Engine.Refresh(go);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (var seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform next = null;
                foreach (var c in cur.children) if (c.go.name == seg && !c.destroyed) { next = c; break; }
                if (ReferenceEquals(next, null)) return null;
                cur = next;
            }
            return cur;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public void SetAsFirstSibling() => SetSibling(0);
        public void SetAsLastSibling() => SetSibling(int.MaxValue);
        public void SetSiblingIndex(int index) => SetSibling(index);

        void SetSibling(int index)
        {
            var list = ReferenceEquals(parentT, null) ? go.sceneData?.roots as IList : parentT.children;
            if (list == null) return;
            list.Remove(ReferenceEquals(parentT, null) ? go : (object)this);
            index = Math.Max(0, Math.Min(index, list.Count));
            list.Insert(index, ReferenceEquals(parentT, null) ? go : (object)this);
        }

        public int GetSiblingIndex() => ReferenceEquals(parentT, null) ? (go.sceneData?.roots.IndexOf(go) ?? 0) : parentT.children.IndexOf(this);

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }
        public Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }

        public Vector3 lossyScale
        {
            get
            {
                var s = _localScale;
                // Multiplies the local scales axis by axis and ignores every parent's rotation.
                // Unity derives lossyScale from the world matrix, so a rotated parent with a
                // non-uniform scale gives a different result here than in Unity.
                for (var t = parentT; !ReferenceEquals(t, null); t = t.parentT) s = Vector3.Scale(s, t._localScale);
                return s;
            }
        }

        public Quaternion rotation
        {
            get => ReferenceEquals(parentT, null) ? _localRotation : parentT.rotation * _localRotation;
            set => _localRotation = ReferenceEquals(parentT, null) ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => ReferenceEquals(parentT, null) ? _localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, _localPosition);
            set
            {
                if (ReferenceEquals(parentT, null)) { _localPosition = value; return; }
                var v = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                var s = parentT.lossyScale;
                _localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.World) position = position + translation;
            else position = position + rotation * translation;
        }

        public void Rotate(Vector3 eulers) => _localRotation = _localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// In this stub offsetMin and offsetMax are plain stored values that do not depend on
        /// sizeDelta or the anchors. In Unity, setting either one moves the rect's edges and so
        /// changes sizeDelta and anchoredPosition.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
