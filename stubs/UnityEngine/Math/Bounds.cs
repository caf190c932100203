// Stand-in for UnityEngine.Bounds (engine math), written for this project's scripts.
namespace UnityEngine
{
    [System.Serializable]
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }

        // Half the size on each axis.
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
    }
}
