namespace Bully.Loc
{
	/// <summary>
	/// One string a localized object hands to the localisation tool (ILocalizedObject.GetLocData).
	/// </summary>
	public class LocHelperEntry
	{
	}
}
