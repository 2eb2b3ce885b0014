/*
 * Provides a base for DB2 object editor forms that hands script generation and template loading
 * and saving to a controller, which InitController creates once. Initialize refuses to run without
 * that controller. The static CreateLike and Alter entry points start one DB2DoeFormLoader per TRL
 * they receive. In alter mode for a table, showing the form adds an Impacted Objects page.
 * Selecting that page either shows the errors from HasErrors or starts a background thread that
 * generates the script, reads the scripter's pair collection and fills the impacted tree on the UI
 * thread, with the page list locked and a waiting panel shown meanwhile.
 */
using DevExpress.XtraBars;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.ToadDB2Provider;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.Objects;
using Quest.Toad.Doe;
using Quest.Toad.Gui;
using static Quest.Toad.Notification.OutputEventArgs;
using OutputCategory = Quest.Toad.Notification.OutputEventArgs.OutputCategory;
using Quest.Toad.Trl;
using Quest.Toad.TrlTypes;
using Quest.Toad.Util;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Quest.Toad.Notification;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.Gui.Confirmations;
using System.Collections.Generic;
using Quest.Toad.DB2.ImpactedControl;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.CommonControls;

namespace Quest.Toad.DB2.Doe
{
    public class DB2DoeFormWithControllerSupport : DB2BaseDoeForm
    {
        /// <summary>
        /// CreateLike passes this as the loader's last argument; both Alter overloads pass null in
        /// that position instead.
        /// </summary>
        private static readonly string _createLikeModeString = "StartDOEInCreateLikeMode";

        /// <summary>
        /// Stays null until InitController runs, and InitController refuses a second assignment.
        /// Initialize throws while it is null, and Controller-based members such as TrlType
        /// dereference it directly.
        /// </summary>
        private IDB2DoeFormController controller;

        private DoePageControl m_impactedPageControl;
        private ImpactedTabControl m_impactedTabControl;
        private WaitingControl m_WaitingControl;

        /// <summary>
        /// Each activation of the impacted page replaces this reference with a new thread. OnClosed
        /// only sees the most recent one.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// Every impacted-objects worker takes this lock for its whole run. A second activation
        /// therefore waits for the previous run to finish instead of using the controller and
        /// scripter at the same time.
        /// </summary>
        private readonly Object locking = new Object();

        /// <summary>
        /// The worker thread uses this and the delegate below with Control.Invoke, so
        /// SetPanelEnabled and InitializeWaitingPanel run on the UI thread.
        /// </summary>
        private delegate void DelegateLockPanel(bool isSet);
        private DelegateLockPanel InitLockPanel;

        private delegate void DelegateEnableProgress(bool value);
        private DelegateEnableProgress EnableProgressProcess;

        public DB2DoeFormWithControllerSupport()
            : base()
        {
            // The impacted page is added on Shown rather than in the constructor, after the base
            // form has set its create, alter or create-like mode.
            this.Shown += DB2DoeFormWithControllerSupport_Shown;
        }

        /// <summary>
        /// Takes the TRLs from the invocation point of the clicked bar item and constructs one
        /// loader per TRL. An empty array opens nothing.
        /// </summary>
        public static void CreateLike(object sender, ItemClickEventArgs e)
        {
            UIActionEntry aEntry = UIActionEntry.GetUIActionEntry(e.Item);
            ITrl[] trls = aEntry.UIInvocationPoint.GetDataTrls();
            foreach (ITrl trl in trls)
            {
                new DB2DoeFormLoader(sender, trl, aEntry, _createLikeModeString);
            }
        }

        public static void Alter(object sender, ItemClickEventArgs e)
        {
            UIActionEntry uiEntry = UIActionEntry.GetUIActionEntry(e.Item);
            ITrl[] trls = uiEntry.UIInvocationPoint.GetDataTrls();
            foreach (ITrl trl in trls)
            {
                new DB2DoeFormLoader(sender, trl, uiEntry, null);
            }
        }

        /// <summary>
        /// Overload for callers that have no bar item: it passes neither a UI entry nor a mode tag.
        /// </summary>
        public static void Alter(object sender, ITrl[] trls)
        {
            foreach (ITrl trl in trls)
            {
                new DB2DoeFormLoader(sender, trl, null, null);
            }
        }

        /// <summary>
        /// Follows ActiveControl down through nested ContainerControls and returns the innermost
        /// control. A non-container argument comes back unchanged. A container whose ActiveControl
        /// is null ends the walk with null.
        /// </summary>
        public Control FindFocusedControl(Control control)
        {
            var container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        /// <summary>
        /// With a UI entry, the entry and the mode tag are forwarded. Without one, the TRL-only
        /// overload is used and customModeTag is dropped.
        /// </summary>
        public static void OpenFormAfterNodeLoaded(object sender, UIActionEntry uiEntry, ITrl[] trls, object customModeTag)
        {
            if (uiEntry != null) {
                BaseDoeForm.Alter(sender, uiEntry, trls, customModeTag);
            } else {

                BaseDoeForm.Alter(sender, trls);
            }
        }

        protected IDB2DoeFormController Controller
        {
            get { return controller; }
        }

        /// <summary>
        /// Meant to be called once from a derived form's constructor, before Initialize runs. A
        /// second call throws. The controller receives this form together with the TRL type and SQL
        /// object type.
        /// </summary>
        protected void InitController(Type trlType, SQLObject objectType)
        {
            if (this.controller != null)
            {
                throw new InvalidOperationException("Attempt to initialize already initialized controller!");
            }
            this.controller = new DB2DoeFormController(this, trlType, objectType);
        }

        // Expose certain properties to the parent controller

        protected internal bool IsCreate
        {
            get { return base.IsCreate; }
            set { base.IsCreate = value; }
        }

        protected internal bool IsCreateLike
        {
            get { return base.IsCreateLike; }
        }

        protected internal bool IsAlter
        {
            get { return base.IsAlter; }
        }

        protected internal ITrl Trl
        {
            get { return base.Trl; }
            // The setter is narrower than the getter, so only this class and derived forms can
            // replace the TRL.
            protected set { base.Trl = value; }
        }

        // Default Template

        public bool LoadingTemplate
        {
            // Returns false when no controller exists yet, so this can be queried before
            // InitController without dereferencing null.
            get
            {
                if (this.Controller == null)
                    return false;
                else
                    return this.Controller.LoadingTemplate;
            }
        }

        protected virtual string GenerateScript()
        {
            return this.Controller.GenerateScript();
        }

        protected virtual string GenerateScript(List<DoeScripterParam> pParamList)
        {
            return this.Controller.GenerateScript(pParamList);
        }

        // The child controller can have some other means for binding the selected CNS object.

        internal virtual void MapOriginalCnsObjectToControls()
        {
            // Derived forms must override this and the method below; the base implementations only
            // throw.
            throw new NotImplementedException();
        }

        internal virtual void MapControlsToTargetCnsObject()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing unless default templates are enabled. The option chooses one of three file
        /// names; any other option leaves the name empty, and nothing is loaded. A missing file is
        /// also skipped without a message. The status text is formatted with DatabaseType and the
        /// path, for example "Default Table template is loaded: &lt;path&gt;".
        /// </summary>
        public void LoadDefaultTemplate()
        {
            if (DB2Settings.Instance.UseDefaultTemplates)
            {
                string fileName = string.Empty;

                switch (DB2Settings.Instance.DefaultTemplateOption)
                {
                    case DefaultTemplateOptions.ObjectType:
                        fileName = this.DefaultTemplateFileName();
                        break;
                    case DefaultTemplateOptions.Database:
                        fileName = this.DefaultTemplateFileNameForDatabase();
                        break;
                    case DefaultTemplateOptions.Connection:
                        fileName = this.DefaultTemplateFileNameForConnection();
                        break;
                }

                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    string statusMessage;
                    // The default load passes true here, while the user-driven LoadTemplate below
                    // passes false.
                    if (this.Controller.LoadTemplate(fileName, true))
                    {
                        statusMessage = Global.GetString("Default {0} template is loaded: {1}");
                    }
                    else
                    {
                        statusMessage = Global.GetString("Default {0} template is not loaded: {1}");
                    }
                    // Output statement
                    NotificationManager.SendOutput(this, new OutputCategory(Global.GetString("Statusbar")), string.Format(statusMessage, this.DatabaseType, fileName));
                }
            }
        }

        /// <summary>
        /// Unlike LoadDefaultTemplate, this neither checks UseDefaultTemplates nor leaves an
        /// unknown option unnamed: the default branch falls back to the object-type file name. The
        /// user must confirm saving and, if the file exists, confirm replacing it. Only then does
        /// the controller write the file and a status line follow.
        /// </summary>
        protected override void SaveDefaultTemplate()
        {
            string message = Global.GetString("Do you want to save current editor values as default template?");
            string fileName = string.Empty;

            switch (DB2Settings.Instance.DefaultTemplateOption)
            {
                case DefaultTemplateOptions.ObjectType:
                    fileName = this.DefaultTemplateFileName();
                    break;
                case DefaultTemplateOptions.Database:
                    message = Global.GetString("Do you want to save current editor values as default template for current database?");
                    fileName = this.DefaultTemplateFileNameForDatabase();
                    break;
                case DefaultTemplateOptions.Connection:
                    message = Global.GetString("Do you want to save current editor values as default template for current connection?");
                    fileName = this.DefaultTemplateFileNameForConnection();
                    break;
                default:
                    fileName = this.DefaultTemplateFileName();
                    break;
            }
            DialogResult result = ConfirmationForm.Show(Confirmations.YesNo, ConfirmationButtons.YesNo, SystemIcons.Question, Global.GetString("Default template"), message);
            if (result != DialogResult.Yes)
                return;

            // An empty name skips the save silently, even after the user answered Yes.
            if (!string.IsNullOrEmpty(fileName))
            {
                if (File.Exists(fileName))
                {
                    message = Global.GetString("Default template '{0}' already exists.\nDo you want to replace it?");
                    result = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Warning, Global.GetString("Template already exists"), string.Format(message, fileName), fileName);
                    if (result != DialogResult.Yes)
                        return;
                }
                this.Controller.SaveTemplate(fileName);
                message = Global.GetString("Default {0} template saved: {1}");
                NotificationManager.SendOutput(this, new OutputCategory(Global.GetString("Statusbar")), string.Format(message, this.DatabaseType, fileName));
            }
        }

        protected override void LoadTemplate()
        {
            // An empty or null name from GetTemplateFileName skips loading.
            string fileName = this.GetTemplateFileName();
            if (!string.IsNullOrEmpty(fileName))
            {
                this.Controller.LoadTemplate(fileName, false);
            }
        }

        protected override void SaveTemplate()
        {
            // The save is skipped when SetTemplateFileName yields no name.
            string fileName = this.SetTemplateFileName();
            if (!string.IsNullOrEmpty(fileName))
            {
                this.Controller.SaveTemplate(fileName);
            }
        }

        protected override Type TrlType
        {
            // Read from the controller, so this throws if accessed before InitController.
            get { return Controller.TrlType; }
        }

        protected override bool HandleType(ITrl trl)
        {
            // Compares exact runtime types, so a TRL whose class derives from TrlType is not
            // handled. The TRL must also share this form's connection.
            return ( trl != null && trl.GetType() == TrlType && trl.Connection == this.Connection );
        }

        internal bool HandlesCurrentTrl()
        {
            return this.HandleType(this.Trl);
        }

        // Initialize only if the controller is set

        protected override void Initialize()
        {
            // Design mode returns before the controller check, so the designer can open a form
            // that has no controller.
            if (Global.InDesignMode) return;
            if (this.Controller == null)
            {
                throw new InvalidOperationException("Controller is not initialized! Use \"InitController(...)\" method in the DOEs contructor.");
            }
            base.Initialize();
        }

        // Impacted Objects 
        private void DB2DoeFormWithControllerSupport_Shown(object sender, EventArgs e)
        {
            // Only alter mode gets the impacted page and the page-change handler; create and
            // create-like forms never start the worker.
            if (base.IsAlter)
            {
                this.InitializeImpactedControl();
                this.ActivePageChanged += new System.EventHandler(this.DB2DoeFormWithControllerSupport_ActivePageChanged);
            }
        }
        /// <summary>
        /// Create and init ImpactedControl
        /// </summary>
        protected void InitializeImpactedControl()
        {
            // Only "Table" editors get the page, although the Shown handler still subscribes
            // ActivePageChanged for other types. That handler does nothing here because both
            // fields stay null.
            if( base.DatabaseType != "Table" )
            {
                return;
            }
            // Guards against adding a second impacted page if this is called again.
            if ((m_impactedPageControl != null) && (m_impactedTabControl != null))
            {
                return;
            }
            m_impactedPageControl = CreateAndAddPage<DoePageControl>(false, string.Empty, string.Empty);
            m_impactedTabControl = new ImpactedTabControl();
            this.helpTopicProvider.SetHelpFile(m_impactedTabControl, "");
            this.helpTopicProvider.SetHelpTopic(m_impactedTabControl, "");
            m_impactedTabControl.Name = "impactedTabControl";
            m_impactedPageControl.Controls.Add(m_impactedTabControl);
            m_impactedTabControl.Parent = m_impactedPageControl;
            m_impactedTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_impactedPageControl.ImageIndex = 44;
            // ActivePageChanged recognises the impacted page by this name.
            m_impactedPageControl.Name = "ImpactedTabPage";
            m_impactedPageControl.Text = "Impacted Objects";
            this.Controls.Add(m_impactedPageControl);
        }

        /// <summary>
        /// Null means no errors. Derived forms override this so that validation errors are shown
        /// instead of starting the impacted-objects lookup.
        /// </summary>
        protected virtual ScriptInfo HasErrors()
        {
            return null;
        }
        /// <summary>
        /// ActivePageChanged event handler
        /// </summary>
        protected void DB2DoeFormWithControllerSupport_ActivePageChanged(object sender, EventArgs e)
        {
            // Runs only when the impacted page exists, a controller is set and the newly active
            // page is the impacted page; other page switches are ignored.
            if ((m_impactedPageControl != null) && (m_impactedTabControl != null) && (this.Controller != null) && (this.ActivePage.Name == m_impactedPageControl.Name))
            {
                ScriptInfo errors = this.HasErrors();
                if ((errors != null) && (errors.Errors.Count > 0))
                {
                    base.CheckErrors(errors);
                }
                else
                {
                    // Passing an empty ScriptInfo makes CheckErrors run with no errors before the
                    // lookup starts.
                    base.CheckErrors(new ScriptInfo());
                    //  Thread - get Impacted objects
                    this.thread = new Thread(() =>
                    {
                        lock (locking)
                        {
                            try
                            {
                            // Invoke is synchronous, so the page list and UI are disabled and the
                            // waiting panel is shown before script generation begins.
                            InitLockPanel = new DelegateLockPanel(this.SetPanelEnabled);
                            SelectPageList.Invoke(InitLockPanel, false);
                            EnableProgressProcess = new DelegateEnableProgress(this.InitializeWaitingPanel);
                            this.Invoke(EnableProgressProcess, true);
                            //        Generate script
                            GenerateScript();
                            ICNSNode inputCnsNode = Controller.GetOriginalNode<CNS2Node>();
                            // The as-cast yields null for any other controller type. The member
                            // access then throws, and the catch below handles it like any other
                            // failure.
                            DB2Scripter scripter = (Controller as DB2DoeFormController).Factory.Db2Scripter;
                            ICNSPair currentRootPair = scripter.GetRootPair();
                            // A root pair of another type throws InvalidCastException here, which
                            // also ends in the catch.
                            List<ICNSPair> currentPairs = ((CNS2PairDatabase)currentRootPair).PairCollection;
                            this.m_impactedTabControl.FillImpactedObjects = new ImpactedTabControl.DelegateFillImpactedObjectsToToadTreeList(this.m_impactedTabControl.FillImpactedObjectsToToadTreeList);
                            // The tree list is filled on the tab control's own UI thread with the
                            // scripter's pairs and the node being altered.
                            this.m_impactedTabControl.Invoke(this.m_impactedTabControl.FillImpactedObjects, currentPairs, inputCnsNode);
                            // On success the UI is re-enabled and the waiting panel removed here.
                            // On failure the catch does both instead.
                            SelectPageList.Invoke(InitLockPanel, true);
                            this.Invoke(EnableProgressProcess, false);
                            }
                            catch (Exception ex)
                            {
                                // If OnClosed aborts this thread, the ThreadAbortException lands
                                // here too. Because OnClosed disposes the form first, this check
                                // skips the UI update. BeginInvoke queues the work without
                                // blocking the worker.
                                if (this.IsHandleCreated && !this.IsDisposed)
                                {
                                    this.BeginInvoke(new MethodInvoker(() =>
                                    {
                                        this.InitializeWaitingPanel(false);
                                        this.SetPanelEnabled(true);
                                        NotificationManager.SendOutput(this, new OutputCategory(Global.GetString("Statusbar")), ex.Message);
                                    }));
                                }
                            }
                        }
                    });
                    this.thread.Start();
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread. It toggles the page selector and the base form's whole UI
        /// together.
        /// </summary>
        private void SetPanelEnabled(bool value)
        {
            SelectPageList.Enabled = value;
            if (value == true) base.EnableUI();
            else base.DisableUI();

        }
        protected override void OnClosed(EventArgs e)
        {
            // The form is disposed before a still-running worker is aborted, so the worker's catch
            // sees IsDisposed and touches no UI.
            Dispose();
            if (this.thread != null)
            {
                if (this.thread.IsAlive)
                {
                    this.thread.Abort();
                }
            }
        }

        //Init Waiting panel control
        private void InitializeWaitingPanel(bool isSet)
        {
            // A true call creates the panel only when none exists, docks it over the whole form
            // and brings it to the front. Repeated true calls have no effect.
            if (isSet && m_WaitingControl ==null)
            {
                this.m_WaitingControl = new WaitingControl();
                this.m_WaitingControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_WaitingControl.Name = "WaitingPanelControl";
                this.Controls.Add(m_WaitingControl);
                this.m_WaitingControl.BringToFront();
            }
            // A false call removes, disposes and clears the panel, so the next true call builds a
            // fresh one. It has no effect when no panel is shown.
            if(!isSet && m_WaitingControl != null && this.Controls.Contains(this.m_WaitingControl))
            {
                this.Controls.Remove(this.m_WaitingControl);
                this.m_WaitingControl.Dispose();
                this.m_WaitingControl = null;
            }
        }
    }
}
