/*
 * Represents one named table constraint, identified by schema, name and table; Name is assigned
 * from the constructor's name argument.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.SAPHana.Trl.SAPHana.Constraints
{
	public sealed class ConstraintTrl : BaseTrl
	{
		public ConstraintTrl(string schema, string name, string table, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ConstraintTrl), schema, name, table, null, conn))
		{
			Name = name;
		}
	}
}
