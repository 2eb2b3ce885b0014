/*
 * Loads the privilege grants of one table for a tab, and only on ODBC connections. It also hides
 * the definition's hidden columns by clearing their captions. The location feeds both the base
 * tab's trl string and a TableTrl, whose owner and object name drive the privileges query.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Interfaces.ImageList;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Odbc.Scheme.DatabaseList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Trl;


namespace Quest.Toad.Odbc.Scheme.PrivilegesTab
{
	sealed class PrivilegesTabBackgroundData : BasicTabBackgroundData
	{
		private readonly TableTrl _tableTrl;
		public PrivilegesTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback)
			: base(definition, TrlStrings.CreateNewStringTrl(typeof(PrivilegesTabBackgroundData), location, null, null), connection, createtrlCallback)
		{
			_tableTrl = new TableTrl(location, null, null, connection);
		}

		protected override object BackgroundData
		{
			get
			{
				FastTable tableD = null;
				if (Connection is OdbcToadConnection)
				{
					// The shared connection is released in finally, so it is returned even when
					// the privileges call throws.
					NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
					try
					{
						tableD = conn.GetTablePrivileges(_tableTrl.Owner, _tableTrl.Parser.DatabaseObject);
					}
					finally
					{
						Connection.Release(conn);
					}
					foreach (string u in _definition.HiddenColumns)
					{
						if (tableD.Columns.Contains(u))
						{
							tableD.Columns[u].Caption = null;
						}
					}
				}
				// Non-ODBC connections yield null.
				return tableD;
			}
		}
	}
}
