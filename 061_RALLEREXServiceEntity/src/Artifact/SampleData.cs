/*
 * Types for sample data of a database object. SampleData carries the schema, the total row count
 * and the rows as strings. The other classes are parameter holders for looking up objects and
 * providers, counting rows, and fetching rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class SampleData
    {
        [DataMember(Name = "schema")]
        public DataSchema Schema { get; set; }
        [DataMember(Name = "total_counts")]
        public int TotalCounts { get; set; }
        [DataMember(Name = "data")]
        public List<string> Data { get; set; }
    }

    public class SampleDataGetDatabaseEntity
    {
        public string DatabaseName { get; set; }
        public string ObjectName   { get; set; }
        public string ObjectType   { get; set; }
    }

    public class SampleDataGetDatabaseProvidersEntity
    {
        public string ProviderName { get; set; }
    }

    public class SampleDataGetTotalCountsParam
    {
        public bool isValidParametersForView;
        public string view_parameters;
        public string objectType;
        public bool supportPushDown;
        public string databaseName;
        public string tableName;
        public string filter;
    }

    /// <summary>
    /// Holds the same seven fields as SampleDataGetTotalCountsParam plus Skip, Take, OrderBy and a
    /// Column list. The two classes are unrelated types, so the shared values have to be copied
    /// field by field.
    /// </summary>
    public class SampleDataGetArtifactSampleDataParam
    {
        public int Skip { get; set; }

        public int Take { get; set; }
        public string OrderBy { get; set; }
        public bool isValidParametersForView;
        public string view_parameters;
        public string objectType;
        public List<Column> columns;
        public bool supportPushDown;
        public string databaseName;
        public string tableName;
        public string filter;

    }
}
