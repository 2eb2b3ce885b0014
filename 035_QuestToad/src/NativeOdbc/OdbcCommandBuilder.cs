/*
 * Supplies a DbCommandBuilder with the connection's ODBC naming rules, so generated update, insert
 * and delete statements quote identifiers with the driver's quote character and use ?
 * placeholders. The constructor takes the connection from the adapter's select command, and the
 * separator and quote properties read the connection's driver information on every access. Their
 * setters discard any value assigned.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// Summary description for OdbcCommandBuilder.
	/// </summary>
	public sealed class OdbcCommandBuilder : DbCommandBuilder
	{
		/// <summary>
		/// The adapter must have a SelectCommand whose connection is a NativeOdbcConnection, or the
		/// constructor throws.
		/// </summary>
		public OdbcCommandBuilder( DbDataAdapter adapter) : base()
		{
			DataAdapter = adapter;
			_connection = (NativeOdbcConnection)adapter.SelectCommand.Connection;
		}

		public override string CatalogSeparator
		{
			get
			{
				// The driver-reported separator becomes a dot when it is '@' or ':' for the two
				// DBMS names checked below, or when it is null or empty; otherwise it is returned
				// unchanged.
				string sep = _connection.SupportedSQLInformation.CatalogNameSeperator;
				if ( string.Compare( sep, "@", true ) == 0 && 
					(_connection.DBMSInformation.DBMSName.IndexOf( "Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0) )
				{
					return ".";
				}
				else if ( (string.Compare( sep, ":", true ) == 0 &&  
					(_connection.DBMSInformation.DBMSName.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0)) ||
					string.IsNullOrEmpty(sep) )
				{
					return ".";
				}
				else
				{
					return sep;
				}
			}
			set{} 
		}

		public override string QuotePrefix
		{
			get
			{
				return _connection.SupportedSQLInformation.IdentifierQuoteChar;
			}
			set{} 
		}
		
		public override string QuoteSuffix
		{
			get
			{
				return _connection.SupportedSQLInformation.IdentifierQuoteChar;
			}
			set{} 
		}

		public override string SchemaSeparator
		{
			get
			{
				// Also derived from the catalog separator, with the same substitutions as
				// CatalogSeparator.
				string sep = _connection.SupportedSQLInformation.CatalogNameSeperator;
				if ( string.Compare( sep, "@", true ) == 0 && 
					(_connection.DBMSInformation.DBMSName.IndexOf( "Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0) )
				{
					return ".";
				}
				else if ( (string.Compare( sep, ":", true ) == 0 &&  
					(_connection.DBMSInformation.DBMSName.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0)) ||
					string.IsNullOrEmpty(sep) )
				{
					return ".";
				}
				else
				{
					return sep;
				}
			}
			set{} 
		}

		public override string QuoteIdentifier(string unquotedIdentifier)
		{
			// With a blank quote character the name is returned unquoted; otherwise it is wrapped
			// and trimmed, e.g. Orders becomes "Orders" for a double-quote driver.
			if (QuotePrefix.Trim().Length > 0)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(QuotePrefix);
				sb.Append(unquotedIdentifier);
				sb.Append(QuoteSuffix);
				return sb.ToString().Trim();
			}
			return unquotedIdentifier;
		}
		public override string UnquoteIdentifier(string quotedIdentifier)
		{
			if ( quotedIdentifier.StartsWith( QuotePrefix ) && quotedIdentifier.EndsWith( QuoteSuffix ) )
			{
				// TrimStart and TrimEnd remove every repeated quote character at each end, so
				// ""a"" becomes a.
				return quotedIdentifier.TrimStart( QuotePrefix[0] ).TrimEnd( QuoteSuffix[0] );
			}
			else
			{
				return quotedIdentifier;
			}
		}
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
		}
		protected override string GetParameterName(int parameterOrdinal)
		{
			// Ordinal 3 gives p3.
			return "p" + parameterOrdinal.ToString();
		}
		protected override string GetParameterName(string parameterName)
		{
			return parameterName;
		}
		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			//force us to use fast/fat batch inserts like the Oracle provider, which has this set to a ?
			return "?";
		}

		private void OdbcRowUpdatingHandler(object sender, OdbcRowUpdatingEventArgs ruevent)
		{
			RowUpdatingHandler(ruevent);
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if (adapter == base.DataAdapter)
			{
				OdbcDataAdapter odbcAdapter = (OdbcDataAdapter)adapter;
				odbcAdapter.RowUpdating -= new OdbcRowUpdatingEventHandler(this.OdbcRowUpdatingHandler);
			}
			else
			{
				OdbcDataAdapter odbcAdapter = (OdbcDataAdapter)adapter;
				odbcAdapter.RowUpdating += new OdbcRowUpdatingEventHandler(this.OdbcRowUpdatingHandler);
			}
		}

		NativeOdbcConnection _connection;
	}
}
