/*
 * Dialog that rebuilds one or more indexes. It accepts only items on the form's connection that
 * can generate rebuild SQL, and shows each one as an entry in an image list box. GetScript then
 * asks each listed item for its rebuild statement and wraps it as an ALTER notification. GetScript
 * reads the list box rather than Trls, so the script holds only items that Initialize added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.SAPHana.Doe
{
	/// <summary>
	/// Form for rebuilding indexes.
	/// </summary>
	public class SAPHanaRebuildIndexEditForm : SAPHanaBaseDoeForm
	{
		private System.ComponentModel.IContainer components;
		private DoePageControl pageObjects;
		private DevExpress.XtraEditors.ImageListBoxControl imageListBoxControl1;
		public SAPHanaRebuildIndexEditForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			DatabaseType = null;
			Text = "Rebuild Index";
		}


		protected override void NotifySuccess()
		{
			ConfirmationForm.Show(Confirmations.IndexSuccessfullyCreated, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Index successfully rebuild"));
		}

		/// <summary>
		/// Returning true lets one form hold several items at once, each becoming its own list
		/// entry and its own statement.
		/// </summary>
		protected override bool HandleMultipleTrls
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// An item is accepted only when both hold: it uses this form's connection and it
		/// implements IIndexRebuildSQLGenerator.
		/// </summary>
		protected override bool HandleType(ITrl trl)
		{
			return trl.Connection == Connection
					&& trl as IIndexRebuildSQLGenerator != null;
		}

		protected override void Initialize()
		{
			foreach (ITrl trl in Trls)
			{
				CustomizeSQLItem item = CreateCustomizeSQLItem(trl);
				imageListBoxControl1.Items.Add(item);
				// The first item added becomes the selection, and later items leave it unchanged;
				// with no items nothing is selected.
				if (imageListBoxControl1.SelectedItem == null)
				{
					imageListBoxControl1.SelectedItem = item;
				}
			}
		}

		private CustomizeSQLItem CreateCustomizeSQLItem(ITrl trl)
		{
			return new CustomizeSQLItem(trl);
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			foreach (CustomizeSQLItem item in imageListBoxControl1.Items)
			{
				IIndexRebuildSQLGenerator generator = item.Trl as IIndexRebuildSQLGenerator;
				// Entries whose item is not a generator are skipped, so the script can hold fewer
				// notifications than the list has entries; an empty list yields an empty script.
				if (generator != null)
				{
					NotificationInfo info = new NotificationInfo(ObjectActivity.ALTER, item.Trl);
					StringBuilder queryString = new StringBuilder();
					queryString.Append(generator.GenerateRebuildSQL());
					info.Append(queryString.ToString());
					script.NotificationInfo.Add(info);
				}
			}
			return script;
		}

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pageObjects = new Quest.Toad.Doe.Base.DoePageControl();
			this.imageListBoxControl1 = new DevExpress.XtraEditors.ImageListBoxControl();
			this.pageObjects.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// pageObjects
			// 
			this.globalImageListManager.SetGlobalImages(this.pageObjects, null);
			this.pageObjects.Controls.Add(this.imageListBoxControl1);
			this.pageObjects.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pageObjects, "");
			this.helpTopicProvider.SetHelpTopic(this.pageObjects, "");
			this.pageObjects.ImageIndex = 44;
			this.pageObjects.Location = new System.Drawing.Point(144, 31);
			this.pageObjects.Name = "pageObjects";
			this.pageObjects.ShowLabel = false;
			this.pageObjects.ShowPage = true;
			this.pageObjects.Size = new System.Drawing.Size(480, 365);
			this.pageObjects.TabIndex = 7;
			this.pageObjects.Text = "Objects";
			// 
			// imageListBoxControl1
			// 
			this.imageListBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.imageListBoxControl1, null);
			this.helpTopicProvider.SetHelpFile(this.imageListBoxControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl1, "");
			this.imageListBoxControl1.Location = new System.Drawing.Point(0, 0);
			this.imageListBoxControl1.Name = "imageListBoxControl1";
			this.imageListBoxControl1.Size = new System.Drawing.Size(480, 365);
			this.imageListBoxControl1.TabIndex = 0;
			// 
			// SybaseCustomizeSqlExecutionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 429);
			this.Controls.Add(this.pageObjects);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "SybaseCustomizeSqlExecutionForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
                                                               this.pageObjects});
			this.ShowSqlPage = true;
			this.Text = "SybaseCustomizeSqlExecutionForm";
			this.Controls.SetChildIndex(this.pageObjects, 0);
			this.pageObjects.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public class CustomizeSQLItem : ImageListBoxItem
		{
			protected ITrl trl;

			public CustomizeSQLItem(ITrl trl)
			{
				this.trl = trl;
				// The image index is copied only when the item exposes ITrlImages; otherwise the
				// entry keeps the base default.
				if (trl is ITrlImages)
				{
					ImageIndex = ((ITrlImages)trl).ImageIndex;
				}

				Value = Description;
				Description = trl.Description;
			}

		    public ITrl Trl
		    {
		        get { return trl; }
		    }

			public override string ToString()
			{
				return Description;
			}
		}
	}
}
