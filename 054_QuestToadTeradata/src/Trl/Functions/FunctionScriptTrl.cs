using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Diagnostics;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.FastData;
using System.Text;

namespace Quest.Toad.Teradata.Trl.Functions {
    /// <summary>
    /// Provide function script trl.
    /// </summary>
    [InitStep(InitPriority.BelowNormal)]
    public sealed class FunctionScriptTrl : TdBaseScriptTrl {
        private static Sql sqlFunctionScript = new Sql(typeof(FunctionScriptTrl), "ShowCreateFunctionDDL",
            "Provide create function DDL.");

        /// <summary>
        /// construct a function script trl.
        /// </summary>
        public FunctionScriptTrl(string uri, IConnection conn)
            : base(uri, conn) {
            Sql = sqlFunctionScript;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() {
            // The creation script template is filled with F before registration.
            string sqlReal = string.Format(SelectStatements.CreateFunctionSql, "F");
            sqlFunctionScript.Add(sqlReal, "Teradata", "6.0");
        }

        /// <summary>
        /// Create script for the value of the current row.
        /// </summary>
        /// <returns>the create DLL.</returns>
        internal override string GetScript() {
            FastTable table = FastTable;
            StringBuilder builder = new StringBuilder();
            if (table != null && table.Rows.Count > 0) {
                foreach (FastRow row in table.Rows) {
                    // Only the fourth column is taken, and the text from all rows is joined with
                    // no separator because the DDL can come back split over several rows.
                    builder.Append(row[3].ToString());
                }
            }

            if (builder.Length > 0) {
                return builder.ToString();
            }

            // An empty result gives the shared fallback message, not an empty string.
            return cannotGetDDL;
        }
    }
}
