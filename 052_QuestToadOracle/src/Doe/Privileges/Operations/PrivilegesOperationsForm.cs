/*
 * Builds a form that revokes the selected privileges and opens it from a menu or toolbar action.
 * The static Revoke handler finds the action entry and its context Trl, creates the form through
 * reflection, attaches the connection and the Trls, and then shows the form. Initialize sets the
 * page label and caption from the context object. GetScript turns each item in the list box into
 * one REVOKE statement inside its own notification entry. NotifySuccess confirms the result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors.Mask;

using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Privileges.Operations
{
	#region PrivilegesOperationsForm

	public sealed class PrivilegesOperationsForm : Quest.Toad.Doe.DropEditForm
	{
		#region Declarations

		private System.ComponentModel.IContainer components;

		public PrivilegesOperationsForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Placeholders are privilege, schema, object and grantee; for example "SELECT", "HR",
		/// "EMP" and "CLERK" give "REVOKE SELECT ON HR.EMP FROM CLERK;" and then a newline.
		/// </summary>
		const string revoke			= "REVOKE {0} ON {1}.{2} FROM {3};\n";

		#endregion

		#region Override methods

		protected override void Initialize()
		{
			base.Initialize();

			TrlParser parser = new TrlParser(Trl);

			// The label uses the form's own context Trl, so it names the object the action started
			// from, not each selected item.
			this.pageLabel.Text = Global.GetString("Revoke the selected privileges from {0}.", parser.DatabaseObject);
			this.Text           = Global.GetString("Revoke Privileges");
		}				
				
		protected override void NotifySuccess()
		{
			ConfirmationForm.Show(Confirmations.Revoke, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Privileges successfully revoked."));
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();

			NotificationInfo notificationInfo;
			TrlParser        parser;

			// Each list item yields one notification entry, so an empty list returns a script with
			// no entries.
			foreach(DropListItem item in this.imageListBoxControl.Items)
			{
				parser            = new TrlParser(item.Trl);
				notificationInfo  = new NotificationInfo(ObjectActivity.Revoke, item.Trl);

				// Each item's Trl must carry extra values at positions 2 and 1, which fill in the
				// privilege and the grantee.
				notificationInfo.Append(string.Format(revoke, parser.Extra[2], parser.Schema, parser.DatabaseObject, parser.Extra[1]));

				script.NotificationInfo.Add(notificationInfo);
			}

			return script;
		}
				
		#endregion
		
		
		#region Static Methodss

		private static PrivilegesOperationsForm CreateForm(ActionEntry entry)
		{
			// The action type needs a public parameterless constructor, and the cast requires the
			// created instance to be this sealed form type.
			ConstructorInfo ctor = entry.Invoker.ActionType.GetConstructor(Type.EmptyTypes);

			PrivilegesOperationsForm form = (PrivilegesOperationsForm)ctor.Invoke(new object[] { });

			//this code just sets the icon and does nothing else
			Image image = entry.Glyph;

			// Without a glyph the form keeps its default icon.
			if(image != null)
			{
				Bitmap bitmap = new Bitmap(image);
				form.Icon = Icon.FromHandle(bitmap.GetHicon());
				form.UseDefaultIcon = false;
			}

			return form;
		}

		/// <summary>
		/// Invoked by menu/toolbar actions.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks>
		/// This method needs to be static so that the action system
		/// can share a static method across multiple instantiations.
		/// </remarks>
		public static void Revoke(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// If the clicked item has no action entry or no context Trl, nothing is opened.
			UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

			if(entry != null)
			{
				ITrl trl = UIActionEntry.GetContextTrl(entry);

				if(trl != null)
				{
					PrivilegesOperationsForm form = CreateForm(entry.InvocationPoint.Action);

					form.Connection = (Quest.Toad.Db.Connection)trl.Connection;
					form.Trl        = trl;

					ITrl[] trls     = entry.UIInvocationPoint.GetDataTrls();

					// Trls is assigned only when the invocation point supplies data Trls;
					// otherwise the form keeps its existing value.
					if(trls != null)
					{
						form.Trls = new TrlCollection(trls);
					}

					form.Show();
				}
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrivilegesOperationsForm));
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.doePageControl.SuspendLayout();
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
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "PrivilegesOperationsForm";
			this.doePageControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
}
