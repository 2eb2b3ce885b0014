/*
 * One named parameter with a description, type, value and dropdown list id; every member, the
 * value included, is a string, so typed values travel as text.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class Parameter
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "description")]
        public string Description { get; set; }
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "value")]
        public string Value { get; set; }
        [DataMember(Name = "dropdown_list_id")]
        public string DropdownListId { get; set;}
    }
}
