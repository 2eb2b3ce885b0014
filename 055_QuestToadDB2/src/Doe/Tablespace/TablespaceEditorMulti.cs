using System.Globalization;
using DevExpress.XtraBars;
using Quest.Toad.DB2.Common;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.Tablespace
{
    /// <summary>
    /// Alters several LUW tablespaces at once: dropped table recovery, prefetch size, transfer
    /// rate, overhead and the comment, each only when set.
    /// </summary>
    public sealed class TablespaceEditorMulti : DB2MultiAlterForm
    {
        private readonly TablespacePropertiesMulti properties;

        public TablespaceEditorMulti(Quest.Toad.Db.IConnection connection)
        {
            DatabaseType = "Tablespace";
            Operation = Global.GetString("Alter Tablespaces");
            properties = new TablespacePropertiesMulti(connection);
        }

        protected override object MultiProperties
        {
            get { return properties; }
        }

        /// <summary>Opens the editor on the tablespaces the action was invoked on.</summary>
        public static void AlterTS(object sender, ItemClickEventArgs e)
        {
            ShowEditor(GetActionTrls(sender, e));
        }

        /// <summary>Opens the editor on the given tablespaces (listTrl: the tablespace list they come from).</summary>
        public static void AlterTS(object action, ITrl[] trls, ITrl listTrl)
        {
            ShowEditor(trls);
        }

        private static void ShowEditor(ITrl[] trls)
        {
            OpenEditor(trls, objects => new TablespaceEditorMulti(objects[0].Connection));
        }

        protected override void AppendStatements(NotificationInfo info, ITrl trl)
        {
            string alter = "ALTER TABLESPACE " + QualifiedName(trl, false) + " ";
            if (properties.TableRecovery.HasValue)
                AppendStatement(info, alter + "DROPPED TABLE RECOVERY " + (IsTrue(properties.TableRecovery.Value) ? "ON" : "OFF"));
            if (!string.IsNullOrEmpty(properties.PrefetchSize) && properties.PrefetchSize != GlobalString.Unchanged)
                AppendStatement(info, alter + "PREFETCHSIZE " + properties.PrefetchSize);
            if (properties.TransferRate.HasValue)
                AppendStatement(info, alter + "TRANSFERRATE " + properties.TransferRate.Value.ToString(CultureInfo.InvariantCulture));
            if (properties.Overhead.HasValue)
                AppendStatement(info, alter + "OVERHEAD " + properties.Overhead.Value.ToString(CultureInfo.InvariantCulture));
            AppendComment(info, trl, "TABLESPACE", false, properties.Comment);
        }
    }
}
