/*
 * Describes one schema column for serialization: field, display name, required flag, type name and
 * an unsigned size. The JsonProperty attribute on Size matters only when Newtonsoft.Json
 * serializes the object.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class Column
    {
        [DataMember(Name = "field")]
        public string Field { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "required")]
        public bool Required { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [DataMember(Name = "size")]
        public ulong Size { get; set; }
    }
}
