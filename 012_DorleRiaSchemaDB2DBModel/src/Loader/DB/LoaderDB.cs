/*
 * Fills the database model by passing the database, progress and limitation pack to a new
 * CNS2Loader, so this loader offers no node adapters.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel.Loader.DB
{
    class LoaderDB : LoaderBase
    {

        internal LoaderDB(CNS2Database database, CNSPLProgress progress, CNS2Loader.LimitationsPack limitationPack)
            : base(database, progress, limitationPack)
        {
        }

        protected override INodeAdapter GetNodeAdapter(ICNSNode node)
        {
            // Any request for a node adapter fails here, because all loading goes through Fill.
            throw new NotSupportedException();
        }

        public override void Fill()
        {
            CNS2Loader _loaderDB = new CNS2Loader(Database.RootManager);
            _loaderDB.Fill(Database, Progress, LimitationsPack);
        }
    }
}
