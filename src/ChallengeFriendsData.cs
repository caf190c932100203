/*
 * Serializable pair of a player's game info and a social-network user record.
 */
using SelneRa;
using SelneRa.UI;
using UnityEngine;

[System.Serializable]
public class ChallengeFriendsData
{
    public CGPlayerInfo _PlayerInfo;
    public SelneRa.Facebook.User _FBUser;
}
