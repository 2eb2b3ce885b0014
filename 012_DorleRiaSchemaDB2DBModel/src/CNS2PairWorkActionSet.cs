/*
 * Binds the top-level pair base to workaction set nodes under a database pair and fixes the item
 * type to WORKACTIONSET.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
	public abstract class CNS2PairWorkActionSet : CNS2TopPair<CNS2WorkActionSet_UDB, CNS2PairDatabase>
	{
		public override SQLObject ItemType { get { return DB2SQLObject.WORKACTIONSET; } }
	}
}
