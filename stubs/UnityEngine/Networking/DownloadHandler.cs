// Stand-in for UnityEngine.Networking.DownloadHandler: the body a request received.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] mData = new byte[0];

        public byte[] data
        {
            get { return mData; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(mData); }
        }
    }
}
