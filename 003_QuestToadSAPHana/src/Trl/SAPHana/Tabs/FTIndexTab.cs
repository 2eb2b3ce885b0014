/*
 * Builds the Columns tab for a full-text index. CreateColumnsTrl makes a SAPHanaShowTrl that runs
 * FTIndexTrl.SqlListFTIndexColumns for the index's schema and name, with CreateColumnsShowControl
 * as its control factory. It also hooks showTrl_QueryDone, so captions are applied only once the
 * query has filled the FastTable. The members share no state.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
	public static class FTIndexTab
	{
		public static ITrl CreateColumnsTrl(FTIndexTrl trl)
		{
			IConnection connection = trl.Connection;
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(trl.Location + "/INDEXCOLUMNS", connection, CreateColumnsShowControl);
			sAPHanaShowTrl.Name = Global.GetString("Columns");
			sAPHanaShowTrl.Sql = FTIndexTrl.SqlListFTIndexColumns;
			// Values are positional in the array: the parser's schema first, then the index name,
			// so their order must agree with what the SQL expects.
			sAPHanaShowTrl.Parameters = new object[2]
			{
				trl.Parser.Schema,
				trl.Name
			};
			// Without this handler the grid would show the raw column names returned by the query.
			sAPHanaShowTrl.QueryDone += showTrl_QueryDone;
			return sAPHanaShowTrl;
		}

		/// <summary>
		/// Control factory handed to SAPHanaShowTrl. It gets a grid from
		/// BaseGridViewControl.CheckControl with the previous control, attaches the tree node and
		/// returns it.
		/// </summary>
		public static Control CreateColumnsShowControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		/// <summary>
		/// The sender is cast to BaseSqlTrl, so the handler only works on tree nodes of that type.
		/// Each known raw column name gets a caption from Global.GetString.
		/// </summary>
		private static void showTrl_QueryDone(object sender, EventArgs e)
		{
			FastTable fastTable = ((BaseSqlTrl)sender).FastTable;
			FastUtil.RenameCaption(fastTable, "INDEX_NAME", Global.GetString("Index Name"));
			FastUtil.RenameCaption(fastTable, "COLUMN_NAME", Global.GetString("Column Name"));
			FastUtil.RenameCaption(fastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
			FastUtil.RenameCaption(fastTable, "TABLE_NAME", Global.GetString("Table Name"));
			FastUtil.RenameCaption(fastTable, "LANGUAGE_COLUMN", Global.GetString("Language Column"));
			FastUtil.RenameCaption(fastTable, "LANGUAGE_DETECTION", Global.GetString("Language Detection"));
			FastUtil.RenameCaption(fastTable, "FUZZY_SEARCH_INDEX", Global.GetString("Fuzzy Search Index"));
			FastUtil.RenameCaption(fastTable, "PHRASE_INDEX_RATIO", Global.GetString("Phrase Index Ratio"));
			FastUtil.RenameCaption(fastTable, "FLUSH_EVERY_MINUTES", Global.GetString("Flush Every Minutes"));
			FastUtil.RenameCaption(fastTable, "TEXT_ANALYSIS", Global.GetString("Text Analysis"));
			FastUtil.RenameCaption(fastTable, "TOKEN_SEPARATORS", Global.GetString("Token Separators"));
			FastUtil.RenameCaption(fastTable, "TEXT_MINING", Global.GetString("Text Mining"));
			FastUtil.RenameCaption(fastTable, "TEXT_MINING_CONFIGURATION", Global.GetString("Text Mining Configuration"));
			FastUtil.RenameCaption(fastTable, "TEXT_MINING_CONFIGURATION_OVERLAY", Global.GetString("Text Mining Configuration Overlay"));
			FastUtil.RenameCaption(fastTable, "MIME_TYPE", Global.GetString("Mime Type"));
			FastUtil.RenameCaption(fastTable, "CONFIGURATION", Global.GetString("Configuration"));
			FastUtil.RenameCaption(fastTable, "POSITION", Global.GetString("Position"));
			FastUtil.RenameCaption(fastTable, "ASCENDING_ORDER", Global.GetString("Ascending Order"));
		}
	}
}
