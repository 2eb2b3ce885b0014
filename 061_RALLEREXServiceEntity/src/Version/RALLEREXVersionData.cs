/*
 * Splits a product version into major, minor, revision and build numbers, and carries a separate
 * display string.
 */
using System;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Version
{
    [DataContract]
    public class RALLEREXVersionData
    {
        [DataMember(Name = "major")]
        public int Major { get; set; }

        [DataMember(Name = "minor")]
        public int Minor { get; set; }

        [DataMember(Name = "revision")]
        public int Revision { get; set; }

        [DataMember(Name = "build")]
        public int Build { get; set; }

        /// <summary>
        /// Set on its own, not built from the four numbers, so it can differ from them.
        /// </summary>
        [DataMember(Name = "string")]
        public string VersionString { get; set; }
    }
}
