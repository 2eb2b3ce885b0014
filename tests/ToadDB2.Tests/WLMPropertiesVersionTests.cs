/*
 * Checks on simulated LUW servers 9.5, 9.7 and 11.5 that the workload and service class editors
 * offer the detailed activity collection choices from 9.7 on. Every query returns an empty table,
 * so only the server version decides.
 */
using System.Data;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.WLMAdmin.ServiceClass;
using Quest.Toad.DB2.Doe.WLMAdmin.Workload;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Workload management editors: the detailed collection options offered from server 9.7 on.</summary>
    public class WLMPropertiesVersionTests
    {
        [Theory]
        [InlineData("9.5.0", false)]
        [InlineData("9.7.0", true)]
        [InlineData("11.5.0", true)]
        public void DetailedActivityCollection_IsOfferedFromVersion97(string version, bool offered)
        {
            DB2AnsweringConnection.Start();
            var conn = DB2AnsweringConnection.Connect("DB2", version, query => new DataTable());

            // Both filters are asked about their detailed option and must return false for 9.5 and
            // true for 9.7 and 11.5.
            Assert.Equal(offered, new WorkloadProperties(conn).CollectDataFilter(indCollectData.WithDetails));
            Assert.Equal(offered, new ServiceClassProperties(conn, false).CollectActFilter(CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndValues));
        }
    }
}
