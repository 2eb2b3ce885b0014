/*
 * Holds one routine parameter as read from a parameters-query row and formats its data type for
 * display.
 */
namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// One parameter of a routine as the parameter queries answer with it (sys.parameters joined
    /// to the types).
    /// </summary>
    public class ChildParam
    {
        public int Pos;
        public string Name;
        public string TypeSchema;
        public string GenericType;
        public int Length;
        public int Precision;
        public int Scale;
        public string Type;
        public string BaseType;
        public string Description;
        public bool IsOutput;
        public bool IsTableType;
        public bool CLRHasDefaultValue;
        public string CLRDefaultValue;
        public bool IsReadOnly;
        public bool IsCLRType;
        public bool IsUDDT;

        /// <summary>The type as the browser shows it: varchar(50), decimal(10,2), dbo.MyType.</summary>
        public string DatatypeBrowsable
        {
            get
            {
                // User-defined, table and CLR types show their schema-qualified name, or the bare
                // name when no schema was read, and no size is added.
                if (IsUDDT || IsTableType || IsCLRType)
                    return string.IsNullOrEmpty(TypeSchema) ? Type : TypeSchema + "." + Type;
                // GenericType is preferred, and Type is used only when GenericType is null.
                string type = GenericType ?? Type;
                switch ((type ?? string.Empty).ToLowerInvariant())
                {
                    case "char":
                    case "varchar":
                    case "binary":
                    case "varbinary":
                        return type + "(" + (Length == -1 ? "max" : Length.ToString()) + ")";
                    case "nchar":
                    case "nvarchar":
                        // Length counts bytes and each n-type character takes two, so a Length of
                        // 100 gives nvarchar(50); -1 gives max.
                        return type + "(" + (Length == -1 ? "max" : (Length / 2).ToString()) + ")";
                    case "decimal":
                    case "numeric":
                        // Example: Precision 10 and Scale 2 give decimal(10,2).
                        return type + "(" + Precision + "," + Scale + ")";
                    default:
                        // Other types are returned without a size, and a null type yields null.
                        return type;
                }
            }
        }
    }
}
