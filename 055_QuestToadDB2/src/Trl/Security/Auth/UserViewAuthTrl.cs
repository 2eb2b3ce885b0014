/*
 * Lists the privileges one grantee holds on views. The LUW query unions table-level TABAUTH grants
 * with column-level COLAUTH grants, and the column-level rows carry every table-level flag as 'N'.
 * The z/OS query reads SYSTABAUTH and has no CONTROL flag. When loading finishes, ProcessDone
 * condenses the rows, hides GRANTEE, sets captions and converts a provider-specific list of flag
 * columns. The plain Show override returns a TableGrantsViewControl, while the copy-aware overload
 * returns a BaseGridViewControl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Security;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    public sealed class UserViewAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
    {
        /// <summary>
        /// The Parameters CTE binds the two placeholders once, as grantee type and grantee, and
        /// both branches match against it through a row-value IN. The second branch makes views
        /// where the grantee has only column grants show up with all flags 'N'. Its DISTINCT folds
        /// one row per column into one row per view, grantor and grantee. The joins on Type 'V'
        /// keep views only, and the ORDER BY sorts the whole union.
        /// </summary>
        private const string StrViewAuth =  @"
WITH Parameters (UorG, Grantee) as
        (select cast(? as char), cast(? as varchar(128)) from SYSIBM.SYSDUMMY1)

SELECT Auth.TabSchema as Schema, Auth.TabName as Name,
  Auth.Grantor, Auth.Grantee, Auth.SELECTAUTH, Auth.INSERTAUTH, Auth.UPDATEAUTH,
  Auth.DELETEAUTH, Auth.CONTROLAUTH
FROM SYSCAT.TABAUTH Auth, SYSCAT.TABLES Tabs
WHERE (Auth.GranteeType, Auth.Grantee) in (SELECT * from Parameters) and
  Auth.TabName = Tabs.TabName and Auth.TabSchema = Tabs.TabSchema and Tabs.Type = 'V'

UNION ALL

SELECT DISTINCT Cols.TabSchema as Schema, Cols.TabName as Name,
  Cols.Grantor, Cols.Grantee, cast('N' as Char) as SelectAuth, cast('N' as Char) as InsertAuth,
  cast('N' as Char) as UpdateAuth, cast('N' as Char) as DeleteAuth, cast('N' as Char) as ControlAuth
FROM SYSCAT.COLAUTH Cols, SYSCAT.TABLES Tabs2
WHERE (Cols.GranteeType, Cols.Grantee) in (SELECT * from Parameters) and
  Cols.TabName = Tabs2.TabName and Cols.TabSchema = Tabs2.TabSchema and Tabs2.Type = 'V'

ORDER BY Schema, Name, Grantor
FOR FETCH ONLY with UR";

        /// <summary>
        /// z/OS query. When UpdateCols is '*', the UpdateAuth column is reported as a blank instead
        /// of the catalog flag. SCHEMA is replaced by CREATOR, and there is no CONTROLAUTH column.
        /// </summary>
        private const string StrViewAuthZos =
            @"SELECT SYSIBM.RTRIM(Auth.TCreator) as Creator, Auth.TTName as Name,
        SYSIBM.RTRIM(Auth.Grantor) as Grantor, SYSIBM.RTRIM(Auth.Grantee) as Grantee,
        Auth.SelectAuth, Auth.INSERTAUTH,
        CASE Auth.UpdateCols
          WHEN '*' THEN ' '
          ELSE Auth.UpdateAuth
        END AS UpdateAuth,
        Auth.DeleteAuth
        FROM SYSIBM.SYSTABAUTH Auth, SYSIBM.SYSTABLES Tabs
        WHERE Auth.TCreator = Tabs.Creator and
          Auth.TTName = Tabs.Name and
          Tabs.Type = 'V' and
          Auth.GranteeType = ? and Auth.Grantee = ? 
        ORDER BY Creator, Name, Grantor
        FOR FETCH ONLY WITH UR";

        private static Sql _sqlViewAuth;

        public static void Init()
        {
            // LUW text under DB2, with the z/OS variant added under DB2ZOS on the next line.
            _sqlViewAuth = new Sql(typeof (UserViewAuthTrl), "ShowPrivilegesOnView", "Show Privileges", StrViewAuth,
                                   "DB2", "8.1");
            _sqlViewAuth.Add(StrViewAuthZos, "DB2ZOS", "8.1");
        }

        public UserViewAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlViewAuth;
            Name = Common.GlobalString.Views;
        }

        protected override void Done(object sender, EventArgs args)
        {
            // No null check is made here, unlike UserViewColumnAuthTrl.Done.
            ProcessDone(FastTable);

            base.Done(sender, args);
        }

        private void ProcessDone(Quest.FastData.FastTable table)
        {
            // Unlike the tablespace class, condensing, accepting and hiding GRANTEE run for every
            // provider, because both queries return GRANTEE.
            DBUtil.CondenseGrants(table, true, true, "NAME");
            table.AcceptChanges();
            TrlUtil.HideColumn(table, "GRANTEE");
            // One map covers both providers. SCHEMA and CONTROLAUTH exist only in the LUW result,
            // and CREATOR exists only in the z/OS result.
            SetColumnCaptions(new Dictionary<string, string>
                                  {
                                      {"GRANTOR", DB2Captions.Grantor},
                                      {"NAME", DB2Captions.Name},
                                      {"SELECTAUTH", DB2Captions.Select},
                                      {"INSERTAUTH", DB2Captions.Insert},
                                      {"UPDATEAUTH", DB2Captions.Update},
                                      {"DELETEAUTH", DB2Captions.Delete},
                                      {"SCHEMA", DB2Captions.Schema},
                                      {"CONTROLAUTH",DB2Captions.Control},
                                      {"CREATOR",DB2Captions.Creator}
                                  });

            string[] privs;

            // LUW converts five flag columns including CONTROLAUTH, and z/OS converts four. Any
            // other connection type throws only after the condensing and caption steps above have
            // already been applied to the table.
            switch (Connection.Type)
            {
                case "DB2":
                    privs = new string[] { "SELECTAUTH", "INSERTAUTH", "UPDATEAUTH", "DELETEAUTH", "CONTROLAUTH" };
                    DBUtil.ReplaceGrant(table, privs);
                    break;

                case "DB2ZOS":
                    privs = new string[] { "SELECTAUTH", "INSERTAUTH", "UPDATEAUTH", "DELETEAUTH" };
                    DBUtil.ReplaceGrant(table, privs);
                    break;
                default:
                    throw new BaseException("Invalid DB2 provider type");
            }


        }
        /// <summary>
        /// LUW result shape, using the upper-case names that DB2 gives the unquoted aliases. Show
        /// uses it only to build empty copy tables.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] ViewAuthColumns = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("SCHEMA", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTEE", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("SELECTAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("INSERTAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("UPDATEAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("DELETEAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("CONTROLAUTH", typeof(string))
                                                                              };
        /// <summary>
        /// z/OS result shape, with CREATOR first and no CONTROLAUTH.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] ViewAuthColumnsZOS = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("CREATOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTEE", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("SELECTAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("INSERTAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("UPDATEAUTH", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("DELETEAUTH", typeof(string))
                                                                              };
        /// <summary>
        /// This non-copy path uses TableGrantsViewControl and reuses the previous control only when
        /// it is of that type. It applies none of the grid settings that the copy overload sets.
        /// </summary>
        public override Control Show(Control previous)
        {
            TableGrantsViewControl ctrl = previous is TableGrantsViewControl the_control
                                              ? (TableGrantsViewControl)previous
                                              : new TableGrantsViewControl();
            ctrl.Trl = this;


            return ctrl;
        }
        /// <summary>
        /// Even with copy false, this overload binds a BaseGridViewControl, not the
        /// TableGrantsViewControl that the override uses.
        /// </summary>
        public Control Show(Control previous, bool copy)
        {
            BaseGridViewControl ctrl = previous is BaseGridViewControl the_control
                                           ? (BaseGridViewControl)previous
                                           : new BaseGridViewControl();
            ctrl.Grid.AllowOpenInReportDesigner = false;
            ctrl.Grid.AllowOpenInTableBrowser = false;
            ctrl.Grid.ShowNavigatorPanel = Toad.Grid.SettingOverride.Enable;
            ctrl.Grid.ColumnAutoWidth = false;


            // The branches work as in the tablespace class: bind without copy, an empty shaped
            // table when IsNew, otherwise FastTable.Copy().
            if (!copy)
            {
                ctrl.Trl = this;
            }
            else if (IsNew)
            {
                Quest.FastData.FastTable t = new Quest.FastData.FastTable();
                t.Columns.AddRange(Connection.Type == "DB2ZOS" ? ViewAuthColumnsZOS : ViewAuthColumns);
                // For a connection type other than DB2 or DB2ZOS, this call throws from
                // ProcessDone's switch.
                ProcessDone(t);
                ctrl.Grid.DataSource = t;
            }
            else
            {
                ctrl.Grid.DataSource = FastTable.Copy();
            }

            return ctrl;
        }

        /// <summary>
        /// Show(null) resolves to the override, so the interface form returns a new
        /// TableGrantsViewControl.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        public string HelpTopic
        {
            get { return "1003"; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }
    }
}
