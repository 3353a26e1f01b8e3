// Plain stand-in for the Unity engine (headless): the event system's state and pointer handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem _current;

        /// <summary>The one set, else the first EventSystem on an active object.</summary>
        public static EventSystem current
        {
            get
            {
                if (_current != null) return _current;
                foreach (EventSystem e in FindObjectsOfType<EventSystem>()) return e;
                return null;
            }
            set => _current = value;
        }

        /// <summary>Host side: whether the pointer is over a UI object.</summary>
        public bool PointerOverGameObject { get; set; }

        public bool IsPointerOverGameObject() => PointerOverGameObject;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public bool used { get; private set; }
        public void Use() => used = true;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
    }
}
