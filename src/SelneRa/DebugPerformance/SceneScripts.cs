/*
 * Debug panel listing every MonoBehaviour in the active scene, including those on inactive
 * objects, as one SceneScript row each, so that scripts can be switched off or have their
 * coroutines stopped while checking performance. OnClickRefresh collects the scripts, sorts them
 * by object name, filters them, clears the grid and builds a row for each kept script from the
 * template; OnClickDesableAll and OnClickStopAllCoroutines then act through those rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
    /// <summary>
    /// Script Performance Manipulator for the current scene.
    /// </summary>
    public class SceneScripts : SceneObjects
    {
        public bool _Active;
        public Image _EnableAllBtn;

        private List<MonoBehaviour> mAllScripts = new List<MonoBehaviour>();
        private List<SceneScript> mScripts = new List<SceneScript>();

        /// <summary>
        /// Refreshs the list of scripts in the current scene.
        /// </summary>
        public override void OnClickRefresh()
        {
            // Cleared first so that repeated refreshes do not pile up duplicate entries.
            mAllScripts.Clear();
            GameObject[] rootObjects =
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
            for (int i = 0; i < rootObjects.Length; i++)
            {
                mAllScripts.AddRange(rootObjects[i].GetComponentsInChildren<MonoBehaviour>(true));
            }
            mAllScripts.Sort((MonoBehaviour r1, MonoBehaviour r2) => { return r1.name.CompareTo(r2.name); });

            NGUITools.DestroyChildren(_Grid.transform);
            mScripts = new List<SceneScript>();
            string curScript = null;
            for (int i = 0; i < mAllScripts.Count; i++)
            {
                // Filtering works on the full type name; for example
                // 'SelneRa.DebugPerformance.SceneScript' is skipped by the namespace check, so the
                // panel never lists or disables its own scripts, and any type whose full name
                // starts with 'UI' is dropped as well.
                curScript = mAllScripts[i].GetType().ToString();

                // Skip the below scripts.
                if (curScript.Contains("MemoryManager") || curScript.Contains("UnityEngine.UI") ||
                    curScript.Contains("SelneRa.DebugPerformance.") || curScript.Contains("UnityEngine.EventSystems.") ||
                    curScript.Contains("Console") || curScript.Contains("SelneRa.CGButtonSound") ||
                    curScript.StartsWith("UI") || curScript.Contains("CurvySplineSegment") ||
                    curScript.Contains("Anim3D"))
                {
                    continue;
                }

                Debug.Log(mAllScripts[i].name + " ==> " + mAllScripts[i].GetType());

                SceneScript newObject =
                    Utilities.Instantiate<SceneScript>(_Template.gameObject, mAllScripts[i].name, null);
                mScripts.Add(newObject);

                newObject.gameObject.SetActive(true);
                newObject.transform.SetParent(_Grid.transform, false);
                newObject.Init(mAllScripts[i]);
            }

            Input.ResetInputAxes();
        }

        public void OnClickDesableAll()
        {
            // Flips the shared flag and applies it to every row, so all scripts end up in the same
            // state; with _Active starting false, the first press disables them all and turns the
            // button red.
            _Active = !_Active;
            _EnableAllBtn.color = _Active ? Color.white : Color.red;
            // mScripts is empty until the first refresh.
            for (int i = 0; i < mScripts.Count; i++)
            {
                mScripts[i].OnChangeEnableState(_Active);
            }

            Input.ResetInputAxes();
        }

        public void OnClickStopAllCoroutines()
        {
            for (int i = 0; i < mScripts.Count; i++)
            {
                mScripts[i].OnClickStopAllCoroutines();
            }
            Input.ResetInputAxes();
        }
    }
}
