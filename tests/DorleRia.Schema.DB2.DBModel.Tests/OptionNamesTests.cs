using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class OptionNamesTests
    {
        private static string WriteScript(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The migration review's "replace existing data" (set under the review's name): the recreated table's
        /// preserved rows are imported with REPLACE INTO instead of INSERT INTO.
        /// </summary>
        [Fact]
        public void ReplaceExistingData_ImportReplacesRows()
        {
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.ManageModeSync;
            rm.PLSettings.SetOption(PlOptionIdx.UseDataPreservation, true);
            rm.PLSettings.SetOption(PlOptionIdx.AlwaysGenerateDmlCommands, true);
            rm.PLSettings.SetOption(PlOptionIdx.IsEmtyTableTarget, true);
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = WriteScript("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50) NOT NULL, CITY VARCHAR(30));"), IsFake = true, DbType = "DB2/LINUXX8664" });
            rm.SetServerSecond(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = WriteScript("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(80) NOT NULL);"), IsFake = true, DbType = "DB2/LINUXX8664" });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);
            filter.RefreshList();
            rm.SyncIdList = filter.GetCheckedIDsListSource(false);
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();
            string script = rm.ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            Assert.Contains("COMMITCOUNT 0\n  REPLACE INTO APP.CUSTOMER", script);
        }
    }
}
