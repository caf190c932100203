// Stand-in for UnityEngine.Material: keeps the colours, floats and textures set on it by property name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mColors = new Dictionary<string, Color>(source.mColors);
            mFloats = new Dictionary<string, float>(source.mFloats);
            mTextures = new Dictionary<string, Texture>(source.mTextures);
        }

        internal Material() : this((Shader)null)
        {
        }

        internal override Object CloneObject()
        {
            return new Material(this);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color value)
        {
            mColors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            return mColors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        }

        public void SetFloat(string propertyName, float value)
        {
            mFloats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            return mFloats.TryGetValue(propertyName, out float f) ? f : 0f;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            mTextures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return mTextures.TryGetValue(propertyName, out Texture t) ? t : null;
        }
    }
}
