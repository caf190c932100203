/*
 * Debug panel that lists every renderer in the active scene, including those on inactive objects,
 * as one SceneRenderer row each, and lets the user switch all listed renderers on or off or toggle
 * their shadow settings together. OnClickRefresh rebuilds the list: it gathers renderers from all
 * root objects, sorts them by name, clears the grid, then builds a row from the template for each
 * renderer the three type toggles allow. The bulk methods act only on the rows built by the last
 * refresh, and after changing each renderer they ask its row to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
    public class SceneRenderers : SceneObjects
    {
        /// <summary>
        /// Type filters read at refresh time: when a toggle is off, skinned mesh renderers,
        /// particle and trail renderers, or mesh renderers respectively are left out of the list.
        /// </summary>
        public Toggle _SMRToggle;
        public Toggle _PSRToggle;
        public Toggle _MRToggle;

        /// <summary>
        /// Shared states that the bulk toggles flip and then push to every listed renderer, so each
        /// press gives all rows the same value whatever their individual states were.
        /// </summary>
        public bool _Active;
        public bool _ReceiveSahdows;
        public UnityEngine.Rendering.ShadowCastingMode _ShadowCasting;

        private List<Renderer> mAllRenderers = new List<Renderer>();
        private List<SceneRenderer> mRendererObjects;

        private void Awake()
        {
            _SMRToggle.onValueChanged.AddListener(OnValueChange);
            _PSRToggle.onValueChanged.AddListener(OnValueChange);
            _MRToggle.onValueChanged.AddListener(OnValueChange);
        }

        /// <summary>
        /// Changing a filter only clears input; the list is not rebuilt until the next refresh.
        /// </summary>
        void OnValueChange(bool value)
        {
            Input.ResetInputAxes();
        }

        public override void OnClickRefresh()
        {
            mAllRenderers.Clear();
            GameObject[] rootObjects =
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
            for (int i = 0; i < rootObjects.Length; i++)
            {
                mAllRenderers.AddRange(rootObjects[i].GetComponentsInChildren<Renderer>(true));
            }
            // Sorted by GameObject name, so rows appear alphabetically.
            mAllRenderers.Sort((Renderer r1, Renderer r2) => { return r1.name.CompareTo(r2.name); });

            NGUITools.DestroyChildren(_Grid.transform);
            mRendererObjects = new List<SceneRenderer>();
            string rendererType = null;
            for (int i = 0; i < mAllRenderers.Count; i++)
            {
                // Matching uses the end of the full type name, so
                // 'UnityEngine.SkinnedMeshRenderer' is caught by the skinned filter but not the
                // mesh filter, because it does not end with '.MeshRenderer'.
                rendererType = mAllRenderers[i].GetType().ToString();

                if (!_SMRToggle.isOn && rendererType.EndsWith(".SkinnedMeshRenderer"))
                {
                    continue;
                }
                if (!_PSRToggle.isOn && (rendererType.EndsWith(".ParticleSystemRenderer") ||
                    rendererType.EndsWith(".TrailRenderer")))
                {
                    continue;
                }
                if (!_MRToggle.isOn && rendererType.EndsWith(".MeshRenderer"))
                {
                    continue;
                }

                Debug.Log(mAllRenderers[i].gameObject.GetObjectPath() + " " + rendererType);
                if (mAllRenderers[i].name == "Art_UI1" || mAllRenderers[i].name == "Splashie")
                {
                    continue;
                }

                SceneRenderer newObject =
                    Utilities.Instantiate<SceneRenderer>(_Template.gameObject, mAllRenderers[i].name, null);
                mRendererObjects.Add(newObject);

                newObject.gameObject.SetActive(true);
                newObject.transform.SetParent(_Grid.transform, false);
                newObject.Init(mAllRenderers[i]);
            }

            Input.ResetInputAxes();
        }

        public void OnChangeStateAll()
        {
            // With _Active starting false, the first call activates every listed renderer's
            // GameObject.
            _Active = !_Active;
            for (int i = 0; i < mRendererObjects.Count; i++)
            {
                mRendererObjects[i]._Renderer.gameObject.SetActive(_Active);
                mRendererObjects[i].OnPropertyUpdated();
            }

            Input.ResetInputAxes();
        }

        public void OnChangeReceiveShadowsAll()
        {
            _ReceiveSahdows = !_ReceiveSahdows;
            for (int i = 0; i < mRendererObjects.Count; i++)
            {
                mRendererObjects[i]._Renderer.receiveShadows = _ReceiveSahdows;
                mRendererObjects[i].OnPropertyUpdated();
            }
        }

        public void OnChangeCastShadowsAll()
        {
            // Any mode other than On, such as TwoSided or ShadowsOnly, switches to On; only On
            // switches to Off.
            if (_ShadowCasting == UnityEngine.Rendering.ShadowCastingMode.On)
            {
                _ShadowCasting = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            else
            {
                _ShadowCasting = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            for (int i = 0; i < mRendererObjects.Count; i++)
            {
                mRendererObjects[i]._Renderer.shadowCastingMode = _ShadowCasting;
                mRendererObjects[i].OnPropertyUpdated();
            }
        }
    }
}
