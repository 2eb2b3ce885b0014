/*
 * Adapts the generic Toad ETL provider to SQL Server. Relationship profiling on Azure is limited
 * to objects in one database, and the connection is switched to that database before profiling.
 * Profiling output queries are rewritten with T-SQL TOP or a checksum-based random filter for
 * sampling. Relationship profiling SQL is always built with the join-based generator.
 */
using System;
using System.Data;
using Quest.FastETL;
using Quest.FastETL.Profiling;
using Quest.FastETL.Steps;
using Quest.Toad.Db;
using Quest.Toad.ETL;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SqlServer.Common;
using System.Globalization;

namespace Quest.Toad.SqlServer
{
    public class SqlServerETLProvider : ToadETLProvider
    {
        public SqlServerETLProvider(String type, IETLDatabaseAccess databaseAccess)
            : base(type, databaseAccess)
        {
        }

        protected override void PrepareConnectionForRelationship(Connection connection, IDbConnection dbConn, TrlRelation relation)
        {
            // Base preparation runs first, so the Azure check below only adds to it.
            base.PrepareConnectionForRelationship(connection, dbConn, relation);

            // Azure doesn't support three part naming, so throw if the databases in the relation doesn't match.
            // Also, we need to change database context for profile to work.
            if (Utils.IsAzure(connection))
            {
                // Parser.Schema is compared here as the database name, and a mismatch is rejected
                // before any context change is attempted.
                if (relation.ReferedFrom.Parser.Schema != relation.ReferedTo.Parser.Schema)
                {
                    throw new Exceptions.DatabaseException(Global.GetString("Objects must be in same database for SQL Azure"), connection);
                }
                // The profiling queries then run in the context of that shared database.
                connection.ChangeSchema(dbConn, relation.ReferedFrom.Parser.Schema);
            }
        }

        protected override IETLStep RewriteOutputSelection(ProfilingOptions options, IETLStep outputStep)
        {
            // use T-SQL specific TOP and random sampling syntax
            if (options.SampleType == ProfilingSampleType.TopRows)
            {
                // Only query-based outputs can be rewritten; any other step type falls through to
                // the base implementation.
                var queryStep = outputStep as QueryOutput;
                if (queryStep != null)
                {
                    string connIdentifier;
                    var conn = ToadETLDatabaseAccess.CreateConnection(queryStep.Connection, out connIdentifier);
                    // The TOP clause goes in the rewriter's sixth argument, so SampleSize 500
                    // gives "TOP 500". The invariant culture keeps local digit grouping out of the
                    // SQL.
                    string newSql = ETLManager.RewriteSql(conn, connIdentifier, queryStep.Sql, null, null, String.Format("TOP {0}", options.SampleSize.ToString(CultureInfo.InvariantCulture)), null);
                    // An empty result means the rewrite did not apply, so the step is left as it
                    // was and the base implementation decides.
                    if (!String.IsNullOrEmpty(newSql))
                    {
                        // The step is changed in place and returned, not copied.
                        queryStep.Sql = newSql;
                        return queryStep;
                    }
                }
            }
            else if (options.SampleType == ProfilingSampleType.Random)
            {
                var queryStep = outputStep as QueryOutput;
                if (queryStep != null)
                {
                    string connIdentifier;
                    var conn = ToadETLDatabaseAccess.CreateConnection(queryStep.Connection, out connIdentifier);
                    // Each row gets a value from 0 to 99 derived from its checksum times RAND(),
                    // and rows below SampleSize are kept, so SampleSize 10 keeps roughly 10
                    // percent of rows. The filter is applied only to sources whose parser type is
                    // TABLE.
                    string newSql = ETLManager.RewriteSql(conn, connIdentifier, queryStep.Sql,
                        String.Format("WHERE (ABS(CAST((BINARY_CHECKSUM(*) * RAND()) as int)) % 100) < {0}", options.SampleSize.ToString(CultureInfo.InvariantCulture)),
                        null, null,
                        table => table.Trl.Parser.Type == "TABLE");
                    if (!String.IsNullOrEmpty(newSql))
                    {
                        queryStep.Sql = newSql;
                        return queryStep;
                    }
                }
            }
            return base.RewriteOutputSelection(options, outputStep);
        }

        /// <summary>
        /// profile SQLs for SQL Server 2012 don't work for &lt; 1% random sample, so use pre 2012 JOIN based SQLs
        /// </summary>
        protected override string ProfileRelationshipSql(Connection connection, TrlRelation relation)
        {
            // The flag is fixed at true for every call, whatever the server version.
            return ProfileRelationshipSqlJoin(true, connection, relation);
        }
    }
}
