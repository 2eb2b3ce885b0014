using Quest.Toad.Db;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// The space usage viewer of a z/OS table, table space or index: the usage rows its space
	/// usage node reads from the catalog, in a grid.
	/// </summary>
	public class SpaceUsageViewControlZos : BaseGridViewControl
	{
		public SpaceUsageViewControlZos(ToadObjectType objectType)
		{
			ObjectType = objectType;
		}

		/// <summary>The kind of object whose space is shown.</summary>
		public ToadObjectType ObjectType { get; private set; }
	}
}
