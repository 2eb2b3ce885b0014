/*
 * Turns the shared settings of a dialog for several z/OS tables into ALTER TABLE statements. The
 * constructor creates one properties object for the connection and the table count, which the base
 * form reaches through MultiProperties. AlterTable opens one editor for all the chosen tables, on
 * the first table's connection. AppendStatements receives one table at a time and emits one
 * statement per setting that has a value, in a fixed order, followed by the comment.
 */
using DevExpress.XtraBars;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    /// <summary>
    /// Alters several z/OS tables at once: data capture, restrict on drop, append, auditing,
    /// volatile, dropping versioning, disabling archiving and the comment, each only when set.
    /// </summary>
    public sealed class TableEditorZOSMulti : DB2MultiAlterForm
    {
        private readonly TablePropertiesZOSMulti properties;

        public TableEditorZOSMulti(Quest.Toad.Db.IConnection connection, int tableCount)
        {
            DatabaseType = "Table";
            Operation = Global.GetString("Alter Tables");
            properties = new TablePropertiesZOSMulti(connection) { TableCount = tableCount };
        }

        protected override object MultiProperties
        {
            get { return properties; }
        }

        /// <summary>Opens the editor on the tables the action was invoked on.</summary>
        public static void AlterTable(object sender, ItemClickEventArgs e)
        {
            // Only the first table's connection is used, and the array length becomes the table
            // count kept in the properties.
            OpenEditor(GetActionTrls(sender, e), trls => new TableEditorZOSMulti(trls[0].Connection, trls.Length));
        }

        protected override void AppendStatements(NotificationInfo info, ITrl trl)
        {
            // Every statement for this table starts with this prefix, so each setting becomes its
            // own ALTER TABLE statement.
            string alter = "ALTER TABLE " + QualifiedName(trl, true) + " ";
            if (properties.DataCapture.HasValue)
                AppendStatement(info, alter + "DATA CAPTURE " + (properties.DataCapture.Value == CNS2Table.DataCaptureInd.None ? "NONE" : "CHANGES"));
            if (properties.IsRestrictOnDrop.HasValue)
                AppendStatement(info, alter + (IsTrue(properties.IsRestrictOnDrop.Value) ? "ADD" : "DROP") + " RESTRICT ON DROP");
            if (properties.IsAppend.HasValue)
                AppendStatement(info, alter + "APPEND " + (IsTrue(properties.IsAppend.Value) ? "YES" : "NO"));
            if (properties.AuditMode.HasValue)
                AppendStatement(info, alter + "AUDIT " + properties.AuditMode.Value.ToString().ToUpperInvariant());
            if (properties.IsVolatile.HasValue)
                AppendStatement(info, alter + (IsTrue(properties.IsVolatile.Value) ? "VOLATILE" : "NOT VOLATILE"));
            if (properties.DropVersioning.HasValue)
                AppendStatement(info, alter + "DROP VERSIONING");
            if (properties.DisableArchive.HasValue)
                AppendStatement(info, alter + "DISABLE ARCHIVE");
            // The comment is appended after all the ALTER statements for this table.
            AppendComment(info, trl, "TABLE", true, properties.Comment);
        }
    }
}
