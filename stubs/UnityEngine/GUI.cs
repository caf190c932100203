// Stand-in for UnityEngine.GUI (the immediate-mode debug GUI): the matrix controls are drawn through and whether they
// take input; the host keeps what a pass draws (UnityEngine.Host.Gui).
namespace UnityEngine
{
    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static bool enabled { get; set; } = true;
    }
}
