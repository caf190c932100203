using UnityEngine;

namespace SelneRa.SoccerHeroes.UI
{
	/// <summary>
	/// A place on the career map where avatars stand (they are parented to it).
	/// </summary>
	public class MapSlot : MonoBehaviour
	{
	}
}
