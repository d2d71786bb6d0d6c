// Stand-in for the Unity engine: UnityEngine.EventSystems (pointer handler interfaces and event data; no input routing).
using UnityEngine;

namespace UnityEngine.EventSystems;

public class UIBehaviour : MonoBehaviour
{
}

public class EventSystem : UIBehaviour
{
    public static EventSystem current { get; set; }
}

public interface IEventSystemHandler
{
}

public interface IPointerDownHandler : IEventSystemHandler
{
    void OnPointerDown(PointerEventData eventData);
}

public interface IPointerUpHandler : IEventSystemHandler
{
    void OnPointerUp(PointerEventData eventData);
}

public class BaseEventData
{
    public BaseEventData(EventSystem eventSystem)
    {
        this.eventSystem = eventSystem;
    }

    /// <summary>May be null.</summary>
    public EventSystem eventSystem { get; }
}

public class PointerEventData : BaseEventData
{
    public PointerEventData(EventSystem eventSystem) : base(eventSystem)
    {
    }
}
