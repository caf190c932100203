// Stand-in for UnityEngine.Matrix4x4 (engine math): the transform the IMGUI draws through; built on System.Numerics.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        private System.Numerics.Matrix4x4 mValue;

        private Matrix4x4(System.Numerics.Matrix4x4 value)
        {
            mValue = value;
        }

        public static Matrix4x4 identity { get { return new Matrix4x4(System.Numerics.Matrix4x4.Identity); } }

        public static Matrix4x4 Translate(Vector3 v)
        {
            return new Matrix4x4(System.Numerics.Matrix4x4.CreateTranslation(v.x, v.y, v.z));
        }

        public static Matrix4x4 Scale(Vector3 v)
        {
            return new Matrix4x4(System.Numerics.Matrix4x4.CreateScale(v.x, v.y, v.z));
        }

        /// <summary>Unity's order: (a * b) applies b first, then a.</summary>
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4(b.mValue * a.mValue);
        }
    }
}
