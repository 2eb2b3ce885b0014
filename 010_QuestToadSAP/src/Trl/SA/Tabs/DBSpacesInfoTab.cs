/*
 * Builds the properties tab for a dbspace as a vertical property grid with one category, whose
 * rows depend on the connection's provider. CreateTrl wires a ShowTrl to the dbspace-info SQL with
 * the dbspace name as its only parameter and hooks trl_QueryDone. The trl calls CreateControl to
 * build the grid, and after the query trl_QueryDone relabels the columns. Both methods branch on
 * IQProvider versus SQLAnywhereProvider and share the same column names, so a column added to one
 * branch needs a matching entry in the other method.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public sealed class DBSpacesInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(trl, oldControl);
			// Clearing first means that, in case CheckControl returns the control passed in as
			// oldControl, it is rebuilt rather than given a second set of categories and rows.
			basePropertyViewControl.Categories.Clear();
			basePropertyViewControl.Fields.Clear();
			VerticalGridCategory verticalGridCategory = basePropertyViewControl.Categories.Add(Global.GetString("General"));
			basePropertyViewControl.DefaultCategory = verticalGridCategory;
			// When the provider is neither type, no fields are added and the grid keeps only the
			// empty General category.
			if (trl.Connection.Provider is IQProvider)
			{
				basePropertyViewControl.Fields.Add("dbspace_name", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("segment_type", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("online", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("read_write", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("striping_on", verticalGridCategory, new string[0]);
			}
			else if (trl.Connection.Provider is SQLAnywhereProvider)
			{
				basePropertyViewControl.Fields.Add("file_id", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("dbspace_name", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("file_name", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("page_count", verticalGridCategory, new string[0]);
				basePropertyViewControl.Fields.Add("free_page_count", verticalGridCategory, new string[0]);
			}
			basePropertyViewControl.Trl = trl;
			return basePropertyViewControl;
		}
		public static ITrl CreateTrl(DBSpaceTrl dbspaceTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new ShowTrl(dbspaceTrl.Location + "/DBSPACEINFO", conn, CreateControl);
			showTrl.QueryDone += trl_QueryDone;
			showTrl.Name = Global.GetString("Properties");
			showTrl.Sql = DBSpaceListTrl.DBSpacesInfo;
			showTrl.Parameters = new object[] { dbspaceTrl.Name };
			return showTrl;
		}
		static void trl_QueryDone(object sender, System.EventArgs e)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			// Here SQLAnywhereProvider is tested first, the reverse of CreateControl. A provider
			// that matches neither type keeps the query's raw column names.
			if (showTrl.Connection.Provider is SQLAnywhereProvider)
			{
				FastUtil.RenameCaption(showTrl.FastTable, "file_id", Global.GetString("File ID"));
				FastUtil.RenameCaption(showTrl.FastTable, "dbspace_name", Global.GetString("Name"));
				FastUtil.RenameCaption(showTrl.FastTable, "file_name", Global.GetString("Filename"));
				FastUtil.RenameCaption(showTrl.FastTable, "page_count", Global.GetString("Page count"));
				FastUtil.RenameCaption(showTrl.FastTable, "free_page_count", Global.GetString("Free page count"));
			}
			else if (showTrl.Connection.Provider is IQProvider)
			{
				FastUtil.RenameCaption(showTrl.FastTable, "dbspace_name", Global.GetString("Name"));
				FastUtil.RenameCaption(showTrl.FastTable, "segment_type", Global.GetString("Type"));
				FastUtil.RenameCaption(showTrl.FastTable, "online", Global.GetString("Online status"));
				FastUtil.RenameCaption(showTrl.FastTable, "read_write", Global.GetString("RW Mode"));
				FastUtil.RenameCaption(showTrl.FastTable, "striping_on", Global.GetString("Striping"));
				FastUtil.RenameCaption(showTrl.FastTable, "StripingSize", Global.GetString("Striping Size"));

			}

		}

	}
}
