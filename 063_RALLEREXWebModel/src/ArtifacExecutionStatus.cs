/*
 * Describes the reported outcome for one artifact: its key, object name and type, a status and a
 * message. XmlSerializer and Newtonsoft.Json both map these to the same snake_case names.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    public class ArtifacExecutionStatus
    {
        [XmlElement("artifact_key")]
        [JsonProperty("artifact_key")]
        public string ArtifactKey { get; set; }

        [XmlElement("object_name")]
        [JsonProperty("object_name")]
        public string ObjectName { get; set; }

        [XmlElement("object_type")]
        [JsonProperty("object_type")]
        public string ObjectType { get; set; }

        /// <summary>
        /// Status is free text; no set of allowed values is enforced here.
        /// </summary>
        [XmlElement("status")]
        [JsonProperty("status")]
        public string Status { get; set; }

        [XmlElement("message")]
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
