/*
 * Response listing, for each database object, its name, database, type, Column list, source
 * strings and query text. ColumnsAndSource is one entry of DataList. Both classes are plain data
 * contracts serialized under their snake_case DataMember names, such as "data_list" and
 * "object_name".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ListColumnsAndSourceResponse
    {
        [DataMember(Name = "data_list")]
        public List<ColumnsAndSource> DataList { get; set; }
    }

    [DataContract]
    public class ColumnsAndSource
    {
        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }

        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "object_type")]
        public string ObjectType { get; set; }

        [DataMember(Name = "columns")]
        public List<Column> Columns { get; set; }

        [DataMember(Name = "source")]
        public List<string> Source { get;  set; }

        [DataMember(Name = "query_text")]
        public string QueryText { get; set; }

    }
}
