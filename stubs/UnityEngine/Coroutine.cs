// Stand-in for UnityEngine.Coroutine: a running coroutine, stepped by the host loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoot;
        internal readonly string mMethodName;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWaitingOn;
        internal float mResumeAt;
        internal int mYieldFrame;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            mOwner = owner;
            mRoot = routine;
            mMethodName = methodName;
            mStack.Push(routine);
        }
    }
}
