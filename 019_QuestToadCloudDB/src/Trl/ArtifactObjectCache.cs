// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>What the browser keeps of a published artifact: its hub object state and its type.</summary>
    public class ArtifactObjectCache : TeamServerObjectCache
    {
        public ArtifactObjectCache(ITrl trl, object data) : base(trl, data) { }
        public string ArtifactType { get; set; }
        public string FileName { get; set; }
    }
}
