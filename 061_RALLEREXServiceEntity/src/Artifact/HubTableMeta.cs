/*
 * Records a hub table's database, its remote data object and its row count. TableName and Exist
 * carry no DataMember attribute, and the class itself has no DataContract attribute.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// Hub table meta 
    /// </summary>
    public class HubTableMeta
    {
        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "remote_data_object")]
        public string RemoteDataObject { get; set; }

        /// <summary>
        /// A long, so row counts beyond the int range fit.
        /// </summary>
        [DataMember(Name = "row_count")]
        public long RowCount { get; set; }

        public string TableName { get; set; }
        public bool Exist { get; set; }
    }
}
