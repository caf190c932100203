// Stand-in for UnityEngine.Events.UnityEvent: listeners called in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            mListeners.Add(call);
        }

        /// <summary>
        /// Removes only the first equal delegate, so one added twice still runs once; Unity removes
        /// every match.
        /// </summary>
        public void RemoveListener(UnityAction call)
        {
            mListeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            mListeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction listener in mListeners.ToArray())
            {
                listener();
            }
        }
    }
}
