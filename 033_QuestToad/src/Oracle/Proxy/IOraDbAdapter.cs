using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy {
	/// <summary>
	/// Provides proxy and decorator support for the <see cref="OracleDataAdapter"/>
	/// </summary>
	public interface IOraDbAdapter : IDbDataAdapter
	{
		/// <summary>
		/// Shows whether the implementation is just a simple proxy or not.
		/// <c>True</c> for proxy.
		/// </summary>
		bool IsProxy { get; }
	}
}
