/*
 * Turns any IDbConnection into an IOraConnection: existing wrappers pass through unchanged, the
 * two Devart connection types get a new wrapper, and any other type either throws or yields null,
 * according to the flag.
 */
using System;
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	public static class OraConnectionExtensions
	{
		public static IOraConnection ToOraConnection(this IDbConnection connection, bool returnNullOnFail=false)
		{
			if (connection == null)
			{
				return null;
			}

			switch (connection)
			{
				case IOraConnection orach:
					return orach;

				case OracleConnection oc:
					return new OraOracleConnection(oc);

				case OracleProxyConnection opc:
					return new OraOracleProxyConnection(opc);

				// Reached only for unsupported types; a null connection has already returned null
				// above, whatever the flag.
				case var _ when returnNullOnFail:
					return null;

				default:
					throw new InvalidCastException($"Invalid cast {connection.GetType()} to IOraConnection");
			}
		}
	}
}
