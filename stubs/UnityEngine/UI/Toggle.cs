// Stand-in for UnityEngine.UI.Toggle: an on/off value that tells its listeners when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Behaviour
    {
        private bool mIsOn = true;

        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return mIsOn; }
            set
            {
                if (mIsOn != value)
                {
                    mIsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
