// Stand-in for the desktop host's Local Storage: where a table is stored and which of its columns.
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.LocalStorage
{
    public class LocalStorageData
    {
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public FastTable SourceTable { get; set; }
        public List<ColumnSetting> ColumnSettings { get; set; } = new List<ColumnSetting>();
        public bool Include { get; set; } = true;
    }
}
