/*
 * Lists the columns of one view whose data type is a user-defined type, with owner and view name
 * read from the location. Init registers the query with a DBA or ALL dictionary prefix. CreateTrl
 * turns each row into a read-only column node under a TABLE location.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class ViewNestedTablesColumnsTrl : SqlTrl
	{
		public ViewNestedTablesColumnsTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			TrlParser parser = new TrlParser(uri);

			this.Sql = listColumnsOfNestedTables;
			this.Name = Global.GetString("Columns");
			this.Description = Global.GetString("{0} {1}", parser.Type, this.Name);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		private static readonly Sql listColumnsOfNestedTables = new Sql(typeof(Quest.Toad.Oracle.Trl.Views.ViewNestedTablesColumnsTrl), "listColumnsOfNestedTables", "Show columns of nested tables in view");

		/// <summary>
		/// The EXISTS check keeps only columns whose data_type and data_type_owner match a row in
		/// the types view. The result columns are owner, table_name, column_name and data_type,
		/// sorted by owner.
		/// </summary>
		private static string columns =
				@"Select c.owner, c.table_name, c.column_name, c.data_type from {0}_TAB_COLUMNS c
where c.owner = :f1 
AND c.table_name = :f2
and c.data_type_owner is not null
and c.data_type is not null
and exists 
(select /*+ ALL_ROWS */ 'x' from {0}_TYPES t 
where t.type_name = c.data_type
and t.owner = c.data_type_owner) 
order by 1";



		public static void Init()
		{
			listColumnsOfNestedTables.Add(string.Format(columns, "DBA"), "Oracle", "8.1", "DBA");
			listColumnsOfNestedTables.Add(string.Format(columns, "ALL"), "Oracle", "8.1", "NONDBA");
		}
		protected override ITrl CreateTrl(Quest.FastData.FastRow row)
		{
			// The location is rebuilt with type TABLE, and with schema and object taken from the
			// row's first two columns.
			TrlParser p = new TrlParser(this.Location);
			p.Type = "TABLE";
			p.Schema = row[0].ToString();
			p.DatabaseObject = row[1].ToString();
			string dataType = row[2].ToString();
			string columnName = row[3].ToString();
			bool readOnly = true;
			return new ColumnTrl(p.Trl + "/" + TrlParser.Encode(dataType), null, columnName, readOnly, this.Connection, dataType, null);

		}
		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}

	}
}
