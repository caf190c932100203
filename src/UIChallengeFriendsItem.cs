using UnityEngine;

/// <summary>
/// Base of the rows of the friend-requests list (a request received, a request accepted).
/// </summary>
public class UIChallengeFriendsItem : MonoBehaviour
{
}
