// Stand-in for Unity's API: UnityEngine.Object (fake null, Instantiate, Destroy, Find*), Component and Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value ?? ""; }

        internal virtual bool Alive => !destroyed;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.Alive;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Instantiate(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Engine.Instantiate(original, parent, false, t => { t.position = position; t.rotation = rotation; });

        public static void Destroy(Object obj) => Engine.DestroyLater(obj);
        /// <summary>
        /// For a child object, its whole root hierarchy moves into the DontDestroyOnLoad scene
        /// here, whereas Unity only warns and leaves a non-root object where it is.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in Engine.FindActive<T>()) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => new List<T>(Engine.FindActive<T>()).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => ReferenceEquals(go, null) ? null : go.transform;
        public override string name { get => ReferenceEquals(go, null) ? "" : go.name; set { if (!ReferenceEquals(go, null)) go.name = value; } }
        internal override bool Alive => !destroyed && !ReferenceEquals(go, null) && !go.destroyed;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && Alive) Engine.UpdateState(mb);
            }
        }

        public bool isActiveAndEnabled => Alive && _enabled && go.activeInHierarchy;
    }
}
