using System.Data;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Utils
{   
    /// <summary>      
    /// Extensions used when merging DataTables.
    /// </summary>
    public static class DataColumnExtensions
    {
        
        /// <summary>
        /// Creates a new Data Column with the same name and datatype
        /// to append to a targeted table.
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static DataColumn Clone(this DataColumn dc)
        {
            // Only the name and data type are copied. Caption, AllowDBNull, expressions and
            // extended properties are not. The new column belongs to no table, so it can be added
            // to the target while the source keeps its own.
            return new DataColumn(dc.ColumnName, dc.DataType);
        }        
    }
}
