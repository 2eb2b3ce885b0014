/*
 * Holds the properties of one database table as read from a listing row, with series and
 * remote-source details attached only for the matching kinds of table.
 */
using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    public class TableData
    {
        public int TableID { get; set; }
        public string TableType { get; set; }
        public string TableName { get; set; }
        public string SchemaName { get; set; }
        public string TemporaryType { get; set; }
        public string Comment { get; set; }
        public string SessionType { get; set; }
        public bool IsSeriesTable { get; set; }
        public bool IsVirtaulTable
        {
            get
            {
                // The test ignores case, so "virtual" or "Virtual" also yields true, while a null
                // or empty type yields false.
                if (!String.IsNullOrEmpty(this.TableType) && this.TableType.ToUpper() == "VIRTUAL")
                {
                    return true;
                }

                return false;
            }
        }

        public TableSeries Series { get; set; }
        public VirtualTableData VirtualTableData { get; set; }
    }
}
