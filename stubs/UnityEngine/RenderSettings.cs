// Stand-in for UnityEngine.RenderSettings: scene lighting values.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }
}
