/*
 * Sets the display caption of a named DataTable column, and does nothing when the table is null or
 * lacks that column.
 */
using System;
using System.Linq;
using System.Data;


namespace Quest.Toad.SAP.Util
{
    public class DataTableHelper
    {
        public static void RenameCaption(DataTable table, string originalColumnName, string newCaption)
        {
            if (table == null) { return;}
            if (!table.Columns.Contains(originalColumnName)) { return; }
            table.Columns[originalColumnName].Caption = newCaption;
        }
    }
}
