/*
 * Lists the tablespace use privileges held by one grantee. There is one catalog query for DB2 LUW
 * and one for DB2 for z/OS, and both are registered on a shared Sql object by Init. Init has to
 * run before any instance is built, because the constructor copies that static Sql. When loading
 * finishes, Done passes the result table through ProcessDone. On z/OS this condenses the rows and
 * hides GRANTEE. For both providers it then sets captions and converts the USEOFAUTH flag. Show
 * returns a grid control that is either bound to this object or filled with an empty or copied
 * table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Security;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    public sealed class UserTablespaceAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
    {
        /// <summary>
        /// LUW query. The GROUP BY collapses catalog rows that repeat the same tablespace, grantor
        /// and use flag into one row. The two parameters are, in order, the grantee type and the
        /// grantee name.
        /// </summary>
        private const string StrTablespaceAuth =
                @"
SELECT TBSPACE as NAME, GRANTOR, USEAUTH as USEOFAUTH
FROM SYSCAT.TBSPACEAUTH
WHERE GRANTEETYPE = ? AND GRANTEE = ?
GROUP BY TBSPACE, GRANTOR, USEAUTH
ORDER BY TBSPACE, GRANTOR
FOR FETCH ONLY with UR";

        /// <summary>
        /// z/OS query. It takes resource grants of OBTYPE 'R' and joins them to SYSTABLESPACE on
        /// name and database, so QUALIFIER holds the tablespace's database name. GRANTEE is
        /// compared after RTRIM, so the bound name needs no trailing padding.
        /// </summary>
        private const string StrTablespaceAuthZos =
            @"
SELECT
    SYSIBM.RTRIM(RES.QUALIFIER) as QUALIFIER,
    SYSIBM.RTRIM(RES.NAME) as NAME,
    SYSIBM.RTRIM(RES.GRANTOR) as GRANTOR,
    SYSIBM.RTRIM(RES.GRANTEE) as GRANTEE,
    RES.USEAUTH AS USEOFAUTH
FROM SYSIBM.SYSRESAUTH RES, SYSIBM.SYSTABLESPACE TS
WHERE RES.OBTYPE = 'R'
    AND RES.GRANTEETYPE = ?
    AND SYSIBM.RTRIM(RES.GRANTEE) = ?
    AND RES.NAME = TS.NAME
    AND RES.QUALIFIER = TS.DBNAME
ORDER BY RES.QUALIFIER, RES.NAME, RES.GRANTOR
FOR FETCH ONLY with UR";

        /// <summary>
        /// Shared by every instance and stays null until Init has run.
        /// </summary>
        private static Sql _sqlTablespaceAuth;

        public static void Init()
        {
            _sqlTablespaceAuth = new Sql(typeof(UserTablespaceAuthTrl),
                                         "ShowPrivilegesOnTablespaces",
                                         "Show Privileges", StrTablespaceAuth, "DB2", "8.1");
            // The z/OS text is added to the same Sql under the DB2ZOS provider key, alongside the
            // LUW text keyed DB2.
            _sqlTablespaceAuth.Add(StrTablespaceAuthZos, "DB2ZOS", "8.1");
        }

        public UserTablespaceAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlTablespaceAuth;
            Name = Common.GlobalString.TableSpace;
        }

        protected override void Done(object sender, EventArgs args)
        {
            // Post-processing runs before the base handler, so captions and converted flags are
            // already in place when base.Done sees the table.
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        private void ProcessDone(Quest.FastData.FastTable table)
        {
            // Only the z/OS query returns GRANTEE and QUALIFIER columns, so condensing and hiding
            // GRANTEE happen only for that provider.
            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(table, true, true, "NAME");
                table.AcceptChanges();
                TrlUtil.HideColumn(table, "GRANTEE");
            }
            // Caption keys are read from the column arrays by position. QUALIFIER comes from the
            // z/OS list, and the LUW result has no such column.
            SetColumnCaptions(new Dictionary<string, string>
                                  {
                                      {TablespaceAuthColumns[0].Name, DB2Captions.Tablespace},
                                      {TablespaceAuthColumnsZos[0].Name, DB2Captions.Database},
                                      {TablespaceAuthColumns[2].Name, DB2Captions.Use},
                                      {TablespaceAuthColumns[1].Name, DB2Captions.Grantor},
                                  });

            // USEOFAUTH is the only privilege column handed to ReplaceGrant.
            string[] privs = new string[] { TablespaceAuthColumns[2].Name };
           DBUtil.ReplaceGrant(table, privs);



        }
        /// <summary>
        /// LUW result shape: NAME, GRANTOR, USEOFAUTH. ProcessDone reads these by index, so
        /// reordering them changes which caption each column gets. Show also uses this array to
        /// build empty copy tables.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] TablespaceAuthColumns = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("USEOFAUTH", typeof(string))
                                                                              };
        /// <summary>
        /// z/OS result shape. ProcessDone reads only index 0 (QUALIFIER), and the whole array
        /// shapes empty copy tables.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] TablespaceAuthColumnsZos = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("QUALIFIER", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTEE", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("USEOFAUTH", typeof(string))
                                                                              };

        public override Control Show(Control previous)
        {
            return Show(previous, false);
        }

        public Control Show(Control previous, bool copy)
        {
            // A previous control is reused only when it is already a BaseGridViewControl;
            // otherwise a new one is created.
            BaseGridViewControl ctrl = previous is BaseGridViewControl the_control
                                           ? (BaseGridViewControl)previous
                                           : new BaseGridViewControl();
            ctrl.Grid.AllowOpenInReportDesigner = false;
            ctrl.Grid.AllowOpenInTableBrowser = false;
            ctrl.Grid.ShowNavigatorPanel = Toad.Grid.SettingOverride.Enable;
            ctrl.Grid.ColumnAutoWidth = false;



            // Three cases. Without copy, the control is bound to this object. With copy on an
            // unloaded (IsNew) object, it gets an empty table of the right shape. Otherwise it
            // gets FastTable.Copy() rather than the live table.
            if (!copy)
            {
                ctrl.Trl = this;
            }
            else if (IsNew)
            {
                Quest.FastData.FastTable t = new Quest.FastData.FastTable();
                t.Columns.AddRange(Connection.Type == "DB2ZOS" ? TablespaceAuthColumnsZos : TablespaceAuthColumns);
                // The empty table goes through the same post-processing as a loaded result, so its
                // captions, hidden column and flag handling match.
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
        /// The parameterless interface form passes null, so it always creates a new control without
        /// copy.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        /// <summary>
        /// This class and its sibling auth classes that implement ITrlHelpTopic all return topic
        /// "1003" in "Toad.chm".
        /// </summary>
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
