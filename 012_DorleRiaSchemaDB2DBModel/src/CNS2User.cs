/*
 * Base for DB2 user nodes that hold grants, fixing their object type to USER.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public abstract class CNS2User : CNS2GrantHolder
    {
        public override SQLObject ItemType { get { return SQLObject.USER; } }
    }
}
