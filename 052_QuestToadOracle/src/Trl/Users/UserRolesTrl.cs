/*
 * Builds a tree of the roles granted to a user and to PUBLIC, with each role's own granted roles
 * nested beneath it. BackgroundData runs BuildTable, which resets the table and the shared rowid
 * counter and then passes each top-level grant to RowToNewTableRow. That method adds a row and
 * recurses through GetChildRoles, and each child takes its parent's ID as its ParentID. Without
 * DBA rights, a single message row is shown instead.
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

namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserRolesTrl : BackgroundCachedTrl, ITrlShowExtended
    {
        private static Sql UserRolesSql = new Sql(typeof(UserRolesTrl), "UserRoles", "Get granted roles for a User");
        private static string GetUserRoleInfoDba = 
@"Select drp.granted_role, drp.admin_option, drp.default_role, drp.grantee 
  FROM dba_role_privs drp 
  WHERE drp.grantee = :f1 
   OR drp.grantee = 'PUBLIC' order by drp.granted_role";


        private static string GetNonDba =
@"Select 'Select on dba_role_privs is necessary for this Tab', 
' ', ' ', ' ' from dual";
                



        /// <summary>
        /// Rebuilt from scratch on each BuildTable call; its column order must match the values
        /// passed to Rows.Add.
        /// </summary>
        private FastTable TreeDataTable;
        /// <summary>
        /// The last ID handed out. It is incremented before each use, so IDs start at 1 and 0 can
        /// mark top-level rows.
        /// </summary>
        private int rowid;

       

        public UserRolesTrl(string location, IConnection conn) : base(location, conn)
        {
            this.Name = this.Description =
                Global.GetString("Role Grants");
        }

        public static void Init()
        {

            UserRolesSql.Add(UserRolesTrl.GetUserRoleInfoDba, "Oracle", "8.1", "DBA");
            UserRolesSql.Add(UserRolesTrl.GetNonDba, "Oracle", "8.1", "NONDBA");
        }

        protected override object BackgroundData
        {
            get
            {
                return BuildTable();
            }
        }

        /// <summary>
        /// Returns the roles granted to the given grantee plus every PUBLIC grant, or the single
        /// message row when the connection has no DBA rights. Any failure is swallowed and yields
        /// an empty table.
        /// </summary>
        private Quest.FastData.FastTable GetChildRoles(string role)
        {
            Quest.FastData.FastTable t = new FastTable();
            try
            {
                OracleToadConnection oc = this.Connection as OracleToadConnection;
                ToadDataAdapter toadDataAdapter;
                if (oc.IsDba)
                {
                    toadDataAdapter = oc.Adapter(ConnectionType.Primary, UserRolesTrl.GetUserRoleInfoDba, role);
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


        private FastTable BuildTable()
        {
            rowid = 0;
            this.CreateDatatable();

            using (Busy b = new Busy())
            {


                try
                {
                    TrlParser tp = new TrlParser(this);
                    FastTable origtable = this.GetChildRoles(tp.Schema);
                    // Top-level rows get parent 0, and RowToNewTableRow then walks each one's
                    // nested grants depth-first.
                    foreach (Quest.FastData.FastRow r in origtable.Rows)
                    {
                        this.RowToNewTableRow(0, r);
                    }
                }
                catch (Exception exc)
                {
                    // The failure is reported, and any rows added before it are still returned.
                    NotificationManager.Exception(this, exc);
                }


            }
            return this.TreeDataTable;
        }

        /// <summary>
        /// Adds one grant row under parentid and then, unless it is the message row, adds that
        /// role's own grants beneath it. Example: if CONNECT gets ID 1 and has two non-PUBLIC child
        /// grants, those children get IDs 2 and 3 with ParentID 1, and the next top-level role gets
        /// ID 4.
        /// </summary>
        private void RowToNewTableRow(int parentid, Quest.FastData.FastRow row)
        {
            this.rowid++;
            this.TreeDataTable.Rows.Add(this.rowid, parentid, 104,
               row[0].ToString(), row[1].ToString(), row[2].ToString(), row[3].ToString());          

            // child roles
            if(row[0].ToString() == "Select on dba_role_privs is necessary for this Tab")
            {
                // The message row has no real role to expand, so the recursion stops here.
                return;
            }
            // Each nested call also returns the PUBLIC grants; they are skipped below as they are
            // already listed at the top level.
            Quest.FastData.FastTable tchildroles = this.GetChildRoles(row[0].ToString());

            int parent=0;
            if (tchildroles.Rows.Count > 0)
            {
                // Captured now because the recursive calls below advance rowid, and every child
                // must point at this row's ID rather than a later one.
                parent = this.rowid;
            }

            foreach (Quest.FastData.FastRow roow in tchildroles.Rows)
            {
                if (roow[3].ToString() == "PUBLIC")
                {
                    continue;
                }
                this.RowToNewTableRow(parent,  roow);
            }


        }

        private void CreateDatatable()
        {
            this.TreeDataTable = new FastTable();
            this.TreeDataTable.TableName = "UserRoles";
            FastColumn[] columns = new FastColumn[]
            {
                new FastColumn("ID", typeof(int)),
                new FastColumn("ParentID", typeof(int)),
                new FastColumn("ImageIndex", typeof(int)),
                new FastColumn("Role", typeof(string)),
                new FastColumn("Admin?", typeof(string)),
                new FastColumn("Default", typeof(string)),
                new FastColumn("Grantee", typeof(string)),
            };
            TreeDataTable.Columns.AddRange(columns);
        }


       
        #region ITrlShow Members

        /// <summary>
        /// Reuses previous when it is already a BasicTreeListControl and otherwise creates a new
        /// one; in both cases the control is pointed at this instance.
        /// </summary>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            BasicTreeListControl uc = previous as BasicTreeListControl;
            if(uc == null)
            {
                uc = new BasicTreeListControl();
            }
            uc.Trl = this;

            ContainerControl container = uc;
            // Only a newly created control gets a SimpleExtensible, so a reused control is not
            // wrapped again.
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
