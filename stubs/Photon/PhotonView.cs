// Stand-in for PUN classic's PhotonView: a networked object's id and owner; RPC calls a [PunRPC] method of the
// object's scripts by name on the clients the target names (here only this process runs a client).
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    public ViewSynchronization synchronization;
    public int ownerId;
    public int viewID;

    public void TransferOwnership(int newOwnerId)
    {
        ownerId = newOwnerId;
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonPlayer sender = PhotonNetwork.player;
        switch (target)
        {
            case PhotonTargets.All:
                Execute(methodName, sender, parameters);
                break;
            case PhotonTargets.MasterClient:
                if (PhotonNetwork.isMasterClient)
                {
                    Execute(methodName, sender, parameters);
                }
                break;
            case PhotonTargets.AllViaServer:
            case PhotonTargets.AllBufferedViaServer:
                PhotonNetwork.Later(() => Execute(methodName, sender, parameters));
                break;
        }
    }

    /// <summary>Runs the RPC on this client, as sent by the given player.</summary>
    internal void Execute(string methodName, PhotonPlayer sender, object[] parameters)
    {
        if (this == null)
        {
            return;
        }
        foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
        {
            for (System.Type type = script.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetCustomAttribute<PunRPC>() != null);
                if (method != null)
                {
                    object[] args = parameters ?? new object[0];
                    if (method.GetParameters().Length == args.Length + 1)
                    {
                        args = args.Concat(new object[] { new PhotonMessageInfo(sender, this) }).ToArray();
                    }
                    method.Invoke(script, args);
                    return;
                }
            }
        }
        Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute");
    }
}
