/*
 * Chooses the loader from the database connection's type: DDL connections get LoaderDDL, SNAP
 * connections get LoaderSnap, and every other type gets LoaderDB.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Loader.DB;
using DorleRia.Schema.DB2.DBModel.Loader.DDL;
using DorleRia.Schema.DB2.DBModel.Loader.Snap;

namespace DorleRia.Schema.DB2.DBModel.Loader {
	/// <summary>
	/// Fabrics for loaders
	/// </summary>
	internal class LoaderFactory {
		public static LoaderBase GetLoader(CNS2Database database, CNSPLProgress progress, CNS2Loader.LimitationsPack limitationPack) {
			if (database.Connection.Parameters.ConnectionType == ConnectionTypeInd.DDL) {
				return new LoaderDDL(database, progress, limitationPack);
			} else if (database.Connection.Parameters.ConnectionType == ConnectionTypeInd.SNAP) {
				return new LoaderSnap(database, progress, limitationPack);
			}
			// Any connection type other than DDL and SNAP falls through to this default.
			return new LoaderDB(database, progress, limitationPack);
		}
	}
}
