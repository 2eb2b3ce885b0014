/*
 * Shows the ASE server configuration options in one grid and turns values the user enters into
 * configure-option statements. Initialize loads the options through a list TRL on the current
 * connection. It decodes each option's JSON data into a row of a string-typed DataTable and binds
 * that table to the grid. The ShowingEditor handler allows typing only in the Pending Value
 * column. GetScript then walks the same table and writes a master batch with one configure-option
 * call per editable row that has a pending value, or a note when no row has one.
 */
using System.Data;
using System;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.ServerConfiguration;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Gui;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ServerConfiguration
{
	/// <summary>
	/// Editor for the server configuration options.
	/// </summary>
	public sealed class ServerConfigurationForm : SybaseBaseDoeForm
	{
		/// <summary>
		/// Grid data source and the only store of the user's edits; each row pairs the loaded
		/// values with an initially empty Pending Value.
		/// </summary>
		private DataTable _configuration;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerConfigurationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			base.DatabaseType = Global.GetString("Options");
			// Attached after InitializeComponent, so the grid and its view already exist.
			mainGrid1.GridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(GridView_ShowingEditor);
		}

		private void GridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Editing is cancelled in every column except absolute index 5. That is Pending Value,
			// the sixth column Initialize adds, counting Category as 0.
			e.Cancel = mainGrid1.GridView.FocusedColumn.AbsoluteIndex != 5;
			if (mainGrid1.GridView.FocusedColumn.AbsoluteIndex == 5)
			{
				// Turns on editing and a numeric mask for the Pending Value editor each time it
				// opens. The cast relies on Initialize having given that column a
				// RepositoryItemTextEdit.
				mainGrid1.GridView.FocusedColumn.ColumnEdit.ReadOnly = false;
				((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)mainGrid1.GridView.FocusedColumn.ColumnEdit).Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
				((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)mainGrid1.GridView.FocusedColumn.ColumnEdit).Mask.UseMaskAsDisplayFormat = true;
			}
		}

		#region Overriden methods

		protected override void Initialize()
		{
			// This form always alters existing settings and never creates one.
			IsCreate = false;
			ServerConfigurationListTrl t = new ServerConfigurationListTrl(Global.CurrentConnection);
			TrlCollection trls = t.GetTrls();
			_configuration = new DataTable();
			_configuration.Columns.Add("Category");
			_configuration.Columns.Add("Name");
			_configuration.Columns.Add("Value");
			_configuration.Columns.Add("MinValue");
			_configuration.Columns.Add("MaxValue");
			_configuration.Columns.Add("Pending Value");
			_configuration.Columns.Add("Restart Required");
			_configuration.Columns.Add("Read Only");
			_configuration.Columns.Add("Description");
			foreach (ITrl trl in trls)
			{
				// Extra[1] holds the option's data as JSON. Its fields fill the row, the name
				// comes from the TRL, and Pending Value starts as null, which the table stores as
				// DBNull.
				ServerConfigurationData setting = SybaseTrlParser.JSONDeSerializeObject<ServerConfigurationData>(trl.Parser.Extra[1]);
				_configuration.Rows.Add(setting.Category, trl.Name, setting.Value, setting.MinValue, setting.MaxValue, null, setting.RestartRequired, setting.ReadOnly, setting.Message);
				// Marks the loaded rows as unchanged, so the table's change tracking starts from
				// the server values.
				_configuration.AcceptChanges();
			}
			mainGrid1.DataSource = (object)_configuration;
			// Gives Pending Value its own text editor, which the ShowingEditor handler casts and
			// masks.
			mainGrid1.GridView.Columns["Pending Value"].ColumnEdit = (new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit());
			mainGrid1.GridView.Columns["Restart Required"].Visible = false;
			mainGrid1.GridView.Columns["Description"].Visible = false;
			mainGrid1.GridView.Columns["Read Only"].Visible = false;
			for (int c = 0; c < mainGrid1.GridView.Columns.Count; c++)
			{
				string name = mainGrid1.GridView.Columns[c].FieldName;
				// Columns whose field name contains this marker are hidden too, in addition to the
				// three hidden above.
				if (name.Contains("_XGridPreviewColumn1999"))
					mainGrid1.GridView.Columns[c].Visible = false;
			}
			mainGrid1.RefreshDataSource();
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();
			NotificationInfo notification = new NotificationInfo(Notification.ObjectActivity.Alter, base.Trl);
			if (scriptInfo.Errors.Count > 0)
			{
				notification.Append(Global.GetString("-- Errors encountered generating script"));
				notification.Append("\n");
				notification.Append(Global.GetString("-- Select items in the error list to the left"));
				scriptInfo.NotificationInfo.Add(notification);
				return scriptInfo;
			}

			AseSqlBuilder sql = new AseSqlBuilder(base.Connection);
			sql.Batch = true;
			// Configuration options are set from master, whatever database the editor was opened
			// on.
			sql.Use("master");
			bool found = false;
			foreach (DataRow row in _configuration.Rows)
			{
				// A row is used only if it has a pending value and its Read Only text parses to
				// false.
				if (row["Pending Value"] != DBNull.Value && !Boolean.Parse(row["Read Only"].ToString()))
				{
					// The value is parsed as a decimal, so the numeric mask in the editor must yield
					// text that Convert.ToDecimal can parse.
					sql.SetConfigureOption(row["Name"].ToString(), null, Convert.ToDecimal(row["Pending Value"].ToString()));
					found = true;
				}
			}
			// When no row qualifies, only a comment is returned and the USE batch is dropped.
			if (found == false)
			{
				notification.Append(Global.GetString("-- No changes detected"));
				scriptInfo.NotificationInfo.Add(notification);
				return scriptInfo;
			}
			notification.Append(sql.ToString());
			scriptInfo.NotificationInfo.Add(notification);
			return scriptInfo;
		}

		protected override bool HandleType(ITrl trl)
		{
			// Accepts any TRL passed to it.
			return true;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerConfigurationForm));
			doeServerOptions = new DoePageControl();
			mainGrid1 = new Quest.Toad.SAP.Controls.BaseGridControl();
			doeServerOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			SuspendLayout();
			// 
			// globalImageListManager
			// 
			globalImageListManager.SetGlobalImages(toolTip, null);
			// 
			// doeServerOptions
			// 
			doeServerOptions.Controls.Add(mainGrid1);
			doeServerOptions.Description = null;
			helpTopicProvider.SetHelpFile(doeServerOptions, "");
			helpTopicProvider.SetHelpTopic(doeServerOptions, "");
			doeServerOptions.ImageIndex = 44;
			resources.ApplyResources(doeServerOptions, "doeServerOptions");
			doeServerOptions.Name = "doeServerOptions";
			doeServerOptions.ShowLabel = false;
			doeServerOptions.ShowPage = true;
			// 
			// mainGrid1
			// 
			mainGrid1.AllowCustomEditorsForNonFastTableDataSource = false;
			mainGrid1.AllowSendToLocalStorage = true;
			mainGrid1.AllowSendToVisualization = true;
			mainGrid1.AllowTransformAndCleanse = true;
			mainGrid1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			mainGrid1.ConfirmationRowDeletion = false;
			mainGrid1.Connection = null;
			resources.ApplyResources(mainGrid1, "mainGrid1");
			mainGrid1.Editable = false;
			helpTopicProvider.SetHelpFile(mainGrid1, "");
			helpTopicProvider.SetHelpTopic(mainGrid1, "");
			mainGrid1.Name = "mainGrid1";
			mainGrid1.ResetPropertyEditableOnThis = null;
			mainGrid1.ShowContextMenu = false;
			mainGrid1.ShowNavigatorPanelEditButtons = true;
			mainGrid1.ShowPreview = true;
			mainGrid1.UseEmbeddedNavigator = false;
			// 
			// ServerConfigurationForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(doeServerOptions);
			helpTopicProvider.SetHelpFile(this, "toad.chm");
			helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			Name = "ServerConfigurationForm";
			Pages.AddRange(new DoePageControl[] {
            doeServerOptions});
			ShowSqlPage = true;
			Controls.SetChildIndex(doeServerOptions, 0);
			doeServerOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			ResumeLayout(false);
		}
		#endregion

		private DoePageControl doeServerOptions;
		private Quest.Toad.SAP.Controls.BaseGridControl mainGrid1;
	}
}
