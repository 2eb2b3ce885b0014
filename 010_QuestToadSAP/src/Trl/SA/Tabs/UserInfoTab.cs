/*
 * Builds the tabs shown under a user node: a property view of account details and four grid tabs
 * listing the user's table, view, procedure and function, and dbspace permissions. Each factory
 * makes a SybaseShowTrl at the user's location plus a fixed suffix, clears its cache, and gives it
 * a control factory, a query and the user name as parameters. Only the account tab hooks
 * QueryDone, which gives fixed query column names readable captions. The property view lists those
 * same names as fields, so the query, the field list and the renames must agree.
 */
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class UserInfoTab
    {
        /// <summary>
        /// If CheckControl returns the old control, clearing categories and fields first keeps the
        /// rows from being added twice.
        /// </summary>
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BasePropertyViewControl res = BasePropertyViewControl.CheckControl(trl, oldControl);

            res.Categories.Clear();
            res.Fields.Clear();

            VerticalGridCategory general = res.Categories.Add(Global.GetString("General"));
            res.DefaultCategory = general;

            // Each field name is a column of UserInformationSql's result. All eleven go into the
            // single General category, which is also the default.
            res.Fields.Add("UserName", general);
            res.Fields.Add("PasswordLessThan6OrNull", general);
            res.Fields.Add("AccountLocked", general);
            res.Fields.Add("PasswordExpired", general);
            res.Fields.Add("CPUTime", general);
            res.Fields.Add("IOTime", general);
            res.Fields.Add("DefaultDatabase", general);
            res.Fields.Add("LoginName", general);
            res.Fields.Add("DefaultLanguage", general);
            res.Fields.Add("PasswordLastChanged", general);
            res.Fields.Add("NumberFailedLoginAttempts", general);

            res.Trl = trl;

            return res;
        }

        /// <summary>
        /// The node path is the user's location plus "/USERINFO", and the query takes the user's
        /// Name as its only parameter.
        /// </summary>
        public static ITrl CreateTrl(ITrl userTrl, Db.IConnection conn)
        {
            var res = new SybaseShowTrl(userTrl.Location + "/USERINFO",
                conn,
                CreateControl);

            res.InvalidateCache();
            // The handler runs after the query and sets readable captions on the result, which is
            // what the property view shows.
            res.QueryDone += trl_QueryDone;
            res.Name = Global.GetString("Properties");
            res.Sql = InitSql.UserInformationSql;
            res.Parameters = new object[] { userTrl.Name };
            return res;
        }

        public static ITrl CreateTablePermissions(ITrl trl, Db.IConnection conn)
        {

            var res = new SybaseShowTrl(trl.Location + "/USERTABLEPERMISSIONS",
            conn, 
                CreatePermissionControl
                );

            res.InvalidateCache();
            res.Name = Global.GetString("Table Permissions");
            res.Sql = GlobalSql.SqlListTablePermissionsForUser;
            // The user name is passed four times here, while the other permission tabs pass it
            // once. The count and order must match the parameters SqlListTablePermissionsForUser
            // takes.
            res.Parameters = new object[] { trl.Name, trl.Name, trl.Name, trl.Name };

            return res;
        }

        public static ITrl CreateViewPermissions(ITrl trl, Db.IConnection conn)
        {
            var res = new SybaseShowTrl(trl.Location + "/USERVIEWPERMISSIONS",
            conn, 
                CreatePermissionControl);

            res.InvalidateCache();
            res.Name = Global.GetString("View Permissions");
            res.Sql = GlobalSql.SqlListViewPermissionsForUser;
            res.Parameters = new object[] { trl.Name };

            return res;
        }

        public static ITrl CreateProcedureAnfFunctionPermissions(ITrl trl, Db.IConnection conn)
        {
            var res = new SybaseShowTrl(trl.Location + "/USERPROCEDUREANDFUNCTIONPERMISSIONS",
            conn, 
                CreatePermissionControl);

            res.InvalidateCache();
            res.Name = Global.GetString("Procedure & Function Permissions");
            res.Sql = GlobalSql.SqlListProcedureAndFunctionPermissionsForUser;
            res.Parameters = new object[] { trl.Name };

            return res;
        }

        public static ITrl CreateDbspacePermissions(ITrl trl, Db.IConnection conn)
        {
            var res = new SybaseShowTrl(trl.Location + "/USERDBSPACEPERMISSIONS",
            conn, 
                CreatePermissionControl);

            res.InvalidateCache();
            res.Name = Global.GetString("Dbspace Permissions");
            res.Sql = GlobalSql.SqlListDBSpacePermissionsForUser;
            res.Parameters = new object[] { trl.Name };

            return res;
        }

        /// <summary>
        /// All four permission tabs use this: a plain grid with no field setup, so it shows the
        /// query's columns under their own names.
        /// </summary>
        private static System.Windows.Forms.Control CreatePermissionControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BaseGridViewControl res = BaseGridViewControl.CheckControl(trl, oldControl, null);

            res.Trl = trl;

            return res;
        }

        /// <summary>
        /// Sender is the SybaseShowTrl made by CreateTrl. Each call looks up a column of its
        /// FastTable by the query's name and sets a localized caption; the names must match the
        /// fields listed in CreateControl.
        /// </summary>
        private static void trl_QueryDone(object sender, System.EventArgs e)
        {
            var trl = (ShowTrl)sender;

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
    }
}
