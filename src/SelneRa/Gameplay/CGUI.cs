using UnityEngine;

namespace SelneRa.Gameplay
{
	/// <summary>
	/// Base of the gameplay screens' interfaces.
	/// </summary>
	public class CGUI : MonoBehaviour
	{
	}
}
