// Stand-in for the desktop host's FastData type conversion (not in the parts): only the members the parts call.
namespace Quest.FastData
{
    /// <summary>Converts a FastTable's values to plain .NET types when it is turned into a DataTable.</summary>
    public partial class SystemDatatypeConversion
    {
        /// <summary>The .NET type a column of the given type is given in a DataTable.</summary>
        public virtual System.Type Convert(System.Type type)
        {
            if (type == null || type == typeof(System.DBNull))
                return typeof(object);
            // A provider type (the native ODBC reader's OdbcDate/OdbcTime) becomes the plain type of its Value.
            var value = System.Type.GetTypeCode(type) == System.TypeCode.Object ? type.GetProperty("Value") : null;
            var plain = value != null && System.Type.GetTypeCode(value.PropertyType) != System.TypeCode.Object ? value.PropertyType : type;
            // A time of day (OdbcTime: an Hour, no Day) is a TimeSpan, as a TIME column is in other readers.
            return plain == typeof(System.DateTime) && type.GetProperty("Day") == null && type.GetProperty("Hour") != null ? typeof(System.TimeSpan) : plain;
        }

        /// <summary>A cell value as the plain .NET value of the type Convert gives its column.</summary>
        public static object ConvertValue(object value)
        {
            if (value == null)
                return System.DBNull.Value;
            var type = value.GetType();
            var plain = new SystemDatatypeConversion().Convert(type);
            var v = plain == type ? value : type.GetProperty("Value").GetValue(value, null);
            return plain == typeof(System.TimeSpan) && v is System.DateTime ? ((System.DateTime)v).TimeOfDay : v;
        }
    }
}
