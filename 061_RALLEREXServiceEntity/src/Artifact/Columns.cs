/*
 * Column list with its count, serialized under "count" and "columns".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class Columns
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        /// <summary>
        /// Count is set on its own and is not derived from this list.
        /// </summary>
        [DataMember(Name = "columns")]
        public List<Column> ColumnList { get; set; }
    }
}
