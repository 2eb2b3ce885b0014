/*
 * Shows a modal dialog that writes a snapshot to a file, either of the already connected source or
 * target database or of a schema chosen through a caller-supplied connection control. Execute
 * creates the form, sets ConnectArgs, hosts the control through PrepareForm and then shows the
 * form. OnLoad subscribes to the commander's CmdStart and CmdStop events and requests the server
 * list, and OnClosing removes those subscriptions. Every command runs asynchronously through the
 * commander, and its result arrives in OnCmdStop, which fills the server or schema lists or closes
 * the dialog. CheckStates keeps the combo box, the connection control and the OK button in step
 * with the chosen option and the file path.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.Schema.Common.Pl;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Dialog that saves a snapshot of a database schema to a file.
	/// </summary>
	public class FormMakeSnapshot: DorleRia.General.UI.Base.FormBaseBanned2, ICNSInstantiated, IGUIDHelper
	{
        #region Instance Data Members
        /// <summary>
        /// Both texts are shown only when CreateSnapshot throws synchronously on the server path.
        /// </summary>
        public static readonly string Schema_UI_MakeSnapshot_ErrorMessage = Properties.Resources.Schema_UI_MakeSnapshot_ErrorMessage;
        public static readonly string Schema_UI_MakeSnapshot_Error = Properties.Resources.Schema_UI_MakeSnapshot_Error;

        /// <summary>
        /// Kept from the constructor and applied through SetInstance in OnLoad, not at construction
        /// time.
        /// </summary>
        CNSInstance m_cnsminstance = null;
        /// <summary>
        /// Index of the source entry in cbxDBList as set by FillComboBox: 0 when the source entry
        /// was added, -1 when the source is unavailable; IsSource compares the selected index with
        /// it.
        /// </summary>
        int m_SourceIdx = 0;
        SaveFileDialog saveFileDlg;
        /// <summary>
        /// Set by FillComboBox to 1 when the source occupies index 0, to 0 when it does not, and to
        /// -1 when the target is unavailable.
        /// </summary>
        int m_TargetIdx = 0;
        /// <summary>
        /// Schema text saved when Refreshing turns on, so StopGetSchemasList can reselect it after
        /// the list is refilled.
        /// </summary>
        string oldSchema;
        /// <summary>
        /// Supplies the commander and the instance environment; GetCurrentCommander and Link both
        /// read it, so it must be set before PrepareForm and before the form loads.
        /// </summary>
        ConnectDlgEventArgs m_ConnectArgs = null;
        Control m_ParentOwner = null;
        /// <summary>
        /// Supplied by the caller in PrepareForm and null until then; CheckStates and a true
        /// Refreshing dereference it.
        /// </summary>
        private ConnectDBBase connectDB2;
        private string m_sGUID = null;

        #endregion Instance Data Members

		#region Constructors and Finalizer
        /// <summary>
        /// Public constructor for make snapshot
        /// </summary>
		public FormMakeSnapshot()
		{
            // Fixed identifier returned by the GUID property.
            this.GUID = "80F9BF03-8A18-4c5a-B1AA-03A114C92B94";
       		//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //
            // Custom initialization
            //
            MyInitializeComponents();
		}//FormMakeSnapshot
        #endregion Constructors and Finalizer

		/// <summary>
		/// Creates the form bound to the given instance.
		/// </summary>
		public FormMakeSnapshot(Schema.Common.Pl.CNSInstance instance)
            : this()
		{
            // Only stores the instance; ConnectArgs still has to be set before the form can load.
            m_cnsminstance = instance;
		}//FormMakeSnapshot
        
        #region Public Methods
        /// <summary>
        /// Order matters: ConnectArgs must be set before PrepareForm, because PrepareForm reaches
        /// Link through it, and both must happen before ShowDialog raises OnLoad. The result is
        /// true only when the dialog ends with DialogResult.OK, and the form is disposed before
        /// returning; sowner is only stored in ParentOwner and is not passed as the dialog owner.
        /// </summary>
        public static bool Execute(object sowner, ConnectDlgEventArgs paramlink, ConnectDBBase connectCtrl)
        {
            FormMakeSnapshot frmMakeSnapshot = new FormMakeSnapshot(paramlink.InstanceEnvironment);
                frmMakeSnapshot.ConnectArgs = paramlink;
                frmMakeSnapshot.PrepareForm(connectCtrl);
                frmMakeSnapshot.ParentOwner = sowner as Control;
                frmMakeSnapshot.ShowDialog();
                bool response = frmMakeSnapshot.DialogResult == DialogResult.OK;
                frmMakeSnapshot.Dispose();
                return response; 
        }//Execute
        #endregion Public Methods

		#region Event Handler Support Specific Methods

        #region Initializing Methods

        private void MyInitializeComponents()
        {
            // Both options share one handler, since a change to either only re-evaluates the
            // enabled states.
            rbOptionConnected.CheckedChanged += new EventHandler(this.rbOptionConnected_CheckedChanged);
            rbOptionServer.CheckedChanged += new EventHandler(this.rbOptionConnected_CheckedChanged);
            btnBrowse.Click += new System.EventHandler(this.sButtonBrowse1_Click);
            this.textEditFile1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.textEditFile1_EditValueChanging);
            btnOk.Click += new EventHandler(this.btnMake_Click_1);

            // A false value skips the branch that reads connectDB2, which is still null here, and
            // only hides pbConnect.
            this.Refreshing = false;

            pnlWait.Visible = false;

            // The filter is set later in PrepareForm because it needs Link, which is not available
            // yet.
            saveFileDlg = new SaveFileDialog();
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.Title = Properties.Resources.Schema_UI_MakeSnapshot_SaveFileDlg_Title;
        }//MyInitializeComponents

        /// <summary>
        /// Removes the handlers added in OnLoad so the commander stops calling into the closed
        /// form; GetCurrentCommander may create and start a command manager if none exists.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ICNSCommander commander = this.GetCurrentCommander();
            commander.CmdStop -= new CmdStopEventHandler(OnCmdStop);
            commander.CmdStart -= new CmdStartEventHandler(OnCmdStart);

            base.OnClosing(e);
        }

        /// <summary>
        /// Mirrors the connection control's busy flag onto pbConnect; turning it on also saves the
        /// current schema text.
        /// </summary>
        private void connectDB2_DataChanged(object sender, ServerEventArgs args)
        {
            this.Refreshing = this.connectDB2.Refreshing;
        }//connectDB2_DataChanged

        /// <summary>
        /// Proposes a default file name only when the path box is empty, otherwise reopens the
        /// dialog at the current path. An error while building the default is reported, and the
        /// save dialog is still shown. CheckStates runs after any outcome because the path may have
        /// changed.
        /// </summary>
        private void sButtonBrowse1_Click(object sender, System.EventArgs e)
        {
            string curFile;
           	try
            {
                if (this.textEditFile1.Text == String.Empty)
                    this.saveFileDlg.FileName = this.GetDefaultFile().ToString().Replace("\\", "-");
                else
                    this.saveFileDlg.FileName = this.textEditFile1.Text;
            }
            catch (Exception exception)
            {
                Link.Options.DoRaiseException(this, exception);
            }//catch
            if (DialogResult.OK == this.saveFileDlg.ShowDialog())
            {
                curFile = this.saveFileDlg.FileName;
                this.textEditFile1.Text = curFile;
            }
            CheckStates();
        }//sButtonBrowse1_Click

        /// <summary>
        /// Prepares a list of databases from schema diff Parameters
        /// </summary>
        private void PrepareForm(ConnectDBBase connectCtrl)
        {
            // Resets the caller's control to empty values, hosts it in panelCon1 and then wires
            // its callbacks. FillComboBox runs after CheckStates and may switch the choice to the
            // server option, which triggers CheckStates again through CheckedChanged.
            this.connectDB2 = connectCtrl;
            connectCtrl.CurrentDB = "";
            connectCtrl.DataSource = "";
            connectCtrl.Enabled = false;
            connectCtrl.InProgress = false;
            connectCtrl.Location = new System.Drawing.Point(62, 39);
            connectCtrl.Login = "";
            connectCtrl.Name = "connectDB2";
            connectCtrl.Password = "";
            connectCtrl.Refreshing = false;
            connectCtrl.Size = new System.Drawing.Size(308, 170);
            connectCtrl.TabIndex = 3;
            this.panelCon1.Controls.Add(this.connectDB2);
            
            connectDB2.FillDBItems = new FillComboEventHandler(FillDBaseItems);
            connectDB2.FillServerItems = new FillComboEventHandler(FillServerItems);
            connectDB2.DataChanged += new ServerEventHandler(this.connectDB2_DataChanged);

            CheckStates();

            this.FillComboBox(cbxDBList);
            // Builds a single-pattern filter of the form "prefix name (*.ext)|*.ext" from the link
            // settings.
            this.saveFileDlg.Filter = Link.ProgramPrefix + " " + Properties.Resources.Schema_UI_MakeSnapshot_FileName_Text + " (*." + Link.SnapshotExtension + ")|*." + Link.SnapshotExtension;
        }//PrepareForm

        /// <summary>
        /// Sets ReturnState to false and starts the asynchronous request; the schema names arrive
        /// later through OnCmdStop and StopGetSchemasList.
        /// </summary>
        private void FillDBaseItems(object sender, ComboEventArgs args)
        {
            ConnectDBBase connectDB = (ConnectDBBase)sender;
            args.ReturnState = false;
            PrepareGetSchemasList(connectDB);
            StartGetSchemasList(connectDB);
        }//FillDBaseItems

        private void FillServerItems(object sender, ComboEventArgs args)
        {
            StartGetServersList();
        }

        #endregion Initializing Methods

        #region Realise Async GetSchemaList

        private void PrepareGetSchemasList(ConnectDBBase connectmysql)
        {
        }//PrepareGetSchemasList

        /// <summary>
        /// Copies the connection control's fields into the commander and then requests the SCHEMATA
        /// list; OnCmdStop recognises the reply by SQLObject.SCHEMATA in oParams[1].
        /// </summary>
        private void StartGetSchemasList(ConnectDBBase connectmysql)
        {
            // create cmd manager
            ICNSCommander cmder = GetCurrentCommander();
            // set connection parameters
            ConnectionOptions conParams = new ConnectionOptions();
            conParams.DataSource = connectmysql.DataSource;
            conParams.Login = connectmysql.Login;
            conParams.Password = connectmysql.Password;
            conParams.Port = connectmysql.Port;
            conParams.CurrentDB = connectmysql.CurrentDB;

            cmder.SetConnectParams(conParams, true, LogicalCommandArgs.Empty);

            // issue command for getting database objects list
            cmder.GetObjectsList(true, SQLObject.SCHEMATA, LogicalCommandArgs.Empty);
        }//StartGetSchemasList

        /// <summary>
        /// OnCmdStop handles the reply in its CNSCmdGetObjectListRM branch when oParams[0] is
        /// SERVERS.
        /// </summary>
        private void StartGetServersList()
        {
            this.GetCurrentCommander().GetObjectsListRM(SQLObject.SERVERS, default(LogicalCommandArgs));
        }


        /// <summary>
        /// Adds up to two entries, the source first and then the target. Each is added only when
        /// the object tree is built, its parameters exist and its full name is not empty. Example:
        /// with both present the source is at 0 and the target at 1; with only the target present,
        /// m_SourceIdx is -1 and the target is at 0. If cbxDBList ends up empty, the connected
        /// option is disabled and the server option is forced.
        /// </summary>
        private void FillComboBox(ComboBoxEdit cmbx)
        {
           cmbx.Properties.Items.Clear();
           try
           {
                string sresult;
                if (Link.SourceServer != null && Link.State.DBObjectsTreeBuilt && !Link.SourceServer.Connection.Parameters.NotExists)
                {
                    sresult = Link.SourceServer.Connection.Parameters.GetFullDef(".");
                    if (sresult != string.Empty)
                    {
                        m_SourceIdx = 0;
                        cmbx.Properties.Items.Add(sresult);
                    }
                }
                else
                    m_SourceIdx = -1;

                if (Link.TargetServer != null && Link.State.DBObjectsTreeBuilt && !Link.TargetServer.Connection.Parameters.NotExists)
                {
                    sresult = Link.TargetServer.Connection.Parameters.GetFullDef(".");
                    if (sresult != string.Empty)
                    {
                        m_TargetIdx = m_SourceIdx == 0 ? 1 : 0;
                        cmbx.Properties.Items.Add(sresult);
                    }
                }
                else
                    m_TargetIdx = -1;

                if (cmbx.Properties.Items.Count > 0)
                   cmbx.SelectedIndex = 0;
                if (this.cbxDBList.Properties.Items.Count == 0)
                {
                    this.rbOptionConnected.Checked = false;
                    this.rbOptionConnected.Enabled = false;
                    this.rbOptionServer.Checked = true;
                }
            }
            catch (Exception exception) 
            { 
                Link.Options.DoRaiseException(this, exception);
            }
        }//FillComboBox

        #endregion Realise Async GetSchemaList

        #region Operation controls methods

        /// <summary>
        /// Does not close the dialog itself. OnCmdStart disables the inputs and OnCmdStop sets
        /// DialogResult when the snapshot command finishes. The server path builds options from the
        /// connection control, including the selected schema and the file path. The connected path
        /// passes whether the selected entry is the source. The wait cursor is restored in finally
        /// on both paths.
        /// </summary>
        private void btnMake_Click_1(object sender, System.EventArgs e)
        {
            ICNSCommander commander = this.ConnectArgs.Commander;
            commander.GetCurrentCmdManager();
            Cursor cur = Cursor.Current;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (rbOptionServer.Checked)
                {
                    try
                    {
                        ConnectionOptions conParams = new ConnectionOptions();
                        conParams.DataSource = connectDB2.DataSource;
                        conParams.Login = connectDB2.Login;
                        conParams.Password = connectDB2.Password;
                        conParams.CurrentDB = connectDB2.CurrentDB;
                        conParams.Port = connectDB2.Port;
                        conParams.CurrentSchema = connectDB2.SchemaList.Text;
                        conParams.Path = this.textEditFile1.Text;

                        commander.CreateSnapshot(conParams, LogicalCommandArgs.Empty);
                    }
                    catch
                    {
                        MessageBox.Show(Schema_UI_MakeSnapshot_ErrorMessage, Schema_UI_MakeSnapshot_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    try
                    {
                        commander.SaveSnapshot(IsSource(cbxDBList.SelectedIndex), this.textEditFile1.Text, LogicalCommandArgs.Empty);
                    }
                    catch (Exception exception)
                    {
                        Link.Options.DoRaiseException(this, exception);
                    }
                }
            }
            finally
            {
                Cursor.Current = cur;
            }
        }//btnMake_Click_1

        /// <summary>
        /// With the source at index 0, index 1 yields false and is treated as the target.
        /// </summary>
        private bool IsSource(int index)
        {
            return m_SourceIdx == index;
        }

        /// <summary>
        /// Builds the connection's full name joined with '_', with every character other than a
        /// letter or digit replaced by '_', then appends '_' and today's date as two-digit
        /// day-month-year with hyphens. The invariant culture keeps that date format independent of
        /// locale. Returns an empty string when neither option is checked.
        /// </summary>
        private string GetDefaultFile()
        {
            string currentDir = DateTime.Now.ToString("dd-MM-yy", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            ConnectionOptions options;
            if (this.rbOptionConnected.Checked)
            {
                if (this.IsSource(this.cbxDBList.SelectedIndex))
                    options = Link.SourceServer.Connection.Parameters;
                else
                    options = Link.TargetServer.Connection.Parameters;
            }
            else
                if (this.rbOptionServer.Checked)
                    options = this.connectDB2.ConnectParameters.ToStructure();
                else
                    return "";
            
            return ExcludeUnicode(options.GetFullDef("_")) + "_" + currentDir;
        }//GetDefaultFile

        /// <summary>
        /// Letters and digits of any script are kept and every other character becomes '_'; for
        /// example "a.b-c:1" becomes "a_b_c_1".
        /// </summary>
        private string ExcludeUnicode(string uniStr)
        {
            string str = string.Empty;
            char[] charArr = uniStr.ToCharArray();
            foreach (char ch in charArr)
            {
                if (Char.IsLetter(ch) || Char.IsNumber(ch))
                    str += ch.ToString();
                else
                    str += "_";
            }
            return str;
        }//ExcludeUnicode
        #endregion Operation controls methods

        #region CheckStates and radio button selection
        private void rbOptionConnected_CheckedChanged(object sender, System.EventArgs e)
        {
            this.CheckStates();
        }

        /// <summary>
        /// The connection control is enabled whenever the connected option is unchecked. OK needs a
        /// non-blank path and CorrectFilled.
        /// </summary>
        private void CheckStates()
        {
            this.cbxDBList.Enabled = this.rbOptionConnected.Checked;
            this.connectDB2.Enabled = !this.rbOptionConnected.Checked;
            this.btnOk.Enabled = (this.textEditFile1.Text.Trim().Length > 0) && this.CorrectFilled;
        }//CheckStates

        private void textEditFile1_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            CheckStates();
        }
        #endregion CheckStates and radio button selection

        #endregion Event Handler Support Specific Methods
        #region Instance Properties

        /// <summary>
        /// Public property sets flag whether database list in progress.
        /// true - in progress
        /// false - ready to work
        /// </summary>
        public bool Refreshing
        {
            set
            {
                // The schema is saved only on the transition from hidden to visible, so repeated
                // true values keep the first saved text.
                if ((value) && !this.pbConnect.Visible) this.oldSchema = this.connectDB2.SchemaList.Text;
                this.pbConnect.Visible = value;
            }
            get
            {
                return pbConnect.Visible;
            }
        }//Refreshing

        public ConnectDlgEventArgs ConnectArgs
        {
            get { return m_ConnectArgs; }
            set 
            { 
                // Only stores the reference; it does not re-wire anything already built from the
                // old value.
                if (m_ConnectArgs != value)
                    m_ConnectArgs = value;
            }
        }//ConnectArgs

        public bool CorrectFilled
        {
            // The server option always counts as filled, because the connection fields are not
            // checked here.
            get { return (this.rbOptionConnected.Checked && this.cbxDBList.Text.Trim().Length > 0) || this.rbOptionServer.Checked; }
        }

        public CNSParameters Link
        {
            // Throws if ConnectArgs has not been set.
            get { return (CNSParameters)this.ConnectArgs.InstanceEnvironment.LinkParameters; }
        }

        public Control ParentOwner
        {
            get { return m_ParentOwner; }
            set { m_ParentOwner = value; }
        }

        #endregion Instance Properties

        #region Overriden Form Methods
        /// <summary>
        /// The instance is applied before the commander is used. The handlers are subscribed before
        /// the server list is requested, so that request's CmdStop reaches this form.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.SetInstance(m_cnsminstance);

            // create cmd manager
            ICNSCommander cmder = GetCurrentCommander();

            cmder.CmdStop += new CmdStopEventHandler(OnCmdStop);
            cmder.CmdStart += new CmdStartEventHandler(OnCmdStart);

            // create cmd manager
            cmder.SetCurrentCmdManager(true);

            try
            {
                // issue command for getting the servers list
                StartGetServersList();
            }
            catch (Exception exc)
            {
                Link.Options.DoRaiseException(this, exc, ExceptionTypes.Error);
            }
        }//OnLoad

        /// <summary>
        /// Creates and starts a command manager only when the commander has none, so repeated calls
        /// reuse the same manager.
        /// </summary>
        private ICNSCommander GetCurrentCommander()
        {
            ICNSCommander commander = ConnectArgs.Commander;

            if (commander.GetCurrentCmdManager() == null)
            {
                // create cmd manager
                commander.CreateCmdManager(false);
                commander.Start();
            }
            return commander;
        }//GetCurrentCommander
        #endregion Overriden Form Methods

        #region Event Handlers
        #region OnCallbackFunctions
        private void OnCallback_Abort(object sender, EventArgsAdv e)
        {
            // Cancels whatever command the commander is currently running.
            GetCurrentCommander().CancelCurrentCommand();
        }

        /// <summary>
        /// Either snapshot command type, or a subclass of it, shows the wait panel and disables the
        /// OK, browse, connection and option controls until the command stops.
        /// </summary>
        private void OnCmdStart(Type typeCmd, CommandStartEventArgs e, params object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdCreateSnapshot) || typeCmd.IsSubclassOf(typeof(CNSCmdCreateSnapshot)))
            {
                this.pnlWait.Visible = true;
                this.btnOk.Enabled = false;
                this.connectDB2.Enabled = false;
                this.btnBrowse.Enabled = false;
                this.rbOptionConnected.Enabled = false;
                this.rbOptionServer.Enabled = false;
            }
            if (typeCmd == typeof(CNSCmdSaveSnapshot) || typeCmd.IsSubclassOf(typeof(CNSCmdSaveSnapshot)))
            {
                this.pnlWait.Visible = true;
                this.btnOk.Enabled = false;
                this.connectDB2.Enabled = false;
                this.btnBrowse.Enabled = false;
                this.rbOptionConnected.Enabled = false;
                this.rbOptionServer.Enabled = false;
            }
        }

        /// <summary>
        /// Dispatches on the command type, and every matched branch returns. For either snapshot
        /// command, an exception is reported if present, and DialogResult is then set to OK
        /// whatever the outcome, which closes the modal dialog and makes Execute return true.
        /// </summary>
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
            // check createSnapshot command
            if (typeCmd == typeof(CNSCmdCreateSnapshot) || typeCmd.IsSubclassOf(typeof(CNSCmdCreateSnapshot)))
            {
                if (e.ExecutionResult != LogicalCommandResult.Successful)
                {
                    if (e.ErrorException != null)
                        Link.Options.DoRaiseException(this, e.ErrorException);
                }
                this.DialogResult = DialogResult.OK;
                return;
            }
            if (typeCmd == typeof(CNSCmdSaveSnapshot) || typeCmd.IsSubclassOf(typeof(CNSCmdSaveSnapshot)))
            {
                if (e.ExecutionResult != LogicalCommandResult.Successful)
                {
                    if (e.ErrorException != null)
                        Link.Options.DoRaiseException(this, e.ErrorException);
                }
                this.pnlWait.Visible = false;
                this.DialogResult = DialogResult.OK;
                return;
            }
            if (typeCmd == typeof(CNSCmdGetObjectsList) || typeCmd.IsSubclassOf(typeof(CNSCmdGetObjectsList)))
            {
                // For this command oParams[1] holds the object type and oParams[2] holds the
                // ArrayList of names. On failure an empty array is still passed on, so the list is
                // cleared and Refreshing is reset.
                if ((SQLObject)oParams[1] == SQLObject.SCHEMATA)
                {
                    string[] saSchemas = new string[0];
                    if (e.ExecutionResult == LogicalCommandResult.Successful)
                    {
                        // fill combobox item list with returned databaase list
                        int i = 0;
                        ArrayList dbList = (ArrayList)oParams[2];
                        saSchemas = new string[dbList.Count];
                        foreach (string each in dbList)
                            saSchemas[i++] = each;
                    }
                    else
                        if (e.ErrorException != null)
                            Link.Options.DoRaiseException(this, e.ErrorException);

                    StopGetSchemasList(saSchemas);
                }             
                return;
            }

            if (typeCmd == typeof(CNSCmdGetObjectListRM) || typeCmd.IsSubclassOf(typeof(CNSCmdGetObjectListRM)))
            {
                // Here oParams[0] holds the object type and oParams[1] holds the list; a failed or
                // null result leaves the server list untouched.
                if ((e.ExecutionResult == LogicalCommandResult.Successful) && ((SQLObject)oParams[0] == SQLObject.SERVERS))
                {
                    ArrayList dbList = (ArrayList)oParams[1];
                    if (dbList != null)
                    {
                        string[] saServers = new string[dbList.Count];
                        for (int j = 0; j < dbList.Count; j++)
                            saServers[j] = dbList[j].ToString();
                        StopGetServersList(saServers);
                    }
                }               
return;                
            }           
        }//OnCmdStop
        #endregion OnCallbackFunctions

        /// <summary>
        /// Example: with items {A, B}, "B" selects 1, "C" selects 0, and with no items the
        /// selection becomes -1.
        /// </summary>
        private void RestoryCurrentItem(ComboBoxEdit eList, string sCurrent)
        {
            int nIndex = eList.Properties.Items.IndexOf(sCurrent);
            // restore current item or choose default one
            if (nIndex >= 0)
            {
                eList.SelectedIndex = nIndex;
            }    
            else if (eList.Properties.Items.Count > 0)
            {
                // something was changed we choose item 0
                eList.SelectedIndex = 0;
            }
            else
                eList.SelectedIndex = -1;
        }//RestoryCurrentItem
        #endregion Event Handlers

        #region GetSchemasList Support Methods
        /// <summary>
        /// InProgress is true while the schema combo box is rebuilt. Names whose trimmed start is
        /// "SYS" in any case are skipped: "System" is dropped, while "SY" (shorter than three
        /// characters) and "Sales" are kept. The saved schema is then reselected, the dropdown
        /// opens if there are items, and finally clears both busy flags.
        /// </summary>
        private void StopGetSchemasList(string[] saSchemasList)
        {
           try
           {
                connectDB2.InProgress = true;
                string sCurrItem = this.oldSchema;                

                // fill schema combobox with the returned schema list
                connectDB2.SchemaList.Properties.Items.Clear(); 

                foreach (string each in saSchemasList)
                {
                    if ((each.TrimStart().Length < 3 || each.TrimStart().Substring(0, 3).ToUpperInvariant() != "SYS"))
                        connectDB2.SchemaList.Properties.Items.Add(each);
                }

                RestoryCurrentItem(connectDB2.SchemaList, sCurrItem);

                if (connectDB2.SchemaList.Properties.Items.Count > 0 && this.connectDB2.Visible)
                    connectDB2.SchemaList.ShowPopup();
           }
           finally
           {
                connectDB2.InProgress = false;
                Refreshing = false;
           }
        }//StopGetSchemasList

        /// <summary>
        /// Adds servers only while the list is empty, so later replies do not duplicate entries.
        /// </summary>
        private void StopGetServersList(string[] saServersList)
        {
            try
            {
                this.connectDB2.InProgress = true;
                if (this.connectDB2.ServersList.Properties.Items.Count == 0)
                {
                    this.connectDB2.ServersList.Properties.Items.AddRange(saServersList);
                }
            }
            finally
            {
                this.connectDB2.InProgress = false;
            }
        }//StopGetServersList
        #endregion GetSchemasList Support Methods

        #region ISetInterface Members


        public string GUID
        {
            get
            {
                return m_sGUID;
            }
            set
            {
                m_sGUID = value;
            }
        }
        #endregion

        #region Disposing

        /// <summary>
        /// Releases the designer container before the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Disposing


  
        #region Windows Form Designer generated code
		/// <summary>
		/// This method is used by the Form Designer for initialization
		/// of the form and members.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DorleRia.General.UI.FormMakeSnapshot));
            this.panelCon1 = new System.Windows.Forms.Panel();
            this.pnlWait = new System.Windows.Forms.Panel();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.lblWait = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.textEditFile1 = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.rbOptionServer = new DevExpress.XtraEditors.CheckEdit();
            this.rbOptionConnected = new DevExpress.XtraEditors.CheckEdit();
            this.pbConnect = new System.Windows.Forms.PictureBox();
            this.cnscmder = new DorleRia.Schema.Common.Pl.CNSCommander();
            this.cbxDBList = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pnlMain.SuspendLayout();
            this.panelCon1.SuspendLayout();
            this.pnlWait.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditFile1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOptionServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOptionConnected.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDBList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.panelCon1);
            this.pnlMain.Size = new System.Drawing.Size(377, 258);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(215, 8);
            // 
            // panelCon1
            // 
            this.panelCon1.Controls.Add(this.pnlWait);
            this.panelCon1.Controls.Add(this.btnBrowse);
            this.panelCon1.Controls.Add(this.textEditFile1);
            this.panelCon1.Controls.Add(this.label2);
            this.panelCon1.Controls.Add(this.rbOptionServer);
            this.panelCon1.Controls.Add(this.rbOptionConnected);
            this.panelCon1.Controls.Add(this.pbConnect);
            this.panelCon1.Controls.Add(this.cnscmder);
            this.panelCon1.Controls.Add(this.cbxDBList);
            this.panelCon1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCon1.Location = new System.Drawing.Point(0, 0);
            this.panelCon1.Name = "panelCon1";
            this.panelCon1.Size = new System.Drawing.Size(377, 258);
            this.panelCon1.TabIndex = 70;
            // 
            // pnlWait
            // 
            this.pnlWait.BackColor = System.Drawing.Color.White;
            this.pnlWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWait.Controls.Add(this.progressPanel1);
            this.pnlWait.Controls.Add(this.lblWait);
            this.pnlWait.Controls.Add(this.pictureBox1);
            this.pnlWait.Location = new System.Drawing.Point(88, 110);
            this.pnlWait.Name = "pnlWait";
            this.pnlWait.Size = new System.Drawing.Size(200, 39);
            this.pnlWait.TabIndex = 81;
            // 
            // lblWait
            // 
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(41, 13);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(73, 13);
            this.lblWait.TabIndex = 80;
            this.lblWait.Text = "Please wait...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 79;
            this.pictureBox1.TabStop = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(295, 229);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "&Browse...";
            // 
            // textEditFile1
            // 
            this.textEditFile1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditFile1.Location = new System.Drawing.Point(11, 232);
            this.textEditFile1.Name = "textEditFile1";
            this.textEditFile1.Properties.Appearance.Options.UseBackColor = true;
            this.textEditFile1.Properties.ReadOnly = true;
            this.textEditFile1.Size = new System.Drawing.Size(279, 20);
            this.textEditFile1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 214);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(184, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Specify a &directory for the snapshot:";
            // 
            // rbOptionServer
            // 
            this.rbOptionServer.Location = new System.Drawing.Point(11, 39);
            this.rbOptionServer.Name = "rbOptionServer";
            this.rbOptionServer.Properties.Caption = "New:";
            this.rbOptionServer.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((((((DorleRia.Schema.Controls.FBCheckBox.defaultCheckBoxCheckStyle | DevExpress.XtraEditors.Controls.CheckStyles.Style1) | DevExpress.XtraEditors.Controls.CheckStyles.Style2) | DevExpress.XtraEditors.Controls.CheckStyles.Style3) | DevExpress.XtraEditors.Controls.CheckStyles.Style4) | DevExpress.XtraEditors.Controls.CheckStyles.Style5) | DevExpress.XtraEditors.Controls.CheckStyles.Style6) | DevExpress.XtraEditors.Controls.CheckStyles.Style7))));
            this.rbOptionServer.Properties.RadioGroupIndex = 2;
            this.rbOptionServer.Size = new System.Drawing.Size(46, 19);
            this.rbOptionServer.TabIndex = 79;
            this.rbOptionServer.TabStop = false;
            // 
            // rbOptionConnected
            // 
            this.rbOptionConnected.EditValue = ((object)(true));
            this.rbOptionConnected.Location = new System.Drawing.Point(11, 17);
            this.rbOptionConnected.Name = "rbOptionConnected";
            this.rbOptionConnected.Properties.Caption = "Connected Data&base";
            this.rbOptionConnected.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((((((DorleRia.Schema.Controls.FBCheckBox.defaultCheckBoxCheckStyle | DevExpress.XtraEditors.Controls.CheckStyles.Style1) | DevExpress.XtraEditors.Controls.CheckStyles.Style2) | DevExpress.XtraEditors.Controls.CheckStyles.Style3) | DevExpress.XtraEditors.Controls.CheckStyles.Style4) | DevExpress.XtraEditors.Controls.CheckStyles.Style5) | DevExpress.XtraEditors.Controls.CheckStyles.Style6) | DevExpress.XtraEditors.Controls.CheckStyles.Style7))));
            this.rbOptionConnected.Properties.RadioGroupIndex = 2;
            this.rbOptionConnected.Size = new System.Drawing.Size(143, 19);
            this.rbOptionConnected.TabIndex = 79;
            // 
            // pbConnect
            // 
            this.pbConnect.Image = ((System.Drawing.Image)(resources.GetObject("pbConnect.Image")));
            this.pbConnect.Location = new System.Drawing.Point(11, 64);
            this.pbConnect.Name = "pbConnect";
            this.pbConnect.Size = new System.Drawing.Size(32, 32);
            this.pbConnect.TabIndex = 78;
            this.pbConnect.TabStop = false;
            // 
            // cnscmder
            // 
            this.cnscmder.Location = new System.Drawing.Point(8, 200);
            this.cnscmder.Name = "cnscmder";
            this.cnscmder.Size = new System.Drawing.Size(24, 24);
            this.cnscmder.TabIndex = 77;
            this.cnscmder.TabStop = false;
            // 
            // cbxDBList
            // 
            this.cbxDBList.EditValue = "";
            this.cbxDBList.Location = new System.Drawing.Point(158, 13);
            this.cbxDBList.Name = "cbxDBList";
            this.cbxDBList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxDBList.Size = new System.Drawing.Size(212, 20);
            this.cbxDBList.TabIndex = 1;
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanel1.AppearanceCaption.Options.UseFont = true;
            this.progressPanel1.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanel1.AppearanceDescription.Options.UseFont = true;
            this.progressPanel1.Caption = "Please wait...";
            this.progressPanel1.Description = "";
            this.progressPanel1.Location = new System.Drawing.Point(-1, -1);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(200, 39);
            this.progressPanel1.TabIndex = 86;
            // 
            // FormMakeSnapshot
            // 
            this.ClientSize = new System.Drawing.Size(377, 357);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HeaderText = "Please, choose database and path to file.";
            this.MainHeaderText = "Creating new snapshot";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMakeSnapshot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create snapshot";
            this.TopBanner = ((System.Drawing.Image)(resources.GetObject("$this.TopBanner")));
            this.pnlMain.ResumeLayout(false);
            this.panelCon1.ResumeLayout(false);
            this.panelCon1.PerformLayout();
            this.pnlWait.ResumeLayout(false);
            this.pnlWait.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditFile1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOptionServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOptionConnected.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDBList.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelCon1;
        private DevExpress.XtraEditors.CheckEdit rbOptionServer;
        private DevExpress.XtraEditors.CheckEdit rbOptionConnected;
        private System.Windows.Forms.PictureBox pbConnect;
        /// <summary>
        /// Placed by the designer; this form's own commands go through ConnectArgs.Commander
        /// instead.
        /// </summary>
        private DorleRia.Schema.Common.Pl.CNSCommander cnscmder;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDBList;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEditFile1;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private System.Windows.Forms.Panel pnlWait;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
		#endregion Windows Form Designer generated code
    }//FormMakeSnapshot
}//DorleRia.General.UI
