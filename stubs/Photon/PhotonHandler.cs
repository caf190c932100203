// Stand-in for PUN classic's PhotonHandler ("PhotonMono"): the object whose Update delivers what the in-process
// server answers, from the next frame on.
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
    void Update()
    {
        PhotonNetwork.Dispatch();
    }
}
