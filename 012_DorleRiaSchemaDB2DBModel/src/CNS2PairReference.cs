/*
 * Pairs a DB2 reference item between the two compared schemas. Its DDL sync is delegated to the
 * parent pair. GetReferencedPair resolves the referenced object by looking up ReferencedNodeID on
 * the source side first and then on the target side.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairReference : CNS2Pair<CNS2Reference, CNSPair>
    {
        public override void ScriptDDLSynch(IScriptBuilder iSB)
        {
            Parent.ScriptDDLSynch(iSB);
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.REFERENCE; }
        }

        public override string GetFriendlyName(bool bNoExtensions)
        {
            // The bNoExtensions argument is ignored, and the base name is always requested with
            // true.
            string sName = base.GetFriendlyName(true);
            return sName;
        }

        public ICNSPair GetReferencedPair()
        {
            ICNSPair oPair;

            // A fixed direction of true is used, so source and target here follow that direction
            // rather than the script builder's direction.
            bool bDirection = true;

            var icr = GetSource(bDirection);       //use source side first
            if (null != icr)
            { 
                oPair = FindPair(icr.ReferencedNodeID );
                if (null != oPair)
                    return oPair;
            }

            icr = GetTarget(bDirection);       //then target side
            if (null != icr)
            {
                oPair = FindPair(icr.ReferencedNodeID);
                if (null != oPair)
                    return oPair;
            }
            // Returns null when neither side has an object or neither referenced ID resolves to a
            // pair.
            return null;
        }
    }
}
