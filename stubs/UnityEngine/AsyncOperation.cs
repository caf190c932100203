// Stand-in for UnityEngine.AsyncOperation: an operation a coroutine can wait on until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool mIsDone;

        public bool isDone
        {
            get { return mIsDone; }
        }

        internal void Complete()
        {
            mIsDone = true;
        }
    }
}
