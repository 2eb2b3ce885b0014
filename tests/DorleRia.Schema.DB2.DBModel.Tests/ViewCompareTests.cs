using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class ViewCompareTests
    {
        private static ConnectionOptions Ddl(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, text);
            return new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" };
        }

        /// <summary>A view whose query changed between two DDL scripts is dropped and created again with the source's query.</summary>
        [Fact]
        public void SyncScript_ChangedViewIsCreatedAgain()
        {
            const string table = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50));\n";
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.ManageModeSync;
            rm.SetServerFirst(Ddl(table + "CREATE VIEW APP.NAMES AS SELECT ID, NAME FROM APP.CUSTOMER;"));
            rm.SetServerSecond(Ddl(table + "CREATE VIEW APP.NAMES AS SELECT ID FROM APP.CUSTOMER;"));
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);
            filter.RefreshList();
            rm.SyncIdList = filter.GetCheckedIDsListSource(false);
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();
            string script = rm.ScriptGenerate(true, null).Text;

            Assert.Contains("DROP VIEW APP.NAMES", script);
            Assert.Contains("SELECT ID, NAME FROM APP.CUSTOMER", script);
        }
    }
}
