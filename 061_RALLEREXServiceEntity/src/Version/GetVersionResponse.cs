/*
 * Forms the version response: the API version string, the structured product version, and the
 * build platform and timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Version
{
    [DataContract]
    public class GetVersionResponse
    {
        [DataMember(Name= "api_version")]
        public string APIVersion { get; set; }

        [DataMember(Name= "rallerex_version")]
        public RALLEREXVersionData RALLEREXVersion { get; set; }

        [DataMember(Name= "platform")]
        public string BuildPlatform { get; set; }

        /// <summary>
        /// A string here, while ServerProperties holds its build timestamp as a DateTime.
        /// </summary>
        [DataMember(Name= "timestamp")]
        public string BuildTimestamp { get; set; }
    }
}
