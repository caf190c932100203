// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled (OnEnable/OnDisable).
using UnityEngine.Host;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (value == mEnabled)
                {
                    return;
                }
                mEnabled = value;
                if (mAwoken && mGameObject != null && mGameObject.activeInHierarchy)
                {
                    Messenger.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return mEnabled && mGameObject != null && mGameObject.activeInHierarchy; }
        }
    }
}
