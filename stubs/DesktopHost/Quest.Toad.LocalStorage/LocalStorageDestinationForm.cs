// Stand-in for the desktop host's Local Storage destination dialog: the database and table names (defaults kept; the dialog asks nothing here) and the table as it will be stored.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.LocalStorage
{
    public static partial class LocalStorageDestinationForm
    {
        /// <summary>Keeps the given names, fills missing ones from the source tables and pairs each entry with its source table.</summary>
        public static DialogResult ShowWithSettings(IConnection sourceConnection, IActiveStorageSource adapter, ICollection<FastTable> sourceTables, ref ICollection<LocalStorageData> localStorageDatas, bool includeAllTables, bool editOnlyDBAndTableName)
        {
            List<FastTable> tables = sourceTables == null ? new List<FastTable>() : sourceTables.ToList();
            List<LocalStorageData> datas = localStorageDatas == null ? new List<LocalStorageData>() : localStorageDatas.ToList();
            for (int i = 0; i < tables.Count; i++)
            {
                if (i >= datas.Count)
                    datas.Add(new LocalStorageData());
                LocalStorageData data = datas[i];
                data.SourceTable = tables[i];
                if (string.IsNullOrEmpty(data.DatabaseName))
                    data.DatabaseName = "localstorage";
                if (string.IsNullOrEmpty(data.TableName))
                    data.TableName = tables[i] == null ? "table" + (i + 1) : tables[i].TableName;
                if (data.ColumnSettings == null || data.ColumnSettings.Count == 0)
                    data.ColumnSettings = tables[i] == null ? new List<ColumnSetting>() : tables[i].Columns.Select(c => new ColumnSetting { SourceColumnName = c.ColumnName, DestinationColumnName = c.ColumnName }).ToList();
            }
            localStorageDatas = datas;
            return DialogResult.OK;
        }

        /// <summary>The empty destination table: the included columns under their destination names.</summary>
        public static void FetchDestinationTable(IConnection sourceConnection, ToadDataAdapter adapter, FastTable sourceTable, LocalStorageData localStorageData, out FastTable destinationTable)
        {
            destinationTable = new FastTable(localStorageData.TableName);
            foreach (FastColumn column in sourceTable.Columns)
            {
                ColumnSetting setting = localStorageData.ColumnSettings == null ? null : localStorageData.ColumnSettings.FirstOrDefault(s => s.SourceColumnName == column.ColumnName);
                if (setting != null && !setting.Include)
                    continue;
                destinationTable.Columns.Add(setting != null && !string.IsNullOrEmpty(setting.DestinationColumnName) ? setting.DestinationColumnName : column.ColumnName, column.DataType);
            }
        }
    }
}
