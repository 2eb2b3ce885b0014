/*
 * Serializable list of source names, with a count field that the class does not derive from the
 * list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactSources
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "sources")]
        public List<string> Sources { get; set; }
    }
}
