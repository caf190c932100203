// Stand-in for UnityEngine.GUIUtility: scales the IMGUI's matrix around a pivot.
namespace UnityEngine
{
    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            GUI.matrix = Matrix4x4.Translate(pivotPoint) * Matrix4x4.Scale(new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.Translate(-(Vector3)pivotPoint) * GUI.matrix;
        }
    }
}
