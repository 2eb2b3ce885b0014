using System;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
	/// <summary>
	/// Shows a synonym: the object it stands for, in that object's own view. When the target cannot
	/// be found (dropped, or in a remote database) the synonym's name and target are listed instead.
	/// </summary>
	public sealed class SynonymControl : BaseUserControl
	{
		private readonly Label info = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40 };
		private Control targetControl;
		private ITrl trl;

		public SynonymControl()
		{
			Controls.Add(info);
		}

		public ITrl Trl
		{
			get { return trl; }
			set
			{
				trl = value;
				ShowTarget();
			}
		}

		private void ShowTarget()
		{
			SynonymTrl synonym = trl as SynonymTrl;
			ITrl real = null;
			try
			{
				real = synonym == null ? null : synonym.GetRealTrl();
			}
			catch (Exception exc)
			{
				info.Text = exc.Message;
			}

			TrlParser parser = trl == null ? null : new TrlParser(trl.Location);
			if (parser != null && parser.Extra != null && parser.Extra.Length >= 2)
				info.Text = string.Format("{0} -> {1}.{2}", parser.DatabaseObject, parser.Extra[0], parser.Extra[1]);

			ITrlShowExtended extended = real as ITrlShowExtended;
			ITrlShow show = real as ITrlShow;
			Control shown = extended != null ? extended.Show(targetControl) : show != null ? show.Show() : null;
			if (!ReferenceEquals(shown, targetControl))
			{
				if (targetControl != null)
				{
					Controls.Remove(targetControl);
					targetControl.Dispose();
				}
				targetControl = shown;
				if (targetControl != null)
				{
					targetControl.Dock = DockStyle.Fill;
					Controls.Add(targetControl);
					targetControl.BringToFront();
				}
			}
			info.Visible = targetControl == null;
		}
	}
}
