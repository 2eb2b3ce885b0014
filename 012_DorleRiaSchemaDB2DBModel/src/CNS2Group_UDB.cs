/*
 * Models a UDB group as a grant holder that reports the Group object kind and the UDB database
 * type.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Group_UDB : CNS2GrantHolder
    {
        public override SQLObject ItemType
        {
            get { return SQLObject.Group; }
        }

        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }
    }
}
