/*
 * Builds index tabs for a table and for a single index. CreateTrlWithoutPK lists a table's indexes
 * through InitSql.ListIndexesWithouPKForTable, and its QueryDone handler groups rows by INDEX_NAME
 * into one Columns value. CreateColumnsTrl lists one index's columns and only sets captions. Both
 * handlers share RenameColumns, and the table grid uses CreateIndexTrl to open an IndexTrl from a
 * selected row.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Util.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
	public static class IndexTab
	{
		private static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl, CreateIndexTrl);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		/// <summary>
		/// Each null cell falls back to an empty string. Unlike the foreign-key tab, the schema
		/// comes from the row's SCHEMA_NAME rather than the parent's parser. TableName and
		/// TableOwner travel to IndexTrl inside IndexData.
		/// </summary>
		public static ITrl CreateIndexTrl(ITrl parent, FastRow row)
		{
			string schemaName = string.Empty;
			string indexName = string.Empty;
			string tableName = string.Empty;
			string tableOwner = string.Empty;
			if (row["SCHEMA_NAME"] != null)
			{
				schemaName = row["SCHEMA_NAME"].ToString();
			}
			if (row["INDEX_NAME"] != null)
			{
				indexName = row["INDEX_NAME"].ToString();
			}
			if (row["TABLE_NAME"] != null)
			{
				tableName = row["TABLE_NAME"].ToString();
			}
			if (row["TABLE_OWNER"] != null)
			{
				tableOwner = row["TABLE_OWNER"].ToString();
			}
			IndexData data = new IndexData
			{
				TableName = tableName,
				TableOwner = tableOwner
			};
			ITrl result = new IndexTrl(schemaName, indexName, data, parent.Connection);
			return result;
		}

		/// <summary>
		/// The grid built by CreateControl opens IndexTrl nodes from its rows through
		/// CreateIndexTrl.
		/// </summary>
		public static ITrl CreateTrlWithoutPK(Table.TableTrl tableTrl, IConnection conn)
		{
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(tableTrl.Location + "/INDEXES", conn, CreateControl);
			sAPHanaShowTrl.Name = Global.GetString("Indexes");
			sAPHanaShowTrl.Sql = InitSql.ListIndexesWithouPKForTable;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				tableTrl.Parser.Schema,
				tableTrl.Name
			};
			sAPHanaShowTrl.QueryDone += trlWithoutPKGrouped_QueryDone;
			return sAPHanaShowTrl;
		}

		public static ITrl CreateColumnsTrl(IndexTrl trl)
		{
			IConnection connection = trl.Connection;
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(trl.Location + "/INDEXCOLUMNS", connection, CreateColumnsShowControl);
			sAPHanaShowTrl.Name = Global.GetString("Columns");
			sAPHanaShowTrl.Sql = IndexTrl.SqlListIndexColumns;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				trl.Parser.Schema,
				trl.Name
			};
			// This tab gets only captions; no grouping is applied to a single index's column list.
			sAPHanaShowTrl.QueryDone += trlWithoutPK_QueryDone;
			return sAPHanaShowTrl;
		}

		public static Control CreateColumnsShowControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		/// <summary>
		/// One shared caption list for both result shapes. It includes fields from the grouped
		/// index list, such as COLUMNS, and from the per-column list, such as POSITION.
		/// </summary>
		private static void RenameColumns(FastTable table)
		{
			FastUtil.RenameCaption(table, "SCHEMA_NAME", Global.GetString("Schema Name"));
			FastUtil.RenameCaption(table, "INDEX_NAME", Global.GetString("Index Name"));
			FastUtil.RenameCaption(table, "INDEX_TYPE", Global.GetString("Index Type"));
			FastUtil.RenameCaption(table, "TABLE_NAME", Global.GetString("Table Name"));
			FastUtil.RenameCaption(table, "TABLE_OWNER", Global.GetString("Table Owner"));
			FastUtil.RenameCaption(table, "COLUMN_NAME", Global.GetString("Column Name"));
			FastUtil.RenameCaption(table, "CONSTRAINT", Global.GetString("Constraint"));
			FastUtil.RenameCaption(table, "POSITION", Global.GetString("Position"));
			FastUtil.RenameCaption(table, "ASCENDING_ORDER", Global.GetString("Ascending Order"));
			FastUtil.RenameCaption(table, "COLUMNS", Global.GetString("Columns"));
		}

		private static void trlWithoutPKGrouped_QueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl trl = (BaseSqlTrl)sender;
			// Each row's piece is the quoted column name, a space, then ASCENDING_ORDER as
			// string.Format renders it. For example, if GetQuotedObjectName returns "ID" and
			// ASCENDING_ORDER holds TRUE, the piece is "ID" TRUE. The cast to SAPHanaScheme throws
			// InvalidCastException on any other scheme.
			TabsUtil.GroupTable(trl.FastTable, "INDEX_NAME", "Columns", (FastRow row) => string.Format("{0} {1}", ((SAPHanaScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection, row["COLUMN_NAME"].ToString()), row["ASCENDING_ORDER"]));
			RenameColumns(trl.FastTable);
			// These two source fields are hidden after grouping because the Columns value is built
			// from them.
			FastUtil.HideColumn(trl.FastTable, "COLUMN_NAME");
			FastUtil.HideColumn(trl.FastTable, "ASCENDING_ORDER");
		}

		/// <summary>
		/// Handler for the single-index column list, so COLUMN_NAME and ASCENDING_ORDER stay
		/// visible on each row.
		/// </summary>
		private static void trlWithoutPK_QueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl baseSqlTrl = (BaseSqlTrl)sender;
			RenameColumns(baseSqlTrl.FastTable);
		}
	}
}
