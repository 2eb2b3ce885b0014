/*
 * Builds the foreign-key tabs shown for tables and for single constraints. Each Create...Trl
 * method makes a SAPHanaShowTrl with its own location suffix, a query from ForeignKeyListTrl and
 * that query's parameters. They all share CreateControl, whose grid uses CreateForeignKeyTrl to
 * turn a selected row into a ForeignKeyTrl. Only the grouped variant subscribes
 * trlReferenceTo_QueryDone, which passes the rows to TabsUtil.GroupTable keyed on CONSTRAINT_NAME,
 * sets captions and hides the per-column fields.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey;
using Quest.Toad.SAPHana.Util.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
	public static class ForeignKeysTab
	{
		private static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl, CreateForeignKeyTrl);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		/// <summary>
		/// Reads three cells from the selected row; a null cell leaves its value as an empty string
		/// instead of failing on ToString.
		/// </summary>
		private static ITrl CreateForeignKeyTrl(ITrl parent, FastRow row)
		{
			string constraintName = string.Empty;
			string tableName = string.Empty;
			string schemaName = string.Empty;
			if (row["CONSTRAINT_NAME"] != null)
			{
				constraintName = row["CONSTRAINT_NAME"].ToString();
			}
			if (row["TABLE_NAME"] != null)
			{
				tableName = row["TABLE_NAME"].ToString();
			}
			if (row["SCHEMA_NAME"] != null)
			{
				schemaName = row["SCHEMA_NAME"].ToString();
			}
			// The first argument is the parent node's parser schema, while the row's SCHEMA_NAME
			// is passed separately; the connection is inherited from the parent.
			ForeignKeyTrl result = new ForeignKeyTrl(parent.Parser.Schema, constraintName, schemaName, tableName, null, parent.Connection);
			return result;
		}

		public static ITrl CreateReferenceToTrl(Table.TableTrl tableTrl, IConnection conn)
		{
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(tableTrl.Location + "/FOREIGNKEYSTO", conn, CreateControl);
			sAPHanaShowTrl.Name = Global.GetString("Foreign Keys");
			sAPHanaShowTrl.Sql = ForeignKeyListTrl.ListReferenceToForeignKeys;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				tableTrl.Parser.Schema,
				tableTrl.Name
			};
			return sAPHanaShowTrl;
		}

		/// <summary>
		/// Uses the same SQL and parameters as CreateReferenceToTrl. Only the location suffix and
		/// the QueryDone handler differ, so the grouped layout appears only on this tab.
		/// </summary>
		public static ITrl CreateReferenceToTrlGrouped(Table.TableTrl tableTrl, IConnection conn)
		{
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(tableTrl.Location + "/FOREIGNKEYSTOGROUP", conn, CreateControl);
			sAPHanaShowTrl.Name = Global.GetString("Foreign Keys");
			sAPHanaShowTrl.Sql = ForeignKeyListTrl.ListReferenceToForeignKeys;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				tableTrl.Parser.Schema,
				tableTrl.Name
			};
			sAPHanaShowTrl.QueryDone += trlReferenceTo_QueryDone;
			return sAPHanaShowTrl;
		}

		/// <summary>
		/// Lists keys through ListReferenceFromForeignKeys with the table's schema and name; this
		/// method adds no QueryDone handler.
		/// </summary>
		public static ITrl CreateReferenceFromTrl(Table.TableTrl tableTrl, IConnection conn)
		{
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(tableTrl.Location + "/FOREIGNKEYSFROM", conn, CreateControl);
			sAPHanaShowTrl.Name = Global.GetString("Foreign Keys");
			sAPHanaShowTrl.Sql = ForeignKeyListTrl.ListReferenceFromForeignKeys;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				tableTrl.Parser.Schema,
				tableTrl.Name
			};
			return sAPHanaShowTrl;
		}

		/// <summary>
		/// Scoped to one constraint: ListForeignKey receives a single parameter, the foreign key's
		/// name, and no schema value.
		/// </summary>
		public static ITrl CreateTrl(ForeignKeyTrl fkTrl, IConnection conn)
		{
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(fkTrl.Location + "/FOREIGNKEYS", conn, CreateControl);
			sAPHanaShowTrl.Name = Global.GetString("Foreign Keys");
			sAPHanaShowTrl.Sql = ForeignKeyListTrl.ListForeignKey;
			sAPHanaShowTrl.Parameters = new object[1]
			{
				fkTrl.Name
			};
			return sAPHanaShowTrl;
		}

		/// <summary>
		/// Inside the selectors, Connection.Scheme is cast to SAPHanaScheme, which throws
		/// InvalidCastException if the connection uses any other scheme.
		/// </summary>
		private static void trlReferenceTo_QueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl trl = (BaseSqlTrl)sender;
			// The arguments are the key column CONSTRAINT_NAME, two new column names and one
			// selector per new column, in the same order. The first selector quotes COLUMN_NAME
			// and the second REFERENCED_COLUMN_NAME, each through GetQuotedObjectName.
			TabsUtil.GroupTable(trl.FastTable, "CONSTRAINT_NAME", new string[2] { "SOURCE_COLUMNS", "TARGET_COLUMNS" }, (FastRow row) => ((SAPHanaScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection, row["COLUMN_NAME"].ToString()), (FastRow row) => ((SAPHanaScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection, row["REFERENCED_COLUMN_NAME"].ToString()));
			// Captions are set after grouping because SOURCE_COLUMNS and TARGET_COLUMNS are the
			// names handed to GroupTable just above.
			FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
			FastUtil.RenameCaption(trl.FastTable, "TABLE_NAME", Global.GetString("Table Name"));
			FastUtil.RenameCaption(trl.FastTable, "SOURCE_COLUMNS", Global.GetString("Column Names"));
			FastUtil.RenameCaption(trl.FastTable, "CONSTRAINT_NAME", Global.GetString("Constraint Name"));
			FastUtil.RenameCaption(trl.FastTable, "REFERENCED_SCHEMA_NAME", Global.GetString("Referenced Schema Name"));
			FastUtil.RenameCaption(trl.FastTable, "REFERENCED_TABLE_NAME", Global.GetString("Referenced Table Name"));
			FastUtil.RenameCaption(trl.FastTable, "TARGET_COLUMNS", Global.GetString("Referenced Column Names"));
			FastUtil.RenameCaption(trl.FastTable, "REFERENCED_CONSTRAINT_NAME", Global.GetString("Referenced Constraint Name"));
			FastUtil.RenameCaption(trl.FastTable, "UPDATE_RULE", Global.GetString("Update Rule"));
			FastUtil.RenameCaption(trl.FastTable, "DELETE_RULE", Global.GetString("Delete Rule"));
			FastUtil.RenameCaption(trl.FastTable, "SCHEMA_OWNER", Global.GetString("Schema Owner"));
			FastUtil.RenameCaption(trl.FastTable, "REFERENCED_SCHEMA_OWNER", Global.GetString("Referenced Schema Owner"));
			// These per-column fields are hidden rather than removed, since the grouped columns
			// are built from their values.
			FastUtil.HideColumn(trl.FastTable, "COLUMN_NAME");
			FastUtil.HideColumn(trl.FastTable, "POSITION");
			FastUtil.HideColumn(trl.FastTable, "REFERENCED_COLUMN_NAME");
		}
	}
}
