using System.Collections;
using UnityEngine;

namespace ZalretecHelpers
{
    /// <summary>
    /// A scene object that lasts the whole run, for code that is not a behaviour itself: it runs coroutines and
    /// tells when the application quits.
    /// </summary>
    public class UtBehaviour : MonoBehaviour
    {
        public delegate void OnAppQuitDelegate();

        public static event OnAppQuitDelegate OnAppQuit;

        private static UtBehaviour mInstance;

        private static UtBehaviour pInstance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject("UtBehaviour");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<UtBehaviour>();
                }
                return mInstance;
            }
        }

        public static Coroutine RunCoroutine(IEnumerator inRoutine)
        {
            return pInstance.StartCoroutine(inRoutine);
        }

        void Awake()
        {
            mInstance = this;
        }

        void OnApplicationQuit()
        {
            if (OnAppQuit != null)
            {
                OnAppQuit();
            }
        }
    }
}
