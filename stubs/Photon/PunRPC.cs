// Stand-in for PUN classic's PunRPC attribute: marks a method that PhotonView.RPC may call by name.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
