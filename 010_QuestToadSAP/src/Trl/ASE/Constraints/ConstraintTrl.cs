/*
 * Explorer wrapper for a constraint: it builds its identity string from schema, name and table via
 * TrlStrings, then keeps the given name.
 */
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Constraints
{
    public sealed class ConstraintTrl : BaseTrl
    {
        public ConstraintTrl(string schema, string name, string table, Toad.Db.IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ConstraintTrl), schema, name, table, null, conn))
        {

            Name = name;

        }
    }
}
