using System;
using Quest.Toad.Controls;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Dov;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Lists available available index types for a specific schema.
    /// </summary>
    public sealed class IndexTypeListTrl : SqlTrl
    {
        //Platform Specific Sql Implementations
        private static readonly Sql ListIndexTypes = new Sql(typeof(IndexTypeListTrl), "ListIndexTypes",
            "List available index types for a specific schema.");

        //Sql Strings For each Platform
        private static string indexeTypesSql = @"select INDEXTYPE_NAME, IMPLEMENTATION_SCHEMA from sys.{0}_INDEXTYPES where owner = :f1 order by 1, 2";


        #region Custom
        /// <summary>Initial the obsvolvable SQL.</summary>
        public static void Init()
        {
            ListIndexTypes.Add(String.Format(indexeTypesSql, "DBA"), "Oracle", "8.1", "DBA");
            ListIndexTypes.Add(String.Format(indexeTypesSql, "ALL"), "Oracle", "8.1", "NONDBA");
        }
        #endregion

            public IndexTypeListTrl(string location, IConnection conn)
            : base(location, conn)
        {

            TrlParser parser = new TrlParser(location);

            // The query used is the ListIndexTypes object
            // registered in Init. Its only bound parameter is the schema parsed from the location.
            Sql = ListIndexTypes;
            Parameters = new object[] { parser.Schema };
            Description = Global.GetString(@"Index Types {0}", parser.Schema);
            Name = Global.GetString(@"Index Types");
        }

        /// <summary>
        /// Creates the trl.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>The created trl</returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // The first column is encoded before it is added to the location, so a name that
            // contains path characters does not break the parsed location.
            return new IndexTypeTrl(this.Location + @"/" + TrlParser.Encode(row[0]), this.Connection);
        }

    }
}
