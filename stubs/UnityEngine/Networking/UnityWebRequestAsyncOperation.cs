// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation: done when its request has its answer.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }
}
