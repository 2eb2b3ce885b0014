/*
 * Request body holding only a description, serialized as "description".
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class RegisterContributorRequest
    {
        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
