// Stand-in for UnityEngine.AnimatorStateInfo: which state an Animator layer is in and how far through it.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string mName;
        internal float mTime;
        internal float mLength;

        public bool IsName(string name)
        {
            return mName == name;
        }

        public float length
        {
            get { return mLength; }
        }

        public float normalizedTime
        {
            get { return mLength > 0f ? mTime / mLength : 0f; }
        }
    }
}
