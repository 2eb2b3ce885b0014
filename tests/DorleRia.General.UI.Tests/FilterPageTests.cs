using System;
using System.IO;
using DorleRia.General.UI.Filter;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class FilterPageTests
    {
        /// <summary>
        /// The migration wizard's filter page: the filter starts not validated (as its page lays it out) and is
        /// validated once it has the source's filter to apply, so the wizard goes on past the page.
        /// </summary>
        [Fact]
        public void Filter_ValidatedOnceSetUpOnTheSource()
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, "CREATE TABLE APP.T1 (ID INTEGER NOT NULL);");
            var rm = new CNS2RootManager();
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" });
            using (var filter = new GeneralFilterComponent { IsValidated = false, Initialized = true })
            {
                Assert.False(filter.IsValidated);

                filter.Init(rm.FilterComponent);

                Assert.True(filter.IsValidated);
            }
        }
    }
}
