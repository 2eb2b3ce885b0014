using System;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.Util;
using Quest.Toad.Grid.Vertical;
using Quest.FastData;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	/// <summary>
	/// This is a static class for creating materialized view info tab and Trl.
	/// </summary>
	public static class MaterializedViewInfoTab
	{
		/// <summary>
		/// This is a static method for creating the materialized view info tab control.
		/// </summary>
		/// <param name="trl">Set trl as ...mview/Properties.</param>
		/// <param name="oldControl">Get the old tab control.</param>
		/// <returns></returns>
		public static Control CreateControl( ShowTrl trl, Control oldControl )
		{
			// Create the new tab control.
			BasePropertyViewControl propertyView = BasePropertyViewControl.CheckControl( trl, oldControl );

			// Remove the categories and fields.
			propertyView.Categories.Clear();
			// Clearing first lets a reused property control drop fields from another object type.
			propertyView.Fields.Clear();

			// Add the category.
			VerticalGridCategory generalCategory = propertyView.Categories.Add(Global.GetString("General"));

			// Set the default category for the control.
			propertyView.DefaultCategory = generalCategory;
	
			// Add fields.
#pragma warning disable LCP0001 // Use constants.
            propertyView.Fields.Add("ViewName", generalCategory);
			// These keys must match the column names MaterializedViewInformationSql returns and
			// the renames in trl_QueryDone.
			propertyView.Fields.Add("ViewOwner", generalCategory);
			propertyView.Fields.Add("ViewType", generalCategory);
			propertyView.Fields.Add("CreateDate", generalCategory);
#pragma warning restore LCP0001 // Use constants.

			// Set the trl for the new tab control.
			propertyView.Trl = trl;

			// Return this control.
			return propertyView;
		}


		/// <summary>
		/// This is a static method for creating the materialized view info tab trl.
		/// </summary>
		/// <param name="viewTrl">Passed the ...db/mview/CreateMView.</param>
		/// <param name="conn">Get the IConnection.</param>
		/// <returns></returns>
		public static ITrl CreateTrl(MaterializedViewTrl viewTrl, IConnection conn)
		{
            // The variable name aside, this builds the materialized view properties tab under the
            // view's location.
            SybaseShowTrl procedureInfoTrl = new SybaseShowTrl( viewTrl.Location + "/MATERIALIZEDVIEWINFO", conn, CreateControl );
            procedureInfoTrl.QueryDone += new EventHandler( trl_QueryDone );
			procedureInfoTrl.Name = Global.GetString("Properties");
			procedureInfoTrl.Sql = InitSql.MaterializedViewInformationSql;
			// The second parameter comes from Parser.Extra[0], so the parsed location must hold at
			// least one extra segment or the index fails.
			procedureInfoTrl.Parameters = new object[] { viewTrl.Name, viewTrl.Parser.Extra[0] };
            
			return procedureInfoTrl;
		}
		
		/// <summary>
		/// This is a static method for the materialized view information.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void trl_QueryDone(object sender, EventArgs e)
		{
			//Get the fasttable of materialized view properties.
			ShowTrl trl = (ShowTrl)sender;

			//Rename the column name.
			FastUtil.RenameCaption( trl.FastTable, "ViewName", Global.GetString( "View name" ) );
			// Only the caption changes; the column key used by the property view fields stays the
			// same.
			FastUtil.RenameCaption( trl.FastTable, "ViewOwner", Global.GetString( "View owner" ) );
			FastUtil.RenameCaption( trl.FastTable, "ViewType", Global.GetString( "View type" ) );
			FastUtil.RenameCaption(trl.FastTable, "CreateDate", Global.GetString("View creation date"));
		}
	}
}
