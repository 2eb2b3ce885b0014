using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
	/// <summary>
	/// Window that shows the space history of the chosen objects (tablespaces, tables, indexes or
	/// the database) in a ViewSpaceHistoryControl.
	/// </summary>
	public sealed class ViewSpaceHistoryForm : Form
	{
		private readonly ViewSpaceHistoryControl historyControl;

		private ViewSpaceHistoryForm()
		{
			Text = Global.GetString("View Space History");
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(1000, 700);
			historyControl = new ViewSpaceHistoryControl { Dock = DockStyle.Fill };
			Controls.Add(historyControl);
		}

		/// <summary>Opens the window on the objects and loads their history.</summary>
		public static void CreateForm(object sender, ITrl[] trls)
		{
			if (trls == null || trls.Length == 0)
				return;
			ViewSpaceHistoryForm form = new ViewSpaceHistoryForm();
			form.Show(sender as IWin32Window);
			form.historyControl.Process(new TrlCollection(trls));
		}
	}
}
