// Stand-in for UnityEngine.SceneManagement.Scene: the one scene the host builds.
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.Roots().ToArray();
        }
    }
}
