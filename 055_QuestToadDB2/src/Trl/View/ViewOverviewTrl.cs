/*
 * Describes the overview page for one DB2 view, choosing the description text and the layout file
 * by whether the connection is z/OS or LUW. The page opens with data, columns, properties and
 * dependency child views. The description setter discards assigned values, so the text always
 * follows the connection.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
namespace Quest.Toad.DB2.Trl.View
{
	public sealed class ViewOverviewTrl : ObjectOverviewTrl
	{
		public override string Description
		{
			get
			{
				if (!(this.Connection.Type == "DB2ZOS"))
				{
					return Global.GetString("LUW Database object overview");
				}
				return Global.GetString("ZOS Database object overview");
			}
			set
			{
			}
		}
		public override string[] DefaultTrls
		{
			get
			{
				return new string[]
				{
					"/DATA",
					"/COLUMNS",
					"/PROPERTIES",
					"/DEPENDENCY"
				};
			}
		}
		public override string LayoutFile
		{
			get
			{
				if (!(this.Connection.Type == "DB2ZOS"))
				{
					return "ViewOverviewLUW";
				}
				return "ViewOverviewZOS";
			}
		}
		public override int ImageIndex
		{
			get
			{
				return 115;
			}
		}
		public ViewOverviewTrl(string trl, IConnection conn, TrlCollection trls) : base(trl, conn, trls)
		{
		}
	}
}
