using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.Table;

namespace Quest.Toad.DB2.Doe.CGTTable
{
	/// <summary>
	/// A column of a created global temporary table on LUW: a table column without the owning
	/// table's properties (a CGT has no partitioning).
	/// </summary>
	public class CGTTableColumnProperties_LUW : LuwTableColumnProperties
	{
		public CGTTableColumnProperties_LUW(IConnection connection, string schema, bool isAlter, bool isNewColumn)
			: base(connection, schema, isAlter, isNewColumn)
		{
		}
	}
}
