// Stand-in for UnityEngine.Texture2D: a blank texture; pixels are kept so reads return what was written.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color[] mPixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            mPixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            return mPixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            mPixels[y * width + x] = color;
        }

        public void Apply()
        {
        }
    }
}
