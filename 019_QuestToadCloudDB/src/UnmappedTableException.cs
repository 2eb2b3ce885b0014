// The hub client's own code, missing from the sources; written from its callers.
using System;

namespace Quest.Toad.CloudDB
{
    /// <summary>A statement names a hub data-source object that is not mapped into the hub yet.</summary>
    public class UnmappedTableException : Exception
    {
        public UnmappedTableException() : base("The object is not mapped yet.") { }
        public string Schema { get; set; }
        public string ObjectName { get; set; }
    }
}
