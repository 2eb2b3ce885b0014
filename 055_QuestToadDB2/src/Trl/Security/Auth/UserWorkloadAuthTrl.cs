/*
 * Lists the workload usage privileges a grantee holds, read from SYSCAT.WORKLOADAUTH. Only a DB2
 * provider entry is registered, with no z/OS variant. When loading finishes, ProcessDone sets
 * captions and converts the USAGEAUTH flag before base.Done runs. Show builds a
 * BaseGridViewControl that is either bound to this object or filled with an empty or copied table.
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
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    public sealed class UserWorkloadAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
    {
        /// <summary>
        /// Ordered by workload and then grantor. The two parameters are the grantee type and the
        /// grantee.
        /// </summary>
        private const string StrWorkloadAuth =
                @"
SELECT
    WorkloadName as Name,
    GRANTOR,
    USAGEAUTH
FROM syscat.WorkloadAuth
WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY WorkloadName, GRANTOR
FOR FETCH ONLY with UR";

        private static Sql _sqlWorkloadAuth;

        public static void Init()
        {
            // There is no Add call, so only the DB2 text exists on this Sql.
            _sqlWorkloadAuth = new Sql(typeof(UserWorkloadAuthTrl),
                                         "ShowPrivilegesOnWorkload",
                                         "Show Privileges", StrWorkloadAuth, "DB2", "9.7");
        }

        public UserWorkloadAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlWorkloadAuth;

            // The name is looked up by resource key rather than through a GlobalString property.
            Name = Global.GetString("Workloads");
        }

        protected override void Done(object sender, EventArgs args)
        {
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        private void ProcessDone(Quest.FastData.FastTable table)
        {
            // Keys are read by index: 1 is GRANTOR, 0 is NAME and 2 is USAGEAUTH. Their order in
            // the dictionary does not matter.
            SetColumnCaptions(new Dictionary<string, string>
                                  {
                                      {WorkloadColumns[1].Name, DB2Captions.Grantor},
                                      {WorkloadColumns[0].Name, DB2Captions.Name},
                                      {WorkloadColumns[2].Name, DB2Captions.Usage}
                                  });

            // USAGEAUTH is the only privilege column converted.
            string[] privs = new string[] { WorkloadColumns[2].Name };
            DBUtil.ReplaceGrant(table, privs);



        }
        /// <summary>
        /// Index order is relied on in ProcessDone and matches the query's column order.
        /// </summary>
        private static readonly Quest.FastData.FastColumn[] WorkloadColumns = new[]
                                                                              {
                                                                                  new Quest.FastData.FastColumn("NAME", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("USAGEAUTH", typeof(string))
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
            ctrl.Grid.AllowOpenInReportDesigner = false;
            ctrl.Grid.AllowOpenInTableBrowser = false;
            ctrl.Grid.ShowNavigatorPanel = Toad.Grid.SettingOverride.Enable;
            ctrl.Grid.ColumnAutoWidth = false;


            if (!copy)
            {
                ctrl.Trl = this;
            }
            else if (IsNew)
            {
                Quest.FastData.FastTable t = new Quest.FastData.FastTable();
                // One schema serves every connection type, since only one query exists.
                t.Columns.AddRange(WorkloadColumns);
                ProcessDone(t);
                ctrl.Grid.DataSource = t;
            }
            else
            {
                ctrl.Grid.DataSource = FastTable.Copy();
            }

            return ctrl;
        }

        Control ITrlShow.Show()
        {
            // Passes null, so a new control is always built without copy.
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
