/*
 * Base class for Sybase list nodes that run a SQL query. Before each command runs, it switches an
 * ASE connection to the database named in the node's schema. It also builds the extra select-list
 * fragment for nodes that implement `ITrlExtraColumnsAvailable`.
 */
using Quest.FastData;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Data;
using System.Text;

namespace Quest.Toad.SAP.Trl.Base
{
    public class BaseSybaseSqlTrl : SqlTrl
    {
        public BaseSybaseSqlTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        /// <summary>
        /// Does nothing for non-ASE connections or an empty schema. Square brackets are stripped
        /// from both ends, so "[pubs2]" becomes "pubs2". Because `TrimEnd`/`TrimStart` remove
        /// repeated characters, "[[x]]" also becomes "x".
        /// </summary>
        protected override void PreExecuteCommand(IDbConnection connection)
        {
            if (!(connection is Sybase.Data.AseClient.AseConnection) || string.IsNullOrEmpty(this.Parser.Schema))
                return;
            string database = this.Parser.Schema.TrimEnd(']').TrimStart('[');
            connection.ChangeDatabase(database);
        }

        /// <summary>
        /// The chosen columns come from `BrowserSettings` and are also stored in the inherited
        /// `extraColumns` field, which is reset to null when none are chosen. Each non-null SQL
        /// column gets a leading ", ". For chosen columns that yield "a" and "b", the result is ",
        /// a, b". The method returns null when the node has no extra columns, none are chosen, or
        /// every `GetSqlColumn` returned null.
        /// </summary>
        protected override string GetExtraColumns()
        {
            ITrlExtraColumnsAvailable extraColumnsAvailable = this as ITrlExtraColumnsAvailable;
            if (extraColumnsAvailable != null)
            {
                this.extraColumns = BrowserSettings.Instance.GetExtraColumns(extraColumnsAvailable, true);
                if (this.extraColumns == null || this.extraColumns.Count == 0)
                {
                    this.extraColumns = null;
                    return null;
                }
                StringBuilder stringBuilder = new StringBuilder();
                foreach (TrlExtraColumn trlExtraColumn in this.extraColumns)
                {
                    string sqlColumn = trlExtraColumn.GetSqlColumn();
                    if (sqlColumn != null)
                    {
                        stringBuilder.Append(", ");
                        stringBuilder.Append(sqlColumn);
                    }
                }
                if (stringBuilder.Length > 0)
                    return stringBuilder.ToString();
            }
            return null;
        }
    }
}
