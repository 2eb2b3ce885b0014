using System.Collections.Generic;
using System.Linq;
using System.Text;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// Adds nothing to its base class beyond fixing the action type to Reorg.
    /// </summary>
    internal sealed class ReorgUtil : LuwUtilitieModel<ILookup<NodeId, ICNSNode>>
    {
        public ReorgUtil(IList<ICNSPair> pairsList)
            : base(pairsList, ScriptActionType.Reorg)
        {
        }

        /// <summary>
        /// The tables of the pairs (first node, else second), grouped by their tablespace.
        /// </summary>
        public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
        {
            return Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>()
                        .ToLookup(t => t.TablespaceId, t => (ICNSNode)t);
        }

        /// <summary>
        /// One REORG TABLE statement per table, tablespace by tablespace.
        /// </summary>
        public override string GenerateFinalScript()
        {
            var sb = new StringBuilder();
            foreach (var tablespaceGroup in TreeOfObjectsForUtilitie())
            {
                foreach (CNS2Table table in tablespaceGroup)
                {
                    sb.AppendFormat("REORG TABLE {0}.{1};\r\n", table.ParentSchema.NameQuoted, table.NameQuoted);
                }
            }
            return sb.ToString();
        }
    }
}
