/*
 * Edits an Oracle directory object and produces the SQL to create or change it. Initialize builds
 * a DirectoryAttributes object, shows it in a property grid and keeps a clone as the original.
 * GetScript copies the typed name in, validates it and emits the statement. For an existing
 * directory, a statement is emitted only when the path differs from that snapshot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Trl.Directories;


namespace Quest.Toad.Oracle.Doe.Directory
{
	internal sealed class DirectoryAttributes : GlobalizedObject, ICloneable
	{
		private string _name = string.Empty;
		private string _directorypath = string.Empty;

		/// <summary>
		/// When editing an existing directory, the path is read from the database. When creating
		/// one, both fields start empty.
		/// </summary>
		public DirectoryAttributes(ITrl itrl, bool isCreate)
		{
			if (!isCreate)
			{
				DirectoryInfoTrl directoryInfo = new DirectoryInfoTrl(itrl.Location + "/", itrl.Connection);

				// Clears cached rows so the path reflects the current database state rather than
				// an earlier read.
				directoryInfo.InvalidateCache();

				// Expects the query to return at least one row, and takes the path from its first
				// row.
				DirectoryPath = directoryInfo.FastTable.Rows[0]["Directory Path"].ToString();
			}
		}

		/// <summary>
		/// Lets Clone build a copy without running the database query in the public constructor.
		/// </summary>
		private DirectoryAttributes()
		{ }

		[Browsable(false)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[GlobalizedCategory("Directory Info")]
		[GlobalizedName("Directory Path:")]
		public string DirectoryPath
		{
			get { return _directorypath; }
			set { _directorypath = value; }
		}

		#region ICloneable Members

		public object Clone()
		{
			DirectoryAttributes directoryAttributes = new DirectoryAttributes();

			directoryAttributes.Name = Name;
			directoryAttributes.DirectoryPath = DirectoryPath;

			return directoryAttributes;
		}

		#endregion
	}

	public sealed class DirectoryEditForm : OracleDoeForm
	{
		/// <summary>
		/// The working copy bound to the property grid. The field below is the snapshot taken at
		/// load time, used to detect a changed path.
		/// </summary>
		DirectoryAttributes directoryattributes;
		DirectoryAttributes directoryattributes_original;

		public DirectoryEditForm()
		{
			InitializeComponent();

			DatabaseType = Global.GetString("Directory");
		}

		#region TrlWatcher Overloads
		protected override bool HandleType(ITrl trl)
		{
			return trl.Connection == Connection && trl is DirectoryTrl;
		}
		#endregion

		protected override void Initialize()
		{
			nameSchemaControl.Trl = this.Trl;
			// The name can be typed only when creating, since an existing directory is not renamed
			// here.
			nameSchemaControl.Enabled = IsCreate;
			nameSchemaControl.NameControl.TextChanged += new EventHandler(NameControl_TextChanged);

			directoryattributes = new DirectoryAttributes(Trl, IsCreate);
			// Must be taken before the grid is bound, so the snapshot holds the loaded path before
			// any user edits.
			directoryattributes_original = (DirectoryAttributes)directoryattributes.Clone();

			this.livePropertyGrid1.SelectedObject = directoryattributes;

		}

		private void NameControl_TextChanged(object sender, EventArgs e)
		{
			DatabaseObject = nameSchemaControl.NameControl.Text;
		}

		private static string EscapeLiteral(string value)
		{
			// Doubles single quotes so the path stays inside the SQL string literal. For example,
			// it's becomes it''s.
			return value == null ? null : value.Replace("'", "''");
		}

		public override ScriptInfo GetScript()
		{
			errorProvider.Clear();
			ScriptInfo script = new ScriptInfo();

			// The name is taken from the name control at script time, because the property hides
			// it from the grid.
			directoryattributes.Name = nameSchemaControl.ObjectName;

			CheckForErrors(script);

			if (script.Errors.Count == 0)
			{
				NotificationInfo notification;

				if (IsCreate)
				{
					notification = new NotificationInfo(ObjectActivity.Create, this.Trl);

					notification.Append(string.Format("CREATE OR REPLACE DIRECTORY {0}\n", directoryattributes.Name));
					notification.Append(string.Format("AS '{0}' ;\n", EscapeLiteral(directoryattributes.DirectoryPath)));
				}
				else
				{
					notification = new NotificationInfo(ObjectActivity.Modify, this.Trl);

					// If the path is unchanged, the Modify notification is still added, but with
					// no SQL text.
					if (directoryattributes.DirectoryPath != directoryattributes_original.DirectoryPath)
					{
						// Here the name goes through DoeUtils.QuoteSql, while the create branch
						// inserts it as typed.
						notification.Append(string.Format("CREATE OR REPLACE DIRECTORY {0}\n", DoeUtils.QuoteSql(directoryattributes.Name)));
						notification.Append(string.Format("AS '{0}' ;\n", EscapeLiteral(directoryattributes.DirectoryPath)));
					}
				}

				script.NotificationInfo.Add(notification);
			}

			return script;
		}

		private void CheckForErrors(ScriptInfo script)
		{
			// A null or empty name adds one error, which stops GetScript from emitting SQL, and
			// marks the name box.
			if (string.IsNullOrEmpty(directoryattributes.Name))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing Name"), Global.GetString("You need to enter a name"), GeneralPage, nameSchemaControl, nameSchemaControl.NameControl);

				script.Errors.Add(error);

				errorProvider.SetError(nameSchemaControl.NameControl, error.Description);
			}
		}

		protected override void  Dispose(bool disposing)
		{
			if (disposing && ( components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Generated Code
		private System.ComponentModel.IContainer components;
		private Quest.Toad.Doe.Base.DoePageControl GeneralPage;
		private System.Windows.Forms.Panel panelTop;
		private Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl nameSchemaControl;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGrid1;
		private System.Windows.Forms.ErrorProvider errorProvider;

		/// <summary>
		/// Builds the designer layout: the property grid and a top panel holding the name control
		/// on one general page.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoryEditForm));
			this.GeneralPage = new Quest.Toad.Doe.Base.DoePageControl();
			this.livePropertyGrid1 = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.panelTop = new System.Windows.Forms.Panel();
			this.nameSchemaControl = new Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.GeneralPage.SuspendLayout();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// GeneralPage
			// 
			this.GeneralPage.Controls.Add(this.livePropertyGrid1);
			this.GeneralPage.Controls.Add(this.panelTop);
			this.GeneralPage.Description = null;
			this.helpTopicProvider.SetHelpFile(this.GeneralPage, "");
			this.helpTopicProvider.SetHelpTopic(this.GeneralPage, "");
			this.GeneralPage.ImageIndex = 44;
			resources.ApplyResources(this.GeneralPage, "GeneralPage");
			this.GeneralPage.Name = "GeneralPage";
			this.GeneralPage.ShowLabel = false;
			this.GeneralPage.ShowPage = true;
			this.toolTip.SetSuperTip(this.GeneralPage, null);
			// 
			// livePropertyGrid1
			// 
			resources.ApplyResources(this.livePropertyGrid1, "livePropertyGrid1");
			this.helpTopicProvider.SetHelpFile(this.livePropertyGrid1, "");
			this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid1, "");
			this.livePropertyGrid1.Name = "livePropertyGrid1";
			this.livePropertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.toolTip.SetSuperTip(this.livePropertyGrid1, null);
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Controls.Add(this.nameSchemaControl);
			this.helpTopicProvider.SetHelpFile(this.panelTop, "");
			this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
			this.panelTop.Name = "panelTop";
			this.toolTip.SetSuperTip(this.panelTop, null);
			// 
			// nameSchemaControl
			// 
			resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
			this.helpTopicProvider.SetHelpFile(this.nameSchemaControl, "");
			this.helpTopicProvider.SetHelpTopic(this.nameSchemaControl, "");
			this.nameSchemaControl.Name = "nameSchemaControl";
			this.nameSchemaControl.NameLabel = "Name:";
			this.nameSchemaControl.ObjectName = "";
			this.nameSchemaControl.ObjectSchema = "";
			this.nameSchemaControl.SchemaLabel = "Schema:";
			this.nameSchemaControl.ShowName = true;
			this.nameSchemaControl.ShowSchema = false;
			this.toolTip.SetSuperTip(this.nameSchemaControl, null);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GeneralPage);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "DirectoryEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.GeneralPage});
			this.ShowSqlPage = true;
			this.toolTip.SetSuperTip(this, null);
			this.TopPanel = this.panelTop;
			this.Controls.SetChildIndex(this.GeneralPage, 0);
			this.GeneralPage.ResumeLayout(false);
			this.GeneralPage.PerformLayout();
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
