/*
 * Lists only tablespaces whose DATATYPE code is A or L, the codes the property view shows as
 * Regular and Large, with one child node per matching row.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespaceRegularListTrl : TablespaceListTrl
	{
		public TablespaceRegularListTrl(string trl, IConnection conn) : base(trl, conn)
		{}

		public override TrlCollection GetTrls()
		{
			FastTable table = this.FastTable;
			// While data is still loading, it returns an empty collection.
			if(this.Processing) return new TrlCollection();

			TrlCollection tablespaces = new TrlCollection();
			foreach(FastRow row in table.Rows)
			{
				if(row["DATATYPE"].ToString().TrimEnd(null) == "A"
                       || row["DATATYPE"].ToString().TrimEnd(null) == "L")
				{
					ITrl trl = CreateTrl(row);
					if(trl != null)
						tablespaces.Add(trl);
				}
			}
			return tablespaces;
		}
	}
}
