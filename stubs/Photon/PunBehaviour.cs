// Stand-in for PUN classic's Photon.PunBehaviour: a script that overrides the PUN callbacks it needs. PhotonNetwork
// calls them by name on every active script, a frame after the operation, as a server's answer comes.
namespace Photon
{
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnLeftLobby() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged) { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }
    }
}
