/*
 * Presents fifteen DB2 authority check boxes bound to the first row of a FastTable, and each box's
 * designer Tag ("1" to "15") picks its column in m_fields. Setting Trl records whether the grantee
 * is the PUBLIC group. Setting AuthTable finds the connection through the parent chain and then
 * loads the boxes, so Trl should be set first for the enablement rules to see the right grantee.
 * Every box change goes through one handler that writes GrantYes or GrantNo back into that row,
 * and checking the admin box also checks the data-access and access-control boxes when they are
 * enabled. GrantAll and RevokeAll flip the boxes in bulk, so they also write to the row.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using DevExpress.XtraEditors;

namespace Quest.Toad.DB2.Doe
{
    public sealed partial class UserAuthoritiesControl : BaseUserControl
    {
        /// <summary>
        /// True while initCheckBoxes loads the boxes, so the handler skips the admin-box cascade
        /// for loaded values.
        /// </summary>
        private bool initializingData;
        private ITrl trl;
        private bool isGroupPublic = true;

        /// <summary>
        /// Column names in Tag order: a box with Tag n reads and writes m_fields[n - 1], so Tag "5"
        /// maps to QUIESCECONNECTAUTH. Reordering this array breaks that mapping for every box.
        /// </summary>
        private readonly string[] m_fields = {
            "DBADMAUTH", "DATAACCESSAUTH", "ACCESSCTRLAUTH",
            "CONNECTAUTH", "QUIESCECONNECTAUTH", "LOADAUTH",
            "EXPLAINAUTH", "CREATETABAUTH", "IMPLSCHEMAAUTH",
            "BINDADDAUTH", "NOFENCEAUTH", "EXTERNALROUTINEAUTH",
            "SECADM", "SQLADMAUTH", "WLMADMAUTH"
        };

        private FastTable m_AuthTable;
        IConnection m_connection;

        public UserAuthoritiesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True only when all fifteen boxes are unchecked, disabled ones included.
        /// </summary>
        public bool IsNothingChecked
        {
            get
            {
                return !CheckAdminAuth.Checked && !CheckDataAccess.Checked && !CheckAccessControl.Checked && !CheckConnect.Checked &&
                       !CheckConnect2.Checked && !CheckAccess.Checked && !CheckExplain.Checked && !CheckSecAdm.Checked && !CheckSQLAdmin.Checked && !CheckWLMAdmin.Checked &&
                       !CheckCreateTables.Checked && !CheckCreateSchema.Checked && !CheckCreatePackages.Checked && !CheckRegisterRoutines.Checked &&
                       !CheckCreateRoutines.Checked;
            }
        }

        public FastTable AuthTable
        {
            get
            {
                return m_AuthTable;
            }
            set
            {
                m_AuthTable = value;
                // Walks up the parent chain to the nearest DoePageControl and takes its form's
                // connection; if none is found, m_connection keeps its earlier value.
                // initCheckBoxes still runs for a null table and returns at once.
                if (value != null)
                {
                    Control dPage = this;
                    while ((dPage = dPage.Parent) != null)
                    {
                        if (dPage is DoePageControl)
                        {
                            m_connection = ((DoePageControl)dPage).DoeForm.Connection;
                            break;
                        }
                    }
                }
                initCheckBoxes(m_AuthTable);
            }
        }

        public ITrl Trl
        {
            get
            {
                return trl;
            }
            set
            {
                // A null Trl leaves isGroupPublic true. Otherwise it stays true only when the
                // parser's Type is "GROUP" and its DatabaseObject is "PUBLIC", so Type "USER" sets
                // it false.
                isGroupPublic = true;
                trl = value;

                if (trl != null)
                {
                    if ((trl.Parser.Type != "GROUP") || (trl.Parser.DatabaseObject != "PUBLIC"))
                    {
                        isGroupPublic = false;
                    }
                }
            }
        }

        private void CheckConnect_CheckedChanged(object sender, EventArgs e)
        {
            // Without a loaded row there is nothing to write back, so the change only affects the
            // box itself.
            if(m_AuthTable == null || m_AuthTable.Rows.Count == 0)
            {
                // no data
                return;
            }

            CheckEdit chk = sender as CheckEdit;

            if(chk == null)
            {
                return;
            }
            
            int index = -1;
            // A tag that does not parse leaves index at 0, which the range check below rejects, as
            // it does any tag outside 1 to 15.
            int.TryParse((string)chk.Tag,out index);

            if (index < 1 || index > m_fields.Length)
                return;
                
            // Only row 0 holds the authorities, and the column comes from the tag; for example,
            // Tag "12" writes EXTERNALROUTINEAUTH.
            m_AuthTable.Rows[0][m_fields[index - 1]] = chk.Checked ? DbConstant.GrantYes : DbConstant.GrantNo;

            // Checking the admin box outside loading also checks the two boxes below, and each of
            // those raises this handler in turn and writes its own column. Unchecking the admin
            // box cascades nothing.
            if(chk.Tag == CheckAdminAuth.Tag && CheckAdminAuth.Checked && !initializingData)
            {
                if(CheckAccessControl.Enabled)
                {
                    CheckAccessControl.Checked = true;
                }

                if(CheckDataAccess.Enabled)
                {
                    CheckDataAccess.Checked = true;                    
                }
            }
        }

        public void initCheckBoxes(FastTable ft)
        {
            // A table with no rows is ignored, and the boxes keep their current state.
            if (ft == null || ft.Rows.Count < 1) return;

            FastRow fr = ft.Rows[0];
        
            initializingData = true;
            
            // Each box is set only if its column exists, and any value other than the text "No"
            // counts as granted. Each change still passes through the handler, which writes
            // GrantYes or GrantNo into AuthTable's first row, but the admin cascade is skipped
            // because initializingData is set.
            if (ft.Columns.Contains(m_fields[0]))
                CheckAdminAuth.Checked = (fr[m_fields[0]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[1]))
                CheckDataAccess.Checked = (fr[m_fields[1]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[2]))
                CheckAccessControl.Checked = (fr[m_fields[2]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[3]))
                CheckConnect.Checked = (fr[m_fields[3]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[4]))
                CheckConnect2.Checked = (fr[m_fields[4]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[5]))
                CheckAccess.Checked = (fr[m_fields[5]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[6]))
                CheckExplain.Checked = (fr[m_fields[6]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[7]))
                CheckCreateTables.Checked = (fr[m_fields[7]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[8]))
                CheckCreateSchema.Checked = (fr[m_fields[8]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[9]))
                CheckCreatePackages.Checked = (fr[m_fields[9]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[10]))
                CheckRegisterRoutines.Checked = (fr[m_fields[10]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[11]))
                CheckCreateRoutines.Checked = (fr[m_fields[11]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[12]))
                CheckSecAdm.Checked = (fr[m_fields[12]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[13]))
                CheckSQLAdmin.Checked = (fr[m_fields[13]].ToString() == "No") ? false : true;

            if (ft.Columns.Contains(m_fields[14]))
                CheckWLMAdmin.Checked = (fr[m_fields[14]].ToString() == "No") ? false : true;

            // disable the DBADM grant for PUBLIC group
            CheckAdminAuth.Enabled = !isGroupPublic;

            // disable Privileges for DB2 Versions < DB2 V97
            if (m_connection.Version < Constants.Versions.V97)
            {
                // Below version 9.7 these five boxes are disabled but keep whatever value was
                // loaded above.
                CheckDataAccess.Enabled = false;
                CheckAccessControl.Enabled = false;
                CheckExplain.Enabled = false;
                CheckSQLAdmin.Enabled = false;
                CheckWLMAdmin.Enabled = false;
            }
            else
            {
                // From 9.7 on, data access and access control follow the same PUBLIC rule as the
                // admin box, while the other three are always enabled.
                CheckDataAccess.Enabled = !isGroupPublic;
                CheckAccessControl.Enabled = !isGroupPublic;
                CheckExplain.Enabled = true;
                CheckSQLAdmin.Enabled = true;
                CheckWLMAdmin.Enabled = true;
            }

            // Security Administrator Authority only from version 9 on and only for a user or group grantee
            if ((m_connection.Version.Major < 9) || (trl == null) || (trl.Parser.Type != "USER" && trl.Parser.Type != "GROUP"))
            {
                // For example, a version 8 connection, a missing Trl, or any grantee type other
                // than USER or GROUP disables the box.
                CheckSecAdm.Enabled = false;
            }
            else
            {
                CheckSecAdm.Enabled = true;
            }

            initializingData = false;
        }

        public void GrantAll()
        {
            // The admin, security and five version-dependent boxes are checked only while enabled;
            // the other eight are set regardless. When a row is loaded, checking the admin box
            // here also runs the handler's cascade.
            if (CheckAdminAuth.Enabled)
                CheckAdminAuth.Checked = true;

            CheckConnect.Checked = true;
            CheckConnect2.Checked = true;
            CheckAccess.Checked = true;
            CheckCreateTables.Checked = true;
            CheckCreateSchema.Checked = true;
            CheckCreatePackages.Checked = true;
            CheckRegisterRoutines.Checked = true;
            CheckCreateRoutines.Checked = true;
            
            if (CheckSecAdm.Enabled)
                CheckSecAdm.Checked = true;
            
            if (CheckDataAccess.Enabled)
                CheckDataAccess.Checked = true;

            if (CheckAccessControl.Enabled)
                CheckAccessControl.Checked = true;

            if (CheckExplain.Enabled)
                CheckExplain.Checked = true;

            if (CheckSQLAdmin.Enabled)
                CheckSQLAdmin.Checked = true;

            if (CheckWLMAdmin.Enabled)
                CheckWLMAdmin.Checked = true;
        }

        public void RevokeAll()
        {
            // Clears every box, disabled ones too, and when a row is loaded the handler writes
            // GrantNo into each column. Unchecking triggers no cascade.
            CheckAdminAuth.Checked = false;
            CheckConnect.Checked = false;
            CheckConnect2.Checked = false;
            CheckAccess.Checked = false;
            CheckCreateTables.Checked = false;
            CheckCreateSchema.Checked = false;
            CheckCreatePackages.Checked = false;
            CheckRegisterRoutines.Checked = false;
            CheckCreateRoutines.Checked = false;
            CheckSecAdm.Checked = false;
            CheckDataAccess.Checked = false;
            CheckAccessControl.Checked = false;
            CheckExplain.Checked = false;
            CheckSQLAdmin.Checked = false;
            CheckWLMAdmin.Checked = false;
        }
    }
}
