// Stand-in for UnityEngine.WaitForFixedUpdate: resumes a coroutine on the next frame's update.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
