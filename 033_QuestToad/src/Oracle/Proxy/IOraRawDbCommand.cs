using System.Data;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Allows to force the extraction of the real command that could be wrapped by the IOraDbCommand
	/// </summary>
	interface IOraRawDbCommand
	{
		/// <summary>
		/// Returns the raw command
		/// </summary>
		IDbCommand Command { get; }
	}
}
