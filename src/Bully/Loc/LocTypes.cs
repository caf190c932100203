/*
 * Declares the contract for a localizable object, which localizes itself and reports
 * LocHelperEntry data, and lists the kinds of string source.
 */
namespace Bully.Loc
{
	public interface ILocalizedObject
	{
		void Localize();
		System.Collections.Generic.List<LocHelperEntry> GetLocData();
	}

	[System.Serializable]
	public enum SourceKind
	{
		Scene = 0,
		CodeStringLiteral = 1,
		CodeEnum = 2,
		Object = 3,
		Manual = 4,
	}
}
