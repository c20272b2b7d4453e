/*
 * Holds the program's fixed name and version strings as constants.
 */
namespace SolvaTro {
	/// <summary>
	/// プログラム全体の情報
	/// </summary>
	internal static class General {
		public const string name = "SolvaTro";
		public const string version = "1.0.0";
	}
}
