/*
 * Sets this function node's item type and makes any SQL body difference both a recreation trigger
 * and an alter trigger.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public partial class CNS2Function_ZOS: CNS2Routine_ZOS
    {
        #region Behaviour defining properties

        public override SQLObject ItemType
        {
            get { return SQLObject.Function_ZOS; }
        }

        #endregion
        public override bool RecreateOnDifferentSqlBody
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Base alter reasons are checked first. After that, a target of this type with a different
        /// SQL body still needs an alter, and a target of any other type yields false.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            CNS2Function_ZOS oTarget = newState as CNS2Function_ZOS;
            if (oTarget != null && IsSqlBodyDifferent(oTarget))
            {
                return true;
            }
            return false;
        }

    }
}
