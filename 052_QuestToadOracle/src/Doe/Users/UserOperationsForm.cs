/*
 * Dialog that locks or unlocks one or more database user accounts. ToggleLock, run from an action
 * menu item, builds the form by reflection, hands it the connection and the selected TRLs, and
 * shows it. Initialize then lists each TRL with an AccountStatusProperties whose Locked flag is
 * the reverse of the user's current state. GetScript turns each listed item into one ALTER USER
 * statement.
 */
using Quest.Toad.ExceptionHandling;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Reflection;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.LookAndFeel;

using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;

namespace Quest.Toad.Oracle.Doe.Users
{
	public sealed class UserOperationsForm : DropEditForm 
	{
		/// <summary>
		/// {0} receives the quoted user name and {1} receives LOCK or UNLOCK.
		/// </summary>
		private const string alterUser = "ALTER USER {0} ACCOUNT {1};\n";
		public UserOperationsForm()
		{
			InitializeComponent();
		}

		#region Headless - Functionality in support of Headless mode operation

		protected override void Initialize()
		{
			// Two or more users give plural captions; with three selected, the title reads "Lock
			// or unlock users".
			string plural = "";
			if (Trls.Count > 1)
			{
				plural = "s";
			}

			pageLabel.Text = Global.GetString("Lock or unlock the selected user{0}.", plural);
			Text = Global.GetString("Lock or unlock user{0}", plural);

			foreach (ITrl trl in Trls)
			{
				DropListItem item = CreateDropListItem(trl);

				SchemaTrl userTrl = item.Trl as SchemaTrl;

				AccountStatusProperties accountStatusProperties = new AccountStatusProperties(trl);
				// Preset to the opposite of the current lock state, so accepting the defaults
				// flips each account.
				accountStatusProperties.Locked = !userTrl.Locked;
				item.Options = accountStatusProperties;

				imageListBoxControl.Items.Add(item);

				if (item.Options != null)
				{
					collapsibleSplitter.Show();

					propertyGrid.Show();
				}

				// Only the first item added becomes the selection.
				if (imageListBoxControl.SelectedItem == null)
				{
					imageListBoxControl.SelectedItem = item;
				}
			}

			propertyGrid.HelpVisible = false;
		}

		protected override void NotifySuccess()
		{
			ConfirmationForm.Show(Confirmations.ObjectStatusUpdatesCompleted, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("User accounts status successfully changed."));
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();

			foreach (DropListItem listItem in imageListBoxControl.Items)
			{
				SchemaTrl userTrl = listItem.Trl as SchemaTrl;

				AccountStatusProperties properties = listItem.Options as AccountStatusProperties;

				NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Alter, listItem.Trl);
				// One statement per list item: the user name passed through DoeUtils.QuoteSql,
				// then ACCOUNT LOCK when the item's Locked flag is set and ACCOUNT UNLOCK when it
				// is clear.
				notificationInfo.Append(string.Format(alterUser, DoeUtils.QuoteSql(userTrl.Name), properties.Locked ? "LOCK" : "UNLOCK"));
				scriptInfo.NotificationInfo.Add(notificationInfo);
			}

			return scriptInfo;
		}
		#endregion

		#region Action Menu Invokers
		#region Toggle Lock routine

		private static UserOperationsForm CreateForm(ActionEntry entry)
		{
			// The action's type needs a public parameterless constructor and must be this form or
			// a subclass; otherwise the invoke or the cast fails.
			ConstructorInfo constructorInfo = entry.Invoker.ActionType.GetConstructor(Type.EmptyTypes);
			UserOperationsForm form = (UserOperationsForm)constructorInfo.Invoke(new object[] { });
			Image glyph = entry.Glyph;
			if (glyph != null)
			{
				// The entry's glyph becomes the window icon through a bitmap's icon handle.
				Bitmap bitmap = new Bitmap(glyph);
				form.Icon = Icon.FromHandle(bitmap.GetHicon());
				form.UseDefaultIcon = false;
			}
			return form;
		}


		public static void ToggleLock(object sender, ItemClickEventArgs e)
		{
			UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);

			if (uiActionEntry != null)
			{
				ITrl trl = UIActionEntry.GetContextTrl(uiActionEntry);
				// No form opens unless the menu item has an action entry and a context TRL.
				if (trl != null)
				{
					UserOperationsForm form = CreateForm(uiActionEntry.InvocationPoint.Action);
					form.Connection = (Quest.Toad.Db.Connection)trl.Connection;
					form.Trl = trl;

					ITrl[] trls = uiActionEntry.UIInvocationPoint.GetDataTrls();
					// When the invocation point supplies data TRLs, they are set as the form's TRL
					// collection, which Initialize then lists.
					if (trls != null) 
					{
						form.Trls = new TrlCollection(trls);
					}	
					form.Show();
				}
			}
		}
		#endregion
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserOperationsForm));
			this.doePageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// doePageControl
			// 
			this.helpTopicProvider.SetHelpFile(this.doePageControl, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl, "");
			// 
			// collapsibleSplitter
			// 
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
			resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
			// 
			// propertyGrid
			// 
			this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
			// 
			// imageListBoxControl
			// 
			this.helpTopicProvider.SetHelpFile(this.imageListBoxControl, "");
			this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl, "");
			resources.ApplyResources(this.imageListBoxControl, "imageListBoxControl");
			// 
			// pageLabel
			// 
			this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
			this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
			// 
			// UserOperationsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "UserOperationsForm";
			this.doePageControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
        #endregion
    }
}
