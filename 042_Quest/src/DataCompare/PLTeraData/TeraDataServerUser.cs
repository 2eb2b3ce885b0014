/*
 * Teradata user, handled as a database-level container but reported with the User item type.
 */
using Quest.DataCompare.PL;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataServerUser :Database
    {
        public override Enumerators.SQLObject ItemType => Enumerators.SQLObject.User;
    }
}
