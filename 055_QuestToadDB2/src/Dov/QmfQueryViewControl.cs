/*
 * A Windows Forms control that shows one SQL statement read from a TRL's table and runs an explain
 * on it. Assigning Trl subscribes to the TRL's Updated event and calls UpdateSQL. UpdateSQL reads
 * the first row, wraps the text into the editor, computes a formatted copy, and then either
 * explains it or clears the plan. Toolbar and context-menu buttons send the editor text to a new
 * SQL document or to the z/OS tuning launcher, or swap between the two stored texts. The
 * IExtendedSimpleExtensible members report a single selection built from the current TRL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Editor;
using Quest.Toad.ExplainPlan;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Db;

using DevExpress.XtraBars;
using SqlDocument = Quest.Toad.Gui.SqlDocument;

namespace Quest.Toad.DB2.Dov
{
	public class QmfQueryViewControl : BaseUserControl, IExtendedSimpleExtensible
	{		
		private BaseSqlTrl trl = null;

		/// <summary>
		/// True while the editor shows m_FormattedQuery; only ToggleSqlFormatting changes it.
		/// </summary>
		private bool m_Formatted = false;
        /// <summary>
        /// Filled from the OWNER column of the first row when that column exists.
        /// </summary>
        private string m_Requester = string.Empty;
		/// <summary>
		/// Formatter output built from the unwrapped SQL, so it has no breaks from the 79-character
		/// wrapping.
		/// </summary>
		private string m_FormattedQuery = string.Empty;
		private string m_OriginalQuery = string.Empty;

		private ExplainPlanControl explainPlanControl;

		public QmfQueryViewControl()
		{
			InitializeComponent();
            
			// The explain control and the buttons are built only outside design mode; in the
			// designer these fields stay null.
			if (!Global.InDesignMode && explainPlanControl == null)
            {
                explainPlanControl = new ExplainPlanControl();
                tabPageExplain.Controls.Add(this.explainPlanControl);
                this.explainPlanControl.AutoScroll = false;
                this.explainPlanControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.explainPlanControl.Enabled = true;
                this.helpTopicProvider.SetHelpFile(this.explainPlanControl, "");
                this.helpTopicProvider.SetHelpTopic(this.explainPlanControl, "");
                this.explainPlanControl.Location = new System.Drawing.Point(0, 0);
                this.explainPlanControl.Name = "explainPlanControl";
                this.explainPlanControl.TabIndex = 2;
                this.explainPlanControl.Visible = true;



                // Gives the bar manager the shared image list so the buttons created below can
                // take their images from it.
                this.barManager.Images = Global.ImageList;

                // Create new SQL button.
                m_sqlToEditorButton = new DevExpress.XtraBars.BarButtonItem(this.barManager, Global.GetString("&Open in SQL Editor"), 278);
                m_sqlToEditorButton.Hint = Global.GetString("Open selected statements in SQL Editor");
                m_sqlToEditorButton.Category = barManager.Categories["SQL"];
                m_sqlToEditorButton.ItemClick += new ItemClickEventHandler(sqlToEditorButton_ItemClick);

                // Create new Open in SQL Optimizer button.
                m_sqlToTuningButton = new DevExpress.XtraBars.BarButtonItem(this.barManager, Global.GetString("Send to &z/OS SQL tuning..."), 894);
                m_sqlToTuningButton.Hint = Global.GetString("Tune the selected statements");
                m_sqlToTuningButton.Category = barManager.Categories["SQL"];
                m_sqlToTuningButton.ItemClick += new ItemClickEventHandler(OptimizeIt);

                // Create new format toggle button.
                m_toggleFormattingButton = new DevExpress.XtraBars.BarButtonItem(this.barManager, Global.GetString("Toggle SQL formatting.."), 200);
                m_toggleFormattingButton.Hint = Global.GetString("Format the selected statements");
                m_toggleFormattingButton.Category = barManager.Categories["SQL"];
                m_toggleFormattingButton.ItemClick += new ItemClickEventHandler(ToggleSqlFormatting);

                // Add buttons to toolbar
                this.toolBar.AddItems(new DevExpress.XtraBars.BarItem[] { m_sqlToEditorButton, m_sqlToTuningButton, m_toggleFormattingButton });
                // The same three items appear on the toolbar and in the popup menu.
                this.popupMenu.AddItems(new DevExpress.XtraBars.BarItem[] { m_sqlToEditorButton, m_sqlToTuningButton, m_toggleFormattingButton });

                // Right-clicking the editor opens the popup menu.
                this.barManager.SetPopupContextMenu(this.editorControl, popupMenu);
            }
		}
        
        /// <summary>
        /// Readonly button fields, assigned only in the constructor's non-design-mode branch.
        /// </summary>
        private readonly DevExpress.XtraBars.BarButtonItem m_sqlToTuningButton;
        private readonly DevExpress.XtraBars.BarButtonItem m_sqlToEditorButton;
        private readonly DevExpress.XtraBars.BarButtonItem m_toggleFormattingButton;

        /// <summary>
        /// Write-only setter. It detaches from the old TRL first, so a replaced TRL no longer
        /// refreshes this view. Assigning null only detaches and leaves the editor text as it is.
        /// </summary>
        public BaseSqlTrl Trl
		{
			set 
			{
				if (null != trl)
					trl.Updated -= new EventHandler(TrlUpdated);
				trl = value;
				if (null != trl)
				{
					trl.Updated += new EventHandler(TrlUpdated);
					UpdateSQL();
				}
			}
		}
        
		void TrlUpdated(object sender, EventArgs e)
		{
			// Ignores updates while a CachedTrl reports Processing.
			if (trl == null || ((trl as CachedTrl) != null && ((trl as CachedTrl).Processing)))
				return;

			UpdateSQL();
		}

        
		void UpdateSQL()
		{
			
			if (trl != null)
			{
				// Clears the editor first, so a table with no rows or no TEXT column leaves the
				// editor empty and the plan cleared.
				UpdateEditorText(string.Empty);
				if (trl.FastTable.Rows.Count > 0)
				{
					// Only row 0 is read; any further rows are ignored.
					FastData.FastRow dr = trl.FastTable.Rows[0];
					int iTextInd = trl.FastTable.Columns.IndexOf("TEXT");
					if (iTextInd != -1)
					{
						UpdateEditorText(dr[iTextInd].ToString().Trim());
					}
                    int iOwnerInd = this.trl.FastTable.Columns.IndexOf("OWNER");
                    if (iOwnerInd != -1)
                    {
                        this.m_Requester = dr[iOwnerInd].ToString().Trim();
                    }
				}
				// A non-empty statement is explained, but only if the Access Path tab is selected.
				// An empty statement clears any old plan.
				if (this.editorControl.Editor.Text.Length != 0)
				{
					displayExplainStatements();
					return;
				}
				else
				{
					this.explainPlanControl.Clear();
				}
			}
		}

		/// <summary>
		/// Inserts a newline after every 79th character. For example, 200 characters give lines of
		/// 79, 79 and 42, and exactly 158 characters end with a newline. The formatted copy is
		/// built from the unwrapped SQL, and this requires trl to be a BaseTrl whose Connection is
		/// a Connection. Empty SQL skips the parser.
		/// </summary>
		private void UpdateEditorText(string SQL)
		{
			// break the text into lines of 79 characters.
			StringBuilder createSQL = new StringBuilder(SQL.Length + (SQL.Length % 79) + 1);
			for (int i = 0; i < SQL.Length; i++)
			{
				createSQL.Append(SQL[i]);
				if ((i + 1) % 79 == 0)
					createSQL.Append(System.Environment.NewLine);
			}
			m_OriginalQuery = createSQL.ToString();
			this.editorControl.Editor.Text = m_OriginalQuery;
			if (string.IsNullOrEmpty(SQL))
				m_FormattedQuery = SQL;
			else
				m_FormattedQuery = Formatting.SqlFormatter.FormatText((((BaseTrl)trl).Connection as Connection).Parser, SQL);
		}

		private void displayExplainStatements()
		{
			// Index 1 is the Access Path tab. The statement is the editor text as currently shown,
			// original or formatted, and it runs on Global.CurrentConnection, not on the TRL's
			// connection.
			if (tabControl.SelectedIndex == 1)
			{
				object[] opts = null;
				explainPlanControl.Clear();
				this.explainPlanControl.Explain(Global.CurrentConnection, this.editorControl.Editor.Text, Global.CurrentConnection.ConnectOptions.Database, opts);
			}			
		}

		/// <summary>
		/// Entering the Access Path tab re-runs the explain. On the Statement tab
		/// displayExplainStatements does nothing.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			displayExplainStatements();
		}

		private void sqlToEditorButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Sends the full editor text to a newly created SQL document.
			SqlDocument sqlDocument = SqlDocument.NewSqlDocument();
			sqlDocument.ReceiveSql(editorControl.Editor.Text);
		}

        /// <summary>
        /// Passes the whole editor text to the z/OS optimizer launcher with an empty second
        /// argument.
        /// </summary>
        private void OptimizeIt(object sender, ItemClickEventArgs e)
        {
            // Launch z/OS SQL Optimizer based on sql statements within editor
            SQLOptimizer.SQLOptimizer.LaunchDB2ZOSOptimizerWStmt(this.editorControl.Editor.Text,"");
        }

        /// <summary>
        /// Swaps in a stored string, so any edits the user typed into the editor are replaced.
        /// </summary>
        private void ToggleSqlFormatting(object sender, ItemClickEventArgs e)
        {
            if (this.m_Formatted)
            {
                this.m_Formatted = false;
                this.editorControl.Editor.Text = this.m_OriginalQuery;
            }
            else
            {
                this.m_Formatted = true;
                this.editorControl.Editor.Text = this.m_FormattedQuery;
            }
        }
        
		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage tabPageSQL;
		private TabPage tabPageExplain;
		private EditorControl editorControl;
		
        #region IExtendedSimpleExtensible Members

        /// <summary>
        /// Rebuilds the TRL with Extra cut to its first two entries when there are three or more,
        /// and drops Extra otherwise. For example, {a,b,c} becomes {a,b}, and {a,b} becomes null.
        /// The new TRL uses the same connection.
        /// </summary>
        public ITrl GetContextTrl()
        {
            TrlParser trlParser = new TrlParser(this.trl);
            if (trlParser.Extra != null && trlParser.Extra.Length >= 3)
                trlParser.Extra = new string[2] { trlParser.Extra[0], trlParser.Extra[1] };
            else
                trlParser.Extra = null;
            ITrl dataTrl = TrlScheme.CreateTrl(trlParser.Trl, trl.Connection);
            return dataTrl;
        }

        /// <summary>
        /// Toolbar, PopupMenu and BarManager return null, even though the control holds its own bar
        /// manager, toolbar and popup menu.
        /// </summary>
        public Bar Toolbar
        {
            get
            {
                return null;
            }
        }

        public PopupMenu PopupMenu
        {
            get
            {
                return null;
            }
        }

        public BarManager BarManager
        {
            get
            {
                return null;
            }
        }

        public string InvocationPoint
        {
          get
          {
            // Constant key naming this extension point.
            return "DB2.QMFQUERY.SQL";
          }
        }

        public string ModuleName
        {
          get
          {
            return "DatabaseBrowser";
          }
        }

        /// <summary>
        /// Always reports one selection, matching the one-element array from GetDataTrls.
        /// </summary>
        public int GetSelCount()
        {
            return 1;
        }
        public ITrl[] GetDataTrls()
        {
            return new ITrl[] { this.trl as ITrl };
        }

        public System.Windows.Forms.Control MainControl
        {
            get 
            {
                return this; 
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();

					// Setting Trl to null unsubscribes from the TRL's Updated event. This runs
					// only when components is non-null, which InitializeComponent always ensures.
					this.Trl = null;
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: two tabs, the editor on the Statement tab, and the bar docks. The
		/// Access Path tab is filled later by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSQL = new System.Windows.Forms.TabPage();
            this.editorControl = new Quest.Toad.Editor.EditorControl();
            this.tabPageExplain = new System.Windows.Forms.TabPage();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageSQL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSQL);
            this.tabControl.Controls.Add(this.tabPageExplain);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.tabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControl, "");
            this.tabControl.Location = new System.Drawing.Point(0, 29);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(635, 471);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageSQL
            // 
            this.tabPageSQL.Controls.Add(this.editorControl);
            this.helpTopicProvider.SetHelpFile(this.tabPageSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPageSQL, "");
            this.tabPageSQL.Location = new System.Drawing.Point(4, 22);
            this.tabPageSQL.Name = "tabPageSQL";
            this.tabPageSQL.Size = new System.Drawing.Size(627, 445);
            this.tabPageSQL.TabIndex = 0;
            this.tabPageSQL.Text = "Statement";
            this.tabPageSQL.UseVisualStyleBackColor = true;
            // 
            // editorControl
            // 
            this.editorControl.AllowDrop = true;
            this.editorControl.AutoList = true;
            this.editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editorControl.EditorForm = null;
            this.editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
            this.editorControl.HighlightDateRangeLabels = false;
            this.editorControl.HighPerformanceMode = false;
            this.editorControl.Location = new System.Drawing.Point(0, 0);
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = false;
            this.editorControl.ReplaceContentOnFileDrop = false;
            this.editorControl.Size = new System.Drawing.Size(627, 445);
            this.editorControl.TabIndex = 0;
            this.editorControl.UseGlobalSettings = false;
            // 
            // tabPageExplain
            // 
            this.helpTopicProvider.SetHelpFile(this.tabPageExplain, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPageExplain, "");
            this.tabPageExplain.Location = new System.Drawing.Point(4, 22);
            this.tabPageExplain.Name = "tabPageExplain";
            this.tabPageExplain.Size = new System.Drawing.Size(627, 474);
            this.tabPageExplain.TabIndex = 1;
            this.tabPageExplain.Text = "Access Path";
            this.tabPageExplain.UseVisualStyleBackColor = true;
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(635, 29);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 500);
            this.barDockControlBottom.Size = new System.Drawing.Size(635, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 471);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            this.barDockControlRight.Location = new System.Drawing.Point(635, 29);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 471);
            // 
            // toolBar
            // 
            this.toolBar.BarName = "Tools";
            this.toolBar.DockCol = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.Text = "Tools";
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // QmfQueryViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "QmfQueryViewControl";
            this.Size = new System.Drawing.Size(635, 500);
            this.tabControl.ResumeLayout(false);
            this.tabPageSQL.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// Created in InitializeComponent, then used by the constructor to add the buttons.
        /// </summary>
        private PopupMenu popupMenu;
        private Bar toolBar;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

	}
}
