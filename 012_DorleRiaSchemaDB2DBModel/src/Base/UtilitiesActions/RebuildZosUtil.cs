/*
 * Builds the rebuild script for the pairs. A single index pair that can script its own rebuild
 * supplies the text directly; with any other input, or when that text is empty, the utility
 * wrapper builds the script from all pairs using only the target state.
 */
using System.Collections.Generic;
using System.Diagnostics;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    internal sealed class RebuildZosUtil : CommonZosUtil<IList<ICNSNode>>
    {
        public RebuildZosUtil(IList<ICNSPair> pairsList)
            : base(pairsList, ScriptActionType.Rebuild)
        {
            Trace.TraceInformation("Runstats z/OS utilitie");
        }

        public override IList<ICNSNode> TreeOfObjectsForUtilitie()
        {
            return null;
        }

        public override string GenerateFinalScript()
        {
            string script = string.Empty;
            if (Pairs.Count == 1)
            {
                ICNSPair sg = Pairs[0];

                if (sg is CNS2PairIndex && sg is IScriptRebuild)
                {
                    script = ((sg as IScriptRebuild)).ScriptRebuild();
                }
            }

            // An empty result also covers the case where the single pair produced no text.
            if (script == string.Empty)
            {
                script = ToadDB2UtilityWrapper.Rebuild(Pairs, false, ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
            }
                
            return script;
        }
    }
}
