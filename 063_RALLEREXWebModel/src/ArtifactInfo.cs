/*
 * Summarizes one artifact for TreeStructure, which splits folder on slashes to place it and labels
 * it by name, or by key when name is empty.
 */
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    public class ArtifactInfo
    {
        public string key { get; set; }
        public string contributor_code { get; set; }
        public string artifact_type { get; set; }
        public string name { get; set; }
        public string folder { get; set; }
        public string owner { get; set; }
        public string visibility { get; set; }
        public string updated { get; set; }
    }
}
