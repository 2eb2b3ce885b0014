/*
 * Dialog that edits an external table's access parameters on two tabs. The first tab is a property
 * grid bound to the record-format object of the given TableAttributes. The second is a
 * FieldDefinitionsControl activated with the same attributes. DialogResult is Cancel unless the
 * user presses OK, and OK first has the field control save its order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes;
using Quest.Toad.Oracle.Trl.Directories;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters {
	/// <summary>
	/// Форма активации AccessParameters
	/// </summary>
	public sealed class AccessParametersForm : BaseDialogForm {
		// Параметры таблицы
		private TableAttributes _tableAttributes;
		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage tabPageRecordFormat;
		private TabPage tabPageFieldDefinitions;
		private SimpleButton buttonOK;
		private SimpleButton buttonCancel;
		private LivePropertyGrid recordFormatLpg;
		private FieldDefinitionsControl fieldDefinitionsControl;

		public AccessParametersForm(TableAttributes tableAttributes)
		{
			// Запоминаем параметры таблицы
			_tableAttributes = tableAttributes;
			//
			// Required для Windows Form Designer support
			//
			InitializeComponent();

			// Активизировать Property Grid
			recordFormatLpg.SelectedObject = _tableAttributes.TableAttrExternal.RecordFormat;

			// Cancel is set as the default so that closing through the window frame also reports
			// Cancel.
			this.DialogResult = DialogResult.Cancel;

			fieldDefinitionsControl.ActivateControl(_tableAttributes);
		}


		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Соъранить порядок сортировки и возвратиться
			fieldDefinitionsControl.SaveOrder();

			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		/// <summary>
		/// Обновить FieldDefinitionsGrid, когда происходит переключение на вкладку FieldDefinitions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This runs on every tab change, in either direction. Whether the grid is actually
			// refreshed is decided inside FieldDefinitionsControl.
			fieldDefinitionsControl.FirstOnceRefreshGrid();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessParametersForm));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageRecordFormat = new System.Windows.Forms.TabPage();
			this.recordFormatLpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.tabPageFieldDefinitions = new System.Windows.Forms.TabPage();
			this.fieldDefinitionsControl = new FieldDefinitionsControl();
			this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
			this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.tabControl.SuspendLayout();
			this.tabPageRecordFormat.SuspendLayout();
			this.tabPageFieldDefinitions.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControl
			//
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.tabPageRecordFormat);
			this.tabControl.Controls.Add(this.tabPageFieldDefinitions);
			this.helpTopicProvider.SetHelpFile(this.tabControl, "");
			this.helpTopicProvider.SetHelpTopic(this.tabControl, "");
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			//
			// tabPageRecordFormat
			//
			this.tabPageRecordFormat.Controls.Add(this.recordFormatLpg);
			this.helpTopicProvider.SetHelpFile(this.tabPageRecordFormat, "");
			this.helpTopicProvider.SetHelpTopic(this.tabPageRecordFormat, "");
			resources.ApplyResources(this.tabPageRecordFormat, "tabPageRecordFormat");
			this.tabPageRecordFormat.Name = "tabPageRecordFormat";
			this.tabPageRecordFormat.UseVisualStyleBackColor = true;
			//
			// recordFormatLpg
			//
			resources.ApplyResources(this.recordFormatLpg, "recordFormatLpg");
			this.helpTopicProvider.SetHelpFile(this.recordFormatLpg, "");
			this.helpTopicProvider.SetHelpTopic(this.recordFormatLpg, "");
			this.recordFormatLpg.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.recordFormatLpg.Name = "recordFormatLpg";
			this.recordFormatLpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.recordFormatLpg.ToolbarVisible = false;
			//
			// tabPageFieldDefinitions
			//
			this.tabPageFieldDefinitions.Controls.Add(this.fieldDefinitionsControl);
			this.helpTopicProvider.SetHelpFile(this.tabPageFieldDefinitions, "");
			this.helpTopicProvider.SetHelpTopic(this.tabPageFieldDefinitions, "");
			resources.ApplyResources(this.tabPageFieldDefinitions, "tabPageFieldDefinitions");
			this.tabPageFieldDefinitions.Name = "tabPageFieldDefinitions";
			this.tabPageFieldDefinitions.UseVisualStyleBackColor = true;
			//
			// fieldDefinitionsControl
			//
			resources.ApplyResources(this.fieldDefinitionsControl, "fieldDefinitionsControl");
			this.helpTopicProvider.SetHelpFile(this.fieldDefinitionsControl, "");
			this.helpTopicProvider.SetHelpTopic(this.fieldDefinitionsControl, "");
			this.fieldDefinitionsControl.Name = "fieldDefinitionsControl";
			//
			// buttonOK
			//
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.helpTopicProvider.SetHelpFile(this.buttonOK, "");
			this.helpTopicProvider.SetHelpTopic(this.buttonOK, "");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.helpTopicProvider.SetHelpFile(this.buttonCancel, "");
			this.helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			//
			// AccessParametersForm
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "AccessParametersForm";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.tabControl.ResumeLayout(false);
			this.tabPageRecordFormat.ResumeLayout(false);
			this.tabPageFieldDefinitions.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
