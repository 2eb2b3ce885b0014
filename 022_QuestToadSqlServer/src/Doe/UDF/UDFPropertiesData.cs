using System.Collections;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common.Parameters;

namespace Quest.Toad.SqlServer.Doe.UDF
{
    /// <summary>A user-defined function as the editor holds it: its names, id, parameters and return value.</summary>
    public class UDFPropertiesData
    {
        public UDFPropertiesData()
        {
            Parameters = new ArrayList();
        }

        public string DatabaseName { get; set; }
        public string Owner { get; set; }
        public string Name { get; set; }
        public int ObjectId { get; set; }
        /// <summary>A CLR aggregate (CREATE AGGREGATE) rather than a function.</summary>
        public bool IsAggregate { get; set; }
        public SSSqlPlatforms SSPlatforms { get; set; }
        /// <summary>The parameters in order (ParameterProperties or ParameterPropertiesOld).</summary>
        public ArrayList Parameters { get; private set; }
        /// <summary>The return value (its DataType is the function's return type).</summary>
        public ParameterPropertiesOld ReturnValue { get; set; }
    }
}
