/*
 * Identifies an automation application by numeric id, name and path, mapped to id, name and path
 * in both XML and JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    public class AutomationApplication
    {
        [XmlElement("id")]
        [JsonProperty("id")]
        public int ApplicationID { get; set; }

        [XmlElement("name")]
        [JsonProperty("name")]
        public string ApplicationName { get; set; }

        [XmlElement("path")]
        [JsonProperty("path")]
        public string ApplicationPath { get; set; }
    }
}
