/*
 * Parameters of one database object: its database and object name, the Parameter list, and
 * DropdownList values keyed by string, serialized as "dropdown_list_map".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ObjectParameters
    {
        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }
        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }
        [DataMember(Name = "parameters")]
        public List<Parameter> ParameterList { get; set; }
        [DataMember(Name = "dropdown_list_map")]
        public Dictionary<string, Artifact.DropdownList> DropdownListMap { get; set; }
    }
}
