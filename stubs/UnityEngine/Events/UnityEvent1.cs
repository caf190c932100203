// Stand-in for UnityEngine.Events.UnityEvent<T0>: listeners called in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            mListeners.Add(call);
        }

        /// <summary>
        /// Removes only the first equal delegate, so one added twice still runs once; Unity removes
        /// every match.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            mListeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            mListeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in mListeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
