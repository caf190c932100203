// Stand-in for PUN classic's Photon.MonoBehaviour: a script with the PhotonView of its object.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}
