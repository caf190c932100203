using System.IO;

namespace Unicode
{
	/// <summary>
	/// Checks whether a file or stream is UTF-8 encoded.
	/// </summary>
	public interface IUtf8Checker
	{
		bool Check(string fileName);

		bool IsUtf8(Stream stream);
	}
}
