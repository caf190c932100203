// Stand-in for UnityEngine.Renderer: holds its materials; like Unity, reading material/materials gives this
// renderer its own copies the first time, while sharedMaterial(s) are the assets themselves.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] mSharedMaterials = { new Material() };
        private bool mOwnCopies;
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public bool receiveShadows { get; set; } = true;

        public int lightmapIndex { get; set; } = -1;

        public Vector4 lightmapScaleOffset { get; set; }

        public bool isVisible
        {
            // Only enabled and active count here; Unity also needs some camera to see the
            // renderer.
            get { return mEnabled && gameObject.activeInHierarchy; }
        }

        public Bounds bounds
        {
            // A box from the transform's position and scale, ignoring the mesh and rotation; Unity
            // uses the rendered mesh.
            get { return new Bounds { center = transform.position, extents = transform.lossyScale * 0.5f }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mSharedMaterials.Clone(); }
            set { mSharedMaterials = (Material[])value.Clone(); mOwnCopies = false; }
        }

        public Material sharedMaterial
        {
            get { return mSharedMaterials.Length > 0 ? mSharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (!mOwnCopies)
                {
                    for (int i = 0; i < mSharedMaterials.Length; i++)
                    {
                        mSharedMaterials[i] = mSharedMaterials[i] == null ? null : new Material(mSharedMaterials[i]);
                    }
                    mOwnCopies = true;
                }
                return (Material[])mSharedMaterials.Clone();
            }
            set { mSharedMaterials = (Material[])value.Clone(); mOwnCopies = true; }
        }

        public Material material
        {
            get
            {
                Material[] own = materials;
                return own.Length > 0 ? own[0] : null;
            }
            set { materials = new[] { value }; }
        }
    }
}
