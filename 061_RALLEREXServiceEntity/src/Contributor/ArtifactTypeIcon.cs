/*
 * Attaches an icon's data stream and its type string to an artifact-type key. The stream is held
 * as given and is not copied or closed here.
 */
using System.Runtime.Serialization;
using RALLEREXService.Common;
using RALLEREXService.Common.Utilities;
using System.IO;

namespace RALLEREXService.Entity.Contributor
{
    [DataContract]
    public class ArtifactTypeIcon : ArtifactTypeKey
    {
        [DataMember(Name = "icon_data")]
        public Stream IconData { get; set; }

        [DataMember(Name = "icon_type")]
        public string IconType { get; set; }
    }
}
