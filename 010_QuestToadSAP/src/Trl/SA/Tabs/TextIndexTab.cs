/*
 * Builds the navigation nodes and controls for a text index's detail tabs: information, columns,
 * vocabulary and object search. Each query tab is a SybaseShowTrl whose location is the index's
 * own Location plus a fixed suffix. Its parameters are the index name, its table name and the
 * parser's first extra value, in that order, to match the SQL placeholders. When a tab is shown,
 * its Trl's control callback builds or reuses the control. QueryDone handlers rename the result
 * columns' captions once the query has filled FastTable. The search tab runs no SQL here, and its
 * control reads the index back from the Trl's InternalTrl.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Dov.SA.TextIndex;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Util;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl.Parsing;
using Quest.Toad.SAP.Trl.SA.View;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public static class TextIndexTab
	{
		public static ITrl CreateTrl(TextIndexTrl pTrl, IConnection conn)
		{
			SybaseShowTrl textIndexXl = new SybaseShowTrl(pTrl.Location + "/TEXTINDEXINFO", conn, new ShowTrlCallback(CreateControl));
			textIndexXl.Name = Global.GetString("Text Index Information");
			textIndexXl.Sql = TextIndexTrl.SqlIndexInfo;
			textIndexXl.Parameters = new object[3]
			{
				pTrl.Name,
				pTrl.TextIndexData.TableName,
				pTrl.Parser.Extra[0]
			};
			return textIndexXl;
		}
		/// <summary>
		/// CheckControl reuses or replaces the old control. Its categories and fields are then
		/// emptied before the General category is added, so a reused grid keeps no rows from a
		/// previous index. Trl is assigned last, after the grid layout has been reset.
		/// </summary>
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl viGrid = BasePropertyViewControl.CheckControl(trl, oldControl);

			viGrid.Categories.Clear();
			viGrid.Fields.Clear();

			VerticalGridCategory generalCategory = viGrid.Categories.Add(Global.GetString("General"));
			viGrid.Trl = trl;

			return viGrid;
		}
		/// <summary>
		/// Uses the same three parameters as the information tab, and it attaches a handler that
		/// relabels the returned columns.
		/// </summary>
		public static ITrl CreateColumnTrl(TextIndexTrl textIndexTrl, IConnection conn)
		{
			SybaseShowTrl textIndexColTrl = new SybaseShowTrl(textIndexTrl.Location + "/TEXTINDEXCOLUMNS", conn, new ShowTrlCallback(CreateBaseGridViewControl));
			textIndexColTrl.QueryDone += new EventHandler(trl_ColumnsQueryDone);
			textIndexColTrl.Name = "Columns";
			textIndexColTrl.Sql = TextIndexTrl.SqlListTextIndexColumns;
			textIndexColTrl.Parameters = new object[3]
			{
				textIndexTrl.Name,
				textIndexTrl.TextIndexData.TableName,
				textIndexTrl.Parser.Extra[0]
			};
			return textIndexColTrl;
		}
		/// <summary>
		/// The SQL depends on the index's collation and the server. Only an nchar_collation index
		/// on SAP IQ 15.4 or later, or SQL Anywhere 12.0 or later, gets the nchar vocabulary query.
		/// For example, nchar_collation on SQL Anywhere 11.0 falls back to the plain query, as does
		/// any other collation or an empty one.
		/// </summary>
		public static ITrl CreateVocabularyTrl(TextIndexTrl textIndexTrl, IConnection conn)
		{
			SybaseShowTrl vocabularyTrl = new SybaseShowTrl(textIndexTrl.Location + "/TEXTINDEXVOCABULARIES", conn, new ShowTrlCallback(CreateBaseGridViewControl));
			vocabularyTrl.QueryDone += new EventHandler(trl_VocabularyQueryDone);
			vocabularyTrl.Name = "Vocabulary";

			//get the collation
			SybaseTrlParser parser = new SybaseTrlParser(textIndexTrl);
			TextIndexData data = parser.ExtraData<TextIndexData>();

			if (!string.IsNullOrEmpty(data.Collation) && data.Collation.Equals("nchar_collation"))
			{
				//SAP IQ 15.4 & SQL Anywhere 12.0
				if ((textIndexTrl.Connection.Provider is IQProvider && textIndexTrl.Connection.Version >= new DatabaseVersion("15.4")) ||
				   (textIndexTrl.Connection.Provider is SQLAnywhereProvider && textIndexTrl.Connection.Version >= new DatabaseVersion("12.0")))
				{
					vocabularyTrl.Sql = TextIndexTrl.SqlListTextIndexVocabularyNchar;
				}
				else
				{
					vocabularyTrl.Sql = TextIndexTrl.SqlListTextIndexVocabulary;
				}
			}
			else
			{
				vocabularyTrl.Sql = TextIndexTrl.SqlListTextIndexVocabulary;
			}

			vocabularyTrl.Parameters = new object[3]
			{
				textIndexTrl.Name,
				textIndexTrl.TextIndexData.TableName,
				textIndexTrl.Parser.Extra[0]
			};
			return vocabularyTrl;
		}

		/// <summary>
		/// Unlike the other tabs, this one passes the index Trl itself into the constructor and
		/// sets no Sql or Parameters.
		/// </summary>
		public static ITrl CreateObjectSearchTrl(TextIndexTrl textIndexTrl, IConnection conn)
		{
			SybaseShowTrl objectSearchTrl = new SybaseShowTrl(textIndexTrl, conn, new ShowTrlCallback(CreateObjectSearchControl), "TEXTINDEXOBJECTSEARCH");
			objectSearchTrl.Name = "Search";
			return objectSearchTrl;
		}

		public static Control CreateBaseGridViewControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl gridControl = BaseGridViewControl.CheckControl(trl, oldControl, null);
			gridControl.Trl = trl;
			return gridControl;
		}
		/// <summary>
		/// Always builds a new control and ignores oldControl. The casts throw InvalidCastException
		/// unless trl is a SybaseShowTrl whose InternalTrl is a TextIndexTrl.
		/// </summary>
		public static Control CreateObjectSearchControl(ShowTrl trl, Control oldControl)
		{
			TextIndexObjectSearchControl gridControl = new TextIndexObjectSearchControl();
			gridControl.TextIndexTrl = (TextIndexTrl)((SybaseShowTrl)trl).InternalTrl;
			return gridControl;
		}

		/// <summary>
		/// Runs after the columns query completes and maps the raw catalog column names to
		/// localized captions.
		/// </summary>
		private static void trl_ColumnsQueryDone(object sender, EventArgs arg)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTrl.FastTable, "column_id", Global.GetString("ID"));
			FastUtil.RenameCaption(showTrl.FastTable, "column_name", Global.GetString("Name"));
			FastUtil.RenameCaption(showTrl.FastTable, "type_name", Global.GetString("Data Type"));
			FastUtil.RenameCaption(showTrl.FastTable, "allow_null", Global.GetString("Allows Null"));
			FastUtil.RenameCaption(showTrl.FastTable, "unique", Global.GetString("Unique"));
			FastUtil.RenameCaption(showTrl.FastTable, "comment", Global.GetString("Comment"));
		}

		private static void trl_VocabularyQueryDone(object sender, EventArgs arg)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTrl.FastTable, "term", "Term");
			FastUtil.RenameCaption(showTrl.FastTable, "freq", "Freq");
		}
	}
}
