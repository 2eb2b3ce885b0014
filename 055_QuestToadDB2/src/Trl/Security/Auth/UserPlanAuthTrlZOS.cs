/*
 * Shows the plan privileges held by one grantee, read from the z/OS catalog table
 * SYSIBM.SYSPLANAUTH. Init registers the same query text under both the DB2 and DB2ZOS types in
 * one static Sql, which the constructor attaches. Done reshapes the loaded FastTable through
 * ProcessDone before calling base.Done. Show binds the grid either to this object or, for a copy,
 * to an empty or copied table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Common = Quest.Toad.DB2.Common;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ToolBar;


namespace Quest.Toad.DB2.Trl.Security.Auth
{
    internal sealed class UserPlanAuthTrlZOS : BaseAuthTrl, ITrlShowCopy
    {
        #region Private Constants

        /// <summary>
        /// Unlike the package query, there is no join with a plan table, so every authorization row
        /// matching grantee type and grantee is listed. The two placeholders are grantee type, then
        /// grantee.
        /// </summary>
        const string StrPlanAuthZos = @"SELECT
		  SYSIBM.RTRIM(NAME) AS NAME,
  SYSIBM.RTRIM(GRANTOR) AS GRANTOR,
  SYSIBM.RTRIM(GRANTEE) AS GRANTEE,
		  BINDAUTH,
		  EXECUTEAUTH
		FROM SYSIBM.SYSPLANAUTH
		WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY NAME, GRANTOR
		FOR FETCH ONLY WITH UR";

        /// <summary>
        /// An instance field built per object, matching the query's columns in name and order; it
        /// is used for the empty copy table.
        /// </summary>
        readonly FastColumn[] _planAuthColumns = {
            new FastColumn("NAME", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("GRANTEE", typeof(string)),
            new FastColumn("BINDAUTH", typeof(string)),
            new FastColumn("EXECUTEAUTH", typeof(string))
        };
        #endregion

        static Sql _sqlPlanAuth;
        public static void Init()
        {
            _sqlPlanAuth = new Sql(typeof(UserPlanAuthTrlZOS), "ShowPrivilegesOnPlan", "Show Privileges", StrPlanAuthZos, "DB2", "8.1");
            // The identical text is added for DB2ZOS, so both platform types get the same query.
            _sqlPlanAuth.Add(StrPlanAuthZos, "DB2ZOS", "8.1");
        }

        #region Constructor

        public UserPlanAuthTrlZOS(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlPlanAuth;
            Name = Common.GlobalString.Plans;
        }

        #endregion

        #region Override Members

        protected override void Done(object sender, EventArgs args)
        {
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        private void ProcessDone(FastTable table)
        {
             // Unlike the package view, condensing and hiding happen on every call, since the only
             // layout here includes GRANTEE.
             DBUtil.CondenseGrants(table, true, true, "NAME");
            table.AcceptChanges(); //need this so row state is unchanged and the user can't apply data from the gird
            TrlUtil.HideColumn(table, "GRANTEE"); //we only need this for link up as datatable with stored proc

            // Captions cover every visible column; GRANTEE gets none and is hidden above.
            var colTitle = new Dictionary<string, string>
            {
                {"GRANTOR", DB2Captions.Grantor},
                {"NAME", DB2Captions.Name},
                {"BINDAUTH", DB2Captions.Bind},
                {"EXECUTEAUTH", DB2Captions.Execute},
            };
            SetColumnCaptions(colTitle);
            // These are both grant columns the query returns.
            string[] Colname = { "BINDAUTH", "EXECUTEAUTH" };

            DBUtil.ReplaceGrant(table, Colname);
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
                // An empty table gets the same condensing, hiding and captions as a loaded one, so
                // a copy of a view that has not loaded yet has the same shape.
                if (IsNew)
                {
                    FastTable newTable = new FastTable();
                    newTable.Columns.AddRange(_planAuthColumns);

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
