/*
 * Three wheel sector display states, with Regular as the default value 0.
 */
namespace SelneRa.UI.Spinner
{
	public enum WheelSectorState
	{
		Regular = 0,
		Highlight = 1,
		Disabled = 2,
	}
}
