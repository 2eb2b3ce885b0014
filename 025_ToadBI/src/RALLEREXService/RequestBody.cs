using System.Runtime.Serialization;

namespace RALLEREXService
{
    /// <summary>
    /// The small JSON bodies of the rallerex/v1 operations that change one value, e.g.
    /// {"password": "..."}, {"role": "POWER"}, {"owner": "bob"}, {"name": "new name"},
    /// {"action": "lock"}, {"folder": "a/b", "target_folder": "c"}.
    /// </summary>
    [DataContract]
    public class RequestBody
    {
        [DataMember(Name = "password", EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(Name = "role", EmitDefaultValue = false)]
        public string Role { get; set; }

        [DataMember(Name = "owner", EmitDefaultValue = false)]
        public string Owner { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "action", EmitDefaultValue = false)]
        public string Action { get; set; }

        [DataMember(Name = "folder", EmitDefaultValue = false)]
        public string Folder { get; set; }

        [DataMember(Name = "target_folder", EmitDefaultValue = false)]
        public string TargetFolder { get; set; }

        [DataMember(Name = "record_ids", EmitDefaultValue = false)]
        public string[] RecordIds { get; set; }

        [DataMember(Name = "unsubscribed_email_types", EmitDefaultValue = false)]
        public string UnsubscribedEmailTypes { get; set; }
    }
}
