/*
 * Data contracts for settings: a named string property, a counted list of them, and a database
 * driver name, each keyed in JSON by its DataMember name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Setting
{
    [DataContract]
    public class PropertyEntity
    {
        [DataMember(Name = "property_name")]
        public string PropertyName { get; set; }

        [DataMember(Name = "property_value")]
        public string PropertyValue { get; set; }
    }

    /// <summary>
    /// Count is set separately from Properties, and there is no constructor, so the list starts
    /// null.
    /// </summary>
    [DataContract]
    public class PropertyList
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "properties")]
        public List<PropertyEntity> Properties { get; set; }
    }

   
    [DataContract]
    public class DBDriverEntity
    {
        [DataMember(Name = "driver_name")]
        public string DriverName { get; set; }
    }
}
