/*
 * Fetches the columns of one projection for a tab. The projection's schema and name come from
 * parsing the location, and the native connection returns the columns as a FastTable. Any column
 * the definition marks hidden has its caption set to null.
 */
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProjectionList
{
	/// <summary>
	/// This class is responsible for returning the columns for a specified projection.
	/// 
	/// It works in conjunction with the ProjectionColumnsTabImplementation static instance.
	/// </summary>
	internal sealed class ProjectionColumnsTrl : BasicTabBackgroundData
	{
		public ProjectionColumnsTrl(BasicTabDefinition definition, string location, Db.IConnection connection,
									CreateTrlCallback createtrlCallback)
			: base(definition, location + "/COLUMNS", connection, createtrlCallback)
		{
			_projection = new ProjectionTrl(location, "", "", connection);
		}

		protected override object BackgroundData
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				Quest.FastData.FastTable table;
				try
				{
					table = connection.GetProjectionColumns(_projection.Parser.Schema, _projection.Parser.DatabaseObject);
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

		private readonly ProjectionTrl _projection;
	}
}
