// The start's scene-building helpers: what the Unity editor's scene files would hold, made in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static class SceneKit
    {
        /// <summary>A UI object (every object has a RectTransform) under parent, or a root when parent is null.</summary>
        public static GameObject Node(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(this GameObject go) where T : Component
        {
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        public static Text Label(string name, GameObject parent, string text = "")
        {
            var t = Node(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Picture(string name, GameObject parent)
        {
            return Node(name, parent).AddComponent<Image>();
        }

        /// <summary>A button with an Image and a child Text; onClick is the listener the scene would hold.</summary>
        public static Button Button(string name, GameObject parent, UnityAction onClick = null, string label = "")
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            Label("Text", go, label);
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>An inactive image stretched over its whole parent: shown, it takes the clicks meant for what lies beneath.</summary>
        public static Image Blocker(string name, GameObject parent)
        {
            var image = Picture(name, parent);
            image.rectTransform.anchorMin = Vector2.zero;
            image.rectTransform.anchorMax = Vector2.one;
            image.gameObject.SetActive(false);
            return image;
        }

        public static InputField Field(string name, GameObject parent)
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            var f = go.AddComponent<InputField>();
            return f;
        }

        public static Sprite Blank(string name) { return new Sprite(name); }

        /// <summary>
        /// A game scene's root with its Canvas and, as child 0, the inactive game root: AssetLoader hands that
        /// child on, and UIManager.OnDownloadSuccess runs the game's Init and only then activates it, so nothing
        /// in it wakes or updates before the game is assigned.
        /// </summary>
        public static GameObject GameRoot(string canvasName, string gameName)
        {
            var canvas = Node(canvasName);
            canvas.AddComponent<Canvas>();
            return Node(gameName, canvas, false);
        }

        /// <summary>A panel: an object with an Image, under parent.</summary>
        public static GameObject Panel(string name, GameObject parent, bool active = true)
        {
            var go = Node(name, parent, active);
            go.AddComponent<Image>();
            return go;
        }

        /// <summary>A toggle with a child label; onChange is the onValueChanged listener the scene would hold.</summary>
        public static Toggle Toggle(string name, GameObject parent, UnityAction<bool> onChange = null, string label = "", bool isOn = false)
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            var t = go.AddComponent<Toggle>();
            t.isOn = isOn;
            Label("Label", go, label);
            if (onChange != null) t.onValueChanged.AddListener(onChange);
            return t;
        }

        public static Slider Slider(string name, GameObject parent)
        {
            var s = Node(name, parent).AddComponent<Slider>();
            s.minValue = 0f;
            s.maxValue = 1f;
            return s;
        }

        /// <summary>Keyboard navigation as the inspector sets it: explicit, down goes to next.</summary>
        public static void Down(Selectable from, Selectable next)
        {
            var n = from.navigation;
            n.mode = Navigation.Mode.Explicit;
            n.selectOnDown = next;
            from.navigation = n;
        }

        /// <summary>
        /// A persistent onClick call on a prefab's button: unlike a listener added in code, it follows the
        /// copy made by Instantiate (the target is re-pointed to the copy's component).
        /// </summary>
        public static PersistentClick Persistent(Button button, MonoBehaviour target, string method)
        {
            var p = button.gameObject.AddComponent<PersistentClick>();
            p.button = button;
            p.target = target;
            p.method = method;
            return p;
        }

        /// <summary>
        /// The generic step for serialized references that the code only uses as blank objects: every
        /// MonoBehaviour under root gets each null inspector field (public or [SerializeField], not
        /// [HideInInspector]) of a Unity type filled: a GameObject or component becomes an object named after
        /// the field (under one holder root, so the owners' own children keep their order), a sprite, clip or texture a blank placeholder, an array an empty one.
        /// </summary>
        public static void Fill(GameObject root)
        {
            var holder = Node("[blank]");
            var done = new HashSet<Component>();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true).Concat(holder.GetComponentsInChildren<MonoBehaviour>(true)).ToList())
                {
                    if (!done.Add(mb)) continue;
                    more = true;
                    for (var type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                        foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            FillField(mb, f, holder);
                }
            }
        }

        static void FillField(MonoBehaviour owner, FieldInfo f, GameObject holder)
        {
            if (f.IsDefined(typeof(HideInInspector)) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) return;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return;
            if (!ReferenceEquals(f.GetValue(owner), null)) return;
            var t = f.FieldType;
            if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()))
                f.SetValue(owner, Array.CreateInstance(t.GetElementType(), 0));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
                f.SetValue(owner, Make(t, f.Name, holder));
        }

        static object Make(Type t, string name, GameObject parent)
        {
            if (t == typeof(Sprite)) return new Sprite(name);
            if (t == typeof(AudioClip)) return new AudioClip(name);
            if (t == typeof(Texture2D)) return new Texture2D(name);
            if (t.IsAbstract && t != typeof(Transform)) return null;
            var go = Node(name, parent);
            if (t == typeof(GameObject))
            {
                go.AddComponent<Image>();
                go.AddComponent<Text>();
                return go;
            }
            if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
            if (typeof(Component).IsAssignableFrom(t)) return go.AddComponent(t);
            return null;
        }
    }

    /// <summary>
    /// What a Button's serialized onClick entry does for a prefab: a left click on the active, interactable
    /// button calls target.method() (no arguments).
    /// </summary>
    public sealed class PersistentClick : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public Button button;
        public MonoBehaviour target;
        public string method;

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (eventData.button != UnityEngine.EventSystems.PointerEventData.InputButton.Left) return;
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable) return;
            if (target == null) return;
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                .Invoke(target, null);
        }
    }
}
