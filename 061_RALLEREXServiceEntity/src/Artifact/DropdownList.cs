/*
 * Serializable definition of a dropdown list: id, name, the query text and its display form,
 * ordering, an optional row limit, optional creation and refresh times, and the resulting values.
 * MaxRows, CreatedAt and RefreshedAt are nullable, so a missing limit or timestamp stays null
 * rather than becoming 0 or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class DropdownList
    {
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "query_text")]
        public string QueryText { get; set; }

        [DataMember(Name = "display_query_text")]
        public string DisplayQueryText { get; set; }

        [DataMember(Name = "order_by")]
        public string OrderBy { get; set; }

        [DataMember(Name = "max_rows")]
        public int? MaxRows { get; set; }

        [DataMember(Name = "created_at")]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "refreshed_at")]
        public DateTime? RefreshedAt { get; set; }

        [DataMember(Name = "value_list")]
        public List<string> ValueList { get; set; }
    }
}
