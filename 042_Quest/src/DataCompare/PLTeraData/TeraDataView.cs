/*
 * Teradata view whose full name is the unquoted parent name and view name joined by a dot.
 */
using Quest.DataCompare.PL;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataView : TeraDataObjectWithColumns
    {

        public override Enumerators.SQLObject ItemType => Enumerators.SQLObject.View;

        public override string FullName => Parent.Name + "." + Name;
    }
}
