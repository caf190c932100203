// Stand-in for UnityEngine.UI.LayoutGroup: the parent that lays out uGUI rows; layout is not computed.
namespace UnityEngine.UI
{
    public class LayoutGroup : Behaviour
    {
    }
}
