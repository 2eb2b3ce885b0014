using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    /// <summary>The DDL-script loader of the DB2 compare tests (the wizard pages' tests load with it too).</summary>
    public partial class DdlCompareTests
    {
        private static string WriteScript(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Two DDL scripts as source and target models, the source's objects selected (as the compare wizard does);
        /// options, when given, are set before the models load.
        /// </summary>
        internal static CNS2RootManager Load(string source, string target, Action<CNS2RootManager> options = null)
        {
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.ManageModeSync;
            options?.Invoke(rm);
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = WriteScript(source), IsFake = true, DbType = "DB2/LINUXX8664" });
            rm.SetServerSecond(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = WriteScript(target), IsFake = true, DbType = "DB2/LINUXX8664" });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);
            filter.RefreshList();
            rm.SyncIdList = filter.GetCheckedIDsListSource(false);
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();
            return rm;
        }
    }
}
