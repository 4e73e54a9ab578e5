// Stand-in for Unity's API: UnityEngine.EventSystems (pointer handler interfaces, event data, EventSystem selection).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is ignored in this stub, unlike Unity, which keeps it on the
        /// event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public InputButton button { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();
        public static EventSystem current => enabledSystems.Count == 0 ? null : enabledSystems[enabledSystems.Count - 1];

        GameObject selected;
        public GameObject currentSelectedGameObject => selected;

        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;
        /// <summary>
        /// Only stores the object here, unlike Unity, which also sends deselect and select events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => this.selected = selected;

        void OnEnable() { enabledSystems.Remove(this); enabledSystems.Add(this); }
        void OnDisable() => enabledSystems.Remove(this);

        internal static void ResetAll() => enabledSystems.Clear();
    }
}
