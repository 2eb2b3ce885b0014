// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class SystemDatatypeConversion
    {
        /// <summary>The column with its values' type made a plain system type.</summary>
        public static FastColumn ConvertColumn(FastColumn column)
        {
            return new FastColumn(column.ColumnName, new SystemDatatypeConversion().Convert(column.DataType)) { Caption = column.Caption };
        }
    }
}
