using System;

namespace Quest.Toad.Oracle.Doe.View
{
	public sealed class ViewEditForm : OracleDoeForm
	{
		#region Locals
		private ViewAttributes _viewAttrs;
		#endregion
		private DevExpress.XtraBars.BarButtonItem ValidateButton;
		private DevExpress.XtraBars.BarButtonItem FormatButton;

		private System.ComponentModel.IContainer components = null;

		private Quest.Toad.Doe.Base.DoePageControl doePageControlGeneral;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlViewInfo;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlComments;
		private ActiproSoftware.SyntaxEditor.SyntaxEditor actiProEditorSourceText;
		private Quest.Toad.Oracle.Doe.View.ViewControlComments viewControlComments;
		private System.Windows.Forms.Panel panelTitle;
		private System.Windows.Forms.Panel panelSourceText;
		private Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl nameSchemaControl;
		private Quest.Toad.Oracle.Doe.View.ViewControlViewInfoLpg viewControlViewInfo;
		private DevExpress.XtraEditors.GroupControl groupQuery;


		public ViewEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			DatabaseType = Quest.Toad.Db.ToadObjectType.View.ToString();	//"VIEW";
		}

		protected override void Initialize()
		{
			this.actiProEditorSourceText.Document.Language = Quest.Toad.Editor.EditorLanguages.LanguageForPath(base.Connection, null);

			ValidateButton = new DevExpress.XtraBars.BarButtonItem();
			this.ValidateButton.ImageIndex = 197;
			this.ValidateButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.ValidateButton.Hint = Quest.Toad.Util.Global.GetString("Parses query in database to check syntax. Query is not executed.");
			this.ValidateButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Alt, System.Windows.Forms.Keys.V);
			this.ValidateButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ValidateButton_ItemClick);
			this.ValidateButton.Enabled = false;

			FormatButton = new DevExpress.XtraBars.BarButtonItem();
			this.FormatButton.ImageIndex = 200;
			this.FormatButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.FormatButton.Hint = Quest.Toad.Util.Global.GetString("Format code");
			this.FormatButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Alt, System.Windows.Forms.Keys.F);
			this.FormatButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FormatButton_ItemClick);
			this.FormatButton.Enabled = false;

			this.Pages[0].BarItems = new DevExpress.XtraBars.BarItem[] { ValidateButton, FormatButton };

			//this is to trigger an event in this class to adjust the button display when toggling the advanced mode
			this.PageIndex = 1;
			this.PageIndex = 0;

			// the trl is the view being created, will return empty name and owner
            _viewAttrs = new ViewAttributes(Trl, IsCreate);

			// set the context for the name/schema control
			nameSchemaControl.Trl = Trl;

			if( IsCreateLike )
			{
				// clear name, we don't want a copy of the name
				nameSchemaControl.ObjectName = string.Empty;
			}

			// set onchange events
			nameSchemaControl.NameControl.TextChanged += new EventHandler(NameControl_TextChanged);

			actiProEditorSourceText.Document.TextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(this.Document_TextChanged);

			if( IsCreate == false )
			{
				// fill in query text
				actiProEditorSourceText.Text = _viewAttrs.ViewQueryText;
			}

			// set the editor attributes in the comments panel
			viewControlComments.ViewAttributes = _viewAttrs;
			viewControlViewInfo.ViewAttributes = _viewAttrs;

			if( IsAlter )
			{
				// can't change name and owner when altering
				nameSchemaControl.Enabled = false;
			}

            // make it easier to select a schema
            nameSchemaControl.SchemaControl.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            
            if (Quest.Toad.Map.MapValidation.IsAnalystsApp())
            {
                base.CkAdvanced.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                SetAdvancedPages(base.CkAdvanced.Checked);
            }
		}


		private void Document_TextChanged(object sender, ActiproSoftware.SyntaxEditor.DocumentModificationEventArgs e)
		{
			
			if( this.actiProEditorSourceText.Text.Length == 0 )
			{
				this.ValidateButton.Enabled = false;
				this.FormatButton.Enabled = false;
			}
			else
			{
				this.ValidateButton.Enabled = true;
				this.FormatButton.Enabled = true;
			}
			
			
		}

		
		protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
		{
			// we won't receive a "none" object here since we have an empty editor case
			return (trl.Connection == Connection && trl is Quest.Toad.Oracle.Trl.Views.ViewTrl);
		}

		private void NameControl_TextChanged(object sender, EventArgs e)
		{
			_viewAttrs.ViewName = nameSchemaControl.NameControl.Text;
			base.DatabaseObject = _viewAttrs.ViewName;
		}


		private void ValidateButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// ensure there are no trailing carriage returns as this breaks the validation
			string parseSql = "DECLARE CUR NUMBER; BEGIN CUR := DBMS_SQL.OPEN_CURSOR; DBMS_SQL.PARSE(CUR, :sql, 1); DBMS_SQL.CLOSE_CURSOR(CUR); END;";
			int ret;
			string errStr = string.Empty;
			try
			{
				ret = Connection.Execute(parseSql, actiProEditorSourceText.Text.TrimEnd(new char[] { ';', '\n', '\r' }));
			}
			catch( Exception ex )
			{
				ret = 0;
				errStr = ex.Message;
			}
			if( ret == -1 ) // returns -1 for success, 0 for failure
			{
				errStr = Quest.Toad.Util.Global.GetString("Query parsed Ok.");
			}
			else
				errStr = string.Format("{0} {1}", Quest.Toad.Util.Global.GetString("Error in query:"), errStr);

			Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(errStr);
		}

		private void FormatButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			actiProEditorSourceText.Text = Quest.Toad.Formatting.SqlFormatter.FormatText(((Quest.Toad.Db.Connection)Connection).Parser, actiProEditorSourceText.Text);
		}

        public override Quest.Toad.Doe.ScriptInfo GetScript()
		{
			if( _viewAttrs == null )
				return null;


			if( IsAlter )
			{
				_viewAttrs.ViewName = QuoteSQL(nameSchemaControl.NameControl.Text);
				_viewAttrs.ViewOwner = QuoteSQL(nameSchemaControl.SchemaControl.Text);
			}
			
			_viewAttrs.UpdateQuery(actiProEditorSourceText.Text.TrimEnd(new char[]{';', '\n'}).Replace("\r", "")); // removes 0x0d \r characters so background processes (PMG and Back Ground Query Runner) work properly

            Quest.Toad.Doe.ScriptInfo ret = new Quest.Toad.Doe.ScriptInfo();

			// if creating or (altering and changes found)
			if( IsCreate || IsCreateLike || (IsAlter && _viewAttrs.ChangesFound()) )
			{
				if( string.IsNullOrEmpty(_viewAttrs.ViewName) || _viewAttrs.ViewName == "\"" || _viewAttrs.ViewName == "\"\"" )
				{
                    Quest.Toad.Doe.ScriptError scrErr = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing View Name"), Quest.Toad.Util.Global.GetString("You must specify view name"), doePageControlGeneral, nameSchemaControl, "");
					ret.Errors.Add(scrErr);
				}

				// view query must be present
				if( string.IsNullOrEmpty(_viewAttrs.ViewQueryText) )
				{
                    Quest.Toad.Doe.ScriptError scrErr = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing Query"), Quest.Toad.Util.Global.GetString("You must specify view query text"), doePageControlGeneral, nameSchemaControl, "");
					ret.Errors.Add(scrErr);
				}

				if( ret.Errors.Count <= 0 )	// no errors found so far , add commands
				{
					if( IsCreate || _viewAttrs.ChangesFound() ) // don't create if there's a change found and this is an alter.
					{
						Quest.Toad.Oracle.Trl.Views.ViewTrl viewTrl;
                        Quest.Toad.Doe.NotificationInfo ntfyInfo;
						if(IsCreate)
						{
							//create trl for new view
							Quest.Toad.Trl.TrlParser viewParser = new Quest.Toad.Trl.TrlParser(Connection.TypeTrl);
							viewParser.Type = "VIEW";
							viewParser.Schema = nameSchemaControl.SchemaControl.Text;
							viewParser.DatabaseObject =  nameSchemaControl.NameControl.Text;
							viewTrl = new Quest.Toad.Oracle.Trl.Views.ViewTrl(viewParser.ToString(), Connection);
                            ntfyInfo = new Quest.Toad.Doe.NotificationInfo(Quest.Toad.Notification.ObjectActivity.Create, viewTrl);
						}
						else
						{
							viewTrl = (Quest.Toad.Oracle.Trl.Views.ViewTrl)_viewAttrs.ITrl;
                            ntfyInfo = new Quest.Toad.Doe.NotificationInfo(Quest.Toad.Notification.ObjectActivity.Alter, viewTrl);
						}
						ntfyInfo.Statement.Append(_viewAttrs.GetCreateSQL());
						ret.NotificationInfo.Add(ntfyInfo);
					}

				}
			}

			return ret;
		}

		#region Private Methods
		private static string Squeeze( string str )
		{
			if( str.Length <= 1 )
				return str;

			string trimmed = str.Trim().Replace("\r", "").Replace("\n", System.Environment.NewLine);
			string percolating = "";
			string doubleHardReturn = System.Environment.NewLine + System.Environment.NewLine;
			string spaceReturn = " " + System.Environment.NewLine;
			string returnSpace = System.Environment.NewLine + " ";
			
			while( trimmed != percolating )
			{
				percolating = trimmed;
				trimmed = percolating.Replace("  ", " " );
				trimmed = trimmed.Replace( doubleHardReturn, System.Environment.NewLine );
				trimmed = trimmed.Replace( spaceReturn,  System.Environment.NewLine);
				trimmed = trimmed.Replace( returnSpace,  System.Environment.NewLine);
			}
			return trimmed;
		}
		#endregion

		#region Event Handlers
		private void ViewEditForm_ActivePageChanged(object sender, EventArgs e)
		{
			if( _viewAttrs != null )
			{
				_viewAttrs.ViewName = nameSchemaControl.NameControl.Text;
				_viewAttrs.ViewOwner = nameSchemaControl.SchemaControl.Text;
				_viewAttrs.UpdateQuery(actiProEditorSourceText.Text.TrimEnd(new char[]{';', '\n'}));
				viewControlComments.Reload();
			}
		}
		#endregion

		private void ViewEditForm_Load(object sender, EventArgs e)
		{
			nameSchemaControl.SchemaLabel = "Schema:";
		}

		/// <summary>
		/// Get/Set the actiPro editor sql.
		/// </summary>
		public string Sql
		{
			get{ return actiProEditorSourceText.Text; }
			set{ actiProEditorSourceText.Text = value; }
		}

		/// <summary>
		/// Create a view from an sql statement.
		/// </summary>
		/// <param name="sender">The object creating the statement.</param>
		/// <param name="trl">The trl of the database to create in.</param>
		/// <param name="sql">The statement to execute.</param>
		public static void CreateFromSql(object sender, Quest.Toad.Trl.ITrl trl, string sql )
		{
			ViewEditForm form = new ViewEditForm();
			form.Connection = (Quest.Toad.Db.Connection)trl.Connection;
			if( form.HandleType(trl) )
			{
				form.Trl = trl;
				form.Sql = sql;
				form.IsCreate = true;
				form.Show();
				form = null;
			}
		}
				
		/// <summary>
		/// Turn on/off the advanced mode view pages.
		/// </summary>
		/// <param name="bAdvanced"></param>
		private void SetAdvancedPages( bool bAdvanced )
		{
			doePageControlViewInfo.ShowPage = bAdvanced;
			return;
		}
		public override void SetAdvancedVisibility()
		{
			SetAdvancedPages(base.CkAdvanced.Checked );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewEditForm));
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelSourceText = new System.Windows.Forms.Panel();
            this.groupQuery = new DevExpress.XtraEditors.GroupControl();
            this.actiProEditorSourceText = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.nameSchemaControl = new Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl();
            this.doePageControlViewInfo = new Quest.Toad.Doe.Base.DoePageControl();
            this.viewControlViewInfo = new Quest.Toad.Oracle.Doe.View.ViewControlViewInfoLpg();
            this.doePageControlComments = new Quest.Toad.Doe.Base.DoePageControl();
            this.viewControlComments = new Quest.Toad.Oracle.Doe.View.ViewControlComments();
            this.doePageControlGeneral.SuspendLayout();
            this.panelSourceText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupQuery)).BeginInit();
            this.groupQuery.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.doePageControlViewInfo.SuspendLayout();
            this.doePageControlComments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageControlGeneral
            // 
            this.doePageControlGeneral.Controls.Add(this.panelSourceText);
            this.doePageControlGeneral.Controls.Add(this.panelTitle);
            this.doePageControlGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
            resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
            this.doePageControlGeneral.ImageIndex = 44;
            this.doePageControlGeneral.Name = "doePageControlGeneral";
            this.doePageControlGeneral.ShowLabel = false;
            this.doePageControlGeneral.ShowPage = true;
            // 
            // panelSourceText
            // 
            this.panelSourceText.Controls.Add(this.groupQuery);
            resources.ApplyResources(this.panelSourceText, "panelSourceText");
            this.helpTopicProvider.SetHelpFile(this.panelSourceText, "");
            this.helpTopicProvider.SetHelpTopic(this.panelSourceText, "");
            this.panelSourceText.Name = "panelSourceText";
            this.panelSourceText.TabStop = true;
            // 
            // groupQuery
            // 
            this.groupQuery.Controls.Add(this.actiProEditorSourceText);
            resources.ApplyResources(this.groupQuery, "groupQuery");
            this.helpTopicProvider.SetHelpFile(this.groupQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.groupQuery, "");
            this.groupQuery.Name = "groupQuery";
            this.groupQuery.TabStop = true;
            // 
            // actiProEditorSourceText
            // 
            resources.ApplyResources(this.actiProEditorSourceText, "actiProEditorSourceText");
            document1.LineModificationMarkingEnabled = true;
            this.actiProEditorSourceText.Document = document1;
            this.helpTopicProvider.SetHelpFile(this.actiProEditorSourceText, "");
            this.helpTopicProvider.SetHelpTopic(this.actiProEditorSourceText, "");
            this.actiProEditorSourceText.Name = "actiProEditorSourceText";
            this.actiProEditorSourceText.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.None;
            this.actiProEditorSourceText.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.nameSchemaControl);
            resources.ApplyResources(this.panelTitle, "panelTitle");
            this.helpTopicProvider.SetHelpFile(this.panelTitle, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTitle, "");
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.TabStop = true;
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
            this.nameSchemaControl.ShowSchema = true;
            // 
            // doePageControlViewInfo
            // 
            this.doePageControlViewInfo.Controls.Add(this.viewControlViewInfo);
            this.doePageControlViewInfo.Description = null;
            resources.ApplyResources(this.doePageControlViewInfo, "doePageControlViewInfo");
            this.helpTopicProvider.SetHelpFile(this.doePageControlViewInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlViewInfo, "");
            this.doePageControlViewInfo.ImageIndex = 44;
            this.doePageControlViewInfo.Name = "doePageControlViewInfo";
            this.doePageControlViewInfo.ShowLabel = false;
            this.doePageControlViewInfo.ShowPage = true;
            // 
            // viewControlViewInfo
            // 
            resources.ApplyResources(this.viewControlViewInfo, "viewControlViewInfo");
            this.helpTopicProvider.SetHelpFile(this.viewControlViewInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.viewControlViewInfo, "");
            this.viewControlViewInfo.Name = "viewControlViewInfo";
            this.viewControlViewInfo.TabStop = false;
            this.viewControlViewInfo.ViewAttributes = null;
            // 
            // doePageControlComments
            // 
            this.doePageControlComments.Controls.Add(this.viewControlComments);
            this.doePageControlComments.Description = null;
            resources.ApplyResources(this.doePageControlComments, "doePageControlComments");
            this.helpTopicProvider.SetHelpFile(this.doePageControlComments, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlComments, "");
            this.doePageControlComments.ImageIndex = 44;
            this.doePageControlComments.Name = "doePageControlComments";
            this.doePageControlComments.ShowLabel = false;
            this.doePageControlComments.ShowPage = true;
            // 
            // viewControlComments
            // 
            resources.ApplyResources(this.viewControlComments, "viewControlComments");
            this.helpTopicProvider.SetHelpFile(this.viewControlComments, "");
            this.helpTopicProvider.SetHelpTopic(this.viewControlComments, "");
            this.viewControlComments.Name = "viewControlComments";
            this.viewControlComments.TabStop = false;
            this.viewControlComments.ViewAttributes = null;
            // 
            // ViewEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControlGeneral);
            this.Controls.Add(this.doePageControlComments);
            this.Controls.Add(this.doePageControlViewInfo);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ViewEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlGeneral,
            this.doePageControlViewInfo,
            this.doePageControlComments});
            this.ShowSqlPage = true;
            this.Load += new System.EventHandler(this.ViewEditForm_Load);
            this.ActivePageChanged += new System.EventHandler(this.ViewEditForm_ActivePageChanged);
            this.Controls.SetChildIndex(this.doePageControlViewInfo, 0);
            this.Controls.SetChildIndex(this.doePageControlComments, 0);
            this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
            this.doePageControlGeneral.ResumeLayout(false);
            this.panelSourceText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupQuery)).EndInit();
            this.groupQuery.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            this.doePageControlViewInfo.ResumeLayout(false);
            this.doePageControlComments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion	
	}
}
