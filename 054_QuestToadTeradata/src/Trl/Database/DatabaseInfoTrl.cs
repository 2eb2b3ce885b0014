using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using System.Windows.Forms;

namespace Quest.Toad.Teradata.Trl.Database {
    /// <summary>
    /// Database trl to return summary statistics for the given database.
    /// </summary>
    [InitStep(InitPriority.BelowNormal)]
    public sealed class DatabaseInfoTrl : TdBaseSqlTrl, ITrlShowExtended {
        private static Sql DatabaseInfoSql = new Sql(typeof(DatabaseInfoTrl), "DatabaseInfo",
            "Get information about a Database");

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseInfoTrl"/> class.
        /// </summary>
        /// <param name="uri">Database uri.</param>
        /// <param name="conn">Database connection.</param>
        public DatabaseInfoTrl(string uri, IConnection conn)
            : base(uri, conn) {
            Sql = DatabaseInfoSql;
            // The query takes one parameter, the database name.
            Parameters = new object[] { Parser.Schema };
            Name = Global.GetString("Properties");
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() {
            DatabaseInfoSql.Add(SelectStatements.GetDatabaseInfo, "Teradata", "6.0");
        }

        /// <summary>
        /// query done event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        protected override void OnQueryDone(object sender) {
            FastTable table = FastTable;
            // An empty result is left as it is and gets no journal column.
            if (table.Rows.Count == 0) {
                return;
            }

            // The journal column has to exist before the rows are filled in.
            ConvertUtils.InsertJournalFlag(table);
            foreach (FastRow row in table.Rows) {
                ConvertUtils.SetJournalFlag(row);
            }
        }

		/// <summary>
		/// Show this trl in DOV mode.
		/// </summary>
		public Control Show(Control previous) {
			var control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;
			return control;
		}

		/// <summary>
		/// Show this trl in DOV mode.
		/// </summary>
		public Control Show() {
			return Show(null);
		}
	}
}
