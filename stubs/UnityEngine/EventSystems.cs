/*
 * Stand-in for the engine's pointer events (UnityEngine.EventSystems): the handler interfaces and
 * the event data that the player hands to them. There is no raycaster: the player sends the events
 * to the object that a command names.
 */
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
    }

    /// <summary>Only its nested types are named; nothing in it is used.</summary>
    public class EventTrigger : MonoBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
