// Stand-in for UnityEngine.TextAsset: a text or binary file loaded through Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] mBytes;

        public TextAsset(string text)
        {
            mBytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            mBytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(mBytes).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return mBytes; }
        }
    }
}
