/*
 * Turns the shared settings of a dialog for several LUW tables into ALTER TABLE statements. The
 * constructor creates one properties object for the connection and the table count, and the base
 * form reaches it through MultiProperties. AlterTable opens a single editor for all the chosen
 * tables, built on the first table's connection. AppendStatements then receives one table at a
 * time and emits one statement per setting that has a value, in a fixed order, followed by the
 * comment. A setting without a value produces no clause, so that property stays as it is on every
 * table.
 */
using DevExpress.XtraBars;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// Alters several LUW tables at once: data capture (with long varchar columns), restrict on
    /// drop, percent free, lock size, volatile cardinality, value and row compression and the
    /// comment, each only when set.
    /// </summary>
    public sealed class TableEditorLUWMulti : DB2MultiAlterForm
    {
        private readonly TablePropertiesMulti properties;

        public TableEditorLUWMulti(Quest.Toad.Db.IConnection connection, int tableCount)
        {
            DatabaseType = "Table";
            Operation = Global.GetString("Alter Tables");
            properties = new TablePropertiesMulti(connection) { TableCount = tableCount };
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
            OpenEditor(GetActionTrls(sender, e), trls => new TableEditorLUWMulti(trls[0].Connection, trls.Length));
        }

        protected override void AppendStatements(NotificationInfo info, ITrl trl)
        {
            // Every statement for this table starts with this same prefix, so each setting below
            // becomes its own ALTER TABLE statement.
            string alter = "ALTER TABLE " + QualifiedName(trl, true) + " ";
            // A null data capture value emits nothing for this clause unless the long varchar flag
            // alone is set.
            if (properties.DataCapture.HasValue)
            {
                string capture = properties.DataCapture.Value == LuwTableProperties.DataCaptureEnum.None ? "NONE" : "CHANGES";
                // Long varchar columns are appended only to CHANGES and are ignored with NONE.
                // Example: Changes plus a true flag gives DATA CAPTURE CHANGES INCLUDE LONGVAR
                // COLUMNS.
                if (capture == "CHANGES" && properties.IsIncludeLongvarColumns.HasValue && IsTrue(properties.IsIncludeLongvarColumns.Value))
                    capture += " INCLUDE LONGVAR COLUMNS";
                AppendStatement(info, alter + "DATA CAPTURE " + capture);
            }
            else if (properties.IsIncludeLongvarColumns.HasValue && IsTrue(properties.IsIncludeLongvarColumns.Value))
            {
                AppendStatement(info, alter + "DATA CAPTURE CHANGES INCLUDE LONGVAR COLUMNS");
            }
            if (properties.IsRestrictOnDrop.HasValue)
                AppendStatement(info, alter + (IsTrue(properties.IsRestrictOnDrop.Value) ? "ADD" : "DROP") + " RESTRICT ON DROP");
            if (properties.PercentFree.HasValue)
                AppendStatement(info, alter + "PCTFREE " + properties.PercentFree.Value);
            if (properties.Locksize.HasValue)
                AppendStatement(info, alter + "LOCKSIZE " + properties.Locksize.Value.ToString().ToUpperInvariant());
            if (properties.IsVolatile.HasValue)
                AppendStatement(info, alter + (IsTrue(properties.IsVolatile.Value) ? "VOLATILE" : "NOT VOLATILE") + " CARDINALITY");
            if (properties.IsValueCompression.HasValue)
                AppendStatement(info, alter + (IsTrue(properties.IsValueCompression.Value) ? "ACTIVATE" : "DEACTIVATE") + " VALUE COMPRESSION");
            if (properties.IsDataCompression.HasValue)
            {
                string compress = IsTrue(properties.IsDataCompression.Value) ? "COMPRESS YES" : "COMPRESS NO";
                // A row compression mode is added only when compression is turned on and the mode
                // is not None; with COMPRESS NO no mode is written.
                if (IsTrue(properties.IsDataCompression.Value) && properties.RowCompressionMode.HasValue && properties.RowCompressionMode.Value != CNS2Table_UDB.RowCompressionModeInd.None)
                    compress += " " + properties.RowCompressionMode.Value.ToString().ToUpperInvariant();
                AppendStatement(info, alter + compress);
            }
            // The comment is appended after all the ALTER statements for this table.
            AppendComment(info, trl, "TABLE", true, properties.Comment);
        }
    }
}
