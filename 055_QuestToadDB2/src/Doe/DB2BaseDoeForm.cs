/*
 * Base form for the DB2 object editors. It keeps a static list of open forms. It turns registered
 * qualifier controls (schema, module, table, object name) into a dotted DatabaseObject name,
 * finishes script runs with an explicit commit or rollback on DB2ZOS, and saves or loads the
 * editor's properties as XML template files. Initialize wires the template buttons and the
 * script-append button, AddQualifierControl subscribes change events, and Dispose unsubscribes
 * both. Template save and load go through GetObjectProperties and SetObjectProperties, which
 * subclasses override; the base versions do nothing. When Scriptstate is Run, Execute hands the
 * last script to a new SQL editor instead of running it.
 */
using System;
using System.Linq;

using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Common;

using System.Xml;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
using System.ComponentModel;

using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;
using DevExpress.XtraBars;


using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.CueText;
using Quest.Toad.Gui.QuickList;
using Quest.Toad.Gui.SyntaxProvider;
using Quest.Toad.Help;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using static Quest.Toad.Notification.OutputEventArgs;
using OutputCategory = Quest.Toad.Notification.OutputEventArgs.OutputCategory;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Parser;
using Quest.Toad.DB2Utility;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.Scripter;

using DorleRia.Schema.DB2.DBModel;




namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// DB2 layer between BaseDoeForm and the concrete DB2 create, alter and create-like editors. It
    /// shares template, qualifier-name and script-completion logic across them.
    /// </summary>
    public class DB2BaseDoeForm : BaseDoeForm
    {
        /// <summary>
        /// Keys of _qualifierControls. OnQualifierControlTextChanged joins the names in the order
        /// schema, module, table, object, whatever order the controls were registered in.
        /// </summary>
        public enum QualifierTypeEnum
        {
            SchemaName,
            ModuleName,
            TableName,
            ObjectName
        }

        /// <summary>
        /// Every constructed form is added here and removed only in Dispose(true), so a form that
        /// is never disposed stays listed.
        /// </summary>
        private static readonly List<DB2BaseDoeForm> currentForms = new List<DB2BaseDoeForm>();
        /// <summary>
        /// Checked against ScriptState.Run in Execute. It is set from the scripter factory option,
        /// or forced to Run by SetExecuteButtonText(string) when the script contains a drop.
        /// </summary>
        private ScriptState scriptstate;
        /// <summary>
        /// Holds the Scriptstate value that a drop script overrode. The next
        /// SetExecuteButtonText(string) call restores it and clears it back to null.
        /// </summary>
        private ScriptState? stateBeforeDrop;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One control per qualifier type. AddQualifierControl uses Dictionary.Add, so registering
        /// the same type twice throws ArgumentException.
        /// </summary>
        private readonly Dictionary<QualifierTypeEnum, Control> _qualifierControls = new Dictionary<QualifierTypeEnum, Control>();

        public DB2BaseDoeForm()
            : base()
        {
            // Registration happens before any initialization, so CurrentForms lists a form even
            // while it is still being built.
            currentForms.Add(this);
        }

        protected override void OnInitializedAndShown()
        {
            // Runs after base setup so the object-name field, if one was registered, gets the
            // keyboard focus last.
            base.OnInitializedAndShown();
            Control control;
            if (_qualifierControls.TryGetValue(QualifierTypeEnum.ObjectName, out control))
                control.Select();
        }

        protected override void Dispose(bool disposing)
        {
            // The handlers removed below are the ones Initialize and AddQualifierControl attached;
            // the removals need to stay in step with those subscriptions.
            if (disposing)
            {
                if (currentForms.Contains(this)) currentForms.Remove(this);

                if (components != null) components.Dispose();

                LoadTemplateClicked -= OnLoadTemplate;
                SaveTemplateClicked -= OnSaveTemplate;
                SaveDefaultTemplateClicked -= OnSaveDefaultTemplate;

                // The DB2 append handler was attached only when the page is a ScriptPageControl,
                // so removal uses the same test.
                if (SqlPageControl is ScriptPageControl)
                {
                    ((ScriptPageControl)SqlPageControl).ScriptAppendEditorButton.ItemClick -= DB2ScriptAppendEditorButton_ItemClick;
                }

                // Each control is unsubscribed from the same event it was subscribed to in
                // AddQualifierControl: SchemaChanged, TableChanged or TextChanged.
                foreach (Control c in _qualifierControls.Values)
                {
                    if (c is SchemaListControl)
                        (c as SchemaListControl).SchemaChanged -= OnQualifierControlTextChanged;
                    else if (c is SchemaTableControl)
                        (c as SchemaTableControl).TableChanged -= OnQualifierControlTextChanged;
                    else
                        c.TextChanged -= OnQualifierControlTextChanged;
                }
            }

            base.Dispose(disposing);

            if (disposing)
            {
                // The reflection walk runs only after the base form has disposed itself, and only
                // on explicit disposal.
                DisposeDevExpressFields(this);
            }
        }

        /// <summary>
        /// Walks the non-public instance fields that reflection reports for the runtime type of the
        /// control. It recurses into fields whose type derives from UserControl. For each GridView
        /// field it disposes every column editor and then the view. Each field is handled inside
        /// its own try block, so a failing field does not stop the rest.
        /// </summary>
        private static void DisposeDevExpressFields(Control control)
        {
            foreach (FieldInfo fieldInfo in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                try
                {
                    // IsSubclassOf excludes a field declared exactly as UserControl; only derived
                    // control types are walked.
                    if (fieldInfo.FieldType.IsSubclassOf(typeof(UserControl)))
                    {
                        UserControl subControl = fieldInfo.GetValue(control) as UserControl;
                        if (subControl == null)
                            continue;
                        DisposeDevExpressFields(subControl);
                        continue;
                    }

                    // Matches fields typed as GridView itself or any subclass of it.
                    if (fieldInfo.FieldType == typeof(DevExpress.XtraGrid.Views.Grid.GridView) 
                        || fieldInfo.FieldType.IsSubclassOf(typeof(DevExpress.XtraGrid.Views.Grid.GridView)))
                    {
                        DevExpress.XtraGrid.Views.Grid.GridView view = fieldInfo.GetValue(control) as DevExpress.XtraGrid.Views.Grid.GridView;
                        if (view == null)
                            continue;
                        foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.Columns)
                        {
                            if (column.ColumnEdit != null) column.ColumnEdit.Dispose();
                        }
                        view.Dispose();
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Returns the live static list, not a copy, so callers see forms added or removed later.
        /// </summary>
        public static List<DB2BaseDoeForm> CurrentForms
        {
            get { return currentForms; }
        }

        /// <summary>
        /// Case-insensitive mapping. "db2" or "DB2" becomes "DB2LUW"; any other type, such as
        /// "DB2ZOS", passes through unchanged. The result names the template folder and the file
        /// extension.
        /// </summary>
        private string DatabaseName
        {
            get
            {
                if (String.Compare(Connection.Type, "DB2", true) == 0)
                    return "DB2LUW";
                return Connection.Type;
            }
        }

        private string TemplateFileExtension
        {
            get
            {
                // The character class holds every invalid file-name character plus '/', escaped so
                // Regex treats them literally.
                string invalidAndSlashChars = string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars()) + "/"));
                string fileExtension = DatabaseName + "." + this.DatabaseType;
                // Example: DatabaseName "DB2LUW" and DatabaseType "A/B" give "DB2LUW.A/B", which
                // becomes "DB2LUW.AB" after the strip.
                fileExtension = Regex.Replace(fileExtension, invalidAndSlashChars, "");

                return fileExtension;
            }
        }

        /// <summary>
        /// True only while DeserializeProperties reads the file. It is reset in finally, so it is
        /// already false again when SetObjectProperties applies the loaded values.
        /// </summary>
        private bool loadingTemplate = false;
        public bool LoadingTemplate { get { return loadingTemplate; } }

        public ScriptState Scriptstate
        {
            get { return scriptstate; }
            set { scriptstate = value; }
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Help binding for the SQL page is skipped in the designer, where no help provider
            // context exists.
            if (!Toad.Util.Global.InDesignMode)
            {
                if (this.ShowSqlPage)
                {
                    helpTopicProvider.SetHelpFile(this.SqlPageControl, "Toad.chm");
                    helpTopicProvider.SetHelpTopic(this.SqlPageControl, "1010");
                }
            }

            // Template buttons appear in the designer, or when IsValidFreeware rejects the
            // connection, and then only for non-alter editors.
            if (Quest.Toad.Util.Global.InDesignMode
                || !MapValidation.IsValidFreeware(this.Connection))
            {
                if (!this.IsAlter)
                {
                    this.LoadTemplateClicked += OnLoadTemplate;
                    this.SaveTemplateClicked += OnSaveTemplate;
                    this.SaveDefaultTemplateClicked += OnSaveDefaultTemplate;
                    this.ShowLoadSaveTemplateButtons = true;
                }
            }

            this.KeepMarqueeBar = true;

            // The page's own append handler is removed before the DB2 one is added, so a click
            // runs only the DB2 version with its syncpoint handling.
            if (SqlPageControl is ScriptPageControl)
            {
                ((ScriptPageControl)SqlPageControl).ScriptAppendEditorButton.ItemClick -= ((ScriptPageControl)SqlPageControl).ScriptAppendEditorButton_ItemClick;
                ((ScriptPageControl)SqlPageControl).ScriptAppendEditorButton.ItemClick += DB2ScriptAppendEditorButton_ItemClick;
            }

            // Raised last, so subscribers see a fully initialized form.
            if (AfterInitialize != null)
                AfterInitialize(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised at the end of Initialize, after template and script-page wiring.
        /// </summary>
        public event EventHandler AfterInitialize;

        /// <summary>
        /// A type is accepted only when the base accepts it and WarnSystemObject returns false:
        /// either the object is not a system object, or the user answered Yes to the create-like
        /// prompt.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            bool ret = base.HandleType(trl);
            return ret && !WarnSystemObject(trl);
        }

        /// <summary>
        /// Without a connection the palette category cannot be used, whatever the base decides.
        /// </summary>
        protected override bool CanUseShowPaletteCategory()
        {
            return Connection != null && base.CanUseShowPaletteCategory();
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (!hevent.Handled)
            {
                // A page-specific topic wins. When no topic is set, the event stays unhandled and
                // falls to the base at the end.
                string helpTopic = helpTopicProvider.GetHelpTopic(this.ActivePage);
                string helpFile = helpTopicProvider.GetHelpFile(this.ActivePage);
                if (helpTopic != null && helpTopic.Length > 0)
                {
                    if (helpFile != null && helpFile.Length > 0)
                        HelpSystem.ShowTopic(helpTopic, helpFile, true);
                    else
                        HelpSystem.ShowTopic(helpTopic, true);

                    hevent.Handled = true;
                }
            }

            if (!hevent.Handled)
                base.OnHelpRequested(hevent);
        }


        public override bool Execute()
        {
            // Only the Run state (preview, send to editor) takes the custom path; every other
            // state executes normally through the base.
            if (scriptstate != ScriptState.Run)
                return base.Execute();

            if (null != LastScriptInfo && LastScriptInfo.ToString().Length > 0)
            {
                string newstatement = LastScriptInfo.ToString();
                // Makes this form's connection current before the new SQL document opens. The loop
                // casts each global connection to DB2ToadConnection and matches by reference.
                if (Global.CurrentConnection != Connection)
                {
                    foreach (DB2ToadConnection conn in Global.Connections)
                    {
                        if (conn == Connection)
                        {
                            Global.CurrentConnection = conn;
                            break;
                        }
                    }
                }
                Quest.Toad.Gui.SqlDocument.NewSqlDocument().ReceiveSql(newstatement);
            }
            // In Run state nothing is executed here, and false is returned whether or not a script
            // was sent.
            return false;
        }

        /// <summary>
        /// Walks the command results in order. At the first exception it reports the error, calls
        /// ScriptFailed and stops. Notifications go out when the whole run succeeded, or when a
        /// COMMIT ran before the failure. Example: [COMMIT ok, ALTER fails] sends notifications but
        /// returns false. An empty result list returns false and sends nothing.
        /// </summary>
        protected override bool HandleScriptExecution(ScriptEngine engine, ScriptInfo script, List<CommandResult> results)
        {
            bool scriptSuccess = false;
            bool commitIssued = false;
            foreach (CommandResult cr in results)
            {
                if (cr.Exception != null)
                {
                    FormExecuteExceptionHandler(cr.Exception);
                    ScriptFailed(engine);

                    scriptSuccess = false;
                    break;
                }

                // The test runs after upper-casing, so "commit work" matches. A command with
                // leading whitespace does not.
                if (cr.Command.ToUpperInvariant().StartsWith("COMMIT")) commitIssued = true;

                scriptSuccess = true;
            }

            // The two-argument overload comes from the base class, not the one-argument override
            // below.
            if (scriptSuccess) ScriptSuccessfull(engine, results);

            if (scriptSuccess || commitIssued)
            {
                foreach (NotificationInfo info in script.NotificationInfo)
                {
                    NotificationManager.DBObjectAlert(this, info.Trl, info.Activity, info.CreateStatement, info.AlterStatement, info.Data);

                    // Extra TRLs are alerted without create or alter statements, only with the
                    // activity.
                    if (info.ExtraTrlCount > 0)
                    {
                        foreach (ITrl trl in info.ExtraTrls)
                        {
                            NotificationManager.DBObjectAlert(
                                this, trl, info.Activity, null as XmlElement);
                        }
                    }
                }
            }
            return scriptSuccess;
        }

        //<summary>check preview script button state
        public void SetExecuteButtonText(DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory factory)
        {
            // The button and state follow the factory option only when AlwaysPreviewScript is on;
            // otherwise nothing changes. The page-changed refresh runs only when the text actually
            // changes.
            if (Global.Settings.AlwaysPreviewScript)
            {
                Scriptstate = (ScriptState)factory.PLSettings.GetOption(ScripterOptionInd.ScriptState);

                if (Scriptstate == ScriptState.Run)
                {
                    if (this.OKButtonText != Global.GetString("Send to Editor"))
                    {
                        this.OKButtonText = Global.GetString("Send to Editor");
                        OnActivePageChanged(this, null);
                    }
                }
                else
                {
                    if (this.OKButtonText != Global.GetString("&Execute"))
                    {
                        this.OKButtonText = Global.GetString("&Execute");
                        OnActivePageChanged(this, null);
                    }
                }
            }
        }

        // Check Script
        public void SetExecuteButtonText(string script)
        {
            // Each call first resets the button to Execute and restores any state a previous drop
            // forced. With AlwaysPreviewScript on, the script is parsed with the connection's
            // parser, and any chunk whose type name contains "Drop" forces Run and "Send to
            // Editor". Example: state Execute, drop found, so Run is set. On the next call without
            // a drop, Execute is restored.
            bool isDrop = false;
            this.OKButtonText = Global.GetString("&Execute");
            if (stateBeforeDrop.HasValue)
            {
                Scriptstate = stateBeforeDrop.Value;
                stateBeforeDrop = null;
            }

            if (Global.Settings.AlwaysPreviewScript)
            {
                DB2ToadConnection conn = (DB2ToadConnection)this.Connection;
                // Casts the connection to DB2ToadConnection, so this overload requires a DB2
                // connection.
                IParserChunk[] chunks = conn.Parser.Chunks(script).ToArray();

                foreach (IParserChunk chk in chunks)
                {
                    if (chk.ChunkType.ToString().Contains("Drop"))
                        isDrop = true;
                }

                if (isDrop)
                {
                    if (this.OKButtonText != Global.GetString("Send to Editor"))
                    {
                        // Saves the state being overridden so the start of the next call can
                        // restore it.
                        stateBeforeDrop = Scriptstate;
                        Scriptstate = ScriptState.Run;
                        this.OKButtonText = Global.GetString("Send to Editor");
                    }
                }
            }
            else
            {
                if (this.OKButtonText != Global.GetString("&Execute"))
                {
                    this.OKButtonText = Global.GetString("&Execute");
                }
            }

            // Always refreshes the page buttons so the new text and state show.
            OnActivePageChanged(this, null);
        }



        protected void OnLoadTemplate(object sender, EventArgs args)
        {
            LoadTemplate();
        }

        protected void OnSaveTemplate(object sender, EventArgs args)
        {
            SaveTemplate();
        }

        protected void OnSaveDefaultTemplate(object sender, EventArgs args)
        {
            SaveDefaultTemplate();
        }

        protected virtual void LoadTemplate()
        {
            string fileName = GetTemplateFileName();
            // An empty name means the dialog was cancelled or failed; nothing is loaded then.
            if (!string.IsNullOrEmpty(fileName))
                DeserializeProperties(fileName);
        }

        protected virtual void SaveTemplate()
        {
            string fileName = SetTemplateFileName();
            // An empty name from a cancelled save dialog leaves the disk untouched.
            if (!string.IsNullOrEmpty(fileName))
                SerializeProperties(fileName);
        }

        /// <summary>
        /// Gives "Default.&lt;ext&gt;" inside the templates folder. If folder creation failed, the
        /// folder is empty and Path.Combine returns the bare file name.
        /// </summary>
        protected virtual string DefaultTemplateFileName()
        {
            string templatesDirectory = CheckTemplatesFolder();
            string fileName = "Default." + this.TemplateFileExtension;
            fileName = Path.Combine(templatesDirectory, fileName);

            return fileName;
        }

        /// <summary>
        /// Example: database "SAMPLE" with extension "DB2LUW.Table" gives
        /// "Default(SAMPLE).DB2LUW.Table" in the templates folder. Without a connection it returns
        /// an empty string.
        /// </summary>
        protected virtual string DefaultTemplateFileNameForDatabase()
        {
            string fileName = string.Empty;
            if (this.Connection != null)
            {
                string database = this.Connection.ConnectOptions.Database;
                string templatesDirectory = CheckTemplatesFolder();
                fileName = "Default(" + database + ")." + this.TemplateFileExtension;
                fileName = Path.Combine(templatesDirectory, fileName);
            }

            return fileName;
        }

        /// <summary>
        /// Example: user "ADMIN" on "SAMPLE" gives "Default(ADMIN@SAMPLE).DB2LUW.Table". Without a
        /// connection it returns an empty string.
        /// </summary>
        protected virtual string DefaultTemplateFileNameForConnection()
        {
            string fileName = string.Empty;
            if (this.Connection != null)
            {
                string connection = this.Connection.ConnectOptions.UserName + "@" + this.Connection.ConnectOptions.Database;
                string templatesDirectory = CheckTemplatesFolder();
                fileName = "Default(" + connection + ")." + this.TemplateFileExtension;
                fileName = Path.Combine(templatesDirectory, fileName);
            }

            return fileName;
        }

        protected virtual void SaveDefaultTemplate()
        {
            string message = Global.GetString("Do you want to save current editor values as default template?");
            string fileName = string.Empty;
            // The setting picks both the file and the prompt wording; an unknown option falls back
            // to the per-object-type file.
            switch (DB2Settings.Instance.DefaultTemplateOption)
            {
                case DefaultTemplateOptions.ObjectType:
                    fileName = DefaultTemplateFileName();
                    break;
                case DefaultTemplateOptions.Database:
                    message = Global.GetString("Do you want to save current editor values as default template for current database?");
                    fileName = DefaultTemplateFileNameForDatabase();
                    break;
                case DefaultTemplateOptions.Connection:
                    message = Global.GetString("Do you want to save current editor values as default template for current connection?");
                    fileName = DefaultTemplateFileNameForConnection();
                    break;
                default:
                    fileName = DefaultTemplateFileName();
                    break;
            }
            DialogResult answer = ConfirmationForm.Show(Confirmations.Information, ConfirmationButtons.YesNo, SystemIcons.Question, Global.GetString("Default template"), message);

            // The name was worked out before asking, but nothing is written unless the user
            // answers Yes.
            if (answer != DialogResult.Yes) return;

            if (!string.IsNullOrEmpty(fileName))
            {
                // Overwriting an existing default needs a second confirmation, which shows the
                // full path.
                if (File.Exists(fileName))
                {
                    message = Global.GetString("Default template '{0}' already exists.\nDo you want to replace it?");
                    answer = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Warning, Global.GetString("Template already exists"), string.Format(message, fileName), fileName);
                    if (answer != DialogResult.Yes) return;
                }

                SerializeProperties(fileName);
                message = Global.GetString("Default {0} template saved: {1}");
                NotificationManager.SendOutput(this, new OutputCategory(Global.GetString("Statusbar")), string.Format(message, this.DatabaseType, fileName));
            }
        }

        /// <summary>
        /// Runs only when default templates are enabled. Unlike SaveDefaultTemplate, there is no
        /// default case here, so an unknown option leaves the name empty and nothing loads. A
        /// missing file is skipped silently.
        /// </summary>
        protected virtual void LoadDefaultTemplate()
        {
            if (DB2Settings.Instance.UseDefaultTemplates)
            {
                string fileName = string.Empty;
                switch (DB2Settings.Instance.DefaultTemplateOption)
                {
                    case DefaultTemplateOptions.ObjectType:
                        fileName = DefaultTemplateFileName();
                        break;
                    case DefaultTemplateOptions.Database:
                        fileName = DefaultTemplateFileNameForDatabase();
                        break;
                    case DefaultTemplateOptions.Connection:
                        fileName = DefaultTemplateFileNameForConnection();
                        break;
                }
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    DeserializeProperties(fileName);
                    string message = Global.GetString("Default {0} template loaded: {1}");
                    NotificationManager.SendOutput(this, new OutputCategory(Global.GetString("Statusbar")), string.Format(message, this.DatabaseType, fileName));
                }
            }
        }

        protected string CheckTemplatesFolder()
        {
            // Only invalid path characters and '/' are stripped, so backslash separators survive.
            // Example: base "Templates" gives "Templates\DB2LUW\Table".
            string invalidPathChars = string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidPathChars()) + "/"));
            string templateFolder = Path.Combine(DB2Settings.Instance.DefaultTemplatesFolder, this.DatabaseName);
            templateFolder = Path.Combine(templateFolder, this.DatabaseType);
            templateFolder = Regex.Replace(templateFolder, invalidPathChars, "");

            try
            {
                // Creates the folder on demand, so the dialogs and default templates always point
                // at an existing folder, unless creation fails.
                if (!Directory.Exists(templateFolder))
                {
                    Directory.CreateDirectory(templateFolder);
                }
            }
            catch (Exception e)
            {
                // On failure the error is reported and an empty folder is returned; callers then
                // work with bare file names.
                templateFolder = string.Empty;
                NotificationManager.Exception(this, e);
            }

            return templateFolder;
        }

        protected override ScriptEngine CreateScriptEngine()
        {
            ScriptEngine engine;
            // Background editors get a separate background connection; others share the foreground
            // one.
            if (AllowBackgroundExecute)
            {
                engine = new ScriptEngine(Connection, Connection.Db(ConnectionType.Background));
            }
            else
            {
                engine = new ScriptEngine(Connection, Connection.Db(ConnectionType.Foreground));
            }
            // Auto-commit is off, so changes are finalized only by an explicit commit, such as the
            // DB2ZOS path in ScriptSuccessfull.
            engine.AutoCommit = AutoCommitEnum.Off;
            return engine;
        }

        protected override void ScriptSuccessfull(ScriptEngine engine)
        {
            // Only foreground runs on DB2ZOS are committed and released here; background runs and
            // other platforms use the base handling.
            if (!AllowBackgroundExecute
                && Connection.Type == "DB2ZOS")
            {
                try
                {
                    // If the commit throws, the finally block still resets the schema and SQLID
                    // and releases the connection before the exception propagates.
                    Connection.CommitConnection(engine.DbConnection);
                }
                finally
                {
                    ((DB2ToadConnection)Connection).ResetSchema(engine.DbConnection);
                    ((DB2ToadConnection)Connection).ResetSQLID(engine.DbConnection);
                    Connection.Release(engine.DbConnection);
                }
            }
            else
            {
                base.ScriptSuccessfull(engine);
            }
        }

        protected override void ScriptFailed(ScriptEngine engine)
        {
            // Unlike the success path, this applies to DB2ZOS in both background and foreground
            // modes.
            if (Connection.Type == "DB2ZOS")
            {
                try
                {
                    Connection.RollbackConnection(engine.DbConnection);
                }
                finally
                {
                    // Resetting schema and SQLID is skipped on a closed or broken connection, but
                    // the connection is released in every case.
                    if (engine.DbConnection.State != System.Data.ConnectionState.Closed
                        && engine.DbConnection.State != System.Data.ConnectionState.Broken)
                    {
                        ((DB2ToadConnection)Connection).ResetSchema(engine.DbConnection);
                        ((DB2ToadConnection)Connection).ResetSQLID(engine.DbConnection);
                    }

                    Connection.Release(engine.DbConnection);
                }
            }
            else
            {
                base.ScriptFailed(engine);
            }
        }

        /// <summary>
        /// Opens a file dialog filtered to this editor's extension in the templates folder. It
        /// returns the chosen path, or an empty string on cancel or on an error, which is reported.
        /// </summary>
        protected virtual string GetTemplateFileName()
        {
            string dataFile = string.Empty;
            OpenFileDialog dlgOpen = new OpenFileDialog();
            try
            {
                string folder = CheckTemplatesFolder();
                dlgOpen.DefaultExt = TemplateFileExtension;
                dlgOpen.InitialDirectory = folder;
                // Example filter for "DB2LUW" and "Table": "DB2LUW Table Templates
                // (*.DB2LUW.Table)|*.DB2LUW.Table".
                dlgOpen.Filter = string.Format("{0} Templates (*.{1})|*.{1}", DatabaseName + " " + this.DatabaseType, TemplateFileExtension);

                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    dataFile = dlgOpen.FileName;
            }
            catch (Exception x)
            {
                NotificationManager.Exception(this, x);
            }

            return dataFile;
        }

        /// <summary>
        /// Save-dialog twin of GetTemplateFileName, with the same filter and folder. It returns an
        /// empty string on cancel or error.
        /// </summary>
        protected virtual string SetTemplateFileName()
        {
            string dataFile = string.Empty;
            SaveFileDialog dlgSave = new SaveFileDialog();
            try
            {
                string folder = CheckTemplatesFolder();
                dlgSave.DefaultExt = TemplateFileExtension;
                dlgSave.InitialDirectory = folder;
                dlgSave.Filter = string.Format("{0} Templates (*.{1})|*.{1}", DatabaseName + " " + this.DatabaseType, TemplateFileExtension);

                if (dlgSave.ShowDialog() == DialogResult.OK)
                    dataFile = dlgSave.FileName;
            }
            catch (Exception x)
            {
                NotificationManager.Exception(this, x);
            }
            return dataFile;
        }


        /// <summary>
        /// Writes the object from GetObjectProperties to the file. CNSNode objects use
        /// DataContractSerializer and all others use XmlSerializer, keyed on the runtime type. A
        /// null object returns before any file is created.
        /// </summary>
        protected virtual void SerializeProperties(string fileName)
        {
            object properties = GetObjectProperties();
            if (properties == null) return;

            Type type = properties.GetType();

            Stream xmlFile = null;

            try
            {
                // FileMode.Create truncates an existing file, so a template is replaced, not
                // appended to.
                xmlFile = new FileStream(fileName, FileMode.Create);

                if (properties is CNSNode)
                {
                    DataContractSerializer ser = new DataContractSerializer(type);
                    ser.WriteObject(xmlFile, properties);
                }
                else
                {
                    XmlSerializer ser = new XmlSerializer(type);
                    ser.Serialize(xmlFile, properties);
                }
            }
            catch (Exception exc)
            {
                // Any serialization or I/O error surfaces as an InformationException; the stream
                // is still closed in finally.
                throw new InformationException(Confirmations.Information, SystemIcons.Error, Global.GetString("Error writing template file.", exc));
            }
            finally
            {
                if (xmlFile != null)
                    xmlFile.Close();
            }
        }

        /// <summary>
        /// The current properties object serves only to choose the serializer and type. The object
        /// read from the file replaces it and goes to SetObjectProperties. A file written for a
        /// different type fails the read and raises an InformationException.
        /// </summary>
        protected virtual void DeserializeProperties(string fileName)
        {
            object properties = GetObjectProperties();
            if (properties == null) return;

            Type type = properties.GetType();

            Stream xmlFile = null;

            try
            {
                loadingTemplate = true;
                xmlFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                if (properties is CNSNode)
                {
                    DataContractSerializer ser = new DataContractSerializer(type);
                    properties = ser.ReadObject(xmlFile);
                }
                else
                {
                    XmlSerializer ser = new XmlSerializer(type);
                    properties = ser.Deserialize(xmlFile);
                }
            }
            catch (Exception exc)
            {
                throw new InformationException(Confirmations.Information, SystemIcons.Error, Global.GetString("Error reading template file.", exc));
            }
            finally
            {
                loadingTemplate = false;

                if (xmlFile != null)
                    xmlFile.Close();
            }

            // Applying the values is a separate step, so read errors and apply errors give
            // different messages.
            try
            {
                SetObjectProperties(properties);
            }
            catch (Exception err)
            {
                throw new InformationException(Confirmations.Information, SystemIcons.Error, Global.GetString("Error loading properties from template.", err));
            }
        }

        /// <summary>
        /// The base returns null, so template save and load do nothing until a subclass overrides
        /// this.
        /// </summary>
        protected virtual object GetObjectProperties()
        { return null; }

        protected virtual void SetObjectProperties(object properties)
        { }

        /// <summary>
        /// Returns true when the caller should stop. A non-system object returns false. A system
        /// object in alter mode shows an OK message, and OK returns true. In create-like mode the
        /// prompt is Yes/No: Yes returns false so the caller proceeds, and No returns true.
        /// </summary>
        public bool WarnSystemObject(ITrl trl)
        {
            if (trl.SystemObject())
            {
                string message = String.Format(Global.GetString("Unable to alter system object: {0}."), trl.Description) + Environment.NewLine;
                ConfirmationButtons buttons = ConfirmationButtons.OK;

                if (IsCreateLike)
                {
                    message = String.Format(Global.GetString("You are performing Create like operation on system {0}. Some object fields cannot be extracted from all system objects. Would you like to proceed?"), trl.Description) + Environment.NewLine;
                    buttons = ConfirmationButtons.YesNo;
                }

                DialogResult result = ConfirmationForm.Show(Confirmations.Information, buttons, DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle, message);
                return result == DialogResult.OK || result == DialogResult.No;
            }
            return false;
        }

        /// <summary>
        /// The QuoteIdentifiers setting is read on every call, so a change applies at once.
        /// </summary>
        public static string NameToUI(string name)
        {
            bool quote = (bool)ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            return CNSTextHelper.NameToUI(name, quote);
        }

        public static string NameToModel(string text)
        {
            bool quote = (bool)ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            return CNSTextHelper.NameToModel(text, quote);
        }

        /// <summary>
        /// Trailing spaces are trimmed when the name is longer than one character. An empty result
        /// becomes one space. The name is quoted, with embedded quotes doubled, when
        /// QuoteIdentifiers is on or the name is not an upper-case identifier. Examples with the
        /// setting off: EMP stays EMP; Emp becomes "Emp"; "A B " becomes "A B"; "" becomes " " in
        /// quotes.
        /// </summary>
        public static string Quote(string name)
        {
            bool quote = (bool)ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            int len = name.Length;
            if (len > 1 && name[len - 1] == ' ') name = name.TrimEnd(' ');
            if (name == "") name = " ";
            if (quote || !Regex.IsMatch(name, "^[A-Z][A-Z0-9_]*$"))
                return "\"" + name.Replace("\"", "\"\"") + "\"";
            else
                return name;
        }

        private void DB2ScriptAppendEditorButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ScriptPageControl scriptPageControl = (ScriptPageControl)SqlPageControl;
            string script = scriptPageControl.Script;
            if (!string.IsNullOrEmpty(script))
            {
                IConnection connection = Connection;
                EditorForm returnForm = Global.MainForm.ActiveDocument as EditorForm;
                // The active editor is reused only if it is an EditorForm on this connection and
                // not a database script; otherwise the user picks an editor.
                if (returnForm == null || returnForm.Connection != connection || returnForm.DatabaseScript)
                {
                    returnForm = SelectEditorForm.SelectEditor(connection, true);
                }
                // A null result, such as a cancelled selection, leaves every editor unchanged.
                if (returnForm != null)
                {
                    Global.MainForm.ActiveDocument = returnForm;
                    returnForm.Editor.Document.AppendText(script);

                    // The whole editor text is rewritten with syncpoints, not just the appended
                    // part, using the z/OS or LUW dialect that matches Connection.Type.
                    if (DB2Settings.Instance.GenerateSyncpoints)
                    {
                        Quest.QP5.Language language;
                        if (Connection.Type == "DB2ZOS") language = Quest.QP5.Language.sqlDB2ZOS;
                        else language = Quest.QP5.Language.sqlDB2UDB;

                        returnForm.Editor.Document.Text = SyncpointGenerator.RewriteScript(returnForm.Editor.Document.Text, language, Connection.StatementTerminator);
                    }
                }
            }
        }

        /// <summary>
        /// Registers a qualifier control; a second control for the same type makes Dictionary.Add
        /// throw. Controls are editable only in create or create-like mode. Each control's change
        /// event is hooked to rebuild DatabaseObject, and Dispose removes the same hooks.
        /// </summary>
        public void AddQualifierControl(QualifierTypeEnum qualifierType, Control control)
        {
            _qualifierControls.Add(qualifierType, control);

            control.Enabled = IsCreate || IsCreateLike;
                
            if (qualifierType == QualifierTypeEnum.ObjectName)
            {
                if (IsCreate || IsCreateLike)
                {
                    // In create modes the object-name field starts empty so the user must type a
                    // new name.
                    control.Text = string.Empty;
                }
            }

            if (control is SchemaListControl)
            {
                (control as SchemaListControl).SchemaChanged += new System.EventHandler(OnQualifierControlTextChanged);
                (control as SchemaListControl).Connection = Connection;

                // Only a plain create pre-fills the schema with the connection's DOE default;
                // create-like keeps the copied schema. This cast assumes a DB2ToadConnection.
                if ((qualifierType == QualifierTypeEnum.SchemaName) && (IsCreate && !IsCreateLike))
                {
                    (control as SchemaListControl).SchemaName = (Connection as DB2ToadConnection).DefaultSchemaForDOE;
                }
            }
            else if (control is SchemaTableControl)
            {
                (control as SchemaTableControl).TableChanged += new System.EventHandler(OnQualifierControlTextChanged);
                (control as SchemaTableControl).Connection = Connection;
            }
            else
            {
                control.TextChanged += new System.EventHandler(OnQualifierControlTextChanged);
            }
        }

        /// <summary>
        /// DatabaseObject is cleared first, so each early return leaves it empty. Otherwise it
        /// becomes schema.module.table.object, each part converted with NameToModel and missing
        /// parts skipped. Example: schema "HR" and object "EMP" give "HR.EMP". The TableName
        /// control is read as a SchemaTableControl.
        /// </summary>
        protected void OnQualifierControlTextChanged(object sender, System.EventArgs e)
        {
            this.DatabaseObject = string.Empty;

            StringBuilder objectName = new StringBuilder();

            string schemaName = null;
            if (_qualifierControls.ContainsKey(QualifierTypeEnum.SchemaName))
            {
                Control control = _qualifierControls[QualifierTypeEnum.SchemaName];
                if (control is SchemaListControl)
                    schemaName = (control as SchemaListControl).SchemaName;
                else if (control is SchemaTableControl)
                    schemaName = (control as SchemaTableControl).SchemaName;
                else
                    schemaName = control.Text;
            }

            string moduleName = _qualifierControls.ContainsKey(QualifierTypeEnum.ModuleName) ? _qualifierControls[QualifierTypeEnum.ModuleName].Text : null;
            string tableName = _qualifierControls.ContainsKey(QualifierTypeEnum.TableName) ? (_qualifierControls[QualifierTypeEnum.TableName] as SchemaTableControl).ObjectName : null;
            string simpleName = _qualifierControls.ContainsKey(QualifierTypeEnum.ObjectName) ? _qualifierControls[QualifierTypeEnum.ObjectName].Text : null;

            if (!String.IsNullOrEmpty(schemaName))
            {
                // A registered table control with an empty name blocks the result while a schema
                // is set. With no table control, tableName is null and does not block.
                if (tableName == string.Empty)
                    return;
                objectName.Append(NameToModel(schemaName.Trim()) + ".");
            }
            if (!String.IsNullOrEmpty(moduleName))
            {
                objectName.Append(NameToModel(moduleName.Trim()) + ".");
            }
            if (!String.IsNullOrEmpty(tableName))
            {
                objectName.Append(NameToModel(tableName.Trim()) + ".");
            }
            if (!String.IsNullOrEmpty(simpleName))
            {
                objectName.Append(NameToModel(simpleName.Trim()));
            }
            else
            {
                // Without an object name no partial qualifier is published.
                return;
            }

            this.DatabaseObject = objectName.ToString();
        }

        protected internal static bool IsNullOrWhiteSpace(string value)
        {
            return String.IsNullOrWhiteSpace(value);
        }

        protected string GetDefaultSchema()
        {
            // A non-DB2 connection falls back to the upper-cased login name.
            DB2ToadConnection conn = this.Connection as DB2ToadConnection;
            if (conn == null)
            {
                return this.Connection.ConnectOptions.UserName.ToUpper();
            }
            else
            {
                return conn.DefaultSchemaForDOE;
            }
        }

        /// <summary>
        /// Idle handler for menu items. The item is enabled when the invocation point returns TRLs
        /// and none of them is a system ObjectTrl. Other TRL kinds are ignored, so an empty array
        /// leaves the item enabled. Enabled is assigned only when it changes.
        /// </summary>
        public static void NonSystemObjectsIdle(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);
            ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
            bool isEnabled = true;

            if (trls == null)
            {
                isEnabled = false;
            }
            else
            {
                ObjectTrl objTrl;
                foreach (ITrl trl in trls)
                {
                    objTrl = trl as ObjectTrl;
                    if (objTrl != null && objTrl.SystemObject)
                    {
                        isEnabled = false;
                        break;
                    }
                }
            }

            if (item.Enabled != isEnabled) item.Enabled = isEnabled;
        }

        /// <summary>
        /// Designer layout for the form, with font-based scaling and help topic "1007" for the
        /// whole form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2BaseDoeForm));
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // DB2BaseDoeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, "1007");
            this.Name = "DB2BaseDoeForm";
            toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
