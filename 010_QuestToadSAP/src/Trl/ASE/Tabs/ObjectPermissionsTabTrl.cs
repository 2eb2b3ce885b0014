using System;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;

using Quest.Toad.Util;
using Quest.Toad.Grid.Vertical;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	/// <summary>
	/// This is a static class for creating object permissions tab and Trl.
	/// </summary>
	public static class ObjectPermissionsTabTrl
	{
		/// <summary>
		/// This is a static method for create the object permissions tab control.
		/// </summary>
		/// <param name="trl">Set trl as .../OBJECTPERMISSIONS.</param>
		/// <param name="oldControl">Get the old tab control.</param>
		/// <returns></returns>
		public static Control CreateControl( ShowTrl trl, Control oldControl )
		{
			// Create the new tab control.
			BasePropertyViewControl propertyView = BasePropertyViewControl.CheckControl( trl, oldControl );

			// Remove the categories and fields.
			propertyView.Categories.Clear();
			// Fields are cleared so one reused control can show permissions for any object type.
			propertyView.Fields.Clear();

			// Add the category.
			VerticalGridCategory generalCategory = propertyView.Categories.Add(Global.GetString("General"));

			// Set the default category for the control.
			propertyView.DefaultCategory = generalCategory;

			// Add fields.
			#pragma warning disable LCP0001 // Use constants.
			propertyView.Fields.Add( "objectname", generalCategory );
			// Field keys must match the permission query's column names; a key with no matching
			// column shows nothing.
			propertyView.Fields.Add( "name", generalCategory );
			propertyView.Fields.Add( "IsGroup", generalCategory );
			propertyView.Fields.Add( "IsServerRole", generalCategory );
			propertyView.Fields.Add( "action", generalCategory );
			propertyView.Fields.Add( "protecttype", generalCategory );
			propertyView.Fields.Add( "columns", generalCategory );
			propertyView.Fields.Add( "grantor", generalCategory );
			#pragma warning restore LCP0001 // Use constants.
			// Set the trl for the new tab control.
			propertyView.Trl = trl;

			// Return this control.
			return propertyView;
		}


		/// <summary>
		/// This is a static method for getting the permissions of the object.
		/// </summary>
		/// <param name="trl">Passed the object trl.</param>
		/// <param name="conn">Get the IConnection.</param>
		/// <returns></returns>
		public static ITrl CreateTrl( ITrl trl, IConnection conn )
		{
			// The no-cache variant is used so each view shows current grants instead of stored
			// results.
			SybaseShowTrlNoCache permissionsTrl = new SybaseShowTrlNoCache( trl.Location + "/OBJECTPERMISSIONS", conn, CreateControl );
			permissionsTrl.QueryDone += new EventHandler( trl_QueryDone );

			permissionsTrl.Name = Global.GetString("Properties");
			
			// The order of checks matters if one Trl type derives from another: the first type
			// that matches picks the SQL.
			if (trl is TableTrl)
			{
				TableTrl tableTrl = trl as TableTrl;
				// Tables, views, functions and procedures share the by-ID query, so each needs its
				// numeric object ID to be loaded already.
				permissionsTrl.Sql = InitSql.ObjectPermissionsByIdSql;
				permissionsTrl.Parameters = new object[] { tableTrl.TableData.TableID };

			}
			else if (trl is ViewTrl)
			{
				ViewTrl viewTrl = trl as ViewTrl;
				permissionsTrl.Sql = InitSql.ObjectPermissionsByIdSql;
				permissionsTrl.Parameters = new object[] { viewTrl.ViewData.ID };
			}
			else if (trl is FunctionTrl)
			{
				FunctionTrl functionTrl = trl as FunctionTrl;
				permissionsTrl.Sql = InitSql.ObjectPermissionsByIdSql;
				permissionsTrl.Parameters = new object[] { functionTrl.FunctionID };
			}
			else if (trl is ProcedureTrl)
			{
				ProcedureTrl procedureTrl = trl as ProcedureTrl;
				permissionsTrl.Sql = InitSql.ObjectPermissionsByIdSql;
				permissionsTrl.Parameters = new object[] { procedureTrl.ProcedureID };

			}
			else if (trl is DatabaseTrl)
			{
				// Databases are looked up by name through their own query, not by ID.
				permissionsTrl.Sql = InitSql.ObjectPermissionsForDataBaseSql;
				permissionsTrl.Parameters = new object[] { trl.Name };

			}
			else 
			{
				// Any other object type, including materialized views, falls back to the name plus
				// Parser.Extra[0], which needs that extra segment.
				permissionsTrl.Sql = InitSql.ObjectPermissionsSql;
				permissionsTrl.Parameters = new object[] { trl.Name, trl.Parser.Extra[0] };
			}
			return permissionsTrl;
		}

		/// <summary>
		/// This is a public method for renaming the object permissions columns.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void trl_QueryDone(object sender, EventArgs e)
		{
			// This handler is public so other permission tabs can reuse the same captions.
			FastTable fastTable = ((ShowTrl)sender).FastTable;

			FastUtil.RenameCaption( fastTable, "objectname", Global.GetString( "Object Name" ) );
			FastUtil.RenameCaption( fastTable, "name", Global.GetString( "Name" ) );
			FastUtil.RenameCaption( fastTable, "IsGroup", Global.GetString( "Is group" ) );
			FastUtil.RenameCaption( fastTable, "IsServerRole", Global.GetString( "Is server role" ) );
			FastUtil.RenameCaption( fastTable, "action", Global.GetString( "Action" ) );
			FastUtil.RenameCaption( fastTable, "protecttype", Global.GetString( "Protect type" ) );
			FastUtil.RenameCaption( fastTable, "columns", Global.GetString( "Columns" ) );
			FastUtil.RenameCaption( fastTable, "grantor", Global.GetString( "Grantor" ) );
		}
	}
}
