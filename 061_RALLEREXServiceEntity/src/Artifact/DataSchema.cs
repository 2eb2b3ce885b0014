/*
 * Serializable schema of one table: the table and database names plus its Column list, sent as
 * "columns".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class DataSchema
    {
        [DataMember(Name = "table_name")]
        public string TableName { get; set; }
        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }
        [DataMember(Name = "columns")]
        public List<Column> ColumnList { get; set; }
    }
}
