/*
 * Holds one named server property as a string name and value pair for XML and JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    public class ServerModel
    {
        [XmlElement("property_name")]
        [JsonProperty("property_name")]
        public string PropertyName { get; set; }

        [XmlElement("property_value")]
        [JsonProperty("property_value")]
        public string PropertyValue { get; set; }
    }
}
