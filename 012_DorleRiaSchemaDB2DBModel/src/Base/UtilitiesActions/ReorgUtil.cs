using System.Collections.Generic;
using System.Linq;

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
    }
}
