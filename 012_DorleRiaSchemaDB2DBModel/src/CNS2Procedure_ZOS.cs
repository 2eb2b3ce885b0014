/*
 * Adds a flag for procedures written in SQL but registered as user-defined external routines, and
 * makes new procedures start with a blank function type.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContractAttribute]
    public partial class CNS2Procedure_ZOS: CNS2Routine_ZOS
    {
        #region Properties
        public bool IsExternalSQL
        {
            get { return (Language == CNS2Routine.LanguageInd.SQL) && (Origin == CNS2Routine.OriginInd.UserDefinedExternal); }
        }
        #endregion

        public CNS2Procedure_ZOS()
        {
            FunctionType = CNS2Routine.FunctionTypeInd.Blank;
        }
    }
}
