// Stand-in for UnityEngine.WaitWhile: waits while the predicate is true.
using System;

namespace UnityEngine
{
    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;

        public WaitWhile(Func<bool> predicate)
        {
            mPredicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return mPredicate(); }
        }
    }
}
