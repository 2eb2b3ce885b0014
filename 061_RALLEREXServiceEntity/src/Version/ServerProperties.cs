/*
 * Holds build details for the server — version, platform, timestamp and architecture — and is not
 * marked as a data contract.
 */
using System;

namespace RALLEREXService.Entity.Version
{
    public class ServerProperties
    {
        public string BuildVersion { get; set; }
        public string BuildPlatform { get; set; }
        public DateTime BuildTimestamp { get; set; }
        public string BuildArch { get; set; }
    }
}
