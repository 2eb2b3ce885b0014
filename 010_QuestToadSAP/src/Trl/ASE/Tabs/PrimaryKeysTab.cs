/*
 * Builds the Primary Keys tab for an ASE table. Both factories run ListPrimaryKeys with the table
 * name and Parser.Extra[0], and show a grid whose rows open ConstraintTrl objects named by
 * index_name. The grouped variant also hooks trl_QueryDone. That handler passes the result to
 * TabsUtil.GroupTable, grouped on index_name with column_name values quoted, and then gives the
 * raw columns readable captions.
 */
using System;
using System.Resources;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.ConnectionDialogs;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Parse;
using Quest.Toad.PgSqlSyntax;
using Quest.Toad.SqlSyntax;
using Quest.Toad.Log;
using Quest.Toad.Grid;
using Quest.Toad.Highlight;
using Quest.Toad.Parse.Page;
using Quest.FastData;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	public static class PrimaryKeysTab
	{
		static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			Quest.Toad.Dov.BaseGridViewControl ctl = Quest.Toad.Dov.BaseGridViewControl.CheckControl(trl, oldControl, CreateConstraintTrl);
			ctl.Trl = trl;
			return ctl;
		}

		static ITrl CreateConstraintTrl(ITrl parent, FastRow row)
		{
			string schema = parent.Parser.Schema;
			// A null index_name gives an empty constraint name instead of a null-reference
			// failure.
			string indexName = (row["index_name"] != null) ? row["index_name"].ToString() : string.Empty;
			// The table name comes from the parent's parser, not from the row.
			string tableName = parent.Parser.DatabaseObject;

			return new Constraints.ConstraintTrl(schema, indexName, tableName, parent.Connection);
		}

		public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
		{
			SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/PRIMARYKEYS", conn, CreateControl);
			trl.Name = Global.GetString("Primary Keys");

			trl.Sql = SQL.InitSql.ListPrimaryKeys;
			// Extra[0] follows the table name, and Extra needs at least one element.
			trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };

			return trl;
		}

		public static ITrl CreateTrlGrouped(TableTrl tableTrl, IConnection conn)
		{
			// The PRIMARYKEYSGROUP suffix gives the grouped trl a location separate from the
			// ungrouped one at PRIMARYKEYS.
			var trl = new SybaseShowTrl(tableTrl.Location + "/PRIMARYKEYSGROUP", conn, CreateControl);
			trl.QueryDone += trl_QueryDone;
			trl.Name = Global.GetString("Primary Keys");

			trl.Sql = SQL.InitSql.ListPrimaryKeys;
			trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };

			return trl;
		}

		private static void trl_QueryDone(object sender, EventArgs e)
		{
			var trl = (ShowTrl)sender;
			// index_name is the grouping column and column_name the value column; each column name
			// is quoted through the connection's scheme, and the cast requires that scheme to be a
			// SybaseScheme.
			TabsUtil.GroupTable(trl.FastTable, "index_name", "column_name", row => ((SybaseScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection, row["column_name"].ToString()));

			// Captions are renamed only after grouping, once the final column set exists.
			FastUtil.RenameCaption(trl.FastTable, "index_name", Global.GetString("Name"));
			FastUtil.RenameCaption(trl.FastTable, "column_name", Global.GetString("Columns"));
			FastUtil.RenameCaption(trl.FastTable, "unique_index", Global.GetString("Unique"));
			FastUtil.RenameCaption(trl.FastTable, "clustered_index", Global.GetString("Clustered"));
			FastUtil.RenameCaption(trl.FastTable, "on_primary_key", Global.GetString("Primary Key"));
			FastUtil.RenameCaption(trl.FastTable, "suspect_index", Global.GetString("Suspect"));
			FastUtil.RenameCaption(trl.FastTable, "includes_identity", Global.GetString("Index includes identity"));
			FastUtil.RenameCaption(trl.FastTable, "name_not_specified", Global.GetString("Name not specified"));
			FastUtil.RenameCaption(trl.FastTable, "create_date", Global.GetString("Create date"));
		}
	}
}
