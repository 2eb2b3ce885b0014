/*
 * Describes a contributor by name and description, serialized under snake_case member names.
 */
using System.Runtime.Serialization;
using RALLEREXService.Common;
using RALLEREXService.Common.Utilities;

namespace RALLEREXService.Entity.Contributor
{
    [DataContract]
    public class ContributorEntity
    {
        [DataMember(Name = "contributor_name")]
        public string ContributorName { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
