/*
 * Sets how a procedure node reacts to SQL body changes, based on its origin. External SQL
 * procedures do not recreate on a body change. A target that becomes UserDefinedExternal forces
 * recreation. A body change between two external routines needs an alter.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public partial class CNS2Procedure_ZOS: CNS2Routine_ZOS
    {
        #region Behaviour defining properties

        public override SQLObject ItemType
        {
            get { return SQLObject.Procedure_ZOS; }
        }

        #endregion

        public override bool RecreateOnDifferentSqlBody
        {
            get {
                return !IsExternalSQL;
            }
        }


        /// <summary>
        /// Apart from base reasons, true is returned only when the bodies differ, the target is
        /// UserDefinedExternal and this node is not. Every other body change, such as both sides
        /// non-external, returns false here.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            CNS2Procedure_ZOS oTarget = newState as CNS2Procedure_ZOS;
            if (oTarget != null
                && IsSqlBodyDifferent(oTarget))
            {
                // different source - only code body
                if (this.Origin != OriginInd.UserDefinedExternal && oTarget.Origin == OriginInd.UserDefinedExternal)
                {
                    // we should recreate procedures with body if target object is external
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An alter is reported here only when both sides are UserDefinedExternal and the bodies
        /// differ; a target of another type yields false.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            CNS2Procedure_ZOS oTarget = newState as CNS2Procedure_ZOS;
            if (oTarget != null
                && this.Origin == OriginInd.UserDefinedExternal
                && oTarget.Origin == OriginInd.UserDefinedExternal
                && IsSqlBodyDifferent(oTarget))
            {
                // Both objects are external routines
                return true;
            }
            
            return false;
        }
    }
}
