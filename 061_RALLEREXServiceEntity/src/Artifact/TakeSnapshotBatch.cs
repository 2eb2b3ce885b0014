/*
 * Serializable statement batches: each SnapshotBatch pairs an integer sequence with a statement
 * string, and SnapshotBatchs keeps them in a list under "batchs". The list order and the sequence
 * numbers are separate values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class SnapshotBatch
    {
        [DataMember(Name = "sequence")]
        public int Sequence { get; set; }
        [DataMember(Name = "statement")]
        public string Statement { get; set; }
    }
    [DataContract]
    public class SnapshotBatchs
    {
        [DataMember(Name = "batchs")]
        public List<SnapshotBatch> Batchs { get; set; }
    }
}
