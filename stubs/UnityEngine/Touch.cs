// Stand-in for UnityEngine.Touch: one finger on the screen, fed by the host.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
