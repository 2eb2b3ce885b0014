/*
 * Plain data holders for artifact responses: an object type description with its icon, a version
 * and ETag pair, and a response URL with its HTTP status code.
 */
using System;
using System.IO;
using System.Net;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact.Logging;
using RALLEREXService.Entity.Artifact.Logging.HubStreaming;
using RALLEREXService.Entity.Artifact.Schemas;
using RALLEREXService.Entity.Marketplace;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Schedule;

namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// RALLEREX response entity:/types
    /// </summary>
    public class ObjectType
    {
        public string Type { get; set; }
        public string SingularName { get; set; }
        public string PluralName { get; set; }
        public string ContributorName { get; set; }
        public string IconType { get; set; }
        public Stream IconData { get; set; }

        /// <summary>
        /// Write-only: assigning a byte array replaces IconData with a new MemoryStream over that
        /// array, so the icon is read back only through IconData.
        /// </summary>
        public byte[] IconDataBytes
        {
            set
            {
                this.IconData = new MemoryStream(value);
            }
        }
    }

    /// <summary>
    /// Defines with a version and an ETag.
    /// </summary>
    public class ArtifactVersionAndETag
    {
        public string Version { get; set; }
        public string ETag { get; set; }
    }

    // HTTP Response entity info
    public class ArtifactResponse
    {
        public string ResponseUrl { get; set; }
        /// <summary>
        /// Typed as System.Net.HttpStatusCode rather than an int.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }
    }
}
