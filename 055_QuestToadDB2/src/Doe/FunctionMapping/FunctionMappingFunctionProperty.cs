using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.FunctionMapping
{
    /// <summary>
    /// The data source function a function mapping maps to: its schema, module and name, picked
    /// from lists read on the connection (StringListConverter).
    /// </summary>
    public sealed class FunctionMappingFunctionProperty : GlobalizedObject
    {
        public FunctionMappingFunctionProperty(IConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// The connection the schema, module and function lists are read from.
        /// </summary>
        [Browsable(false)]
        public IConnection Connection { get; set; }

        [GlobalizedName("Schema")]
        [TypeConverter(typeof(StringListConverter))]
        public string FuncSchema { get; set; }

        [GlobalizedName("Module")]
        [TypeConverter(typeof(StringListConverter))]
        public string FuncModule { get; set; }

        [GlobalizedName("Function")]
        [TypeConverter(typeof(StringListConverter))]
        public string FuncName { get; set; }
    }
}
