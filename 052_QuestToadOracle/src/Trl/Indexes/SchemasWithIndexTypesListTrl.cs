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
    /// Lists the schemas that own index types
    /// </summary>
    public sealed class SchemasWithIndexTypesListTrl : SqlTrl
    {
        //Platform Specific Sql Implementations
        private static readonly Sql ListSchemasWithIndexTypes = new Sql(typeof(SchemasWithIndexTypesListTrl), "ListSchemasWithIndexTypes", "List available clusters for a specific schema.");

        //Sql Strings For each Platform
        private static string schemasWithClusters = @"select DISTINCT OWNER from SYS.{0}_INDEXTYPES order by 1";


        #region Custom
        /// <summary>Initial the obsvolvable SQL.</summary>
        public static void Init()
        {
            ListSchemasWithIndexTypes.Add(String.Format(schemasWithClusters, "DBA"), "Oracle", "8.1", "DBA");
            ListSchemasWithIndexTypes.Add(String.Format(schemasWithClusters, "ALL"), "Oracle", "8.1", "NONDBA");
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SchemasWithIndexTypesListTrl"/> class.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="conn">Connection</param>
        public SchemasWithIndexTypesListTrl(string location, IConnection conn)
            : base(location, conn)
        {
            Sql = ListSchemasWithIndexTypes;
            Description = Global.GetString(@"Schemas with index types");
            Name = Global.GetString(@"Schemas");
        }

        /// <summary>
        /// Creates the trl.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>Trl</returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // Each row's OWNER becomes an IndexTypeTrl node. DISTINCT in the query keeps the
            // owners unique.
            return new IndexTypeTrl(this.Location + @"/" + TrlParser.Encode(row[@"OWNER"]), this.Connection);
        }
    }
}
