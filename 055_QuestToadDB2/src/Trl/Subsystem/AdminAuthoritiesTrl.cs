/*
 * Shows the rows of SYSIBM.SYSUSERAUTH as a grid of administrative authorities per grantee and
 * grantor, using one Sql object that Init builds with a separate query text for DB2ZOS 8.1, 9.1
 * and 10.1. When loading finishes, Done sets the column captions. On a connection whose major
 * version is above 9, it also reads the install authids from the subsystem parameters, marks
 * matching rows in the INSTALL_ columns, and appends rows for install authids that are not among
 * the grantees. It then turns grantor codes into names, runs DBUtil.ReplaceGrant over the
 * authority columns and accepts all changes. CreateControl reuses or builds the grid, CreateTrl
 * opens a USER node for a row, and the static Refresh and CheckSelected handlers act on the grid
 * behind a bar item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subsystem
{

    /// <summary>
    /// The constructor reads the static sqlUserAuthZosTrl, which only Init assigns, so Init has to
    /// have run before any instance is built.
    /// </summary>
    [DB2InitStep(InitPriority.C2)]
    public sealed class AdminAuthoritiesTrl : ShowListTrl
    {
        // Install authids may be missing from the users lists so we want to display these

        string m_Install_SYSADM;
        /// <summary>
        /// These install authids are filled by GetInstallUserAuths and stay null for any parameter
        /// it does not find. The SECADM pair is blanked to an empty string unless its matching
        /// _TYPE parameter is AUTHID.
        /// </summary>
        string m_Install_SYSADM2;
        string m_Install_SYSOPR1;
        string m_Install_SYSOPR2;
        string m_Install_SECADM1;
        string m_Install_SECADM2;

        /// <summary>
        /// Builds the single Sql shared by every instance, with one query text for each DB2ZOS
        /// version 8.1, 9.1 and 10.1. Only the 10.1 text returns the INSTALL_ columns that Done
        /// fills in.
        /// </summary>
        public static void Init()
        {
            sqlUserAuthZosTrl = new Sql(typeof(AdminAuthoritiesTrl), "ShowAdministrativeAuthorities", "Show Administrative Authorities",
                strUserAuthZosSql_v8, "DB2ZOS", "8.1");
            sqlUserAuthZosTrl.Add(strUserAuthZosSql_v9, "DB2ZOS", "9.1");
            sqlUserAuthZosTrl.Add(strUserAuthZosSql_v10, "DB2ZOS", "10.1");
        }

        /// <summary>
        /// Passes CreateControl as the show callback, and takes Name from Description, which is
        /// DB2Captions.AdministrativeAuthorities.
        /// </summary>
        public AdminAuthoritiesTrl(string trl, IConnection conn)
            : base(trl, conn, new ShowTrlCallback(AdminAuthoritiesTrl.CreateControl), null)
        {
            this.Name = Description;
            this.Sql = sqlUserAuthZosTrl;
            this.HelpFile = "TS90.chm";
            this.HelpTopic = "94";
        }


        /// <summary>
        /// When previous is already a BaseGridViewControl it is reused, so only a first show builds
        /// a control and sets its invocation point. Either way, the control is pointed at trl.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control previous)
        {
            BaseGridViewControl ctrl = previous as BaseGridViewControl;
            if (ctrl == null)
            {
                ctrl = new BaseGridViewControl(new CreateTrlCallback(CreateTrl));
                ctrl.InvocationPoint = "DB2.ADMINAUTHORITIES";
            }
            ctrl.Trl = trl;
            return ctrl;
        }

        /// <summary>
        /// The grid calls this for a row. It takes the USER column, which is the right-trimmed
        /// GRANTEE, and asks the connection's DB2Scheme for a USER trl of that name.
        /// </summary>
        public static Quest.Toad.Trl.ITrl CreateTrl(Quest.Toad.Trl.ITrl trl, FastRow row)
        {
            ITrl result = ((DB2Scheme)trl.Connection.Scheme).ImplementTrl("USER", string.Empty, row["USER"].ToString(), string.Empty, string.Empty, trl.Connection);
            return result;
        }

        /// <summary>
        /// The order matters. The install flags and the added rows come before ReplaceHowGot and
        /// ReplaceGrant, so the added rows' "Y"/"N" values also pass through ReplaceGrant.
        /// AcceptChanges comes last, so none of these edits leave rows marked as modified.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            this.SetCustomColumnCaptions(this.FastTable);
 
            // Only the 10.1 query text selects the INSTALL_SYSADM, INSTALL_SYSOPR and
            // INSTALL_SECADM columns that the writes below target. A major version of 10 or higher
            // passes this test, and 8 or 9 skips it.
            if (this.Connection.Version.Major > 9)
            {
                this.GetInstallUserAuths();
                List<string> users = new List<string>();
                foreach (FastRow row in this.FastTable.Rows)
                {
                    // Column 0 is USER. A DBNull user becomes an empty string, and that value is
                    // also recorded in users.
                    string userName = NotDBNullString(row[0]);
                    users.Add(userName);
                    // The three checks are independent, so one grantee can collect several flags.
                    // For example, if SYSADM and SYSOPR1 are both ADM1, every ADM1 row gets Y in
                    // both INSTALL_SYSADM and INSTALL_SYSOPR. A row that matches nothing keeps the
                    // empty string the query returned.
                    if (userName == this.m_Install_SYSADM || userName == this.m_Install_SYSADM2)
                        {
                            row["INSTALL_SYSADM"] = "Y";        // for display purposes only
                        }
                    if (userName == this.m_Install_SYSOPR1 || userName == this.m_Install_SYSOPR2)
                        {
                            row["INSTALL_SYSOPR"] = "Y";        // for display purposes only
                        }
                    if (userName == this.m_Install_SECADM1 || userName == this.m_Install_SECADM2)
                        {
                            row["INSTALL_SECADM"] = "Y";        // for display purposes only
                        }
                    }
                // users has one entry per row, so a grantee listed under several grantors appears
                // more than once. That is harmless because it is only searched with Contains.
                this.AddMissingInstallUsers(users);
            }

            this.ReplaceHowGot();
            DBUtil.ReplaceGrant(this.FastTable, arColNames);
            this.FastTable.AcceptChanges(); // Remove "modified row" status for data loaded into table
            base.Done(sender, args);
        }

        /// <summary>
        /// Builds a SubsystemParametersTrl at this trl's location plus /SYSTEMPARAMETERS and scans
        /// its Data table of PARAMETER/VALUE rows. Unlisted parameters are ignored, and if a
        /// parameter appears twice the later row's value wins.
        /// </summary>
        private void GetInstallUserAuths()
        {
            string secadm1Type = string.Empty;
            string secadm2Type = string.Empty;

            SubsystemParametersTrl sysParmTrl = new SubsystemParametersTrl(this.Location + "/SYSTEMPARAMETERS", this.Connection);
            // If the parameters trl is not a BaseSqlTrl, nothing is read and the fields keep their
            // earlier values, which are null on a first call.
            BaseSqlTrl sqlTrl = sysParmTrl as BaseSqlTrl;
            if (sqlTrl != null)
            {
                FastTable parameterTable = (FastTable)sqlTrl.Data;
                foreach (FastRow row in parameterTable)
                {
                    string value = NotDBNullString(row["VALUE"]);
                    string columnName = row["PARAMETER"].ToString();

                    switch (columnName)
                    {
                        case "SYSADM":
                            this.m_Install_SYSADM = value;
                            break;

                        case "SYSADM2":
                            this.m_Install_SYSADM2 = value;
                            break;

                        case "SYSOPR1":
                            this.m_Install_SYSOPR1 = value;
                            break;

                        case "SYSOPR2":
                            this.m_Install_SYSOPR2 = value;
                            break;

                        case "SECADM1":
                            this.m_Install_SECADM1 = value;
                            break;

                        case "SECADM2":
                            this.m_Install_SECADM2 = value;
                            break;

                        case "SECADM1_TYPE":
                            secadm1Type = value;
                            break;

                        case "SECADM2_TYPE":
                            secadm2Type = value;
                            break;
                    }
                }

                // A SECADM value counts as an authid only when its type parameter reads exactly
                // AUTHID. A missing type parameter stays an empty string, so it also blanks the
                // value. For example, SECADM1 = X with SECADM1_TYPE = ROLE leaves
                // m_Install_SECADM1 empty, so no row is flagged or added for it.
                if (secadm1Type != "AUTHID")
                {
                    this.m_Install_SECADM1 = string.Empty;
                }

                if (secadm2Type != "AUTHID")
                {
                    this.m_Install_SECADM2 = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gathers each distinct, non-empty install authid that is not already a grantee, in the
        /// fixed order SYSADM, SYSADM2, SYSOPR1, SYSOPR2, SECADM1, SECADM2, and appends one row for
        /// each. For example, with SYSADM = A and SYSOPR1 = A and no row for A, one row for A is
        /// added with Y in INSTALL_SYSADM and INSTALL_SYSOPR.
        /// </summary>
        private void AddMissingInstallUsers(List<string> Users)
        {
            List<string> newUsers = new List<string>();
            // Null or empty authids are skipped, so an unset parameter adds no row.
            this.CheckAndAddUser(Users, newUsers, m_Install_SYSADM);
            this.CheckAndAddUser(Users, newUsers, m_Install_SYSADM2);
            this.CheckAndAddUser(Users, newUsers, m_Install_SYSOPR1);
            this.CheckAndAddUser(Users, newUsers, m_Install_SYSOPR2);
            this.CheckAndAddUser(Users, newUsers, m_Install_SECADM1);
            this.CheckAndAddUser(Users, newUsers, m_Install_SECADM2);

            // Load process to avoid CollectionChanged event 
            this.FastTable.BeginLoadData();
            foreach (string newUser in newUsers)
            {
                // The column layout is 0 USER, 1 GRANTOR and 2 GRANTOR_AUTH, followed by the
                // authority columns in arColNames order. An added row has no grantor, and every
                // authority starts as N.
                object[] newRow = new object[this.FastTable.Columns.Count];
                newRow[0] = newUser;
                newRow[1] = string.Empty;
                newRow[2] = string.Empty;
                for (int i = 3; i < this.FastTable.Columns.Count; i++)
                {
                    newRow[i] = "N";
                }

                if (newUser == this.m_Install_SYSADM || newUser == this.m_Install_SYSADM2)
                {
                    // An arColNames index plus 3 gives the table column, which relies on
                    // arColNames following the 10.1 SELECT order after its first three columns.
                    // For example, INSTALL_SYSADM at index 0 maps to column 3, and INSTALL_SECADM
                    // at index 5 maps to column 8.
                    newRow[Array.IndexOf(arColNames, "INSTALL_SYSADM") + 3] = "Y";
                }

                if (newUser == this.m_Install_SYSOPR1 || newUser == this.m_Install_SYSOPR2)
                {
                    newRow[Array.IndexOf(arColNames, "INSTALL_SYSOPR") + 3] = "Y";
                }

                if (newUser == this.m_Install_SECADM1 || newUser == this.m_Install_SECADM2)
                {
                    newRow[Array.IndexOf(arColNames, "INSTALL_SECADM") + 3] = "Y";
                }

                this.FastTable.AddRow(newRow);
            }
            // Added rows are accepted while still in load mode; Done calls AcceptChanges again for
            // the whole table afterwards.
            this.FastTable.AcceptChanges();
            this.FastTable.EndLoadData();
        }

        /// <summary>
        /// The parameter named m_Install_SYSADM hides the field and holds whichever authid was
        /// passed in. Also checking NewUsers means an authid set in two parameters is added only
        /// once. The comparisons are exact and case-sensitive.
        /// </summary>
        private void CheckAndAddUser(List<string> Users, List<string> NewUsers, string m_Install_SYSADM)
        {
            if (!string.IsNullOrEmpty(m_Install_SYSADM) && !Users.Contains(m_Install_SYSADM) && !NewUsers.Contains(m_Install_SYSADM))
            {
                NewUsers.Add(m_Install_SYSADM);
            }
        }

        /// <summary>
        /// The 8.1 text. RTRIM removes trailing blanks from GRANTEE and GRANTOR. FOR FETCH ONLY
        /// WITH UR reads the catalog read-only without waiting on locks, and ORDER BY keeps each
        /// user's grants together, sorted by grantor.
        /// </summary>
        private static string strUserAuthZosSql_v8 =
        "SELECT \r\n" +
        "SYSIBM.RTRIM(GRANTEE) AS USER,\r\n" +
        "SYSIBM.RTRIM(GRANTOR) AS GRANTOR,\r\n" +
        "AUTHHOWGOT AS GRANTOR_AUTH,\r\n" +
        "SYSADMAUTH as SYSADM,\r\n" +
        "SYSCTRLAUTH AS SYSCTRL,\r\n" +
        "SYSOPRAUTH AS SYSOPR,\r\n\r\n" +

        "ALTERBPAUTH AS ALTERBP,\r\n" +
        "ARCHIVEAUTH AS ARCHIVE,\r\n" +
        "BINDADDAUTH AS BINDADD,\r\n" +
        "BINDAGENTAUTH AS BINDAGENT,\r\n" +
        "BSDSAUTH AS BSDS,\r\n" +
        "CAPTURE1AUTH AS CAPTURE1,\r\n" +
        "CAPTURE2AUTH AS CAPTURE2,\r\n" +
        "CREATEALIASAUTH AS CREATEALIAS,\r\n" +
        "CREATEDBAAUTH AS CREATEDBA,\r\n" +
        "CREATEDBCAUTH AS CREATEDBC,\r\n" +
        "CREATESGAUTH AS CREATESG,\r\n" +
        "CREATETMTABAUTH AS CREATETMTAB,\r\n" +
        "DISPLAYAUTH AS DISPLAY,\r\n" +
        "MON1AUTH AS MON1,\r\n" +
        "MON2AUTH AS MON2,\r\n" +
        "RECOVERAUTH AS RECOVER,\r\n" +
        "STOPALLAUTH AS STOPALL,\r\n" +
        "STOSPACEAUTH AS STOSPACE,\r\n" +
        "TRACEAUTH AS TRACE\r\n\r\n" +

        "FROM SYSIBM.SYSUSERAUTH        \r\n" +
        "ORDER BY USER, GRANTOR\r\n" +
        "FOR FETCH ONLY WITH UR";

        /// <summary>
        /// The 9.1 text selects the same columns, in the same order, as the 8.1 text.
        /// </summary>
        private static string strUserAuthZosSql_v9 =
            "SELECT \r\n" +
           "SYSIBM.RTRIM(GRANTEE) AS USER,\r\n" +
            "SYSIBM.RTRIM(GRANTOR) AS GRANTOR,\r\n" +
            "AUTHHOWGOT AS GRANTOR_AUTH,\r\n" +
            "SYSADMAUTH as SYSADM,\r\n" +
            "SYSCTRLAUTH AS SYSCTRL,\r\n" +
            "SYSOPRAUTH AS SYSOPR,\r\n\r\n" +

            "ALTERBPAUTH AS ALTERBP,\r\n" +
            "ARCHIVEAUTH AS ARCHIVE,\r\n" +
            "BINDADDAUTH AS BINDADD,\r\n" +
            "BINDAGENTAUTH AS BINDAGENT,\r\n" +
            "BSDSAUTH AS BSDS,\r\n" +
            "CAPTURE1AUTH AS CAPTURE1,\r\n" +
            "CAPTURE2AUTH AS CAPTURE2,\r\n" +
            "CREATEALIASAUTH AS CREATEALIAS,\r\n" +
            "CREATEDBAAUTH AS CREATEDBA,\r\n" +
            "CREATEDBCAUTH AS CREATEDBC,\r\n" +
            "CREATESGAUTH AS CREATESG,\r\n" +
            "CREATETMTABAUTH AS CREATETMTAB,\r\n" +
            "DISPLAYAUTH AS DISPLAY,\r\n" +
            "MON1AUTH AS MON1,\r\n" +
            "MON2AUTH AS MON2,\r\n" +
            "RECOVERAUTH AS RECOVER,\r\n" +
            "STOPALLAUTH AS STOPALL,\r\n" +
            "STOSPACEAUTH AS STOSPACE,\r\n" +
            "TRACEAUTH AS TRACE\r\n\r\n" +

            "FROM SYSIBM.SYSUSERAUTH        \r\n" +
            "ORDER BY USER, GRANTOR\r\n" + 
            "FOR FETCH ONLY WITH UR";

        /// <summary>
        /// The empty-string INSTALL_ columns are placeholders that Done fills in. From
        /// INSTALL_SYSADM onward, the column order must stay in step with arColNames, because
        /// AddMissingInstallUsers indexes added rows by that array.
        /// </summary>
        private static string strUserAuthZosSql_v10 =
            "SELECT \r\n" + 
           "SYSIBM.RTRIM(GRANTEE) AS USER,\r\n" +
            "SYSIBM.RTRIM(GRANTOR) AS GRANTOR,\r\n" +
            "AUTHHOWGOT AS GRANTOR_AUTH,\r\n" + 
            "'' as INSTALL_SYSADM,\r\n" +
            "SYSADMAUTH as SYSADM,\r\n" +
            "SYSCTRLAUTH AS SYSCTRL,\r\n" + 
            "'' AS INSTALL_SYSOPR,\r\n" + 
            "SYSOPRAUTH AS SYSOPR,\r\n" +
            "'' AS INSTALL_SECADM,\r\n" + 
            "SDBADMAUTH AS DBADM,\r\n\r\n" +
      
            "ACCESSCTRLAUTH AS ACCESSCTRL,\r\n" +
            "ALTERBPAUTH AS ALTERBP,\r\n" +
            "ARCHIVEAUTH AS ARCHIVE,\r\n" +
            "BINDADDAUTH AS BINDADD,\r\n" +
            "BINDAGENTAUTH AS BINDAGENT,\r\n" +
            "BSDSAUTH AS BSDS,\r\n" +
            "CAPTURE1AUTH AS CAPTURE1,\r\n" +
            "CAPTURE2AUTH AS CAPTURE2,\r\n" +
            "CREATEALIASAUTH AS CREATEALIAS,\r\n" +
            "CREATEDBAAUTH AS CREATEDBA,\r\n" +
            "CREATEDBCAUTH AS CREATEDBC,\r\n" +
            "CREATESECUREAUTH AS CREATESECURE,\r\n" +
            "CREATESGAUTH AS CREATESG,\r\n" +
            "CREATETMTABAUTH AS CREATETMTAB,\r\n" +
            "DATAACCESSAUTH AS DATAACCESS,\r\n" +
            "DEBUGSESSIONAUTH AS DEBUGSESSION,\r\n" +
            "DISPLAYAUTH AS DISPLAY,\r\n" +
            "EXPLAINAUTH AS EXPLAIN,\r\n" +
            "MON1AUTH AS MON1,\r\n" +
            "MON2AUTH AS MON2,\r\n" +
            "RECOVERAUTH AS RECOVER,\r\n" +                      
            "SQLADMAUTH AS SQLADM,\r\n" +
            "STOPALLAUTH AS STOPALL,\r\n" +
            "STOSPACEAUTH AS STOSPACE,\r\n" +
            "TRACEAUTH AS TRACE\r\n\r\n" +

            "FROM SYSIBM.SYSUSERAUTH        \r\n" +
            "ORDER BY USER, GRANTOR\r\n" +
            "FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Maps DBNull to an empty string and anything else to its ToString. A plain null reference
        /// is not expected here, since ToString would throw on it.
        /// </summary>
        private static string NotDBNullString(object obj)
        {
            if (obj != DBNull.Value)
            {
                return obj.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the six listed column names get a caption from Global.GetString; every other column
        /// keeps the caption it already had.
        /// </summary>
        private void SetCustomColumnCaptions(FastTable table)
        {
            foreach (FastColumn column in table.Columns)
            {
                switch (column.ColumnName)
                {
                    case "GRANTOR_AUTH":
                        column.Caption = Global.GetString("Grantor Auth");
                        break;

                    case "GRANTOR":
                        column.Caption = Global.GetString("Grantor");
                        break;

                    case "USER":
                        column.Caption = Global.GetString("User");
                        break;

                    case "INSTALL_SYSADM":
                        column.Caption = Global.GetString("Install SYSADM");
                        break;
                    case "INSTALL_SYSOPR":
                        column.Caption = Global.GetString("Install SYSOPR");
                        break;
                    case "INSTALL_SECADM":
                        column.Caption = Global.GetString("Install SECADM");
                        break;
                }
            }
        }

        /// <summary>
        /// Rewrites each single-letter GRANTOR_AUTH code in place as a name from Global.GetString.
        /// The value is trimmed first, so a padded code still matches. For example, L becomes the
        /// SYSCTRL string. Codes not listed, including an empty one, are left unchanged.
        /// </summary>
        private void ReplaceHowGot()
        {
            foreach (FastRow row in this.FastTable.Rows)
            {
                if (row.Table.Columns.Contains("GRANTOR_AUTH"))
                {
                    string authValue = row["GRANTOR_AUTH"].ToString().Trim();
                    switch (authValue)
                    {
                        case "C":
                            row["GRANTOR_AUTH"] = Global.GetString("DBCTRL");
                            break;

                        case "D":
                            row["GRANTOR_AUTH"] = Global.GetString("DBADM");
                            break;

                        case "E":
                            row["GRANTOR_AUTH"] = Global.GetString("SECADM");
                            break;

                        case "G":
                            row["GRANTOR_AUTH"] = Global.GetString("ACCESSCTRL");
                            break;

                        case "K":
                            row["GRANTOR_AUTH"] = Global.GetString("SQLADM");
                            break;

                        case "L":
                            row["GRANTOR_AUTH"] = Global.GetString("SYSCTRL");
                            break;

                        case "M":
                            row["GRANTOR_AUTH"] = Global.GetString("DBMAINT");
                            break;

                        case "O":
                            row["GRANTOR_AUTH"] = Global.GetString("SYSOPR");
                            break;

                        case "S":
                            row["GRANTOR_AUTH"] = Global.GetString("SYSADM");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the grid control behind the clicked bar item and invalidates its trl's cached
        /// data. If the item's instance is not a BaseGridViewControl, nothing happens.
        /// </summary>
        public static void Refresh(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UIActionEntry ue = UIActionEntry.GetUIActionEntry(e.Item);
            BaseGridViewControl ctrl = ue.Instance as BaseGridViewControl;
            
            if (ctrl != null)
            {
                BaseSqlTrl trl = ctrl.Trl as BaseSqlTrl;
                trl.InvalidateCache();
            }
        }

        /// <summary>
        /// Enables the item only when at least one selected grid row maps to a FastRow, and stops
        /// scanning at the first such row. With no grid control behind the item, it is disabled.
        /// </summary>
        public static void CheckSelected(DevExpress.XtraBars.BarItem item)
        {
            bool hasSelection = false;

            UIActionEntry ue = UIActionEntry.GetUIActionEntry(item);
            BaseGridViewControl ctrl = ue.Instance as BaseGridViewControl;
            
            if (ctrl != null)
            {
                foreach (int row in ctrl.Grid.GridView.GetSelectedRows())
                {
                    FastRow r = ctrl.Grid.GridView.GetRow(row) as FastRow;
                    if (r != null)
                    {
                        hasSelection = true;
                        break;
                    }
                }
            }

            if (item != null)
            {
                item.Enabled = hasSelection;
            }
        }

        /// <summary>
        /// Set only by Init and shared by every instance through the constructor.
        /// </summary>
        static Sql sqlUserAuthZosTrl;

        public override string Description
        {
            get { return DB2Captions.AdministrativeAuthorities; }
        }

        /// <summary>
        /// Lists every column after USER, GRANTOR and GRANTOR_AUTH in 10.1 SELECT order: 32 names,
        /// so a 10.1 table has 35 columns. The array is used both for ReplaceGrant and for the +3
        /// index arithmetic, so reordering it without the query text puts flags in the wrong
        /// column.
        /// </summary>
        static string[] arColNames = new string[] {"INSTALL_SYSADM", "SYSADM", "SYSCTRL", "INSTALL_SYSOPR","SYSOPR","INSTALL_SECADM",
                    "DBADM", "ACCESSCTRL","ALTERBP","ARCHIVE","BINDADD","BINDAGENT","BSDS",
                    "CAPTURE1","CAPTURE2","CREATEALIAS","CREATEDBA","CREATEDBC","CREATESECURE","CREATESG",
                    "CREATETMTAB","DATAACCESS","DEBUGSESSION","DISPLAY","EXPLAIN","MON1",
                    "MON2","RECOVER","SQLADM","STOPALL","STOSPACE","TRACE"};
    }

}
