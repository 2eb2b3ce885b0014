using DevExpress.XtraGrid.Views.Base.ViewInfo;
using Quest.Toad.Dov;

namespace Quest.Toad.Oracle.Dov
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraTreeList;
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Dov;
	using Quest.Toad.Grid;
	using Quest.Toad.Oracle.Trl;
	using Quest.Toad.Oracle.Trl.Tables;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;

	public sealed class TableStatsViewControl : BasePropertyViewControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Declarations

		private TableBytesTrl sizeTrl = null;
		#endregion Declarations

		#region Constructors

		public TableStatsViewControl()
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region Public Methods

		public override ITrl Trl
		{
			get { return base.Trl; }
			set {
				if (ReferenceEquals(Trl, value) == false)
				{
					sizeTrl = null;
				}

				base.Trl = value;
			}
		}

		public void HideSizecolumns()
		{
			checkEdit.Checked = false;
		}

		#endregion Public Methods

		#region Helper Methods

		protected override void TrlUpdated(object sender, EventArgs eventArgs)
		{
			base.TrlUpdated(sender, eventArgs);
			setVisibility(checkEdit.Checked);
		}

		private void StartGettingData()
		{
			TrlParser parser = new TrlParser(Trl);
			parser.Extra[0] = "TABLESTATS";
			sizeTrl = new TableBytesTrl(parser.ToString(), Trl.Connection);
			sizeTrl.QueryDone += sizeTrl_Done;
			sizeTrl.BackgroundProcessing = true;
			FastTable dataSource = sizeTrl.FastTable;
		}

		private void sizeTrl_Done(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(sizeTrl_Done), sender, e);
				return;
			}

			TrlParser pout = new TrlParser(Trl);
			pout.Extra[0] = string.Empty;

			string origMD5 = pout.ToString();
			FastTable newData = null;
			string newMD5 = string.Empty;

			CachedTrl thesender = sender as CachedTrl;
			if (thesender != null)
			{
				pout = new TrlParser(thesender);
				pout.Extra[0] = string.Empty;

				newMD5 = pout.ToString();
				newData = thesender.Data as FastTable;
			}
			else
			{
				return;
			}

			if (origMD5.Equals(newMD5) && newData != null && newData.Rows.Count > 0)
			{
				SetData(newData);
			}

			setVisibility(true);
		}

		private void SetData(FastTable statData)
		{
			verticalGridControl.GridControl.BeginDataUpdate();
			try
			{
				FastTable fastTable = ((BaseSqlTrl) Trl).FastTable;

				if (fastTable.Rows.Count == 0)
				{
					return;
				}

				FastRow row = fastTable.Rows[0];
				var stats = ((FastTable) statData).Rows[0][0].ToString();

				if (string.IsNullOrEmpty(stats) == false)
				{
					var dblBytes = Convert.ToDouble(stats);
					var dblMB = dblBytes/1048576.0;

					row["Size in MB"] = string.Format("{0:N}", dblMB);
					row["Number Extents"] = ((FastTable) statData).Rows[0][1].ToString();
					row["Size in Bytes"] = ((FastTable) statData).Rows[0][0].ToString();
				}
				else
				{
					row["Size in MB"] = "N/A";
					row["Number Extents"] = "N/A";
					row["Size in Bytes"] = "N/A";
				}

				fastTable.AcceptChanges();
			}
			finally
			{
				verticalGridControl.GridControl.EndDataUpdate();
			}
		}

		private void checkEdit_CheckedChanged(object sender, EventArgs e)
		{
			if (checkEdit.Checked)
			{
				StartGettingData();
				setVisibility(true);
			}
			else
			{
				setVisibility(false);
			}
		}

		internal void setVisibility(bool visible)
		{
			if (verticalGridControl.GridControl.Rows.Count > 3)
			{
				verticalGridControl.GridControl.Rows[0].Visible = visible;
				verticalGridControl.GridControl.Rows[1].Visible = visible;
				verticalGridControl.GridControl.Rows[2].Visible = visible;
			}
		}

		#endregion Helper Methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (sizeTrl != null)
			{
				sizeTrl.QueryDone -= sizeTrl_Done;
				sizeTrl = null;
			}
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableStatsViewControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.checkEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // verticalGridControl
            // 
            this.helpTopicProvider.SetHelpFile(this.verticalGridControl, null);
            this.helpTopicProvider.SetHelpTopic(this.verticalGridControl, null);
            resources.ApplyResources(this.verticalGridControl, "verticalGridControl");
            this.toolTip.SetSuperTip(this.verticalGridControl, null);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.checkEdit);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.helpTopicProvider.SetHelpFile(this.panelControl1, null);
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, null);
            this.panelControl1.Name = "panelControl1";
            this.toolTip.SetSuperTip(this.panelControl1, null);
            // 
            // checkEdit
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit, null);
            this.helpTopicProvider.SetHelpTopic(this.checkEdit, null);
            resources.ApplyResources(this.checkEdit, "checkEdit");
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.Properties.Caption = resources.GetString("checkEdit.Properties.Caption");
            this.checkEdit.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // TableStatsViewControl
            // 
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, null);
            this.helpTopicProvider.SetHelpTopic(this, null);
            this.Name = "TableStatsViewControl";
            this.toolTip.SetSuperTip(this, null);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.verticalGridControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private DevExpress.XtraEditors.CheckEdit checkEdit;
		private DevExpress.XtraEditors.PanelControl panelControl1;
	}
}
