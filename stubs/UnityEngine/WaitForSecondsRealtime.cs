// Stand-in for UnityEngine.WaitForSecondsRealtime: resumes a coroutine after unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float mUntil;

        public WaitForSecondsRealtime(float time)
        {
            mUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < mUntil; }
        }
    }
}
