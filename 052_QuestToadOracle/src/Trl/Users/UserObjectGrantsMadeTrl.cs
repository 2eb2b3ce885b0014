/*
 * Builds a tree table of the object privileges that the schema named in this node's location has
 * granted to others. Reading BackgroundData resets the shared row counter, recreates the DataTable
 * and runs one grant query over sys.objauth$ and related dictionary tables, filtered on the
 * grantor's name. Result rows with the same privilege and object become one Privilege row, with a
 * User row for each grantee beneath it. The ID and ParentID columns link each row to its parent.
 * Without DBA status the query is replaced by a one-row message, and a failed query leaves the
 * table empty. Show hosts the result in a tree-list control.
 */
using System;
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.ActionManagement;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Oracle;
using System.Windows.Forms;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Processing;

namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserObjectGrantsMadeTrl : BackgroundCachedTrl, ITrlShowExtended
    {
        /// <summary>
        /// Output table, recreated on every BuildTable call: ID, ParentID and ImageIndex numbers
        /// followed by nine text columns.
        /// </summary>
        private DataTable TreeDataTable;
        /// <summary>
        /// Last ID assigned; it is incremented before every Add, so the first row gets ID 1, and
        /// ParentID 0 marks a top-level row. It is reset only in BuildTable.
        /// </summary>
        private int rowid;
        /// <summary>
        /// Schema name parsed from the location; GetGrantsMade binds it to :f1 as the grantor name.
        /// </summary>
        private string currSchema = string.Empty;

        public UserObjectGrantsMadeTrl(string location, IConnection conn)
            : base (location, conn)
        {
            // TrlParser reads this node's location to find the schema whose grants are listed.
            TrlParser parser = new TrlParser(this);
            currSchema = parser.Schema;
            Name = Description = Global.GetString("Grants made");
            NotificationManager.AddSubscriber(this);
        }

        /// <summary>
        /// Registers the SQL texts under "Oracle", "8.1" with separate DBA and NONDBA variants; the
        /// query methods below pass the string fields to adapters directly rather than reading
        /// these Sql objects.
        /// </summary>
        public static void Init()
        {
            UserObjectSystemRolesSql.Add(GetUserRolesDba, "Oracle", "8.1", "DBA");
            UserObjectSystemRolesSql.Add(GetNonDba, "Oracle", "8.1", "NONDBA");

            UserObjectGrantsMadeSql.Add(GetObjectGrantsPerRole, "Oracle", "8.1", "DBA");
            UserObjectGrantsMadeSql.Add(GetNonDba, "Oracle", "8.1", "NONDBA");
        }

        private static Sql UserObjectSystemRolesSql = new Sql(typeof(UserObjectGrantsMadeTrl), "UserRolesforObjectPrivs", "Get Roles for a User before getting Object Privs granted per Role");
        /// <summary>
        /// Roles granted to the bound name or to PUBLIC, ordered by role name; columns
        /// granted_role, admin_option and grantee are read by position in RowToNewTableRow.
        /// </summary>
        private static string GetUserRolesDba = "Select drp.granted_role, drp.admin_option, drp.grantee " +
                                  "  FROM dba_role_privs drp "+
                                  "  WHERE drp.grantee = :f1 " +
                                "   OR drp.grantee = 'PUBLIC' order by drp.granted_role";

        /// <summary>
        /// Returns a single row: the message text in column 0 followed by eight single spaces, so
        /// it fills the same positions 0 to 7 that grant rows use. The literal is compared verbatim
        /// in RowToNewTableRow and GetObjectGrantsForRole, so every copy must change together.
        /// </summary>
        private static string GetNonDba = "Select 'Select on dba_role_privs is necessary for this Tab', " +
            " ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ' from dual";

        private static Sql UserObjectGrantsMadeSql = new Sql(typeof(UserObjectGrantsMadeTrl), "UserObjectGrants", "Get Object Grants for a User");
        /// <summary>
        /// UNION ALL of object-level grants (col# null) on the listed object types and column-level
        /// grants on TABLE and VIEW objects; both branches return eight columns in the same order.
        /// string.Format fills {0} with a sys.user$ alias, "ur" for grantor or "ue" for grantee, to
        /// choose whose name must equal :f1. Any literal brace added to this text would have to be
        /// doubled. grantable is YES when option$ is odd.
        /// </summary>
        private static string GetObjectGrantsPerRole = @"select tpm.name privilege,
       decode(mod(oa.option$,2), 1, 'YES', 'NO') grantable,
       ue.name grantee,
       ur.name grantor,
       u.name owner,
       decode(o.TYPE#, 0, 'NEXT OBJECT', 1, 'INDEX', 2, 'TABLE', 3, 'CLUSTER',
                       4, 'VIEW', 5, 'SYNONYM', 6, 'SEQUENCE',
                       7, 'PROCEDURE', 8, 'FUNCTION', 9, 'PACKAGE',
                       11, 'PACKAGE BODY', 12, 'TRIGGER',
                       13, 'TYPE', 14, 'TYPE BODY',
                       19, 'TABLE PARTITION', 20, 'INDEX PARTITION', 21, 'LOB',
                       22, 'LIBRARY', 23, 'DIRECTORY', 24, 'QUEUE',
                       28, 'JAVA SOURCE', 29, 'JAVA CLASS', 30, 'JAVA RESOURCE',
                       32, 'INDEXTYPE', 33, 'OPERATOR',
                       34, 'TABLE SUBPARTITION', 35, 'INDEX SUBPARTITION',
                       40, 'LOB PARTITION', 41, 'LOB SUBPARTITION',
                       42, 'MATERIALIZED VIEW',
                       43, 'DIMENSION',
                       44, 'CONTEXT', 46, 'RULE SET', 47, 'RESOURCE PLAN',
                       48, 'CONSUMER GROUP',
                       51, 'SUBSCRIPTION', 52, 'LOCATION',
                       55, 'XML SCHEMA', 56, 'JAVA DATA',
                       57, 'SECURITY PROFILE', 59, 'RULE',
                       62, 'EVALUATION CONTEXT',
                       'UNDEFINED') object_type,
       o.name object_name,
       '' column_name
        from sys.objauth$ oa, sys.obj$ o, sys.user$ u, sys.user$ ur, sys.user$ ue,
             table_privilege_map tpm
        where oa.obj# = o.obj#
          and oa.grantor# = ur.user#
          and oa.grantee# = ue.user#
          and oa.col# is null
          and oa.privilege# = tpm.privilege
          and u.user# = o.owner#
          and o.TYPE# in (2, 4, 6, 9, 7, 8, 42, 23, 22, 13, 33, 32)
  and {0}.name = :f1
union all -- column level grants
select tpm.name privilege,
       decode(mod(oa.option$,2), 1, 'YES', 'NO') grantable,
       ue.name grantee,
       ur.name grantor,
       u.name owner,
       decode(o.TYPE#, 0, 'NEXT OBJECT', 1, 'INDEX', 2, 'TABLE', 3, 'CLUSTER',
                       4, 'VIEW', 5, 'SYNONYM', 6, 'SEQUENCE',
                       7, 'PROCEDURE', 8, 'FUNCTION', 9, 'PACKAGE',
                       11, 'PACKAGE BODY', 12, 'TRIGGER',
                       13, 'TYPE', 14, 'TYPE BODY',
                       19, 'TABLE PARTITION', 20, 'INDEX PARTITION', 21, 'LOB',
                       22, 'LIBRARY', 23, 'DIRECTORY', 24, 'QUEUE',
                       28, 'JAVA SOURCE', 29, 'JAVA CLASS', 30, 'JAVA RESOURCE',
                       32, 'INDEXTYPE', 33, 'OPERATOR',
                       34, 'TABLE SUBPARTITION', 35, 'INDEX SUBPARTITION',
                       40, 'LOB PARTITION', 41, 'LOB SUBPARTITION',
                       42, 'MATERIALIZED VIEW',
                       43, 'DIMENSION',
                       44, 'CONTEXT', 46, 'RULE SET', 47, 'RESOURCE PLAN',
                       48, 'CONSUMER GROUP',
                       51, 'SUBSCRIPTION', 52, 'LOCATION',
                       55, 'XML SCHEMA', 56, 'JAVA DATA',
                       57, 'SECURITY PROFILE', 59, 'RULE',
                       62, 'EVALUATION CONTEXT',
                       'UNDEFINED') object_type,
       o.name object_name,
       c.name column_name
from sys.objauth$ oa, sys.obj$ o, sys.user$ u, sys.user$ ur, sys.user$ ue,
     sys.col$ c, table_privilege_map tpm
where oa.obj# = o.obj#
  and oa.grantor# = ur.user#
  and oa.grantee# = ue.user#
  and oa.obj# = c.obj#
  and oa.col# = c.col#
  and bitand(c.property, 32) = 0 /* not hidden column */
  and oa.col# is not null
  and oa.privilege# = tpm.privilege
  and u.user# = o.owner#
  and o.TYPE# in (2, 4)
  and {0}.name = :f1
";

        /// <summary>
        /// Each read rebuilds the whole table from the database; this getter keeps nothing between
        /// reads.
        /// </summary>
        protected override object BackgroundData
        {
            get { return BuildTable(); }
        }

        private DataTable BuildTable()
        {
            // Busy is disposed in the finally block, so it is released even when building throws.
            Busy busy = new Busy();
            // Resetting the counter together with the fresh table makes every rebuild number its
            // rows from 1.
            rowid = 0;
            
            CreateDatatable();

            try
            {
                // The schema's grants are rooted at ParentID 0, so they form the top level of the
                // tree.
                GetGrantsMade();
            }
            finally
            {
                busy.Dispose();
            }
            return TreeDataTable;
        }

        private void GetGrantsMade()
        {
            //Get All Object Grants made by our schema
           GetObjectGrantsForRole(0, currSchema);
        }


        /// <summary>
        /// Adds a Role row from one role-query row (role, admin option, grantee), then that role's
        /// grants as children. On DBA connections it also recurses into the roles returned for that
        /// role name. Given the non-DBA message row, it stops after the Role row.
        /// </summary>
        private void RowToNewTableRow(int parentid, FastRow row)
        {
            rowid++;
            TreeDataTable.Rows.Add(new object[] {
                                                   rowid,
                                                   parentid,
                                                   104,
                                                   row[0].ToString(),
                                                   row[1].ToString(),
                                                   row[2].ToString(),
                                                   ' ',
                                                   ' ',
                                                   ' ',
                                                   ' ',
                                                   ' ',
                                                  "Role"});

            // Exact match with GetNonDba's first column; the message row names no role to expand.
            if (row[0].ToString() == "Select on dba_role_privs is necessary for this Tab")
                return;

            GetObjectGrantsForRole(rowid, row[0].ToString());

            OracleToadConnection ocon = Connection as OracleToadConnection;

            // Nested roles are fetched only on DBA connections; GetChildRoles reads
            // dba_role_privs.
            if (!ocon.IsDba)
                return;

            // The lookup returns roles granted to this role and also to PUBLIC, and each result is
            // passed back into this method.
            FastTable subtable = GetChildRoles(row[0].ToString());

            // Stays 0 when there are no child roles; otherwise it takes the ID most recently
            // assigned at this point.
            int newparentid = 0;
            if (subtable.Rows.Count > 0)
                newparentid = rowid;

            foreach (FastRow r in subtable.Rows)
            {
                RowToNewTableRow(newparentid, r);
            }

        }

        /// <summary>
        /// Runs the role query for the given grantee name. Any exception from creating the adapter
        /// or filling the table is swallowed and gives an empty table, so callers add no children.
        /// </summary>
        private FastTable GetChildRoles(string role)
        {
            FastTable subtable = new FastTable();

            try
            {
                IFastDataAdapter subdataAdapter = Connection.Adapter(ConnectionType.Default, GetUserRolesDba, role);
                subdataAdapter.Fill(subtable);

            }
            catch { }

            return subtable;
        }

        /// <summary>
        /// DBA connections run the grant query with {0} set to "ur", so :f1 matches the grantor and
        /// the result is the grants made by owner. Other connections get the one-row message. Any
        /// failure returns an empty table.
        /// </summary>
        private FastTable GetObjectGrants(string owner)
        {
            FastTable table = new FastTable();
            try
            {
                string sql = string.Empty;
                sql = string.Format(GetObjectGrantsPerRole, "ur");

                OracleToadConnection ocon = Connection as OracleToadConnection;

                ToadDataAdapter dataAdapter;
                if (ocon.IsDba)
                     dataAdapter = ocon.Adapter
                        (ConnectionType.Default, sql, owner);
                else
                    dataAdapter = ocon.Adapter
                       (ConnectionType.Default, GetNonDba);

                dataAdapter.Fill(table);
            }
            catch { }

            return table;
        }

        /// <summary>
        /// Groups the query result into Privilege rows under parentid, each followed by one User
        /// row per grantee, and returns the number of Privilege rows added. Example from rowid 0:
        /// rows (SELECT, EMP, A), (SELECT, EMP, B), (INSERT, EMP, A) give Privilege 1, with Users 2
        /// and 3 under it, then Privilege 4, with User 5 under it; the method returns 2.
        /// </summary>
        private int GetObjectGrantsForRole(int parentid, string role)
        {
            FastTable table = GetObjectGrants(role);
            int rowcount = 0;
            int newparentid = 0;

            string oldname = string.Empty;
            string oldobjname = string.Empty;
            

            foreach (FastRow r in table.Rows)
            {
                // A new Privilege row starts whenever the trimmed privilege (column 0) or object
                // name (column 6) differs from the previous row's. The query has no ORDER BY, so
                // only adjacent matching rows share a node. Column name is not part of the key, so
                // column grants with the same privilege on one object share the first row's node.
                if (oldname.Trim() != r[0].ToString().Trim() ||
                        oldobjname.Trim() != r[6].ToString().Trim())
                        {
                        
                    rowid++;
                    TreeDataTable.Rows.Add(new object[] {
                                                   rowid,
                                                   parentid,
                                                   110,
                                                   r[0].ToString(),
                                                   r[1].ToString(),
                                                   r[2].ToString(),
                                                   r[3].ToString(),
                                                   r[4].ToString(),
                                                   r[5].ToString(),
                                                   r[6].ToString(),
                                                   r[7].ToString(),
                                                   "Privilege"});

                    rowcount++;
                    // Following User rows attach to this Privilege row until the key changes.
                    newparentid = rowid;

                }
                // The non-DBA message gets only the Privilege row above: no User row is added and
                // the remembered key is not updated.
                if (r[0].ToString() != "Select on dba_role_privs is necessary for this Tab")
                {
                      // A User row carries the grantee name in the Privilege column and leaves the
                      // other data columns empty.
                      rowid++;
                      TreeDataTable.Rows.Add(new object[] {
                                                   rowid,
                                                   newparentid,
                                                   114,
                                                   r[2].ToString(),
                                                   string.Empty,
                                                   string.Empty,
                                                   string.Empty,
                                                   string.Empty,
                                                   string.Empty,
                                                   string.Empty,
                                                   string.Empty,
                                                   "User"});


                      oldname = r[0].ToString();
                      oldobjname = r[6].ToString();
                      
                }

            }

            return rowcount;
        }
        /// <summary>
        /// Defines twelve columns in the order that every Rows.Add array in this class follows;
        /// adding or moving a column means updating each of those arrays.
        /// </summary>
        private void CreateDatatable()
        {
            TreeDataTable = new DataTable();
            TreeDataTable.TableName = "UserRoles";
            TreeDataTable.Columns.AddRange(new DataColumn[] {
														new DataColumn("ID", typeof(double)),
														new DataColumn("ParentID", typeof(double)),
														new DataColumn("ImageIndex", typeof(double)),
														new DataColumn("Privilege", typeof(string)),
														new DataColumn("Admin?", typeof(string)),
                                                        new DataColumn("Grantee", typeof(string)),
                                                        new DataColumn("Grantor", typeof(string)),
                                                        new DataColumn("Owner", typeof(string)),
                                                        new DataColumn("Object Type", typeof(string)),
                                                        new DataColumn("Object Name", typeof(string)),
                                                        new DataColumn("Column Name", typeof(string)),
                                                        new DataColumn("Type", typeof(string))
														});
        }

        #region ITrlShowExtended Members

        /// <summary>
        /// Reuses previous when it is a BasicTreeListControl and otherwise creates one, then points
        /// the control's Trl at this node. SimpleExtensible is constructed only for a control
        /// created here, not for one passed back in.
        /// </summary>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            BasicTreeListControl formerTree = previous as BasicTreeListControl;
            if (formerTree == null)
                formerTree = new BasicTreeListControl();
            formerTree.Trl = this;
            ContainerControl cc = formerTree as ContainerControl;
            if ((ContainerControl)formerTree != previous && cc != null)
            {
                if (formerTree != null)
                {
                    SimpleExtensible extension = new SimpleExtensible(cc, Connection);
                }
            }
            return formerTree;
        }

        /// <summary>
        /// Explicit interface form; passing null means a new control is always created.
        /// </summary>
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion
    }
}
