using System;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.Util;
using Quest.Toad.Grid.Vertical;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	/// <summary>
	/// This is a static class for creating Login Information Tab.
	/// </summary>
	public static class LoginInfoTab
	{
		/// <summary>
		/// This is a static method for creating login information tab control.
		/// </summary>
		/// <param name="trl">Set trl as login.../Properties.</param>
		/// <param name="oldControl">Get the old tab control.</param>
		/// <returns></returns>
		public static Control CreateControl( ShowTrl trl, Control oldControl )
		{
			// Create the new tab control.
			BasePropertyViewControl propertyView = BasePropertyViewControl.CheckControl( trl, oldControl );

			// Remove the categories and fields.
			propertyView.Categories.Clear();
			// Clearing both collections lets a reused control be rebuilt without keeping
			// categories or fields left from an earlier tab.
			propertyView.Fields.Clear();

			// Add the category.
			VerticalGridCategory generalCategory = propertyView.Categories.Add( Global.GetString( "General" ) );
			// Categories appear in the order they are added, so General comes before Status.
			VerticalGridCategory statusCategory = propertyView.Categories.Add( Global.GetString( "Status" ) );

			// Set the default category for the control.
			propertyView.DefaultCategory = generalCategory;

			// Add the field as login name.
			propertyView.Fields.Add( "name", generalCategory );
			// Field keys must match the column names the login query returns and the names renamed
			// in trl_QueryDone.
			propertyView.Fields.Add( "fullname", generalCategory );
			propertyView.Fields.Add( "defaultlanguage", generalCategory );
			propertyView.Fields.Add( "defaultdatabase", generalCategory );
			propertyView.Fields.Add( "totalcpu", generalCategory );
			propertyView.Fields.Add( "totalio", generalCategory );
			propertyView.Fields.Add( "passwordlastchanged", generalCategory );
			propertyView.Fields.Add( "failedlogins", generalCategory );
			propertyView.Fields.Add( "lastlogindate", generalCategory );
			propertyView.Fields.Add( "createdate", generalCategory );
			propertyView.Fields.Add( "lockdate", generalCategory );

			//Add status
			propertyView.Fields.Add( "accountlocked", statusCategory );
			propertyView.Fields.Add( "passwordexpired", statusCategory );
			propertyView.Fields.Add( "repsrvauth", statusCategory );
			propertyView.Fields.Add( "autoconnectmode", statusCategory );

			// These four authentication flags and lpid are shown as alternatives: trl_QueryDone
			// hides one side depending on whether lpid has a value.
			propertyView.Fields.Add( "internalauth", statusCategory );
			propertyView.Fields.Add( "ldapauth", statusCategory );
			propertyView.Fields.Add( "pamauth", statusCategory );
			propertyView.Fields.Add( "kerbosauth", statusCategory );
			propertyView.Fields.Add( "lpid", statusCategory );

			// Set the trl for the new tab control.
			propertyView.Trl = trl;

			// Return this control.
			return propertyView;
		}


		/// <summary>
		/// This is a static method for creating login information tab control for Trl.
		/// </summary>
		/// <param name="loginTrl"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static ITrl CreateTrl( LoginTrl loginTrl, IConnection conn )
		{
			// The location gets the "/PROPERTIES" suffix so this tab has its own path under the
			// login.
			LoginInfoTrl rolesTrl = new LoginInfoTrl( loginTrl.Location + "/PROPERTIES", conn, CreateControl );
			// The handler runs after every query, so captions and hidden columns are set again
			// each time the data is reloaded.
			rolesTrl.QueryDone += new EventHandler( trl_QueryDone );
			rolesTrl.Name = Global.GetString( "Properties" );
			rolesTrl.Sql = LoginListTrl.LoginInformation;
			// The login name is the only parameter, so LoginInformation must take exactly one
			// argument.
			rolesTrl.Parameters = new object[] { loginTrl.Name };

			return rolesTrl;
		}

		/// <summary>
		/// This is a static method for listing the users that belong to the login in all databases.
		/// </summary>
		/// <param name="loginTrl"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static FastTable CreateUsersBelongToLoginTrl(LoginTrl loginTrl, IConnection conn)
		{
			// This can return null when no database yields a table, for example when the server
			// has no databases or every query fails.
			return GetTableForListingRelativeUsers(loginTrl, conn);
		}

		private static FastTable GetTableForListingRelativeUsers(LoginTrl loginTrl, IConnection conn)
		{
			// Databases are listed when this runs, so each call makes one query per database.
			DatabaseListTrl dataBaseListTrl = new DatabaseListTrl(conn);
			TrlCollection databases = dataBaseListTrl.GetTrls();

			string loginName = loginTrl.Name;
			// This stays null until the first database that returns a table, and that table's
			// schema is cloned for the result.
			FastTable returnFastTable = null;

			//loop  all databases for searching users under this login
			foreach (DatabaseTrl database in databases)
			{
				// A failure in one database is swallowed so the rest can still be read; that
				// database simply adds no rows.
				try
				{
					// SqlListRelativeUsers is shared static state, so its versions are cleared
					// before one SQL text per database is added. Calls made at the same time would
					// overwrite each other's SQL.
					LoginListTrl.SqlListRelativeUsers.Versions.Clear();

					string dataBaseName = database.Name;
					// The database and login names are put into the SQL text with string.Format,
					// not passed as parameters.
					string sql = string.Format(LoginListTrl.SqlListRelativeUsersTemplate, dataBaseName, loginName);

					// The SQL is registered for ASE from version 11.0.0 onward, so it applies to
					// every server version it is checked against.
					LoginListTrl.SqlListRelativeUsers.Add(sql, "ASE", "11.0.0");

					SybaseShowTrl trl = new SybaseShowTrl(loginTrl.Location + "/LOGINUSERS", conn, null);

					// Each database uses the same location, so the cache is cleared to stop the
					// previous database's rows from being returned again.
					trl.InvalidateCache();

					trl.Name = Global.GetString("Users");
					trl.Sql = LoginListTrl.SqlListRelativeUsers;

					if (returnFastTable == null)
					{
						// Clone is taken to copy the structure for the combined table; rows are
						// added one by one below.
						returnFastTable = trl.FastTable.Clone();
					}

					// Reading FastTable is what runs the query for this database.
					foreach (FastRow row in trl.FastTable.Rows)
					{
						returnFastTable.AddRow(row.ItemArray);
					}
				}
				catch (Exception)
				{
					// do nothing
				}
			}

			return returnFastTable;
		}

		/// <summary>
		/// This is a static method for creating the tab control of users belonging to the login.
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="oldControl"></param>
		/// <returns></returns>
		private static Control CreateUsersBeloginToLoginControl(ShowTrl trl, Control oldControl)
		{ 	
			// Create the new tab control.
			BaseGridViewControl gridView = BaseGridViewControl.CheckControl(trl, oldControl, null );

			// Set the trl for the new tab control.
			gridView.Trl = trl;

			// Return this control.
			return gridView;
		}

		/// <summary>
		/// This is a static method for creating property information for login.../properties.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void trl_QueryDone(object sender, EventArgs e)
		{
			//Get the fasttable of login properties.

			ShowTrl trl = (ShowTrl)sender;
			// This is the same table as trl.FastTable, which the renames below use.
			FastTable fastTable = trl.FastTable;

			//Rename the column name.
			FastUtil.RenameCaption( trl.FastTable, "name", Global.GetString( "Login name" ) );
			FastUtil.RenameCaption( trl.FastTable, "fullname", Global.GetString( "Full name" ) );
			FastUtil.RenameCaption( trl.FastTable, "defaultlanguage", Global.GetString( "Default language" ) );
			FastUtil.RenameCaption( trl.FastTable, "defaultdatabase", Global.GetString( "Default database" ) );
			FastUtil.RenameCaption( trl.FastTable, "totalcpu", Global.GetString( "Total CPU" ) );
			FastUtil.RenameCaption( trl.FastTable, "totalio", Global.GetString( "Total IO" ) );
			FastUtil.RenameCaption( trl.FastTable, "passwordlastchanged", Global.GetString( "Password last changed" ) );
			FastUtil.RenameCaption( trl.FastTable, "failedlogins", Global.GetString( "Failed logins" ) );
			FastUtil.RenameCaption( trl.FastTable, "lastlogindate", Global.GetString( "Last login date" ) );
			FastUtil.RenameCaption( trl.FastTable, "createdate", Global.GetString( "Create date" ) );
			FastUtil.RenameCaption( trl.FastTable, "lockdate", Global.GetString( "Lock date" ) );
			

			// The captions are localized display text; the column keys stay the same, so the
			// property view fields still match.
			FastUtil.RenameCaption( trl.FastTable, "accountlocked", Global.GetString( "Account is locked" ) );
			FastUtil.RenameCaption( trl.FastTable, "passwordexpired", Global.GetString( "Password expired" ) );
			FastUtil.RenameCaption( trl.FastTable, "repsrvauth", Global.GetString( "Has Replication Server authorization" ) );
			FastUtil.RenameCaption( trl.FastTable, "autoconnectmode", Global.GetString( "Auto connect mode enabled" ) );
			FastUtil.RenameCaption(trl.FastTable, "internalauth", Global.GetString("Can use ASE authentication"));
			FastUtil.RenameCaption(trl.FastTable, "ldapauth", Global.GetString("Can use LDAP authentication"));
			FastUtil.RenameCaption(trl.FastTable, "pamauth", Global.GetString("Can use PAM authentication"));
			FastUtil.RenameCaption(trl.FastTable, "kerbosauth", Global.GetString("Can use Kerbos authentication"));
			FastUtil.RenameCaption( trl.FastTable, "lpid", Global.GetString( "Profile" ) );
			// The hide choice is made for each row, so with several rows the columns hidden are
			// the ones hidden for any of the rows.
			foreach (FastRow item in fastTable.Rows)
			{
				// Column 19 is read by position and assumed to be lpid; the Contains check tests
				// the name, not the position. With a profile set, the separate authentication
				// flags are hidden; without one, lpid is hidden.
				if (item.Table.Columns.Contains("lpid") && item[19] != null && !item[19].ToString().Equals(string.Empty))
				{
					FastUtil.HideColumn(trl.FastTable, "internalauth");
					FastUtil.HideColumn(trl.FastTable, "ldapauth");
					FastUtil.HideColumn(trl.FastTable, "pamauth");
					FastUtil.HideColumn(trl.FastTable, "kerbosauth");
				}
				else
				{
					FastUtil.HideColumn(trl.FastTable, "lpid");
				}
			}
		}

		/// <summary>
		/// This is a static method for creating the login roles Trl.
		/// </summary>
		/// <param name="loginTrl"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static ITrl CreateRolesTrl(LoginTrl loginTrl, IConnection conn)
		{
			// The roles tab has its own "/LOGINROLES" location, separate from the properties tab.
			SybaseShowTrl rolesTrl = new SybaseShowTrl(loginTrl.Location + "/LOGINROLES", conn, CreateRolesControl);
			rolesTrl.QueryDone += new EventHandler(rolesTrl_QueryDone);

			rolesTrl.Name = Global.GetString( "Permissions" );
			// LoginRolesData takes the login name as its one parameter.
			rolesTrl.Sql = InitSql.LoginRolesData;
			rolesTrl.Parameters = new object[] { loginTrl.Name };

			return rolesTrl;
		}

		/// <summary>
		/// This is a static method for creating the grid tab control.
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="oldControl"></param>
		/// <returns></returns>
		public static Control CreateRolesControl( ShowTrl trl, Control oldControl )
		{
			// Create the new tab control.
			BaseGridViewControl gridView = BaseGridViewControl.CheckControl( trl, oldControl, null );

			// Set the trl for the new tab control.
			gridView.Trl = trl;

			// Return this control.
			return gridView;
		}

		/// <summary>
		/// This is a static method for renaming the login roles columns.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void rolesTrl_QueryDone( object sender, EventArgs e )
		{
			//Get the fasttable of login permissions.
			ShowTrl trl = (ShowTrl)sender;

			//Rename the column name.
			FastUtil.RenameCaption( trl.FastTable, "name", Global.GetString( "Role Name" ) );
		}
		
		/// <summary>
		/// This is a static method for creating login information membership for login... tab control for Trl (load databases at same time).
		/// </summary>
		/// <param name="loginTrl"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static ITrl CreateMembershipTrl(LoginTrl loginTrl, IConnection conn)
		{
			// The same grid control factory as the roles tab is used because membership is also a
			// plain grid.
			LoginDatabasesUsedTrl rolesTrl = new LoginDatabasesUsedTrl( loginTrl.Location + "/LOGINDATABASES", conn, CreateRolesControl );
			rolesTrl.QueryDone += new EventHandler( membershipTrl_QueryDone );

			rolesTrl.Name = Global.GetString( "Membership" );
			// The Execute override fills LoginInformationDeclare first, so this SQL can use what
			// that batch sets up on the same connection.
			rolesTrl.Sql = InitSql.LoginDatabasesUsersData;
			rolesTrl.Parameters = new object[] { loginTrl.Name };

			return rolesTrl;
		}


		/// <summary>
		/// This is a static method for getting membership.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void membershipTrl_QueryDone( object sender, EventArgs e )
		{
			//Get the fasttable of login membership.
			ShowTrl trl = (ShowTrl)sender;

			//Rename the column name.
			FastUtil.RenameCaption( trl.FastTable, "UsedInDatabase", Global.GetString( "Used In Database" ) );
			// Both "name" and "GroupName" are renamed here, so the query must return columns with
			// those exact names.
			FastUtil.RenameCaption( trl.FastTable, "name", Global.GetString( "User Name" ) );
			FastUtil.RenameCaption( trl.FastTable, "GroupName", Global.GetString( "Group" ) );	
		}
	}

	/// <summary>
	/// This class is LoginDatabasesUsedTrl class.
	/// </summary>
	public class LoginDatabasesUsedTrl : SybaseShowTrl
	{
		#region Constructors

		/// <summary>
		/// This is a constructor of LoginDatabasesUsedTrl.
		/// </summary>
		/// <param name="trl">Passed the login.../LOGINDATABASES.</param>
		/// <param name="conn">Get the IConnection.</param>
		/// <param name="showCallback">Load the ShowTrlCallback.</param>
		public LoginDatabasesUsedTrl( string trl, IConnection conn, ShowTrlCallback showCallback )
			: base( trl, conn, showCallback )
		{
		}

		#endregion /Constructors

		#region Protected Methods

		/// <summary>
		/// This method executes the SQL for the Trl.
		/// </summary>
		protected override void Execute()
		{
			// The declare batch has to run on the same connection before the main query; running
			// it afterwards, or on another connection, would leave the main SQL without what it
			// needs.
			base.Connection.Adapter(InitSql.LoginInformationDeclare.String(base.Connection, false), new object[0]).Fill();

			// The base class runs the main Sql with the Parameters set in CreateMembershipTrl.
			base.Execute();
		}

		#endregion /Protected Methods
	}
}
