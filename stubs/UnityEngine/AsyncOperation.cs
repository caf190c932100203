// Stand-in for UnityEngine.AsyncOperation: an operation a coroutine can wait on until isDone.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool mIsDone;

        public bool isDone
        {
            get { return mIsDone; }
        }

        public float progress
        {
            get { return mIsDone ? 1f : 0f; }
        }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            mIsDone = true;
            completed?.Invoke(this);
        }
    }
}
