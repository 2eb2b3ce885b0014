/*
 * Fetches the columns of one procedure for a detail tab. The procedure's schema and name are
 * parsed from the tab's location, and the native ODBC connection returns the columns as a
 * FastTable. Any column the definition lists as hidden has its caption set to null before the
 * table is returned.
 */
using System;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	/// <summary>
	/// This class is responsible for returning the columns for a specified procedure.
	/// 
	/// It works in conjunction with the ProcedureColumnsTabImplementation static instance.
	/// </summary>
	internal sealed class ProcedureColumnsBackgroundData : BasicTabBackgroundData
	{
		public ProcedureColumnsBackgroundData(BasicTabDefinition definition, string location, Db.IConnection connection,
			CreateTrlCallback createtrlCallback)
			: base(definition, location, connection, createtrlCallback)
		{
			// Built with an empty name and owner so that its Parser can split the location into
			// the schema and object name used for the fetch.
			_procedure = new ProcedureTrl(location, "", "", connection);
		}

		protected override object BackgroundData
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				Quest.FastData.FastTable table;
				try
				{
					table = connection.GetProcedureColumns(_procedure.Parser.Schema,
					                                       _procedure.Parser.DatabaseObject);
				}
				finally
				{
					Connection.RollbackConnection(connection);
					Connection.Release(connection);
				}

				foreach (string colName in _definition.HiddenColumns)
				{
					if (table.Columns.Contains(colName))
						table.Columns[colName].Caption = null;
				}

				return table;
			}
		}

		private readonly ProcedureTrl _procedure;
	}
}
