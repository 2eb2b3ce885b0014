/*
 * Shows the UDF's dependencies in both directions, the objects it uses and the objects that use
 * it. Both lists come from the UdfTrl found by this location's database, owner and name.
 */
using Quest.Toad.SqlServer.Trl.CommonTrl;
using Quest.Toad.Sys;
using Quest.Toad.Trl;
using IConnection = Quest.Toad.Db.IConnection;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
	public class UdfDependencyTrl : BaseDependencyTrl
	{
		public UdfDependencyTrl(string trl, IConnection conn) : base(trl, conn)
		{
		    HelpFile = "TS20.chm";
			HelpTopic = "UDFs\\UDFs.htm";
		}

		protected override TrlCollection GenerateDependUses()
		{
			return UdfTrl.DependUsesTrl.GetDependences();
		}

		protected override TrlCollection GenerateDependUsedBy()
		{
			return UdfTrl.DependUsedByTrl.GetDependences();
		}

        private UdfTrl UdfTrl
        {
            // Resolved anew on each access from the parsed location.
            get { return UdfTrl.GetTrl(Connection, Parser.Schema, Parser.Extra[1], Parser.DatabaseObject); }
        }
	}
}
