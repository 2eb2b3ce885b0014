/*
 * Lists a grantee's column-level privileges on view columns, one row per column, with UPDATEAUTH
 * and REFAUTH flags. The LUW query derives both flags from the COLAUTH privilege type and
 * grantable code. The z/OS query takes them from SYSTABAUTH rows joined to SYSCOLAUTH by
 * timestamp. Done skips everything when no table is loaded; otherwise ProcessDone renames three
 * captions on the table itself and converts the two flags. The Show overloads follow the same
 * bind, empty or copy pattern as the sibling classes, but set no grid options.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Security;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    public sealed class UserViewColumnAuthTrl : BaseAuthTrl, ITrlShowCopy
    {
        /// <summary>
        /// Example: PrivType 'U' with Grantable 'G' gives 'UG', which yields UpdateAuth 'G' and
        /// RefAuth 'N'. 'RN' yields UpdateAuth 'N' and RefAuth 'Y'. Any single row can set at most
        /// one of the two flags, and the query has no ORDER BY.
        /// </summary>
        private const string StrViewColumnGrantsLuw =
            @"Select Cols.ColName as Name, 
        Case Cols.PrivType || Cols.Grantable
          when 'UG' then 'G'
          when 'UN' then 'Y'
          else 'N'
        end as UpdateAuth,	 
        Case Cols.PrivType || Cols.Grantable
          when 'RG' then 'G'
          when 'RN' then 'Y'
          else 'N'
        end as RefAuth,
        Cols.TabSchema, Cols.TabName, Cols.Grantor
      From Syscat.Colauth Cols, Syscat.Tables Tabs
      Where Cols.TabName = Tabs.TabName and Cols.TabSchema = Tabs.TabSchema and
        Tabs.Type = 'V' and Cols.GranteeType = ? and Cols.Grantee = ?
      FOR FETCH ONLY with UR";

        /// <summary>
        /// z/OS query. A Privilege of ' ' takes UpdateAuth from the matching SYSTABAUTH row, 'R'
        /// takes ReferencesAuth, and every other value gives 'N'. Rows with GranteeType 'P' are
        /// excluded on top of the parameter match.
        /// </summary>
        private const string StrViewColumnGrantsZos =
            @"Select Cols.ColName as Name,
        Case Cols.Privilege
          when ' ' then Auth.UpdateAuth
          else 'N'
        end as UpdateAuth,
        Case Cols.Privilege
          when 'R' then Auth.ReferencesAuth
          else 'N'
        end as RefAuth,
        Cols.Creator, Cols.TName as TabName, Cols.Grantor  
      From Sysibm.SysColAuth Cols, Sysibm.SysTables Tabs, Sysibm.SysTabAuth Auth
      Where Cols.Timestamp = Auth.Timestamp and
        Cols.Creator = Tabs.Creator and Cols.TName = Tabs.Name and
        Cols.GranteeType <> 'P' and Tabs.Type = 'V' and
        Cols.GranteeType = ? and Cols.Grantee = ?
      FOR FETCH ONLY with UR";

        private static Sql _sqlUserViewColumnAuth;

        public static void Init()
        {
            // LUW text is keyed DB2, and the z/OS text is added under DB2ZOS.
            _sqlUserViewColumnAuth = new Sql(typeof(UserViewColumnAuthTrl), "EditUserViewColumnPrivileges", "Edit User View Column Privileges", StrViewColumnGrantsLuw, "DB2", "8.1");
            _sqlUserViewColumnAuth.Add(StrViewColumnGrantsZos, "DB2ZOS", "8.1");
        }

        public UserViewColumnAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlUserViewColumnAuth;
            Name = GlobalString.ViewColumnGrantsByUser;
        }

        protected override void Done(object sender, EventArgs args)
        {
            FastTable table = FastTable;
            // With no table loaded, this returns before base.Done as well, so the base handler
            // does not run.
            if (table == null)
            {
                return;
            }
            ProcessDone(table);
            base.Done(sender, args);
        }

        private void ProcessDone(FastTable table)
        {


            // Captions are renamed directly on the table passed in, so an empty copy table gets
            // them too. TABSCHEMA or CREATOR, TABNAME and GRANTOR keep their raw names, and no
            // rows are condensed or hidden here.
            FastUtil.RenameCaption(table, "NAME", DB2Captions.ColumnName);
            FastUtil.RenameCaption(table, "REFAUTH", DB2Captions.Reference);
            FastUtil.RenameCaption(table, "UPDATEAUTH", DB2Captions.Update);

            // Both flag columns go through ReplaceGrant.
            string[] privs = new string[] { "UPDATEAUTH", "REFAUTH" };
            DBUtil.ReplaceGrant(table, privs);

        }

        /// <summary>
        /// LUW result shape, with TABSCHEMA in fourth place.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] ViewColumnAuthColumns = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("UPDATEAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("REFAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("TABSCHEMA", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("TABNAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string))
                                                                              };
        /// <summary>
        /// z/OS result shape, where CREATOR takes TABSCHEMA's place.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] ViewColumnAuthColumnsZos = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("UPDATEAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("REFAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("CREATOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("TABNAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string))
                                                                              };
        public override Control Show(Control previous)
        {
            return Show(previous, false);
        }

        public Control Show(Control previous, bool copy)
        {
            BaseGridViewControl ctrl = previous is BaseGridViewControl the_control
                                           ? (BaseGridViewControl)previous
                                           : new BaseGridViewControl();


            if (!copy)
            {
                ctrl.Trl = this;
            }
            else if (IsNew)
            {
                FastTable t = new FastTable();
                // Any connection type other than DB2ZOS gets the LUW column set.
                if (Connection.Type == "DB2ZOS")
                {
                    t.Columns.AddRange(ViewColumnAuthColumnsZos);
                }
                else
                {
                    t.Columns.AddRange(ViewColumnAuthColumns);
                }

                ProcessDone(t);
                ctrl.Grid.DataSource = t;
            }
            else
            {
                // A loaded object gives the grid a Copy() of its table.
                ctrl.Grid.DataSource = FastTable.Copy();
            }

            return ctrl;
        }

        /// <summary>
        /// Passes null, so a new control is always created without copy.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
