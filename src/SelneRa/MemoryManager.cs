using UnityEngine;

namespace SelneRa
{
    public class MemoryManager : MonoBehaviour
    {
        private float mUnloadWaitTime = 0.0f;
        
        // Use this for initialization
        void Awake ()
        {
            // Fixed name so the object can be found by name; it survives scene loads.
            gameObject.name = "MemoryManager";
            DontDestroyOnLoad(gameObject);
            //disabled until we get warning
            enabled = false;
        }

        public void ReceivedMemoryWarning(string message)
        {
            // The log text reads the cooldown left from the previous warning, so it must run
            // before the cooldown is reset below; while it runs, nothing is unloaded.
            Debug.LogWarning("MemoryManager RECEIVED LOW MEMORY WARNING!" + (mUnloadWaitTime > 0 ? "Cant unload, we recently unloaded" : "Unloading assets"));
            if (mUnloadWaitTime > 0)
            {
                return;
            }
            mUnloadWaitTime = GameDataConfig.GetFloat("MemoryUnloadWaitTime", 10);

            ResourceManager.UnloadUnusedAssets();
            
            //enable Update 
            enabled = true;
        }
        
        /// <summary>
        /// Counts the cooldown down by frame time; once it reaches zero or below, Update switches
        /// itself off until the next warning.
        /// </summary>
        private void Update()
        {
            if (mUnloadWaitTime > 0)
                mUnloadWaitTime -= Time.deltaTime;
            else
                enabled = false;//disable Update
        }

    }
}
