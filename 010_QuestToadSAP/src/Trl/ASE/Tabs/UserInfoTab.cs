/*
 * Builds the tabs shown for a database user. Each Create…Trl method makes a SybaseShowTrl that
 * ties the connection, a control-factory delegate, a localized tab name and, for query tabs, SQL
 * whose only parameter is the user name. After a query finishes, the QueryDone handlers hide
 * internal columns and give the result columns readable captions. The control factories then build
 * the property view, the permission grid or a filter control. The Objects and Permissions tabs
 * carry no SQL; their filter controls get the user from the trl's InternalTrl instead.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.SAP.Dov.ASE.User;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Args; 
using Quest.Toad.Trl.Args.Tab;
using Quest.Toad.Trl.Args.TrlCallback;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	/// <summary>
	/// Functions for building the user info tab.
	/// </summary>
	public static class UserInfoTab
	{
		/// <summary>
		/// Creates a control for the passed in <see cref="ShowTrl" /> object.
		/// </summary>
		/// <param name="trl"><see cref="ShowTrl" /> to create a control for.</param>
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			// Categories and fields are cleared before anything is added, so whatever control
			// CheckControl returns, each call ends with one General category holding exactly the
			// eleven fields below.
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
			control.Categories.Clear();
			control.Fields.Clear();
			VerticalGridCategory general = control.Categories.Add(Global.GetString("General"));
			control.DefaultCategory = general;
			// These field keys are the column names that trl_QueryDone renames, so a key changed
			// here must be changed there too.
			control.Fields.Add("UserName", general);
			control.Fields.Add("PasswordLessThan6OrNull", general);
			control.Fields.Add("AccountLocked", general);
			control.Fields.Add("PasswordExpired", general);
			control.Fields.Add("CPUTime", general);
			control.Fields.Add("IOTime", general);
			control.Fields.Add("DefaultDatabase", general);
			control.Fields.Add("LoginName", general);
			control.Fields.Add("DefaultLanguage", general);
			control.Fields.Add("PasswordLastChanged", general);
			control.Fields.Add("NumberFailedLoginAttempts", general);
			// The trl is assigned only after the categories and fields are set up.
			control.Trl = trl;
			return control;
		}

		/// <summary>
		/// CreateOwnObjectsControl
		/// </summary>
		public static Control CreateOwnObjectsControl(ShowTrl trl, Control oldControl)
		{
			// A new filter control is built on every call; oldControl is not used.
			UserOwnObjectsFilterControl result = new UserOwnObjectsFilterControl();
			// Both casts throw InvalidCastException unless trl is a SybaseShowTrl whose
			// InternalTrl is a UserTrl, as with the trl built by CreateOwnObjectsShowTrl.
			result.UserTrl = (UserTrl)((SybaseShowTrl)trl).InternalTrl;

			return result;
		}

		/// <summary>
		/// Create control for data permissions.
		/// </summary>
		private static Control CreatePermissionControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl);
			control.Trl = trl;
			return control;
		}

		#region Trl Creation
		/// <summary> Creates a user trl object. </summary>
		public static ITrl CreateTrl(UserTrl userTrl, IConnection conn)
		{
			// This overload takes the UserTrl and a fixed key, while the permission tabs pass a
			// location string built from the user's Location.
			SybaseShowTrl result = new SybaseShowTrl(
				userTrl,
				conn,
				CreateControl,
				"PROPERTIES");

			// The handler must be attached before the query runs, or the result keeps its raw
			// column names as captions.
			result.QueryDone += trl_QueryDone;

			result.Name = Global.GetString("Properties");
			result.Sql = InitSql.UserInformationSql;
			// The user name is the only query parameter, matching UserInformationSql.
			result.Parameters = new object[] { userTrl.Name };

			return result as ITrl;
		}

		/// <summary>
		/// Creates the Objects tab with no Sql, Parameters or QueryDone handler; its content comes
		/// from the control made by CreateOwnObjectsControl.
		/// </summary>
		public static ITrl CreateOwnObjectsShowTrl(UserTrl userTrl, IConnection connection)
		{
			SybaseShowTrl result = new SybaseShowTrl(
			   userTrl,
			   connection,
			   CreateOwnObjectsControl,
			   "OWNEDOBJECTS");

			result.Name = Global.GetString("Objects");

			return result as ITrl;
		}

		/// <summary> Creates a user database permissions trl object. </summary>
		public static ITrl CreateDatabasePermissions(UserTrl trl, IConnection conn)
		{ 
			// The user's Location plus a fixed suffix gives each permission kind its own path, and
			// all five permission tabs share CreatePermissionControl for display.
			var result = new SybaseShowTrl(
				trl.Location + "/USERDATABASEPERMISSIONS"
				, conn
				, CreatePermissionControl);
			// Each permission trl calls InvalidateCache right after it is constructed, before the
			// name, SQL and parameters are set.
			result.InvalidateCache();
			// Database, table and view permissions share this handler, which keeps the "column"
			// column visible.
			result.QueryDone += trlPermissions_QueryDone;

			result.Name = Global.GetString("Database Permissions");
			result.Sql = GlobalSql.SqlListDBPermissionsForUser;
			result.Parameters = new object[] { trl.Name };

			return result as ITrl;
		}

		/// <summary> Creates a user table permissions trl object. </summary>
		public static ITrl CreateTablePermissions(UserTrl trl, IConnection conn)
		{
			SybaseShowTrl result = new SybaseShowTrl(
				trl.Location + "/USERTABLEPERMISSIONS"
				, conn
				, CreatePermissionControl);
			result.InvalidateCache();
			result.QueryDone += trlPermissions_QueryDone;

			result.Name = Global.GetString("Table Permissions");
			result.Sql = GlobalSql.SqlListTablePermissionsForUser;
			result.Parameters = new object[] { trl.Name };

			return result as ITrl;
		}

		/// <summary> Creates a user view permissions trl object. </summary>
		public static ITrl CreateViewPermissions(UserTrl trl, IConnection conn)
		{
			SybaseShowTrl result = new SybaseShowTrl(
				trl.Location + "/USERVIEWPERMISSIONS",
				conn,
			   CreatePermissionControl);
			result.InvalidateCache();
			result.QueryDone += trlPermissions_QueryDone;

			result.Name = Global.GetString("View Permissions");
			result.Sql = GlobalSql.SqlListViewPermissionsForUser;
			result.Parameters = new object[] { trl.Name };

			return result as ITrl;
		}

		/// <summary> Creates a user Procedure permissions trl object. </summary>
		public static ITrl CreateProcedurePermissions(UserTrl trl, IConnection conn)
		{
			SybaseShowTrl result = new SybaseShowTrl(
				trl.Location + "/USERPROCEDUREPERMISSIONS",
				conn,
			   CreatePermissionControl);
			result.InvalidateCache();
			// Procedure and function permissions use a handler that also hides "column".
			result.QueryDone += trlProcOrFunPermissions_QueryDone;

			result.Name = Global.GetString("Procedure Permissions");
			result.Sql = GlobalSql.SqlListProcedurePermissionsForUser;
			result.Parameters = new object[] { trl.Name };

			return result as ITrl;
		}

		/// <summary> Creates a user function permissions trl object. </summary>
		public static ITrl CreateFunctionPermissions(UserTrl trl, IConnection conn)
		{
			SybaseShowTrl result = new SybaseShowTrl(
				trl.Location + "/USERFUNCTIONPERMISSIONS",
				conn,
			   CreatePermissionControl);
			result.InvalidateCache();
			result.QueryDone += trlProcOrFunPermissions_QueryDone;

			result.Name = Global.GetString("Function Permissions");
			result.Sql = GlobalSql.SqlListFunctionPermissionsForUser;
			result.Parameters = new object[] { trl.Name };

			return result as ITrl;
		}

		/// <summary>
		/// Builds the filter control for the Permissions tab in the same way as
		/// CreateOwnObjectsControl, with the same cast requirements on trl.
		/// </summary>
		public static Control CreateUserPermissionsControl(ShowTrl trl, Control oldControl)
		{
			UserPermissonsFilterControl result = new UserPermissonsFilterControl();
			result.UserTrl = (UserTrl)((SybaseShowTrl)trl).InternalTrl;

			return result;
		}


		/// <summary>
		/// A parent Permissions tab with no SQL of its own; its content comes from the filter
		/// control.
		/// </summary>
		public static ITrl CreateUserPermissions(UserTrl trl, IConnection conn)
		{
			SybaseShowTrl result = new SybaseShowTrl(
				trl,
				conn,
				CreateUserPermissionsControl,
				"USERPERMISSIONS");

			result.Name = Global.GetString("Permissions");
			return result as ITrl;
		}

		#endregion


		#region Event Handling
		/// <summary>
		/// The sender is the trl that raised QueryDone, and the cast requires it to be a ShowTrl.
		/// </summary>
		private static void trl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl trl = (ShowTrl)sender;

			FastUtil.RenameCaption(trl.FastTable, "UserName", Global.GetString("Username"));
			FastUtil.RenameCaption(trl.FastTable, "PasswordLessThan6OrNull", Global.GetString("Password contains fewer than 6 characters or is null"));
			FastUtil.RenameCaption(trl.FastTable, "AccountLocked", Global.GetString("Account is locked"));
			FastUtil.RenameCaption(trl.FastTable, "PasswordExpired", Global.GetString("Password has expired"));
			FastUtil.RenameCaption(trl.FastTable, "CPUTime", Global.GetString("CPU time accumulated by login"));
			FastUtil.RenameCaption(trl.FastTable, "IOTime", Global.GetString("I/O accumulated by login"));
			FastUtil.RenameCaption(trl.FastTable, "DefaultDatabase", Global.GetString("Name of database in which to put user when connection established"));
			FastUtil.RenameCaption(trl.FastTable, "LoginName", Global.GetString("Login name of user"));
			FastUtil.RenameCaption(trl.FastTable, "DefaultLanguage", Global.GetString("Default language"));
			FastUtil.RenameCaption(trl.FastTable, "PasswordLastChanged", Global.GetString("Date the password was last changed"));
			FastUtil.RenameCaption(trl.FastTable, "NumberFailedLoginAttempts", Global.GetString("Number of failed login attempts; reset to 0 by a successful login"));

		}

		/// <summary>
		/// Hides the three id and type columns, then captions the columns that remain.
		/// </summary>
		private static void trlPermissions_QueryDone(object sender, EventArgs e)
		{
			ShowTrl trl = (ShowTrl)sender;

			FastUtil.HideColumn(trl.FastTable, "object_id");
			FastUtil.HideColumn(trl.FastTable, "object_type");
			FastUtil.HideColumn(trl.FastTable, "number");

			FastUtil.RenameCaption(trl.FastTable, "grantee", Global.GetString("Grantee"));
			FastUtil.RenameCaption(trl.FastTable, "object_name", Global.GetString("Table Name"));
			FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
			FastUtil.RenameCaption(trl.FastTable, "action", Global.GetString("Action"));
			FastUtil.RenameCaption(trl.FastTable, "protecttype", Global.GetString("Ptotect Type"));
			FastUtil.RenameCaption(trl.FastTable, "grantor", Global.GetString("Grantor"));
			FastUtil.RenameCaption(trl.FastTable, "column", Global.GetString("Column"));
		}

		/// <summary>
		/// Hides the same columns as trlPermissions_QueryDone plus "column", then captions the
		/// rest.
		/// </summary>
		private static void trlProcOrFunPermissions_QueryDone(object sender, EventArgs e)
		{
			ShowTrl trl = (ShowTrl)sender;

			FastUtil.HideColumn(trl.FastTable, "object_id");
			FastUtil.HideColumn(trl.FastTable, "object_type");
			FastUtil.HideColumn(trl.FastTable, "number");
			FastUtil.HideColumn(trl.FastTable, "column");

			FastUtil.RenameCaption(trl.FastTable, "grantee", Global.GetString("Grantee"));
			FastUtil.RenameCaption(trl.FastTable, "object_name", Global.GetString("Table Name"));
			FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
			FastUtil.RenameCaption(trl.FastTable, "action", Global.GetString("Action"));
			FastUtil.RenameCaption(trl.FastTable, "protecttype", Global.GetString("Ptotect Type"));
			FastUtil.RenameCaption(trl.FastTable, "grantor", Global.GetString("Grantor"));

		}
		#endregion
	}
}
