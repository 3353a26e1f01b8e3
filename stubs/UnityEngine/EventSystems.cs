// Plain stand-in for the Unity engine (headless): the event system's state and pointer handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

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

    public class PointerEventData { }
}
