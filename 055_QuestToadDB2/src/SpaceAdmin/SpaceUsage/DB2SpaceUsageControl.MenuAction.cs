/*
 * Declares, inside the partial DB2SpaceUsageControl class, a private enumeration of menu actions:
 * None plus five named operations.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList.Nodes;

using Quest.Data.DB2.Admin;
using Quest.Toad.Controls;
using Quest.Toad.DataGridReport;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Bindings.Common;
using Quest.Toad.DB2.Bindings.DB2102_c;
using Quest.Toad.DB2.Bindings.DB2105_c;
using Quest.Toad.DB2.Bindings.DB2117_c;
using Quest.Toad.DB2.Bindings.DB2117_z;
using Quest.Toad.DB2.DB2117_c;
using Quest.Toad.DB2.DB2117_z;
using Quest.Toad.DB2.DB2912_c;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.Logging;
using Quest.Toad.Notification;
using Quest.Toad.Reporting.Services;
using Quest.Toad.SQLEditor;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    /// <summary>
    /// DB2SpaceUsageControl
    /// </summary>
    public partial class DB2SpaceUsageControl : BaseUserControl, ISettingsEventSink, IDB2SpaceUsageControl
    {
        /// <summary>
        /// Being private and nested, this enum is reachable only from this class; members take
        /// implicit values from zero in declaration order, so Reorg is 1 and ViewSpaceHist is 5.
        /// </summary>
        private enum MenuAction
        {
            /// <summary>
            /// None is zero, so an unassigned field of this type reads as None.
            /// </summary>
            None,
            Reorg,
            Runstats,
            Alter,
            SpaceCalc,
            ViewSpaceHist
        }
    }
}
