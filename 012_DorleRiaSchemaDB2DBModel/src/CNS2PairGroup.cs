using System.Linq;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Group pair.
    /// </summary>
    public class CNS2PairGroup : CNS2TopPair<CNS2Group_UDB, CNS2PairDatabase>
    {
        /// <summary>
        /// Creation scripts the target node of the builder's direction and returns its text directly
        /// instead of the builder result.
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            string sRet = GetTarget(iSB.Direction).Script(true);
            iSB.Append(sRet);
            return sRet;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // Dropping scripts the second node; the false argument asks Script for its drop form.
            iSB.Append(NodeSecond.Script(false));
            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // Groups are altered only through their permissions.
            ScriptPermissions(iSB, true, true);
            return iSB.BuiltScript;
        }

        public override ICNSItemsList GetItems()
        {
            ICNSItemsList itemList = base.GetItems();
            itemList.Add(Permissions);
            itemList.Add(ReferencedBy);
            
            return itemList;
        }

        /// <summary>
        /// Pair type.
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.Group; }
        }
    }
}
