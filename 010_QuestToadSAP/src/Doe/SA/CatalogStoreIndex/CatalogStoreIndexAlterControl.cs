/*
 * A DevExpress WinForms control for altering a catalog store index, with a General tab and a
 * Comment tab. Original name, owner and dbspace are shown in disabled text boxes, while the new
 * name and the comment are editable. Setting Trl fills the dbspace grid and, for a
 * CatalogStoreIndexTrl, selects the index's current dbspace. Callers then read NewIndexName,
 * CurrentBSpaceName and Comment.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.CatalogStoreIndex
{
	/// <summary>
	/// Control for altering a catalog store index.
	/// </summary>
	public class CatalogStoreIndexAlterControl : BaseUserControl
	{
		/// <summary>
		/// The same "dbspace_name" field is looked up by OriginalDBSpaceName and CurrentBSpaceName,
		/// so renaming it here breaks selection.
		/// </summary>
		private static readonly GDColumnInfoCollection ColumnInfoesIndexDBSpace = new GDColumnInfoCollection
		{
			new GDColumnInfo()
			{
				Caption = "Name",
				FieldName = "dbspace_name",
				Name = "name",
				Visible = true,
				VisibleIndex = 1
			},
			new GDColumnInfo()
			{
				Caption = "File",
				FieldName = "file_name",
				Name = "file",
				VisibleIndex = 2,
				Visible = true
			}
		};

		/// <summary>
		/// Trl for user control
		/// </summary>
		private ITrl trl;
		/// <summary>
		/// Original Db Space name
		/// </summary>
		private string originalDBSpaceName;
		private string oldComment;

		private System.ComponentModel.IContainer components;
		private LabelControl labelControl1;
		private LabelControl labelControl2;
		private TextEdit textEdit_originalName;
		private TextEdit textEdit_newName;
		private LabelControl labelControl3;
		private SqlFetchGridControl sqlFetchGridControl_dbspace;
		private XtraTabControl xtraTabControl1;
		private XtraTabPage xtraTabPage_general;
		private XtraTabPage xtraTabPage_comment;
		private MemoEdit memoEdit_comment;
		private LabelControl labelControl4;
		private TextEdit textEdit_owner;
		private LabelControl labelControl5;
		private TextEdit textEdit_dbspace;
		private LabelControl labelControl6;

		/// <summary>
		/// Trl for user control
		/// </summary>
		public ITrl Trl
		{
			get { return trl; }
			set
			{
				// In design mode the Trl is ignored, so the designer never runs the grid query.
				if (Global.InDesignMode)
					return;

				// A null Trl keeps the previous one.
				if (value == null)
					return;

				trl = value;

				// The current dbspace is selected before the grid gets its Trl, columns and SQL.
				if (Trl as CatalogStoreIndexTrl != null)
					OriginalDBSpaceName = ((CatalogStoreIndexTrl)Trl).IndexData.DBSpaceName;

				if (sqlFetchGridControl_dbspace != null)
				{
					sqlFetchGridControl_dbspace.Trl = Trl;
					sqlFetchGridControl_dbspace.ColumnInfoes = ColumnInfoesIndexDBSpace;
					sqlFetchGridControl_dbspace.Sql = GlobalSql.SqlCatalogStoreDBSpaces;
				}
			}
		}

		public string OriginalIndexName
		{
			get { return textEdit_originalName.Text; }
			set { textEdit_originalName.Text = value; }
		}

		public string NewIndexName
		{
			get { return textEdit_newName.Text; }
		}

		public string OriginalDBSpaceName
		{
			// Returns an empty string, never null, when no name has been set.
			get { return originalDBSpaceName ?? string.Empty; }
			set
			{
				originalDBSpaceName = value;
				// Selects the grid row whose dbspace_name matches and also shows the name in the
				// read-only dbspace box.
				sqlFetchGridControl_dbspace.SetSelectedRows("dbspace_name", value);
				textEdit_dbspace.Text = originalDBSpaceName;
			}
		}

		public string CurrentBSpaceName
		{
			get
			{
				// Returns an empty string when no row is selected, otherwise the first selected
				// name.
				return sqlFetchGridControl_dbspace.GetSelectedColumnsValue("dbspace_name").Length == 0
							 ? string.Empty
							 : sqlFetchGridControl_dbspace.GetSelectedColumnsValue("dbspace_name")[0].ToString();
			}
		}

		public string Comment
		{
			get { return memoEdit_comment.Text; }
			set
			{
				// oldComment keeps the loaded value, while the getter returns whatever the user
				// has typed since.
				oldComment = value;
				memoEdit_comment.Text = value;
			}
		}

		public string IndexOwner
		{
			get { return textEdit_owner.Text; }
			set { textEdit_owner.Text = value; }
		}
		public CatalogStoreIndexAlterControl()
		{
			InitializeComponent();
			// Replaces the designer's MultiSelect = true, so at most one dbspace row can be
			// selected. It must run after InitializeComponent.
			sqlFetchGridControl_dbspace.GridView.OptionsSelection.MultiSelect = false;
		}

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

		private void InitializeComponent()
		{
			this.labelControl1 = new LabelControl();
			this.labelControl2 = new LabelControl();
			this.textEdit_originalName = new TextEdit();
			this.textEdit_newName = new TextEdit();
			this.labelControl3 = new LabelControl();
			this.sqlFetchGridControl_dbspace = new SqlFetchGridControl();
			this.xtraTabControl1 = new XtraTabControl();
			this.xtraTabPage_general = new XtraTabPage();
			this.textEdit_dbspace = new TextEdit();
			this.labelControl6 = new LabelControl();
			this.textEdit_owner = new TextEdit();
			this.labelControl5 = new LabelControl();
			this.xtraTabPage_comment = new XtraTabPage();
			this.memoEdit_comment = new MemoEdit();
			this.labelControl4 = new LabelControl();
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
			this.labelControl1.Location = new Point(25, 12);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(69, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Original name:";
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			this.labelControl2.Location = new Point(37, 87);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(54, 13);
			this.labelControl2.TabIndex = 1;
			this.labelControl2.Text = "New name:";
			// 
			// textEdit_originalName
			// 
			this.textEdit_originalName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textEdit_originalName.Enabled = false;
			this.helpTopicProvider.SetHelpFile(this.textEdit_originalName, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_originalName, "");
			this.textEdit_originalName.Location = new Point(96, 9);
			this.textEdit_originalName.Name = "textEdit_originalName";
			this.textEdit_originalName.Size = new Size(289, 20);
			this.textEdit_originalName.TabIndex = 2;
			// 
			// textEdit_newName
			// 
			this.textEdit_newName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.helpTopicProvider.SetHelpFile(this.textEdit_newName, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_newName, "");
			this.textEdit_newName.Location = new Point(96, 84);
			this.textEdit_newName.Name = "textEdit_newName";
			this.textEdit_newName.Size = new Size(289, 20);
			this.textEdit_newName.TabIndex = 3;
			// 
			// labelControl3
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
			this.labelControl3.Location = new Point(2, 108);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new Size(88, 13);
			this.labelControl3.TabIndex = 4;
			this.labelControl3.Text = "DBSpace of index:";
			// 
			// sqlFetchGridControl_dbspace
			// 
			this.sqlFetchGridControl_dbspace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.sqlFetchGridControl_dbspace.ColumnInfoes = null;
			this.sqlFetchGridControl_dbspace.Connection = null;
			this.sqlFetchGridControl_dbspace.Enabled = false;
			this.sqlFetchGridControl_dbspace.GridView.GridControl = this.sqlFetchGridControl_dbspace;
			this.sqlFetchGridControl_dbspace.GridView.Name = "gridView";
			this.sqlFetchGridControl_dbspace.GridView.OptionsBehavior.ReadOnly = true;
			this.sqlFetchGridControl_dbspace.GridView.OptionsSelection.MultiSelect = true;
			this.sqlFetchGridControl_dbspace.GridView.OptionsView.ShowGroupPanel = false;
			this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_dbspace, "");
			this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_dbspace, "");
			this.sqlFetchGridControl_dbspace.Location = new Point(5, 126);
			this.sqlFetchGridControl_dbspace.MainView = this.sqlFetchGridControl_dbspace.GridView;
			this.sqlFetchGridControl_dbspace.Name = "sqlFetchGridControl_dbspace";
			this.sqlFetchGridControl_dbspace.Parameters = null;
			this.sqlFetchGridControl_dbspace.Size = new Size(383, 145);
			this.sqlFetchGridControl_dbspace.Sql = null;
			this.sqlFetchGridControl_dbspace.SqlScript = null;
			this.sqlFetchGridControl_dbspace.TabIndex = 5;
			this.sqlFetchGridControl_dbspace.Trl = null;
			this.sqlFetchGridControl_dbspace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.sqlFetchGridControl_dbspace.GridView});
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
			this.xtraTabControl1.Location = new Point(0, 0);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage_general;
			this.xtraTabControl1.Size = new Size(396, 299);
			this.xtraTabControl1.TabIndex = 6;
			this.xtraTabControl1.TabPages.AddRange(new XtraTabPage[] {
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
			this.xtraTabPage_general.Size = new Size(390, 271);
			this.xtraTabPage_general.Text = "General";
			// 
			// textEdit_dbspace
			// 
			this.textEdit_dbspace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textEdit_dbspace.Enabled = false;
			this.helpTopicProvider.SetHelpFile(this.textEdit_dbspace, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_dbspace, "");
			this.textEdit_dbspace.Location = new Point(96, 59);
			this.textEdit_dbspace.Name = "textEdit_dbspace";
			this.textEdit_dbspace.Size = new Size(289, 20);
			this.textEdit_dbspace.TabIndex = 9;
			// 
			// labelControl6
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
			this.labelControl6.Location = new Point(45, 62);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new Size(48, 13);
			this.labelControl6.TabIndex = 8;
			this.labelControl6.Text = "Db space:";
			// 
			// textEdit_owner
			// 
			this.textEdit_owner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textEdit_owner.Enabled = false;
			this.helpTopicProvider.SetHelpFile(this.textEdit_owner, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_owner, "");
			this.textEdit_owner.Location = new Point(96, 34);
			this.textEdit_owner.Name = "textEdit_owner";
			this.textEdit_owner.Size = new Size(289, 20);
			this.textEdit_owner.TabIndex = 7;
			// 
			// labelControl5
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
			this.labelControl5.Location = new Point(56, 37);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new Size(36, 13);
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
			this.xtraTabPage_comment.Size = new Size(390, 271);
			this.xtraTabPage_comment.Text = "Comment";
			// 
			// memoEdit_comment
			// 
			this.memoEdit_comment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.helpTopicProvider.SetHelpFile(this.memoEdit_comment, "");
			this.helpTopicProvider.SetHelpTopic(this.memoEdit_comment, "");
			this.memoEdit_comment.Location = new Point(3, 33);
			this.memoEdit_comment.Name = "memoEdit_comment";
			this.memoEdit_comment.Size = new Size(386, 238);
			this.memoEdit_comment.TabIndex = 1;
			// 
			// labelControl4
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
			this.labelControl4.Location = new Point(3, 15);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new Size(95, 13);
			this.labelControl4.TabIndex = 0;
			this.labelControl4.Text = "Comment for index:";
			// 
			// CatalogStoreIndexAlterControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.xtraTabControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "CatalogStoreIndexAlterControl";
			this.Size = new Size(396, 299);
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
	}
}
