// Stand-in for UnityEngine.EventSystems.BaseEventData: the event a uGUI handler receives.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
