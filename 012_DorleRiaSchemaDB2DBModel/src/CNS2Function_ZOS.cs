/*
 * Decides how a function node moves to a new state. A table function whose Secured, Deterministic,
 * HasExternalAction or SqlDataAccess flags change needs its references loaded, and must be
 * recreated when anything references it. Renamed columns in the target also force recreation. New
 * instances start as scalar functions.
 */
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContractAttribute]
    public partial class CNS2Function_ZOS : CNS2Routine_ZOS
    {
        #region Common

        /// <summary>
        /// newState is cast directly, so it must be a CNS2Function_ZOS or the call throws
        /// InvalidCastException.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            // If changes requires references check
            if (NeedLoadReferencesTo((CNS2Function_ZOS)newState)
                && ReferencedBy.Any())
            {
                return true;
            }

            // Check Named Columns changes
            CNS2Function_ZOS targetFunction = newState as CNS2Function_ZOS;
            // Any non-empty rename list on the target forces recreation, whatever the names are.
            if (targetFunction != null && targetFunction.RenamedColumns != null
                && targetFunction.RenamedColumns.Count > 0)
            {
                return true;
            }

            return base.NeedRecreateTo(newState);
        }

        #endregion

        #region Reference Compare

        /// <summary>
        /// The flag check for table functions is asked first, and the base decides only when it
        /// finds nothing; the cast needs a CNS2Function_ZOS.
        /// </summary>
        public override bool NeedLoadReferencesTo(ICNSNode newState)
        {
            if (NeedLoadReferencesTo((CNS2Function_ZOS)newState))
            {
                return true;
            }
            return base.NeedLoadReferencesTo(newState);
        }


        /// <summary>
        /// Only table functions qualify. For example, a table function whose Deterministic goes
        /// from true to false returns true, while a scalar function with the same change returns
        /// false.
        /// </summary>
        private bool NeedLoadReferencesTo(CNS2Function_ZOS newState)
        {
            if (FunctionType == CNS2Routine.FunctionTypeInd.Table
                && !(newState.Secured == Secured
                && newState.Deterministic == Deterministic
                && newState.HasExternalAction == HasExternalAction
                && newState.SqlDataAccess == SqlDataAccess))
            {
                return true;
            }
            return false;
        }
        #endregion
        public CNS2Function_ZOS()
        {
            FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
        }
    }
}
