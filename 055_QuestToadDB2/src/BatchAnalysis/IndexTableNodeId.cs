using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>
    /// class for holding pairs IndexNodeID and TableNodeId
    /// </summary>
    public class IndexTableNodeId
    {
        /// <summary>
        /// Identifies the index to refresh statistics for; the script generator rejects it unless
        /// its type is an index.
        /// </summary>
        public NodeId IndexNodeId { get; set; }

        /// <summary>
        /// Identifies the table the index belongs to; the script generator rejects it unless its
        /// type is a table.
        /// </summary>
        public NodeId TableNodeId { get; set; }
    }
}
