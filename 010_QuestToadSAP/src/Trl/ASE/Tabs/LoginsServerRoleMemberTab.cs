using System;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.Util;
using Quest.Toad.Grid.Vertical;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	/// <summary>
	/// This is a static class for creating server role members tab control and Trl.
	/// </summary>
	public static class LoginsServerRoleMemberTab
	{
		/// <summary>
		/// This is a static method for create the grid view.
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="oldControl"></param>
		/// <returns></returns>
		public static Control CreateControl( ShowTrl trl, Control oldControl )
		{	
			// Create the new tab control.
			BaseGridViewControl gridView = BaseGridViewControl.CheckControl( trl, oldControl, null );

			// Set the trl for the new tab control.
			gridView.Trl = trl;

			// Return this control.
			return gridView;
		}

		/// <summary>
		/// This is a static method for configure the members tab.
		/// </summary>
		/// <param name="loginTrl"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static ITrl CreateTrl( LoginTrl loginTrl, IConnection conn )
		{
			// The location gets "/MEMBERS" to keep this tab apart from the other tabs under the
			// login.
			SybaseShowTrl members = new SybaseShowTrl( loginTrl.Location + "/MEMBERS", conn, CreateControl );
			members.QueryDone += new EventHandler( trl_QueryDone );

			members.Name = Global.GetString( "Members" );
			members.Sql = InitSql.ListLoginsServerRoleMembers;
			// The role's name is the only parameter, and ListLoginsServerRoleMembers filters
			// members by it.
			members.Parameters = new object[] { loginTrl.Name };

			return members;
		}

		/// <summary>
		/// This is a static method reset some columns' name.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void trl_QueryDone( object sender, EventArgs e )
		{
			//Get the fasttable of server role members.
			ShowTrl trl = (ShowTrl)sender;

			//Rename the column name.
			FastUtil.RenameCaption( trl.FastTable, "name", Global.GetString( "Login" ) );
			// Only these two columns get captions; any other columns keep their database names.
			FastUtil.RenameCaption( trl.FastTable, "active", Global.GetString( "Active by default" ) );
		}
	}
}
