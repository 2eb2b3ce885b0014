/*
 * Defines request and result shapes for bulk changes to artifacts. Each request carries a list of
 * ArtifacsTransferInfo items, each naming an artifact by database and object name, together with
 * the change to apply: a new owner, a new run-as credential or new connections. ArtifacsTransfer
 * extends the same identifying pair with display details. Each annotated property has matching XML
 * element and JSON key names, so either serializer produces the same field names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    public class ArtifacsTransferInfo
    {
        /// <summary>
        /// The wire names differ from the C# names: database is written as database_name, and key
        /// below as object_name.
        /// </summary>
        [XmlElement("database_name")]
        [JsonProperty("database_name")]
        public string database { get; set; }

        [XmlElement("object_name")]
        [JsonProperty("object_name")]
        public string key { get; set; }
    }

    public class ArtifacsTransferInfos
    {
        /// <summary>
        /// The list has no serialization attribute, so both serializers use the C# name artifacts.
        /// </summary>
        public List<ArtifacsTransferInfo> artifacts { get; set; }
    }

    /// <summary>
    /// Inherits database and key, so a transfer entry also serializes those two identifying fields
    /// alongside its display name, type, visibility, owner, folder and contributor code.
    /// </summary>
    public class ArtifacsTransfer : ArtifacsTransferInfo
    {
        [XmlElement("display_name")]
        [JsonProperty("display_name")]
        public string name { get; set; }

        [XmlElement("object_type")]
        [JsonProperty("object_type")]
        public string artifact_type { get; set; }

        [XmlElement("visibility")]
        [JsonProperty("visibility")]
        public string visibility { get; set; }

        [XmlElement("owner")]
        [JsonProperty("owner")]
        public string owner { get; set; }

        /// <summary>
        /// folder_id is an int, so a missing value reads as zero.
        /// </summary>
        [XmlElement("folder_id")]
        [JsonProperty("folder_id")]
        public int folder_id { get; set; }

        [XmlElement("folder")]
        [JsonProperty("folder")]
        public string folder { get; set; }

        [XmlElement("contributor_code")]
        [JsonProperty("contributor_code")]
        public string contributor_code { get; set; }
    }

    public class TransferArtifacsOwner
    {
        [XmlElement("new_owner")]
        [JsonProperty("new_owner")]
        public string new_owner { get; set; }

        public List<ArtifacsTransferInfo> artifacts { get; set; }
    }

    public class ScriptsRunAsCredential
    {
        [XmlElement("new_credential")]
        [JsonProperty("new_credential")]
        public ArifactAuthentication new_credential { get; set; }

        public List<ArtifacsTransferInfo> artifacts { get; set; }
    }

    public class ScriptConnectionInfo
    {
        [XmlElement("connection_id")]
        [JsonProperty("connection_id")]
        public string connection_id { get; set; }

        [XmlElement("connection_owner")]
        [JsonProperty("connection_owner")]
        public string connection_owner { get; set; }

        [XmlElement("object_name")]
        [JsonProperty("object_name")]
        public string object_name { get; set; }

        [XmlElement("db_type")]
        [JsonProperty("db_type")]
        public string DbType { get; set; }

        [XmlElement("host")]
        [JsonProperty("host")]
        public string host { get; set; }

        [XmlElement("database")]
        [JsonProperty("database")]
        public string database { get; set; }

        [XmlElement("user_name")]
        [JsonProperty("user_name")]
        public string user_name { get; set; }

        [XmlElement("pwd")]
        [JsonProperty("pwd")]
        public string pwd { get; set; }

        /// <summary>
        /// is_winauth is carried as a string, unlike is_support_type, which is a bool.
        /// </summary>
        [XmlElement("is_winauth")]
        [JsonProperty("is_winauth")]
        public string is_winauth { get; set; }

        [XmlElement("is_support_type")]
        [JsonProperty("is_support_type")]
        public bool is_support_type { get; set; }
    }

    public class UpdateScriptsParams
    {
        [XmlElement("new_owner")]
        [JsonProperty("new_owner")]
        public string new_owner { get; set; }

        [XmlElement("new_credential")]
        [JsonProperty("new_credential")]
        public ArifactAuthentication new_credential { get; set; }

        /// <summary>
        /// With XmlElement on a list, XmlSerializer writes each item as a repeated element of that
        /// name with no wrapping element, unlike the attribute-less artifacts lists in the classes
        /// above.
        /// </summary>
        [XmlElement("new_connections")]
        [JsonProperty("new_connections")]
        public List<ScriptConnectionInfo> new_connections { get; set; }

        [XmlElement("artifacts")]
        [JsonProperty("artifacts")]
        public List<ArtifacsTransferInfo> artifacts { get; set; }
    }

    public class UpdateScriptsResult
    {
        [XmlElement("success_msg")]
        [JsonProperty("success_msg")]
        public string SuccessMsg { get; set; }

        [XmlElement("error_msg")]
        [JsonProperty("error_msg")]
        public string ErrorMsg { get; set; }
    }
}
