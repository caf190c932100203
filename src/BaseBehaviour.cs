using UnityEngine;

/// <summary>
/// Common base of the game's behaviours.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
}
