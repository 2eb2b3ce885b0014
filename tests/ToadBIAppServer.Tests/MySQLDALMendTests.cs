/*
 * Builds report SQL without a database. The builder and parameter types are loaded by reflection
 * from the app server's built assemblies and filled from name and value pairs. The returned
 * entity's Sql text is then checked for expected fragments.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ToadBIAppServer.Tests
{
    /// <summary>
    /// The SQL the app server's report builders (RALLEREXService.MySQLDAL) make, read from the built
    /// app server's folder; nothing is run on a database.
    /// </summary>
    public class MySQLDALMendTests
    {
        /// <summary>
        /// Loads from 025_ToadBI/bin/&lt;configuration&gt;/net48, where the configuration is the
        /// folder name of the test build's own.
        /// </summary>
        internal static Assembly Load(string name)
        {
            string config = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            return Assembly.LoadFrom(Path.Combine(AppServerFixture.FindRepo(), "025_ToadBI", "bin", config, "net48", name + ".dll"));
        }

        /// <summary>
        /// Creates the named parameter type and sets each named property to its string value. It
        /// passes the object to the builder's constructor, public or not, then calls the
        /// parameterless method and returns its entity's Sql, or null when the method returns null.
        /// </summary>
        private static string BuildSql(string queryParamsType, string builderType, string method, params (string Name, string Value)[] values)
        {
            object queryParams = Activator.CreateInstance(Load("RALLEREXService.Entity").GetType("RALLEREXService.Entity.Report." + queryParamsType));
            foreach (var (name, value) in values)
            {
                queryParams.GetType().GetProperty(name).SetValue(queryParams, value);
            }
            Type builder = Load("RALLEREXService.MySQLDAL").GetType("RALLEREXService.MySQLDAL.Report." + builderType);
            object instance = Activator.CreateInstance(builder, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { queryParams }, null);
            object entity = builder.GetMethod(method).Invoke(instance, null);
            return (string)entity?.GetType().GetProperty("Sql").GetValue(entity);
        }

        [Fact]
        public void ArtifactsSummary_AFromAndAToDateKeepBothBounds()
        {
            // With End 2020-01-31 the upper bound is before 2020-02-01, so all of the 31st stays
            // in range.
            string sql = BuildSql("QueryParamsGetArtifactsSummary", "GetArtifactsSummaryReportSql", "GetSqlEntityArtifactsSummaryReportData", ("Start", "2020-01-01"), ("End", "2020-01-31"));
            Assert.Contains("o.created_at >= @start", sql);
            Assert.Contains("o.created_at < date_add(@end, interval 1 day)", sql);
        }

        [Fact]
        public void ActiveUsers_TheFirstPageGetsItsRowCountAndThePageItsLimit()
        {
            // Page 1 of size 2: the total is a count over a subquery, and the page starts at
            // offset 0, hence limit 0,2.
            var paging = new[] { ("PageNum", "1"), ("PageSize", "2") };
            string total = BuildSql("QueryParamsGetRallerexActiveUsers", "GetRallerexActiveUsersReportSql", "GetSqlEntityTotalPages", paging);
            Assert.NotNull(total);
            Assert.StartsWith("select count(*) from (", total);
            string page = BuildSql("QueryParamsGetRallerexActiveUsers", "GetRallerexActiveUsersReportSql", "GetSqlEntityActiveUsers", paging);
            Assert.EndsWith("limit 0,2", page.TrimEnd());
        }
    }
}
