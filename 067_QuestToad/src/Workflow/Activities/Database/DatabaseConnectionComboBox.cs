using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>Called when the user picks another connection.</summary>
	public delegate void ConnectionChanged(ConnectionDescription connectionDescription);

	/// <summary>
	/// Picks one of the connection manager's connections for an activity.
	/// </summary>
	public class DatabaseConnectionComboBox : ComboBoxEdit
	{
		private string initialText = string.Empty;

		public DatabaseConnectionComboBox()
		{
			SelectedIndexChanged += DatabaseConnectionComboBox_SelectedIndexChanged;
		}

		/// <summary>Raised with the description of the connection picked.</summary>
		public event ConnectionChanged connChanged;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Activity CurrentActivity { get; set; }

		/// <summary>The text shown while no connection is picked.</summary>
		public string InitialText
		{
			get { return initialText; }
			set
			{
				initialText = value ?? string.Empty;
				if (SelectedIndex < 0)
				{
					Text = initialText;
				}
			}
		}

		/// <summary>Lists the connection manager's connections.</summary>
		public void FillConnections()
		{
			Properties.Items.Clear();
			if (Global.ConnHierarchy == null)
			{
				return;
			}
			foreach (Quest.Toad.ConnectionManager.ConnectMediator mediator in Global.ConnHierarchy.Items)
			{
				Properties.Items.Add(new ConnectionDescription(mediator.Name, mediator.Name, Provider.ConnectionTrl(mediator)));
			}
		}

		private void DatabaseConnectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ConnectionDescription description = SelectedItem as ConnectionDescription;
			if (description != null && connChanged != null)
			{
				connChanged(description);
			}
		}
	}
}
