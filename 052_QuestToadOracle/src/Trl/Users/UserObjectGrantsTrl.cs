/*
 * Builds a tree table of the object privileges received by the schema named in the location.
 * Direct grants to the schema go at the top level. Each role granted to the schema or to PUBLIC
 * then gets a Role row with its grants beneath it, and on DBA connections the roles granted to
 * that role are added recursively under it. A role whose query yields no grants is removed before
 * its sub-roles are looked up. Reading BackgroundData rebuilds the whole table, and Show hosts it
 * in a tree-list control.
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
    public sealed class UserObjectGrantsTrl : BackgroundCachedTrl, ITrlShowExtended
    {
        /// <summary>
        /// Recreated on each BuildTable call; its twelve columns include ID and ParentID, which
        /// link child rows to their parents.
        /// </summary>
        private DataTable TreeDataTable;
        /// <summary>
        /// Counter shared by all the row-adding methods; it is incremented before each Add, so IDs
        /// start at 1 and ParentID 0 means top level. Removing a Role row leaves a gap in the IDs.
        /// </summary>
        private int rowid;
        /// <summary>
        /// Schema parsed from the location; it is matched as the grantee and is also the starting
        /// point for role lookups.
        /// </summary>
        private string currSchema = string.Empty;

        public UserObjectGrantsTrl(string location, IConnection conn) : base(location, conn)
        {
            TrlParser parser = new TrlParser(this);
            currSchema = parser.Schema;
            Name = Description = Global.GetString("Object Grants");
            NotificationManager.AddSubscriber(this);
        }

        /// <summary>
        /// Registers the DBA and NONDBA texts in the Sql objects; the methods below use the string
        /// fields directly.
        /// </summary>
        public static void Init()
        {
            UserSystemRolesSql.Add(GetUserRolesDba, "Oracle", "8.1", "DBA");
            UserSystemRolesSql.Add(GetNonDba, "Oracle", "8.1", "NONDBA");

            UserObjectGrantsPerRoleSql.Add(GetObjectGrantsPerRole, "Oracle", "8.1", "DBA");
            UserObjectGrantsPerRoleSql.Add(GetNonDba, "Oracle", "8.1", "NONDBA");

        }


        private static Sql UserSystemRolesSql = new Sql(typeof(UserObjectGrantsTrl), "UserRolesforObjectPrivs", "Get Roles for a User before getting Object Privs granted per Role");
        /// <summary>
        /// Roles granted to :f1 or to PUBLIC, ordered by role name. Columns granted_role,
        /// admin_option and grantee are read by position, and column 2 drives the PUBLIC check in
        /// RowToNewTableRow.
        /// </summary>
        private static string GetUserRolesDba = "Select drp.granted_role, drp.admin_option, drp.grantee " +
                                  "  FROM dba_role_privs drp " +
                                  "  WHERE drp.grantee = :f1 " +
                                "   OR drp.grantee = 'PUBLIC' order by drp.granted_role";

        /// <summary>
        /// A single row: the message in column 0 plus eight single spaces, matching the eight
        /// columns read from grant results. The text is compared verbatim in RowToNewTableRow.
        /// </summary>
        private static string GetNonDba = "Select 'Select on dba_role_privs is necessary for this Tab', " +
            " ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ' from dual";

        private static Sql UserObjectGrantsPerRoleSql = new Sql(typeof(UserSystemPrivsTrl), "UserObjectGrants", "Get Object Grants for a User");
        /// <summary>
        /// UNION ALL of object-level grants on the listed types and column-level grants on tables
        /// and views, eight columns each. GetObjectGrants puts "ue", the grantee alias, into {0},
        /// so :f1 filters on who received the grant; any other literal brace would need doubling
        /// for string.Format.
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
  and bitand(c.property, 32) = 0 
  and oa.col# is not null
  and oa.privilege# = tpm.privilege
  and u.user# = o.owner#
  and o.TYPE# in (2, 4)
  and {0}.name = :f1
";

        /// <summary>
        /// Each read rebuilds the table rather than returning an earlier one.
        /// </summary>
        protected override object BackgroundData
        {
            get { return BuildTable(); }
        }

        private DataTable BuildTable()
        {
            // Disposed in the finally block, so it is released even when building throws.
            Busy busy = new Busy();
            rowid = 0;

            CreateDatatable();

            try
            {
                GetGrantsRecieved();
                
            }
            finally
            {
                busy.Dispose();
            }
            return TreeDataTable;
        }

        /// <summary>
        /// Direct grants are added first, then roles, so the schema's own privileges appear ahead
        /// of the Role rows. Errors in the role phase are reported through
        /// NotificationManager.Exception, and rows already added stay in place.
        /// </summary>
        private void GetGrantsRecieved()
        {
            //Get All Object Grants granted to our schema
           GetObjectGrantsForRole(0,  currSchema);
            //Then get the roles
            try
            {
                // Returns the roles granted to the schema itself, plus PUBLIC's roles.
                FastTable table = GetChildRoles(currSchema);

                foreach (FastRow r in table.Rows)
                {
                    RowToNewTableRow(0, r);
                }

            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex);
            }

            return;

        }

        /// <summary>
        /// Adds a Role row, then that role's grants beneath it. The role is dropped when it has no
        /// grants; otherwise, on DBA connections, the roles granted to it are added beneath it
        /// recursively. Example: Role row 5 gets grant rows 6 and 7, c is 2, and sub-roles get
        /// ParentID 5. If c is 0, row 5 is removed and the next row gets ID 6.
        /// </summary>
        private void RowToNewTableRow(int parentid, FastRow row)
        {
            int newparentid = 0;
            rowid++;
            DataRow drow = TreeDataTable.Rows.Add(new object[] {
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

            // The non-DBA message stays as a Role row and is not expanded.
            if (row[0].ToString() == "Select on dba_role_privs is necessary for this Tab")
                return;

            // Captured before the grant rows advance rowid, so sub-roles hang under this Role row.
            newparentid = rowid;
            int c = GetObjectGrantsForRole(rowid, row[0].ToString());

            //If no Object grants are granted with this role don't include this role in the tree
            if (c == 0)
            {
                // Removal happens before any sub-role lookup, so roles reachable only through a
                // role without direct grants never appear.
                TreeDataTable.Rows.Remove(drow);
                return;
            }

            //check to see if there are grantee's to this role that need to be included in the tree
            OracleToadConnection ocon = Connection as OracleToadConnection;

            if (!ocon.IsDba)
                return;

            // Nested lookup by this role's name; the result also includes PUBLIC's roles.
            FastTable subtable = GetChildRoles(row[0].ToString());

            foreach (FastRow r in subtable.Rows)
            {
                // The query also lists PUBLIC's roles, which belong under the schema, not under
                // this role; following them would reach this role again without end.
                if (r[2].ToString() != "PUBLIC")
                    RowToNewTableRow(newparentid, r);
            }

        }

        /// <summary>
        /// The cast to Quest.Toad.Db.Connection sits inside the try, so a different connection type
        /// gives an empty table and no role rows, just as any query error does.
        /// </summary>
        private FastTable GetChildRoles(string role)
        {
            FastTable subtable = new FastTable();

            try
            {
                ToadDataAdapter subdataAdapter = ((Quest.Toad.Db.Connection)Connection).Adapter(ConnectionType.Default, GetUserRolesDba, role);
                subdataAdapter.Fill(subtable);

            }
            catch { }

            return subtable;
        }

        /// <summary>
        /// DBA connections get the grant query filtered on grantee = owner; other connections get
        /// the one-row message, which becomes a top-level Privilege row. Any failure returns an
        /// empty table, which counts as zero grants.
        /// </summary>
        private FastTable GetObjectGrants(string owner)
        {
            FastTable table = new FastTable();
            try
            {
                string sql = string.Empty;
                sql = string.Format(GetObjectGrantsPerRole, "ue");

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
        /// Adds one Privilege row for every result row under parentid, with no grouping.
        /// RowToNewTableRow uses the returned count to drop roles that have no grants.
        /// </summary>
        private int GetObjectGrantsForRole(int parentid, string role)
        {
            FastTable table = GetObjectGrants(role);
            int rowcount = 0;

            foreach (FastRow r in table.Rows)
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
            }

            return rowcount;
        }
        /// <summary>
        /// Twelve columns in the order each Rows.Add array follows; changing one means changing
        /// every array.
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
        /// Reuses previous when it is a BasicTreeListControl and otherwise creates one, then sets
        /// its Trl to this node. SimpleExtensible is constructed only for a control created here.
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
        /// Passing null means a new control is always created.
        /// </summary>
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion
    }
}
