/*
 * A Windows Forms user control for altering an IQ store index. It shows the index's original name,
 * owner and current dbspace read-only, takes a new name and a comment, and lists dbspaces in a
 * grid. Assigning Trl drives all setup: it records the index's current dbspace, binds the grid to
 * the same Trl, and picks the dbspace query by checking the connected user's DBA authority. The
 * public properties read the edited values back from the editors and the grid selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.SAP.Util;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.IQStoreIndex
{
	public class IQStoreIndexAlterControl : BaseUserControl
	{
		/// <summary>
		/// Column layout shared by every instance, built once in the static constructor: a Name
		/// column bound to dbspace_name and a File column bound to file_name.
		/// </summary>
		private static readonly GDColumnInfoCollection ColumnInfoesIndexDBSpace;

		private global::Quest.Toad.Trl.ITrl trl;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit textEdit_originalName;
		private DevExpress.XtraEditors.TextEdit textEdit_newName;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_dbspace;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_general;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_comment;
		/// <summary>
		/// Stays null until OriginalDBSpaceName is set; the getter turns null into an empty string.
		/// </summary>
		private string originalDBSpaceName;
		private DevExpress.XtraEditors.MemoEdit memoEdit_comment;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.TextEdit textEdit_owner;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.TextEdit textEdit_dbspace;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private string oldComment;
		
		static IQStoreIndexAlterControl()
		{
			ColumnInfoesIndexDBSpace = new GDColumnInfoCollection();
			GDColumnInfo dbspacename_column = new GDColumnInfo();
			dbspacename_column.Caption = "Name";
			dbspacename_column.FieldName = "dbspace_name";
			dbspacename_column.Name = "name";
			dbspacename_column.Visible = true;
			dbspacename_column.VisibleIndex = 1;
			GDColumnInfo filesize_column = new GDColumnInfo();
			filesize_column.Caption = "File";
			filesize_column.FieldName = "file_name";
			filesize_column.Name = "file";
			filesize_column.VisibleIndex = 2;
			filesize_column.Visible = true;

			ColumnInfoesIndexDBSpace.AddRange(new GDColumnInfo[]{dbspacename_column, filesize_column});
		}

		public IQStoreIndexAlterControl()
		{
			this.InitializeComponent();

			// Overrides the designer's MultiSelect = true so only one dbspace row can be selected
			// at a time.
			this.sqlFetchGridControl_dbspace.GridView.OptionsSelection.MultiSelect = false;
		}

		public global::Quest.Toad.Trl.ITrl Trl
		{
			get
			{
				return this.trl;
			}
			set
			{
				// Setup is skipped in the designer, and a null value is ignored so the previous
				// Trl stays in place.
				if(Global.InDesignMode)
					return;

				if(null == value)
					return;

				this.trl = value;

				if(null != (IQStoreIndexTrl)this.Trl)
					this.OriginalDBSpaceName = ((IQStoreIndexTrl)this.Trl).IndexData.DBSpaceName;

				if(null != this.sqlFetchGridControl_dbspace)
				{
					this.sqlFetchGridControl_dbspace.Trl = this.Trl;

					this.sqlFetchGridControl_dbspace.ColumnInfoes = ColumnInfoesIndexDBSpace;

					global::Quest.Toad.Db.IConnection connection = value.Connection;
					string userName = connection.ConnectOptions.UserName;

					global::Quest.FastData.FastTable fastTable = new global::Quest.FastData.FastTable();
					// Runs the authority check with the user name as its only parameter and fills
					// the result into fastTable.
					connection.Adapter(GlobalSql.SqlCheckUserHasDBAAuthority.Version(connection, false).Sql, new object[] { userName }).Fill(fastTable);

					// The user counts as DBA when the name is "dba" in any case, or when the first
					// result row has dbaauth "y" in any case. For example, user "joe" with dbaauth
					// "Y" gets the full dbspace list, while an empty result gives the restricted
					// list.
					if(string.Equals("dba",userName, StringComparison.InvariantCultureIgnoreCase) ||
						(fastTable.Rows.Count > 0 && fastTable.Rows[0]["dbaauth"].ToString().Equals("y",StringComparison.InvariantCultureIgnoreCase)))
					{
						this.sqlFetchGridControl_dbspace.Sql = GlobalSql.SqListIQDBAAuthorityDbspaces;
					}
					else
					{
						// The restricted query takes the user name twice, and its parameters are
						// assigned before Sql.
						this.sqlFetchGridControl_dbspace.Parameters = new object[]{userName, userName};
						this.sqlFetchGridControl_dbspace.Sql = GlobalSql.SqListRWAndOnlineAuthorityIQDbspaces;
					}
				}
			}
		}

		public string OriginalIndexName
		{
			get
			{
				return this.textEdit_originalName.Text;
			}
			set
			{
				this.textEdit_originalName.Text = value;
			}
		}

		public string NewIndexName
		{
			get
			{
				return this.textEdit_newName.Text;
			}
			set
			{
				this.textEdit_newName.Text = value;
			}
		}

		public string OriginalDBSpaceName
		{
			get
			{
				if(null != this.originalDBSpaceName)
					return this.originalDBSpaceName;
				else
					return string.Empty;
			}
			set
			{
				this.originalDBSpaceName = value;
				// Selects the grid row whose dbspace_name matches and mirrors the name into the
				// read-only text box.
				this.sqlFetchGridControl_dbspace.SetSelectedRows("dbspace_name", value);
				this.textEdit_dbspace.Text = this.originalDBSpaceName;
			}
		}

		public string CurrentBSpaceName
		{
			get
			{
				// Returns the first selected row's dbspace_name, or an empty string when no row is
				// selected.
				if(this.sqlFetchGridControl_dbspace.GetSelectedColumnsValue("dbspace_name").Length == 0)
					return string.Empty;
				else
					return this.sqlFetchGridControl_dbspace.GetSelectedColumnsValue("dbspace_name")[0].ToString();
			}
		}
	
		public string Comment 
		{
			get 
			{
				return this.memoEdit_comment.Text;
			}
			set 
			{
				oldComment = value;
				this.memoEdit_comment.Text = value;
			}
		}

		public string IndexOwner
		{
			get 
			{
				return this.textEdit_owner.Text;
			}
			set 
			{
				this.textEdit_owner.Text = value;
			}
		}
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(null != this.components)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary>
        /// Places the general fields and the dbspace grid on the General tab, and the comment
        /// editor on the Comment tab.
        /// </summary>
        private void InitializeComponent() {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit_originalName = new DevExpress.XtraEditors.TextEdit();
            this.textEdit_newName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.sqlFetchGridControl_dbspace = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_general = new DevExpress.XtraTab.XtraTabPage();
            this.textEdit_dbspace = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit_owner = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage_comment = new DevExpress.XtraTab.XtraTabPage();
            this.memoEdit_comment = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_originalName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_newName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbspace.GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_dbspace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_owner.Properties)).BeginInit();
            this.xtraTabPage_comment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_comment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(25, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(69, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Original name:";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(37, 87);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(54, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "New name:";
            // 
            // textEdit_originalName
            // 
            this.textEdit_originalName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.textEdit_originalName.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.textEdit_originalName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_originalName, "");
            this.textEdit_originalName.Location = new System.Drawing.Point(96, 9);
            this.textEdit_originalName.Name = "textEdit_originalName";
            this.textEdit_originalName.Size = new System.Drawing.Size(289, 20);
            this.textEdit_originalName.TabIndex = 2;
            // 
            // textEdit_newName
            // 
            this.textEdit_newName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.helpTopicProvider.SetHelpFile(this.textEdit_newName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_newName, "");
            this.textEdit_newName.Location = new System.Drawing.Point(96, 84);
            this.textEdit_newName.Name = "textEdit_newName";
            this.textEdit_newName.Size = new System.Drawing.Size(289, 20);
            this.textEdit_newName.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(2, 108);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(88, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "DBSpace of index:";
            // 
            // sqlFetchGridControl_dbspace
            // 
            this.sqlFetchGridControl_dbspace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.sqlFetchGridControl_dbspace.Connection = null;
            this.sqlFetchGridControl_dbspace.MainView = this.sqlFetchGridControl_dbspace.GridView;
            this.sqlFetchGridControl_dbspace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_dbspace.GridView});
            ((DevExpress.XtraGrid.Views.Base.BaseView)this.sqlFetchGridControl_dbspace.GridView).GridControl = this.sqlFetchGridControl_dbspace;
            ((DevExpress.XtraGrid.Views.Base.BaseView)this.sqlFetchGridControl_dbspace.GridView).Name = "gridView";
            this.sqlFetchGridControl_dbspace.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_dbspace.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_dbspace.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_dbspace, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_dbspace, "");
            this.sqlFetchGridControl_dbspace.Location = new System.Drawing.Point(5, 126);
            this.sqlFetchGridControl_dbspace.Name = "sqlFetchGridControl_dbspace";
            this.sqlFetchGridControl_dbspace.Parameters = null;
            this.sqlFetchGridControl_dbspace.Size = new System.Drawing.Size(383, 145);
            this.sqlFetchGridControl_dbspace.Sql = null;
            this.sqlFetchGridControl_dbspace.SqlScript = null;
            this.sqlFetchGridControl_dbspace.TabIndex = 5;
            this.sqlFetchGridControl_dbspace.Trl = null;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage_general;
            this.xtraTabControl1.Size = new System.Drawing.Size(396, 299);
            this.xtraTabControl1.TabIndex = 6;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_general,
            this.xtraTabPage_comment});
            // 
            // xtraTabPage_general
            // 
            this.xtraTabPage_general.Controls.Add(this.textEdit_dbspace);
            this.xtraTabPage_general.Controls.Add(this.labelControl6);
            this.xtraTabPage_general.Controls.Add(this.textEdit_owner);
            this.xtraTabPage_general.Controls.Add(this.labelControl5);
            this.xtraTabPage_general.Controls.Add(this.labelControl1);
            this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_dbspace);
            this.xtraTabPage_general.Controls.Add(this.textEdit_originalName);
            this.xtraTabPage_general.Controls.Add(this.labelControl3);
            this.xtraTabPage_general.Controls.Add(this.labelControl2);
            this.xtraTabPage_general.Controls.Add(this.textEdit_newName);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
            this.xtraTabPage_general.Name = "xtraTabPage_general";
            this.xtraTabPage_general.Size = new System.Drawing.Size(390, 271);
            this.xtraTabPage_general.Text = "General";
            // 
            // textEdit_dbspace
            // 
            this.textEdit_dbspace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.textEdit_dbspace.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.textEdit_dbspace, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_dbspace, "");
            this.textEdit_dbspace.Location = new System.Drawing.Point(96, 59);
            this.textEdit_dbspace.Name = "textEdit_dbspace";
            this.textEdit_dbspace.Size = new System.Drawing.Size(289, 20);
            this.textEdit_dbspace.TabIndex = 9;
            // 
            // labelControl6
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Location = new System.Drawing.Point(45, 62);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 8;
            this.labelControl6.Text = "Db space:";
            // 
            // textEdit_owner
            // 
            this.textEdit_owner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.textEdit_owner.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.textEdit_owner, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_owner, "");
            this.textEdit_owner.Location = new System.Drawing.Point(96, 34);
            this.textEdit_owner.Name = "textEdit_owner";
            this.textEdit_owner.Size = new System.Drawing.Size(289, 20);
            this.textEdit_owner.TabIndex = 7;
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(56, 37);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(36, 13);
            this.labelControl5.TabIndex = 6;
            this.labelControl5.Text = "Owner:";
            // 
            // xtraTabPage_comment
            // 
            this.xtraTabPage_comment.Controls.Add(this.memoEdit_comment);
            this.xtraTabPage_comment.Controls.Add(this.labelControl4);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_comment, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_comment, "");
            this.xtraTabPage_comment.Name = "xtraTabPage_comment";
            this.xtraTabPage_comment.Size = new System.Drawing.Size(390, 271);
            this.xtraTabPage_comment.Text = "Comment";
            // 
            // memoEdit_comment
            // 
            this.memoEdit_comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.helpTopicProvider.SetHelpFile(this.memoEdit_comment, "");
            this.helpTopicProvider.SetHelpTopic(this.memoEdit_comment, "");
            this.memoEdit_comment.Location = new System.Drawing.Point(3, 33);
            this.memoEdit_comment.Name = "memoEdit_comment";
            this.memoEdit_comment.Size = new System.Drawing.Size(386, 238);
            this.memoEdit_comment.TabIndex = 1;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(3, 15);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(95, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Comment for index:";
            // 
            // IQStoreIndexAlterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IQStoreIndexAlterControl";
            this.Size = new System.Drawing.Size(396, 299);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_originalName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_newName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbspace.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage_general.ResumeLayout(false);
            this.xtraTabPage_general.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_dbspace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_owner.Properties)).EndInit();
            this.xtraTabPage_comment.ResumeLayout(false);
            this.xtraTabPage_comment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_comment.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
