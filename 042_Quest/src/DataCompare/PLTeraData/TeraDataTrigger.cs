/*
 * Trigger entity that also records the name of the database it belongs to.
 */
using Quest.DataCompare.PL;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataTrigger : DatabaseEntity
    {
        public string DatabaseName { get; set; }

        public override Enumerators.SQLObject ItemType => Enumerators.SQLObject.Trigger;
    }
}
