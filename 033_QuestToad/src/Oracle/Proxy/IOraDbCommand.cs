using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Provides proxy and decorator support for the <see cref="OracleCommand"/>
	/// </summary>
	public interface IOraDbCommand : IDbCommand
	{
		/// <summary>
		/// Returns a Parameters object with all of the parameters created by a previous Prepare call.
		/// </summary>
		IOraDataParameterCollection Parameters { get; }

		/// <summary>
		/// Until commandText is executed, multiple parameter sets can be added to parameters. ExecuteArray allows to execute the commandText multiple times, with parameters of each set:
		/// </summary>
		int ExecuteArray(int rows);

		
		/// <summary>
		///  When it is <c>true</c>, checks parameters values after binding them to the underlying <see cref="OracleCommand"/> object. Usually this value should be set to <c>false</c>.
		/// </summary>
		bool ParameterCheck
		{ get; set; }
		
		
		/// <summary>
		/// 	After <see cref="IOraDbCommand"/> execution, it is only available control over schema, nested tables and LOB:
		/// </summary>
		/// <remarks>Note : There is no need to expose FetchSize setter since the value is cloned in and out of ExecuteReader.  So, dynamic setter value is not used</remarks>
		int FetchSize
		{ get; set; }
		
		
	}
}
