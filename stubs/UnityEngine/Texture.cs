// Stand-in for UnityEngine.Texture: blank art with a size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public TextureWrapMode wrapMode { get; set; }
    }
}
