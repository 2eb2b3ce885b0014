/*
 * Shows the package list entries of one plan in a grid, in the order given by their sequence
 * number. Init must run first, because the constructor copies the static query and binds the plan
 * name as its single parameter. Done swaps in localized captions and then hands off to the base
 * class. Show reuses a previous grid when one is passed, turns off some grid features and binds
 * this trl to it.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.Plan
{
	public sealed class PlanPackagesTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
	{
		private static Sql sqlPackages = null;

		public static void Init()
		{
			sqlPackages = new Sql(typeof(PlanPackagesTrl), "ShowPlanPackages", "Show Plan Packages",
				strPackages_ZOS,
				"DB2ZOS", "8.1");
		}

		private readonly string m_HelpTopicID;

		public PlanPackagesTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser trlParser = new TrlParser(trl);
			m_HelpTopicID = "1003";
			
			Name   = GlobalString.Packages;
			Sql    = sqlPackages;
			Parameters = new Object[] {trlParser.DatabaseObject};
	}

		/// <summary>
		/// The captions are set before base.Done runs, so the base completion logic sees the
		/// localized names.
		/// </summary>
		protected override void Done(object sender, EventArgs args)
		{
			SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "LOCATION", DB2Captions.Location },
				{ "COLLID", DB2Captions.Collection },
				{ "NAME", DB2Captions.Name },
				{ "TIMESTAMP", DB2Captions.Time }
			});

			base.Done (sender, args);
		}

		#region ITrlShowExtended Members

		public void BindControlAndData(BaseGridViewControl control)
		{
			control.Trl = this;
		}

		#endregion

		public override System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{
			BaseGridViewControl dataGrid;
			// Passing back the earlier grid reuses it instead of building a new control.
			if (previous is BaseGridViewControl)
				dataGrid = (BaseGridViewControl) previous;
			else
				dataGrid = new BaseGridViewControl();
			dataGrid.Grid.AllowOpenInReportDesigner = false;
			dataGrid.Grid.AllowOpenInTableBrowser = false;
			dataGrid.Grid.ShowNavigatorPanel = Grid.SettingOverride.Hide;
			BindControlAndData(dataGrid);

			return dataGrid;
		}

		/// <summary>
		/// The parameterless Show passes null, so it always creates a new grid.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		public string HelpTopic
		{
			get { return m_HelpTopicID; }
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}
		
	/// <summary>
	/// The aliases must match the keys given to SetColumnCaptions in Done.
	/// </summary>
	private static string strPackages_ZOS =
@"select SYSIBM.RTRIM(Location) AS Location, 
SYSIBM.RTRIM(CollID) AS CollID, 
SYSIBM.RTRIM(Name) as Name, 
TimeStamp 
from Sysibm.SysPackList where PlanName = ? order by SeqNo for fetch only with UR";
	}
}
