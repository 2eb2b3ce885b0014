/*
 * Shows the roles granted to one grantee on DB2 LUW from version 9.5. Init registers a single
 * SYSCAT.ROLEAUTH query, which the constructor attaches. The query turns the ADMIN flag into a
 * grant code in MEMBERAUTH. ProcessDone then sets captions directly on the table and lets
 * DBUtil.ReplaceGrant translate that code. Show binds the grid to this object, or for a copy to an
 * empty or copied table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ToolBar;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    /// <summary>
    /// User Auth Trl
    /// </summary>
    public sealed class UserRoleAuthTrl : BaseAuthTrl, ITrlShowCopy
    {
        #region Private Constants

        /// <summary>
        /// Example: a row with ADMIN 'Y' yields MEMBERAUTH 'G', and any other ADMIN value, null
        /// included, yields 'Y'. MEMBERAUTH is therefore always one of these two letters when
        /// ReplaceGrant sees it.
        /// </summary>
        const string StrRoleAuth = @"
SELECT
    ROLENAME as NAME, GRANTOR,
    CASE ADMIN
        WHEN 'Y' THEN 'G'
        ELSE 'Y'
    END AS MEMBERAUTH
FROM SYSCAT.ROLEAUTH
WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY NAME, GRANTOR
FOR FETCH ONLY with UR";

        static readonly FastColumn[] RoleAuthColumns = {
            new FastColumn("NAME", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("MEMBERAUTH", typeof(string))
        };
        #endregion


        static Sql _sqlRoleAuth;
        public static void Init()
        {
            // Only the DB2 type is registered, with version string 9.5; no z/OS text is added.
            _sqlRoleAuth = new Sql(typeof(UserRoleAuthTrl), "ShowPrivilegesOnRole", "Show Privileges On Role", StrRoleAuth, "DB2", "9.5");
        }

        #region Constructor

        public UserRoleAuthTrl(string trl, IConnection conn)
            :
            base(trl, conn)
        {
            Sql = _sqlRoleAuth;
            Name = GlobalString.Roles;
        }

        #endregion

        #region Override Members

        protected override void Done(object sender, EventArgs args)
        {
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        /// <summary>
        /// Being static, it touches only the table passed in; it is used both after loading and for
        /// the empty copy table.
        /// </summary>
        private static void ProcessDone(FastTable table)
        {
            SetColumnCaptions(table);
            string[] Colname = { "MEMBERAUTH" };

            DBUtil.ReplaceGrant(table, Colname);
        }


        /// <summary>
        /// Indexes each column by name, so the table must contain all three; both the query result
        /// and RoleAuthColumns do.
        /// </summary>
        private static void SetColumnCaptions(IFastTable table)
        {
            table.Columns["GRANTOR"].Caption = DB2Captions.Grantor;
            table.Columns["NAME"].Caption = DB2Captions.Name;
            table.Columns["MEMBERAUTH"].Caption = GlobalString.Member;
        }


        public override Control Show(Control previous)
        {
            return Show(previous, false);
        }

        public Control Show(Control previous, bool copy)
        {
            BaseGridViewControl bgv = previous as BaseGridViewControl;
            if (bgv == null)
                bgv = new BaseGridViewControl();
            bgv.Grid.AllowOpenInReportDesigner = false;
            bgv.Grid.AllowOpenInTableBrowser = false;
            bgv.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
            bgv.Grid.ColumnAutoWidth = false;

            if (!copy)
            {
                bgv.Trl = this;
            }
            else
            {
                // An empty table built from RoleAuthColumns still has the three columns the
                // caption setter requires.
                if (IsNew)
                {
                    FastTable newTable = new FastTable();
                    newTable.Columns.AddRange(RoleAuthColumns);

                    ProcessDone(newTable);
                    bgv.Grid.DataSource = newTable;
                }
                else
                    bgv.Grid.DataSource = FastTable.Copy();

            }
            return bgv;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion

        #region IAddin Members

        public string HelpTopic
        {
            get { return "1003"; }
        }

        #endregion

        #region IHelp Members

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion
    }

}
