/*
 * Builds a tree of a user's system privileges: directly granted privileges at the top, then each
 * role granted to the user or PUBLIC with its privileges and sub-roles nested beneath it.
 * BuildTable resets the table and the shared rowid counter, adds the direct privileges, and hands
 * each role to RowToNewTableRow. That method recurses through GetChildRoles and
 * GetSystemPrivsForRole and removes roles left with nothing under them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Processing;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.ActionManagement;
using System.Windows.Forms;
using System.Data;

namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserSystemPrivsTrl : BackgroundCachedTrl, ITrlShowExtended
    {
        private static Sql UserSystemPrivsSql = new Sql(typeof(UserSystemPrivsTrl), "UserRolesforSystemPrivs", "Get Roles for a User before getting Privs per Role");
        private static string GetUserRolesDba =
@"Select drp.granted_role, drp.admin_option, drp.default_role, drp.grantee 
  FROM dba_role_privs drp 
  WHERE drp.grantee = :f1 
   OR drp.grantee = 'PUBLIC' order by drp.granted_role";


        private static string GetNonDba =
@"Select 'Select on dba_role_privs is necessary for this Tab', 
' ', ' ', ' ' from dual";

        private static Sql UserSystemPrivsDetailsSql = new Sql(typeof(UserSystemPrivsTrl), "UserSystemPrivs", "Get system privileges for a User");
        private static string GetSystemPrivsPerRole =
@"Select 
  dsp.privilege, dsp.admin_option, dsp.grantee 
  FROM dba_sys_privs dsp
  WHERE dsp.grantee = :f1 order by dsp.privilege";


        /// <summary>
        /// A System.Data.DataTable, so the pruning in RowToNewTableRow can use Select and
        /// Rows.Remove; it is rebuilt on each BuildTable call.
        /// </summary>
        private DataTable TreeDataTable;
        /// <summary>
        /// The last ID handed out, shared across the recursion. IDs start at 1, which leaves 0 for
        /// top-level rows.
        /// </summary>
        private int rowid;

        /// <summary>
        /// Parsed once in the constructor and used as the grantee for every rebuild.
        /// </summary>
        private string currSchema = String.Empty;

        public UserSystemPrivsTrl(string location, IConnection conn) : base(location, conn)
        {
            this.Name = this.Description =
                Global.GetString("System Privs");

            TrlParser tp = new TrlParser(this);
            currSchema = tp.Schema;
            
        }

        public static void Init()
        {

            UserSystemPrivsSql.Add(UserSystemPrivsTrl.GetUserRolesDba, "Oracle", "8.1", "DBA");
            UserSystemPrivsSql.Add(UserSystemPrivsTrl.GetNonDba, "Oracle", "8.1", "NONDBA");

            UserSystemPrivsDetailsSql.Add(UserSystemPrivsTrl.GetSystemPrivsPerRole, "Oracle", "8.1", "DBA");
            // Both Sql objects get the same NONDBA message query.
            UserSystemPrivsDetailsSql.Add(UserSystemPrivsTrl.GetNonDba, "Oracle", "8.1", "NONDBA");
        }

        protected override object BackgroundData
        {
            get
            {
                return BuildTable();
            }
        }

        private DataTable BuildTable()
        {
            this.rowid = 0;
            this.CreateDatatable();
            using (Busy b = new Busy())
            {


                try
                {

                    //add all system privs
                    GetSystemPrivsForRole(0, this.currSchema);

                    // The top-level roles also include the PUBLIC grants, and each one goes in at
                    // parent 0.
                    FastTable origtable = this.GetChildRoles(this.currSchema);
                    foreach (FastRow r in origtable.Rows)
                    {
                        this.RowToNewTableRow(0, r);
                    }
                }
                catch (Exception exc)
                {
                    NotificationManager.Exception(this, exc);
                }


            }
            return this.TreeDataTable;
        }

        /// <summary>
        /// A role row is added first so its privileges can use its ID as parent, then removed when
        /// nothing ends up beneath it; IDs already taken are not reused, so gaps appear.
        /// </summary>
        private void RowToNewTableRow(int parentid, Quest.FastData.FastRow row)
        {
            this.rowid++;

            // The last column gets "Role" rather than a grantee; the role's own grantee in row[3]
            // is not displayed.
            DataRow dr = this.TreeDataTable.Rows.Add(this.rowid, parentid, 104,
               row[0].ToString(), row[1].ToString(), row[2].ToString(), "Role");


            if (row[0].ToString() == "Select on dba_role_privs is necessary for this Tab")
            {
                // The message row has no role behind it, so it is kept and nothing is expanded.
                return;
            }

            // Captured before the recursion below advances rowid, so this role's privileges and
            // sub-roles point at this row.
            int roleid = this.rowid;
            int recordCount = GetSystemPrivsForRole(roleid, row[0].ToString());

            OracleToadConnection oc = this.Connection as OracleToadConnection;                 
            // Without DBA rights no sub-roles are fetched, and the role stays only if a privilege
            // row was added under it.
            if (!oc.IsDba)
            {
                if (recordCount == 0)
                {
                    this.TreeDataTable.Rows.Remove(dr);
                }
                return;
            }

            // child roles
            FastTable tchildroles = this.GetChildRoles(row[0].ToString());

            int parent=0;
            if (tchildroles.Rows.Count > 0)
            {
                parent = roleid;
            }

            foreach (FastRow roow in tchildroles.Rows)
            {
                // GetChildRoles also returns every PUBLIC grant; keeping only the rows whose
                // grantee is this role skips those.
                if (roow[3].ToString() != row[0].ToString())
                {
                    continue;
                }
                this.RowToNewTableRow(parent,  roow);
            }

            // Child rows removed by their own calls no longer count. Example: role A (ID 5) has no
            // privileges, and its only sub-role B (ID 6) has none either; B is removed first,
            // Select then finds nothing with ParentID 5, and A is removed too. If B had one
            // privilege (ID 7), both B and A would stay.
            if (recordCount == 0 && this.TreeDataTable.Select("ParentID = " + roleid).Length == 0)
            {
                this.TreeDataTable.Rows.Remove(dr);
            }


        }

        /// <summary>
        /// Returns the roles granted to the grantee plus every PUBLIC grant, always using the DBA
        /// query; any failure is swallowed and leaves an empty table.
        /// </summary>
        private Quest.FastData.FastTable GetChildRoles(string role)
        {
            Quest.FastData.FastTable t = new FastTable();
            try
            {
                using (IFastDataAdapter adapter = this.Connection.Adapter(ConnectionType.Primary, UserSystemPrivsTrl.GetUserRolesDba, role))
                {
                    adapter.Fill(t);
                }
            }
            catch { }
            return t;
        }


        /// <summary>
        /// Returns the privileges granted directly to the grantee, which may be a user or a role.
        /// Without DBA rights, the four-column message row comes back instead, and any failure is
        /// swallowed and yields an empty table.
        /// </summary>
        private Quest.FastData.FastTable GetPrivs(string owner)
        {
            Quest.FastData.FastTable t = new FastTable();
            try
            {
                OracleToadConnection oc = this.Connection as OracleToadConnection;
                ToadDataAdapter toadDataAdapter;
                if (oc.IsDba)
                {
                    toadDataAdapter = oc.Adapter(ConnectionType.Primary,
                        UserSystemPrivsTrl.GetSystemPrivsPerRole, owner);

                }
                else
                {
                    toadDataAdapter = oc.Adapter(ConnectionType.Primary, GetNonDba);

                }

                toadDataAdapter.Fill(t);
            }
            catch { }
            return t;
        }

        /// <summary>
        /// Adds one "Privilege" row under parentid for each fetched row and returns how many were
        /// added; the caller uses that count to decide whether to keep a role.
        /// </summary>
        private int GetSystemPrivsForRole(int parentid, string role)
        {
            int result = 0;
            Quest.FastData.FastTable t =
                this.GetPrivs(role);

            
            foreach (Quest.FastData.FastRow row in t.Rows)
            {
                this.rowid++;
                // The privilege, admin option and grantee land in the Role, Admin? and Default
                // columns.
                this.TreeDataTable.Rows.Add(this.rowid, parentid, 110,
                   row[0].ToString(), row[1].ToString(), row[2].ToString(), "Privilege");

                ++result;
            }
            return result;
        }

        private void CreateDatatable()
        {
            this.TreeDataTable = new System.Data.DataTable();
            this.TreeDataTable.TableName = "UserRoles";
            System.Data.DataColumn[] columns = new System.Data.DataColumn[]
            {
                new System.Data.DataColumn("ID", typeof(double)),
                new System.Data.DataColumn("ParentID", typeof(double)),
                new System.Data.DataColumn("ImageIndex", typeof(double)),
                new System.Data.DataColumn("Role", typeof(string)),
                new System.Data.DataColumn("Admin?", typeof(string)),
                new System.Data.DataColumn("Default", typeof(string)),
                new System.Data.DataColumn("Grantee", typeof(string))
            };

            TreeDataTable.Columns.AddRange(columns);
        }

        #region ITrlShow Members

        /// <summary>
        /// Reuses previous when it is a BasicTreeListControl and otherwise creates a new one; a
        /// SimpleExtensible is attached only to a newly created control.
        /// </summary>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            BasicTreeListControl uc = previous as BasicTreeListControl;
            if (uc == null)
            {
                uc = new BasicTreeListControl();
            }
            uc.Trl = this;

            ContainerControl container = uc;
            if ((uc != previous) && (container != null) && (uc != null))
            {
                SimpleExtensible el = new SimpleExtensible(container, this.Connection);
            }

            return uc;
        }

        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion
    }
}
