// Stand-in for Unity's API: UnityEngine.Events (UnityEvent) and UnityEngine.UI (Graphic, Text, Image, Selectable, Button, Toggle, InputField, Slider, ...).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CopyForClone();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke()
        {
            foreach (var c in calls.ToArray())
                try { c(); } catch (Exception e) { Debug.LogException(e); }
        }
        internal override UnityEventBase CopyForClone()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.calls = new List<UnityAction>(calls);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0)
        {
            foreach (var c in calls.ToArray())
                try { c(arg0); } catch (Exception e) { Debug.LogException(e); }
        }
        internal override UnityEventBase CopyForClone()
        {
            var copy = (UnityEvent<T0>)MemberwiseClone();
            copy.calls = new List<UnityAction<T0>>(calls);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
        public Navigation navigation { get; set; }

        public bool IsInteractable()
        {
            if (!interactable) return false;
            // Checks the enabled CanvasGroup on every ancestor up to the root and never stops at a
            // group that ignores parent groups. Unity honours ignoreParentGroups here.
            for (var t = transform; !ReferenceEquals(t, null); t = t.parent)
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }

        internal bool CanReceiveClick(PointerEventData e) =>
            e.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable();

        /// <summary>
        /// Only Explicit navigation gives a neighbour in this stub. In the Vertical and Automatic
        /// modes, Unity searches for the nearest selectable below or above, where this stub returns
        /// null.
        /// </summary>
        public Selectable FindSelectableOnDown() => navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnDown : null;
        public Selectable FindSelectableOnUp() => navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnUp : null;

        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es != null) es.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (CanReceiveClick(eventData)) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool _isOn = true;

        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (CanReceiveClick(eventData)) isOn = !isOn;
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        string _text = "";

        public string text
        {
            get => _text;
            set { value = value ?? ""; if (_text == value) return; _text = value; onValueChanged.Invoke(value); }
        }

        public bool isFocused { get; private set; }

        public void ActivateInputField()
        {
            if (!isActiveAndEnabled || !IsInteractable()) return;
            isFocused = true;
            Select();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField();
        }
    }

    public class Slider : Selectable
    {
        float _value, _min, _max = 1f;
        public float minValue { get => _min; set { _min = value; this.value = _value; } }
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        public float value { get => _value; set => _value = Mathf.Clamp(value, _min, _max); }
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}
