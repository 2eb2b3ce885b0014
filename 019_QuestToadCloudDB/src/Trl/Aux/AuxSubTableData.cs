// The hub client's own code, missing from the sources; written from its callers.
namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The nested table of a hub data-source object.</summary>
    public class AuxSubTableData
    {
        public string ExternalName { get; set; }
    }
}
