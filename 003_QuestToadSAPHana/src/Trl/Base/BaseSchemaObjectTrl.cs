/*
 * Supplies the shared behaviour of schema-object nodes. The node's name comes from the parsed
 * database object, and it has fixed image indexes and no child nodes. CheckForegroundConnection
 * borrows a connection and points it at the parsed schema before use. GetStringFromFastRow reads
 * row values without failing on absent columns.
 */
using System;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.Base
{
    public abstract class BaseSchemaObjectTrl : ObjectTrl
    {
        protected BaseSchemaObjectTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        public override string Name => Parser.DatabaseObject;

        /// <summary>
        /// Acts only for SAPHanaProvider connections. It switches the borrowed connection only when
        /// a schema was parsed and it differs from the current database. The finally block returns
        /// the connection even if ChangeDatabase throws.
        /// </summary>
        protected void CheckForegroundConnection()
        {
            if (Connection.Provider is SAPHanaProvider)
            {
                var conn = Connection.Db();
                try
                {
                    if (!string.IsNullOrEmpty(Parser.Schema) && !Parser.Schema.Equals(conn.Database))
                        conn.ChangeDatabase(Parser.Schema);
                }
                finally
                {
                    Connection.Release(conn);
                }
            }
        }

        public override int ImageIndex => 477;
        public override int SelectedImageIndex => ImageIndex;
        public override int StateImageIndex => -1;

        /// <summary>
        /// Schema objects at this level expose no child nodes; subclasses override this to add
        /// tabs.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }

        public override bool InSchema => true;
        public override string ParentDescription => null;
        public override string SubFolder => null;

        /// <summary>
        /// A missing column and a null value both yield an empty string, so callers cannot tell
        /// them apart. The column lookup ignores case.
        /// </summary>
        protected virtual string GetStringFromFastRow(Quest.FastData.FastRow row, string columnName)
        {
            if (HasColumn(row, columnName))
            {
                if (row[columnName] != null)
                    return row[columnName].ToString();
                return string.Empty;
            }
            return string.Empty;
        }

        private bool HasColumn(Quest.FastData.FastRow row, string columnName)
        {
            return row.Table.Columns.Any(c => c.ColumnName.Equals(columnName, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
