// Stand-in for UnityEngine.Animator: stores its parameters and the state it plays; states are blank clips of
// one second, and the state machine behaviours the host attaches hear each change.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> mParameters = new Dictionary<string, object>();
        private readonly List<StateMachineBehaviour> mBehaviours = new List<StateMachineBehaviour>();
        private readonly List<float> mLayerWeights = new List<float> { 1f };
        private AnimatorStateInfo mState;

        public float speed = 1f;

        public int layerCount
        {
            get { return mLayerWeights.Count; }
        }

        public static int StringToHash(string name)
        {
            int hash = 0;
            foreach (char c in name ?? "")
            {
                hash = hash * 31 + c;
            }
            return hash;
        }

        public void SetBool(string name, bool value)
        {
            mParameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return mParameters.TryGetValue(name, out object v) && v is bool b && b;
        }

        public void SetFloat(string name, float value)
        {
            mParameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return mParameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        }

        public void SetInteger(string name, int value)
        {
            mParameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return mParameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        }

        /// <summary>
        /// Stays true until overwritten, since nothing here consumes it; Unity resets a trigger
        /// once a transition uses it.
        /// </summary>
        public void SetTrigger(string name)
        {
            mParameters[name] = true;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (layerIndex < mLayerWeights.Count)
            {
                mLayerWeights[layerIndex] = weight;
            }
        }

        /// <summary>
        /// Switches state and calls the exit and enter callbacks within this call; Unity applies
        /// Play on its next update.
        /// </summary>
        public void Play(string stateName)
        {
            foreach (StateMachineBehaviour b in mBehaviours.ToArray())
            {
                if (mState.mName != null)
                {
                    b.OnStateExit(this, mState, 0);
                }
            }
            mState = new AnimatorStateInfo { mName = stateName, mLength = 1f };
            foreach (StateMachineBehaviour b in mBehaviours.ToArray())
            {
                b.OnStateEnter(this, mState, 0);
            }
        }

        /// <summary>
        /// Ignores layerIndex and gives the one shared state, unlike Unity, where each layer has
        /// its own.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return mState;
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            return mBehaviours.OfType<T>().FirstOrDefault();
        }

        /// <summary>Host setup, as the controller asset would: a state machine behaviour on the states.</summary>
        public void AddBehaviour(StateMachineBehaviour behaviour)
        {
            mBehaviours.Add(behaviour);
        }

        /// <summary>Advances the state, tells its behaviours, then lets the object's scripts move it (OnAnimatorMove).</summary>
        internal void Tick(float dt)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            if (mState.mName != null)
            {
                mState.mTime += dt * speed;
                foreach (StateMachineBehaviour b in mBehaviours.ToArray())
                {
                    b.OnStateUpdate(this, mState, 0);
                }
            }
            SendMessage("OnAnimatorMove", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
