/*
 * Shows the security label access held by one grantee on DB2 LUW from version 9.5, joining label
 * access rows with the label and policy catalogs. Init registers a single query, and the
 * constructor attaches it. ProcessDone only sets captions and turns ACCESSTYPE codes into text;
 * there is no condensing or grant-code replacement here. Show binds the grid to this object, or
 * for a copy to an empty table from AuthColumns or a copy of the loaded one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Security.ObjectPrivileges;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.DB2.Trl.Security.Auth
{
    /// <summary>
    /// User Auth Trl
    /// </summary>
    [DB2InitStep(InitPriority.Standard)]
    public sealed class UserSecurityLabelAuthTrl : BaseAuthTrl, ITrlShowCopy
    {
        #region Private Constants

        /// <summary>
        /// The label join matches on both label ID and policy ID. Since GRANTEE is fixed by the
        /// second placeholder, ordering by GRANTEE then GRANTOR in effect sorts the rows by
        /// grantor.
        /// </summary>
        const string StrSecurityLabelGrantsLuw = @"
SELECT p.SECPOLICYNAME, l.SECLABELNAME, GRANTOR, ACCESSTYPE
FROM SYSCAT.SECURITYLABELACCESS la
INNER JOIN SYSCAT.SECURITYLABELS l
  ON l.SECLABELID = la.SECLABELID
  AND la.SECPOLICYID = l.SECPOLICYID  
INNER JOIN SYSCAT.SECURITYPOLICIES p
  ON p.SECPOLICYID = la.SECPOLICYID

WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Builds new FastColumn instances on every get, so each empty table is given a fresh set
        /// rather than shared objects.
        /// </summary>
        FastColumn[] AuthColumns
        {
            get
            {
                return new[] {
                    new FastColumn("SECPOLICYNAME", typeof(string)), 
                    new FastColumn("SECLABELNAME", typeof(string)), 
                    new FastColumn("GRANTOR", typeof(string)), 
                    new FastColumn("ACCESSTYPE", typeof(string))
                };
            }
        }

        #endregion

        static Sql _sqlSecurityLabelAuth;

        public static void Init()
        {
            // Only the DB2 type is registered, with version string 9.5.
            _sqlSecurityLabelAuth = new Sql(typeof(SecurityLabelGrantsTrl), "ShowSecurityLabelPrivileges", "Show Privileges", StrSecurityLabelGrantsLuw, "DB2", "9.5");
        }

        #region Constructor

        public UserSecurityLabelAuthTrl(string trl, IConnection conn)
            :
            base(trl, conn)
        {
            Sql = _sqlSecurityLabelAuth;
            Name = GlobalString.SecurityLabels;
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
            // Captions go straight onto the given table through TrlUtil, so the same call serves
            // both the loaded table and the empty copy table.
            TrlUtil.SetColumnCaptions(table, new Dictionary<string, string> {
                    { "SECPOLICYNAME", DB2Captions.SecurityPolicy },
                    { "SECLABELNAME", DB2Captions.SecurityLabel },
                    { "ACCESSTYPE", Global.GetString("Access Type") },
                    { "GRANTOR", DB2Captions.Grantor }
                });

            // Maps the access codes in ACCESSTYPE to strings from Global.GetString. Example: a
            // cell holding R shows the Read string.
            TrlUtil.SetCellValues(table, new Dictionary<string, IDictionary<string, string>>{
                {
                    "ACCESSTYPE", new Dictionary<string, string> {
                        { "B", Global.GetString("Both read and write") }, 
                        { "R", Global.GetString("Read") }, 
                        { "W", Global.GetString("Write") }}
                }
            });
        }

        public override Control Show(Control previous)
        {
            return Show(previous, false);
        }

        public Control Show(Control previous, bool copy)
        {
            // A previous control that is not a grid view falls back to a new one, as does null.
            var bgv = previous as BaseGridViewControl ?? new BaseGridViewControl();
            bgv.Grid.AllowOpenInReportDesigner = false;
            bgv.Grid.AllowOpenInTableBrowser = false;
            bgv.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
            bgv.Grid.ColumnAutoWidth = false;

            if (!copy) {
                bgv.Trl = this;
            } else {
                // IsNew yields an empty table shaped by AuthColumns. Otherwise a copy of the
                // loaded FastTable is shown rather than the live one.
                if (IsNew) {
                    var newTable = new FastTable();
                    newTable.Columns.AddRange(AuthColumns);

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
