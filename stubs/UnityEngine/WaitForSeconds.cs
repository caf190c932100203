// Stand-in for UnityEngine.WaitForSeconds: resumes a coroutine after scaled game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }
}
