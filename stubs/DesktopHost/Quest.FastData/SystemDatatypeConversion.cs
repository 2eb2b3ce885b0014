// Stand-in for the desktop host's FastData type conversion (not in the parts): only the members the parts call.
namespace Quest.FastData
{
    /// <summary>Converts a FastTable's values to plain .NET types when it is turned into a DataTable.</summary>
    public partial class SystemDatatypeConversion
    {
        /// <summary>The .NET type a column of the given type is given in a DataTable.</summary>
        public virtual System.Type Convert(System.Type type)
        {
            return type == null || type == typeof(System.DBNull) ? typeof(object) : type;
        }
    }
}
