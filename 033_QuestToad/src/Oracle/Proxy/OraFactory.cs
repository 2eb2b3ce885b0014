/*
 * Picks the plain or proxy wrapper for connections, adapters, parameters and command builders,
 * from a bool flag or from the adapter's IsProxy.
 */
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	public static class OraFactory
	{
		public static OraConnection CreateConnection(OracleConnection conn,
			System.EventHandler<OracleInfoMessageEventArgs> infoMessageHandler)
		{
			var res = new OraOracleConnection(conn);
			// The info-message handler is optional and is attached to the wrapper's event, not to
			// the raw connection.
			if (infoMessageHandler != null)
			{
				res.InfoMessage += infoMessageHandler; 
			}
			return res;
		}

		public static OraConnection CreateConnection(OracleProxyConnection conn)
		{
			return new OraOracleProxyConnection(conn);
		}

		public static IOraDbAdapter CreateAdapter(bool useProxy)
		{
			if (useProxy)
			{
				return new OraDbAdapter<OracleProxyAdapter>(true);
			}
			return new OraDbAdapter<OracleDataAdapter>(false);
		}

		public static IOraDataParameter CreateParameter(bool isProxy)
		{
			return CreateParameter(isProxy, isProxy 
				? (System.Data.IDbDataParameter) new OracleProxyParameter()
				: new OracleParameter());
		}

		internal static IOraDataParameter CreateParameter(bool isProxy, System.Data.IDbDataParameter parameter)
		{
			// The flag must match the parameter's actual type, or the cast throws; OraCommand
			// passes its connection's IsProxy so that the two agree.
			return isProxy 
				? new OracleProxyOraDataParameter((OracleProxyParameter)parameter)
				: new OracleOraDataParameter((OracleParameter)parameter);
		}

		public static IOraCommandBuilder CreateCommandBuilder(IOraDbAdapter adapter)
		{
			// Each builder then casts the adapter to its matching OraDbAdapter type.
			return adapter.IsProxy 
				? (IOraCommandBuilder)new OraOracleProxyCommandBuilder(adapter)
				: new OraOracleCommandBuilder(adapter);
		}
	}
}
