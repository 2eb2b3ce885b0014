using System;
using System.IO;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class DdlDefaultFilterTests
    {
        /// <summary>
        /// The migration wizard's entry applies the default filter on a DDL source; its review page then walks the
        /// selection and refreshes it: the default picks nothing, so the refresh lists every object of the script.
        /// </summary>
        [Fact]
        public void DefaultFilter_ReviewListsEveryScriptObject()
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE TABLE APP.ORDERS (ID INTEGER NOT NULL);");
            var rm = new CNS2RootManager();
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);

            filter.ApplyDefaultFilter();
            Assert.Empty(filter.SelectedItems);
            filter.RefreshList();

            var tables = filter.GetIDsListPreview().Where(x => x.KeyObject.Type == SQLObject.Table).Select(x => x.KeyObject.Name).OrderBy(x => x);
            Assert.Equal(new[] { "CUSTOMER", "ORDERS" }, tables);
        }
    }
}
