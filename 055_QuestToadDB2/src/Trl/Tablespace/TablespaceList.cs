/*
 * Narrows the rows of the inherited TablespaceListTrl table to those whose TBSPACETYPE is "D" and
 * whose DATATYPE is "L", or "A" or "L" in the second class. Each matching row becomes a child TRL.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Cresc;
using FT = Quest.FastData.FastTable;
using Quest.Toad.DB2.Common;


namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespaceDMSLargeListTrl : TablespaceListTrl
	{
		public TablespaceDMSLargeListTrl(string trl, IConnection conn): base(trl, conn)
		{
		}

		/// <summary>
		/// Returns an empty collection while Processing is set. Rows are compared as strings
		/// through ToString, and rows for which CreateTrl returns null are skipped.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			FT table = FastTable;
			TrlCollection tablespaces = new TrlCollection();
			if(Processing)
			{
				return tablespaces;
			}
			foreach (FastData.FastRow row in table.Rows)
			{
				if ((row["DATATYPE"].ToString() == "L") && (row["TBSPACETYPE"].ToString() == "D"))
				{					
					ITrl trl = CreateTrl(row);
					if (trl != null)
					{
						tablespaces.Add(trl);
					}
				}
			} 
			return tablespaces;
		}
	}


    public sealed class TablespaceDMSRegularLargeListTrl : TablespaceListTrl
    {
        public TablespaceDMSRegularLargeListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public override TrlCollection GetTrls()
        {
            FT table = FastTable;
            TrlCollection tablespaces = new TrlCollection();
            if (Processing)
            {
                return tablespaces;
            }
            foreach (FastData.FastRow row in table.Rows)
            {
                // Accepts DATATYPE "A" as well as "L", so this list is a superset of
                // TablespaceDMSLargeListTrl.
                if ((row["DATATYPE"].ToString() == "A" || row["DATATYPE"].ToString() == "L") && (row["TBSPACETYPE"].ToString() == "D"))
                {
                    ITrl trl = CreateTrl(row);
                    if (trl != null)
                    {
                        tablespaces.Add(trl);
                    }
                }
            }
            return tablespaces;
        }
    }
}
