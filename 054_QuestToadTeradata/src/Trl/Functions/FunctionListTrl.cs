using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.FastData;

namespace Quest.Toad.Teradata.Trl.Functions {
    /// <summary>
    /// Implements a function list trl.
    /// </summary>
    [InitStep(InitPriority.BelowNormal)]
    public class FunctionListTrl : TdBaseListTrl {
        /// <summary>
        /// Two query variants exist; the constructor picks one from the UseNonXView setting.
        /// </summary>
        private static Sql sqlFunctionListVX = new Sql(typeof(FunctionListTrl), "ShowFunctionListVX",
            "Provide a list of functions (uses VX view).");

        private static Sql sqlFunctionListV = new Sql(typeof(FunctionListTrl), "ShowFunctionListV",
            "Provide a list of functions (uses V view).");

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionListTrl"/> class.
        /// </summary>
        /// <param name="location">Trl location.</param>
        /// <param name="conn">Database connection.</param>
        public FunctionListTrl(string location, IConnection conn)
            : base(location, conn) {
            // The setting is read once, at construction, so changing it later affects only trls
            // created afterwards.
            if (Settings.TeradataSettings.Instance.UseNonXView) {
                Sql = sqlFunctionListV;
            }
            else {
                Sql = sqlFunctionListVX;
            }

            Description = Global.GetString("Functions {0}", Parser.Schema);
            Name = Global.GetString("Functions");
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() {
            // Both variants must be registered here, or whichever one the setting selects has no
            // statement to run.
            sqlFunctionListVX.Add(SelectStatements.FunctionSqlVX, "Teradata", "6.0");
            sqlFunctionListV.Add(SelectStatements.FunctionSqlV, "Teradata", "6.0");
        }

        /// <summary>
        /// Gets the trl for each row in the result set.
        /// </summary>
        /// <param name="row">The result set row.</param>
        /// <returns>The new Teradata trl for the function.</returns>
        protected override ITrl CreateTrl(FastRow row) {
            // Rows missing any of the three needed columns give null and are left out of the list.
            if (row.Table.Columns.Contains("SpecificName")
                && row.Table.Columns.Contains("FunctionName") && row.Table.Columns.Contains("FunctionType")) {
                // The URI path runs location/specificName/functionName/type, and FunctionTrl reads
                // functionName and type back from the parts after the object name. Names are
                // trimmed because the catalog pads them with trailing blanks.
                string uri = Location + "/" + TrlParser.Encode(row["SpecificName"].ToString().Trim()) + "/"
                             + TrlParser.Encode(row["FunctionName"].ToString().Trim())
                             + "/" + ConvertUtils.GetFunctionType(row["FunctionType"].ToString()).ToString();
                FunctionTrl trl = new FunctionTrl(uri, Connection);
                return trl;
            }

            return null;
        }

        /// <summary>
        /// Gets the name of this TRL.
        /// </summary>
        /// <value>The methods name.</value>
        public override string Name {
            // This fixed value overrides the localized name set in the constructor.
            get { return "Functions"; }
        }

        /// <summary>
        /// Gets the image index to use with this item.
        /// </summary>
        public override int ImageIndex {
            get { return (int)Common.BaseImages.Functions; }
        }
    }
}
