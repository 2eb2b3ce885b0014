/*
 * Base for DB2 role nodes: fixes the item type as Role, and the LUW and z/OS subclasses supply the
 * database type.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public abstract class CNS2Role : CNS2GrantHolder
    {
        #region ICNSNode Members

        public override SQLObject ItemType
        {
            get { return SQLObject.Role; }
        }

        #endregion
    }
}
