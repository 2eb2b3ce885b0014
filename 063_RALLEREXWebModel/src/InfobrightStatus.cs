/*
 * Carries a status string and a status message, serialized to XML and JSON as status and
 * status_message.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    public class InfobrightStatus
    {
        [XmlElement("status")]
        [JsonProperty("status")]
        public string Status { get; set; }

        [XmlElement("status_message")]
        [JsonProperty("status_message")]
        public string StatusMessage { get; set; }
    }
}
