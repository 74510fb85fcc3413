// Stand-in for UnityEngine.EventSystems.EventTriggerType.
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerUp = 3
    }
}
