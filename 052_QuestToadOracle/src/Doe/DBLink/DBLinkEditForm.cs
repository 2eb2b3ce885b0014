/*
 * Provides the editor for creating, copying or altering a database link. HandleType stores the
 * link's info TRL, and Initialize wraps it in a DataBaseLinkProperties that is bound to the
 * property grid and the name control. A toolbar button fills in the current connection's user and
 * decrypted password. GetScript checks the current link info and, only when no check fails, wraps
 * CREATE or drop-and-recreate text in notification info. Execute raises a flag first so that this
 * text carries real passwords. The static TestDataBaseLink methods probe an existing link with a
 * query and show the result in a dialog.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Trl.DBLinks;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.DBLink
{
    public sealed class DBLinkEditForm : OracleDoeForm
    {
        #region Properties and Fields

		/// <summary>
		/// Editable model shown in the property grid; created in Initialize and read by GetScript
		/// and SetDefaultUserPass.
		/// </summary>
		private DataBaseLinkProperties _dbLinkProperties;
        /// <summary>
        /// First child of the DbLinkTrl passed to HandleType, or null when that child is not a
        /// DBLinkInfoTrl. It feeds the properties and is the notification target when altering.
        /// </summary>
        private DBLinkInfoTrl _trlInfo;
		/// <summary>
		/// Connection captured in Initialize; its user name and encrypted password are the source
		/// for the set-default-user button.
		/// </summary>
		private IConnection _currConnectioInfo;
		
        /// <summary>
        /// Passed to the command builders; while false, both passwords in the generated text are
        /// the placeholder "&lt;pwd&gt;". Only Execute assigns it, and only to true.
        /// </summary>
        bool _execute;

        private IContainer components;
        private DoePageControl doePageGeneral;
        private LivePropertyGrid dbLinkPropertyGrid;
        private PanelControl panelTitle;
        private LinkNameControl dbLinkNameControl;

        #endregion
        
        #region Constructor
		public DBLinkEditForm()
		{
			InitializeComponent();
			
            // перемещаем тайтл в основную панель
            doePageGeneral.Controls.Remove(panelTitle);
			panelTitle.Parent = doePageGeneral;
			
            // Builds the button for the first page; a click or Alt+S runs SetDefaultUserPass.
            BarButtonItem setDefUserItem = new BarButtonItem();
            setDefUserItem.ImageIndex = 15;
            setDefUserItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			setDefUserItem.Hint = Global.GetString("Set User and Password to Current");
            setDefUserItem.ItemShortcut = new BarShortcut(Keys.Alt, Keys.S);
            setDefUserItem.ItemClick += setDefUserItem_ItemClick;
			// Assigning a new array replaces any bar items the first page already had.
			Pages[0].BarItems = new BarItem[] { setDefUserItem };
		} 
		#endregion


        #region Test methods

        /// <summary>
        /// Builds the dialog text for TestDataBaseLink: a banner and the link name, then either
        /// success lines (host name from the connect options and the connection's version string)
        /// or the inner exception's message, followed by a closing banner.
        /// </summary>
        private static String CreateMessage(CommandResult result,string databaseLink)
        {
            StringBuilder message = new StringBuilder(String.Empty);
            message.AppendLine("Results are below.").Append(Environment.NewLine);
            message.AppendLine("**************************************************************************");
            message.Append("Link Name: ").Append(databaseLink).Append(Environment.NewLine);

            if (null == result.Exception)
            {
				OracleToadConnection dbInfo = result.Connection as OracleToadConnection;
                message.AppendLine("Connection: Successful");
				message.Append("DB Name: ").Append(result.Connection.ConnectOptions.HostName).Append(Environment.NewLine);
                message.Append("DB Version: ").Append(dbInfo.VersionString).Append(Environment.NewLine);
            }
            else
            {
                message.Append("Error: ").Append(result.Exception.InnerException.Message).Append(Environment.NewLine);
            }

            message.AppendLine("**************************************************************************");

            return message.ToString();
        }

        #endregion

		/// <remarks>Click on setDefUser item</remarks>
		private void setDefUserItem_ItemClick(object sender, ItemClickEventArgs e)
		{
            this.SetDefaultUserPass();
		}
		
		/// <remarks>Override</remarks>
		protected override Boolean HandleType(ITrl trl)
		{
            // Only a DbLinkTrl is handled; for any other TRL this returns false and leaves
            // _trlInfo as it was.
            DbLinkTrl dbLinkTrl = trl as DbLinkTrl;

            if (dbLinkTrl != null)
            {
                _trlInfo = dbLinkTrl.GetTrls()[0] as DBLinkInfoTrl;
                return true;
            }

            return false;
		}

		/// <remarks>Overriden from DOE base</remarks>
		protected override void Initialize()
		{
            this.ScriptCashing = false;
			// The action chosen by GetAction decides whether the properties load the link's
			// existing row (alter, create-like) or start from defaults (create).
			_dbLinkProperties = new DataBaseLinkProperties(_trlInfo,this.GetAction());
			_currConnectioInfo = this.Connection;

			dbLinkPropertyGrid.SelectedObject = _dbLinkProperties;
            dbLinkNameControl.ActivateControl(_dbLinkProperties.CurrentLinkInfo);
		
            this.DatabaseType = Global.GetString("Database Link");
            this.DatabaseObject = _dbLinkProperties.DataBaseLinkName;

            // Attached after the initial DatabaseObject is set, so only later edits of the name
            // update the form's object name.
            dbLinkNameControl.NameChanged += dbLinkNameControl_NameChanged;
		}

        private void dbLinkNameControl_NameChanged(object sender, DbObjectNameChangedEventArgs e)
        {
            this.DatabaseObject = e.Name;
        }

        /// <summary>
        /// Copies the connection's user name and decrypted password into the properties; both
        /// setters raise the properties-updated notification so the grid refreshes.
        /// </summary>
        private void SetDefaultUserPass()
		{
			_dbLinkProperties.UserName = _currConnectioInfo.ConnectOptions.UserName;
            String decriptPwd = Encryption.Decrypt(_currConnectioInfo.ConnectOptions.Password);
			_dbLinkProperties.Password = decriptPwd;
		}

		/// <remarks>Get modify action</remarks>
		private ActionType GetAction()
		{
			// Create takes priority; otherwise create-like, and anything else counts as alter.
			if (!this.IsCreate)
			{
				return this.IsCreateLike ? ActionType.isCreateLike : ActionType.isAlter;
			}

			return ActionType.isCreate;
		}

		/// <remarks>Overriden from DOE base. Return notification script</remarks>
		public override ScriptInfo GetScript()
		{
			ScriptInfo ret = new ScriptInfo();

			DataBaseLinkInfo currLinkInfo = _dbLinkProperties.CurrentLinkInfo;

            // Each failed check adds its own ScriptError naming the page and the control to focus,
            // so several problems can be reported at once.
            if (String.IsNullOrEmpty(currLinkInfo._dbLinkName))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing DataBase link name"),Global.GetString("You must specify database link name"),doePageGeneral,dbLinkNameControl,"");
				ret.Errors.Add(scriptError);
			}

			if (String.IsNullOrEmpty(currLinkInfo._hostName))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing DataBase name"),Global.GetString("You must specify database name"),doePageGeneral,dbLinkPropertyGrid,"");
				ret.Errors.Add(scriptError);
			}

            // Unless the link connects as the current user, user name and password must be given
            // together or not at all; these two checks cover the two one-sided cases.
            if (!currLinkInfo._connectToCurrent && String.IsNullOrEmpty(currLinkInfo._userName) && !string.IsNullOrEmpty(currLinkInfo._password))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing user name"),Global.GetString("You must specify user name, or clear the password"),doePageGeneral,dbLinkPropertyGrid,"");
				ret.Errors.Add(scriptError);
			}

            if (!currLinkInfo._connectToCurrent && !string.IsNullOrEmpty(currLinkInfo._userName) && String.IsNullOrEmpty(currLinkInfo._password))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing password"),Global.GetString("You must specify password, or clear the use name"),doePageGeneral,dbLinkPropertyGrid,"");
				ret.Errors.Add(scriptError);
			}

            // A shared link needs both the authenticated user and its password.
            if (currLinkInfo._isShared)
			{
                if (String.IsNullOrEmpty(currLinkInfo._authenticatedUser) || String.IsNullOrEmpty(currLinkInfo._authenticatedPwd))
				{
					ScriptError scriptError = new ScriptError(Global.GetString("Wrong authentication parameters"),Global.GetString("You must specify user name and password"),doePageGeneral,dbLinkPropertyGrid,"");
					ret.Errors.Add(scriptError);
				}
			}

			// Statements are only built when every check passed; otherwise the result carries
			// errors only.
			if (ret.Errors.Count == 0)
			{
                ObjectActivity activity;
                DBLinkInfoTrl linkInfoTrl = null;
				
                // New or copied links get a fresh TRL of type DATABASELINK in the connection's
                // last schema, named by the entered link name; altering reuses the TRL from
                // HandleType.
                if (this.IsCreate || this.IsCreateLike)
                {
                    var tmp_trl = new TrlParser(Connection.TypeTrl);
                    tmp_trl.Type = "DATABASELINK";
                    tmp_trl.Schema = Connection.LastSchema;
                    tmp_trl.DatabaseObject = currLinkInfo._dbLinkName;
                    linkInfoTrl = new DBLinkInfoTrl(tmp_trl.ToString(),Connection);
					
					activity = ObjectActivity.New;
                }
                else
                {
                    linkInfoTrl = _trlInfo;
                    activity = ObjectActivity.Modified;
                }

				NotificationInfo si = new NotificationInfo(activity,linkInfoTrl);
                
                if (this.IsCreate || this.IsCreateLike)
                {
                    si.Statement.Append(_dbLinkProperties.GetCreateDataBaseLinkCommand(_execute));
                }
                else
                {
                    // Yields empty text when nothing relevant changed, and the empty statement is
                    // still added.
                    si.Statement.Append(_dbLinkProperties.GetAlterDataBaseLinkCommand(_execute));
                }

				ret.NotificationInfo.Add(si);
			}

			return ret;
		}

		public override bool Execute()
		{
			// Raised before the base run so that the script it produces contains the real
			// passwords.
			_execute = true;
			return base.Execute();
		}

        /// <summary>
        /// Reads the link name from the second column of the TRL's first row and runs a probe query
        /// through that link on the TRL's connection. An exception inside the result is rethrown so
        /// that every failure ends in the same catch: it shows CreateMessage when a result exists,
        /// otherwise the raw exception message.
        /// </summary>
        public static void TestDataBaseLink(DBLinkInfoTrl infoTrl)
		{
            CommandResult result = null;
            // For a link named L1 the final statement is "SELECT 1 FROM dual@L1".
            StringBuilder returnSourceSchemaCodeSql = new StringBuilder("SELECT 1 FROM dual@");

			object[] obj = infoTrl.FastTable.Rows[0].ItemArray;
			String dbLinkName = (string)obj[1];

			ScriptEngine scriptEngine = new ScriptEngine((Connection)infoTrl.Connection);
            returnSourceSchemaCodeSql.Append(dbLinkName);

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                result = scriptEngine.ExecuteStatement(returnSourceSchemaCodeSql.ToString());
                Cursor.Current = Cursors.Default;

                if (result.Exception != null)
                {
                    throw result.Exception;
                }

                ConfirmationForm.Show(ConfirmationButtons.Ok, Global.GetString("DBLink Test Success"), CreateMessage(result,dbLinkName));

            }
            catch(Exception ex)
            {
                String failMessage = result != null ? CreateMessage(result,dbLinkName) : ex.Message;
                ConfirmationForm.Show(ConfirmationButtons.Ok, Global.GetString("DBLink Test Failed"), failMessage);
            }

		}

        private void DBLinkEditForm_Load(object sender, EventArgs e)
        {            
            // When creating or copying, focus starts in the name control.
            if (!this.IsAlter)
            {
                dbLinkNameControl.Select();
            }
        }


        /// <summary>
        /// Entry point taking a TRL array: a null or empty array does nothing; otherwise only the
        /// first element is tested, and it is cast directly to DbLinkTrl.
        /// </summary>
        public static void TestDataBaseLink(object sender, ITrl[] trls)
		{
            if (trls == null)
            {
                return;
            }

            if (trls.Length > 0)
            {
                TrlCollection trlCollection = ((DbLinkTrl)trls[0]).GetTrls();
                DBLinkInfoTrl infoTrl = trlCollection[0] as DBLinkInfoTrl;
                TestDataBaseLink(infoTrl);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the title panel, which holds the name control, and the property grid on the
        /// general page, which becomes the form's only page. It also shows the SQL page and wires
        /// Load to DBLinkEditForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DBLinkEditForm));
            this.doePageGeneral = new DoePageControl();
            this.panelTitle = new PanelControl();
            this.dbLinkNameControl = new LinkNameControl();
            this.dbLinkPropertyGrid = new LivePropertyGrid();
            this.doePageGeneral.SuspendLayout();
            ((ISupportInitialize)(this.panelTitle)).BeginInit();
            this.panelTitle.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageGeneral
            // 
            this.doePageGeneral.Controls.Add(this.panelTitle);
            this.doePageGeneral.Controls.Add(this.dbLinkPropertyGrid);
            this.doePageGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageGeneral, "");
            this.doePageGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doePageGeneral, "doePageGeneral");
            this.doePageGeneral.Name = "doePageGeneral";
            this.doePageGeneral.ShowLabel = false;
            this.doePageGeneral.ShowPage = true;
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.dbLinkNameControl);
            resources.ApplyResources(this.panelTitle, "panelTitle");
            this.helpTopicProvider.SetHelpFile(this.panelTitle, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTitle, "");
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.TabStop = true;
            // 
            // dbLinkNameControl
            // 
            resources.ApplyResources(this.dbLinkNameControl, "dbLinkNameControl");
            this.helpTopicProvider.SetHelpFile(this.dbLinkNameControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dbLinkNameControl, "");
            this.dbLinkNameControl.Name = "dbLinkNameControl";
            // 
            // dbLinkPropertyGrid
            // 
            resources.ApplyResources(this.dbLinkPropertyGrid, "dbLinkPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.dbLinkPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.dbLinkPropertyGrid, "");
            this.dbLinkPropertyGrid.Name = "dbLinkPropertyGrid";
            this.dbLinkPropertyGrid.PropertySort = PropertySort.Categorized;
            this.dbLinkPropertyGrid.ToolbarVisible = false;
            // 
            // DBLinkEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.doePageGeneral);
            this.DoubleBuffered = true;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DBLinkEditForm";
            this.Pages.AddRange(new DoePageControl[] { this.doePageGeneral });
            this.ShowSqlPage = true;
            this.Load += new EventHandler(this.DBLinkEditForm_Load);
            this.Controls.SetChildIndex(this.doePageGeneral, 0);
            this.doePageGeneral.ResumeLayout(false);
            ((ISupportInitialize)(this.panelTitle)).EndInit();
            this.panelTitle.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
