/*
 * An abstract DB2 model node that all modules share, whose only addition is reporting
 * SQLObject.Module as its item type.
 */
using System.Runtime.Serialization;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.Sys;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    public abstract class CNS2Module : CNS2NodeWithParentLink
	{
        #region Public properties and functions

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.Module;
            }
        }
        #endregion
    }
}
