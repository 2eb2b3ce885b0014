/*
 * Holds a credential record (user ID, password, domain, limit, encryption key and two edited
 * flags), mapped by Newtonsoft.Json to JSON keys that match the property names.
 */
using Newtonsoft.Json;
namespace RALLEREX.Web.Model
{
    public class ArifactAuthentication
    {
        [JsonProperty("SpecifyUser")]
        public string SpecifyUser { get; set; }

        [JsonProperty("UserID")]
        public string UserID { get; set; }

        [JsonProperty("Password")]
        public string Password { get; set; }

        [JsonProperty("EditedUser")]
        public bool EditedUser { get; set; }

        [JsonProperty("Domain")]
        public string Domain { get; set; }

        /// <summary>
        /// Limit is a plain int, so JSON that omits it leaves zero.
        /// </summary>
        [JsonProperty("Limit")]
        public int Limit { get; set; }

        [JsonProperty("EditedPwd")]
        public bool EditedPwd { get; set; }

        [JsonProperty("EncryptionKey")]
        public string EncryptionKey { get; set; }
    }
}
