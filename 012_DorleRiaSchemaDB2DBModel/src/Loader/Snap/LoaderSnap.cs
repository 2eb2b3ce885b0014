/*
 * Loader for SNAP connections that hands the whole fill to a new CNS2Loader built on the
 * database's root manager, and returns no node adapters.
 */
namespace DorleRia.Schema.DB2.DBModel.Loader.Snap {
	using System;
	using DorleRia.Schema.Common.Pl;
	using DorleRia.Schema.Common.PlInterfaces;


	internal class LoaderSnap : LoaderBase {
		internal LoaderSnap(CNS2Database database, CNSPLProgress progress, CNS2Loader.LimitationsPack limitationPack) : base(database, progress, limitationPack) { }

		protected override INodeAdapter GetNodeAdapter(ICNSNode node) {
			return null;
		}

		public override void Fill() {
			new CNS2Loader(Database.RootManager).Fill(Database, Progress, LimitationsPack);
		}
	}
}
