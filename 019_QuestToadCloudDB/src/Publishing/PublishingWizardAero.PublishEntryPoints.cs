/*
 * Static entry points open the publishing wizard for connections, file collections, project files,
 * generic files, automation scripts and database objects, and return true only when the user
 * confirms the dialog with OK. All file-based entry points meet in PublishToadArtifactInternal,
 * which checks for a publishing connection, builds a PublishingAction and prepares the dialog
 * either as a new publish or as an edit of an item already on the server. The instance members
 * handle the dialog itself: the destination schema and object name, background loading of an
 * existing object's sharing, scheduling and indexing details, bind variable checks, and saving and
 * restoring the last used settings. Background loads are counted in bgwCount under bgwLock, and
 * the Finish button is enabled by whichever completion brings that count to zero. The static
 * publishGenericFile flag is set only by PublishGenericFile and is cleared when the internal
 * publish returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TagInterface;
using Quest.Toad.Util;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Trl;
using System.Xml;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Dbl;
using Quest.FastTools.Cache;
using Quest.Toad.CloudDB.DOE;
using System.IO;
using Quest.Toad.DocTypes;
using Quest.Toad.Util.CloudDBScriptUtilities;
using System.ComponentModel;
using Quest.Toad.Publishing;
using System.Text;
using Quest.Toad.VirtualViews.ToadView;
using Quest.Toad.TQuery;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Bundle;
using Quest.WorkflowInterface;
using TagInterface.DTOs;
using Quest.Toad.Reactive;
using Quest.Toad.Gui;

namespace Quest.Toad.CloudDB.Publishing
{
    public partial class PublishingWizardAero : BaseDialogForm, IPublishingWizard
    {
        /// <summary>
        /// Publishes the given connections as one "DBCONNECTION" artifact with no file location and
        /// no existing item, so the dialog opens as a new publish with the object name box
        /// disabled.
        /// </summary>
        public static bool PublishDBConnections(List<ConnectMediator> mediators)
        {
            return PublishToadArtifactInternal(
                "DBCONNECTION",
                null,
                "DBCONNECTION",
                mediators,
                null,
                null,
                true, null);
        }

        /// <summary>
        /// Publishes a set of file paths as one "FILECOLLECTION" artifact; the array becomes the
        /// action's FileCollection and the object name box is disabled.
        /// </summary>
        public static bool PublishFileCollection(string[] files)
        {
            return PublishToadArtifactInternal(
                "FILECOLLECTION",
                null,
                "FILECOLLECTION",
                null,
                null,
                null,
                true,
                files);
        }

        /// <summary>
        /// FLAT-15770 Add presetTags parameter.
        /// </summary>
        public static bool PublishProjectManager(string fileName, string originalFileName, bool disableName, string[] presetTags, string description)
        {
            // Project files never carry an existing item reference here, so the dialog always
            // starts as a new publish; presetTags become the wizard's PreloadedTags and
            // description goes onto the action.
            return PublishToadArtifactInternal(
                "PROJECTMANAGER",
                fileName,
                originalFileName,
                null,
                null,
                null,
                disableName,
                null,
                presetTags, description);
        }

        /// <summary>
        /// Overload with no preset tags, no description and no workflow engine.
        /// </summary>
        public static bool PublishGenericFile(string fileName, string rallerexTrl, EventHandler OnFinished)
        {
            return PublishGenericFile(fileName, rallerexTrl, OnFinished, null, null);
        }

        /// <summary>
        /// For a generic-file publish of a script, prefixes the object name with "FILE\", so
        /// "report" becomes "FILE\report". Any other file type, or any publish not started through
        /// PublishGenericFile, leaves the name unchanged.
        /// </summary>
        private void SetObjectNameForPublishGenericFile(PublishingAction action)
        {
            if (publishGenericFile && action.FileType == "SCRIPT")
            {
                action.ObjectName = string.Format("FILE\\{0}", action.ObjectName);
            }
        }

        /// <summary>
        /// Passing a non-null engine makes the internal call mark the wizard as opened for a
        /// workbook and record a click-stream event before the dialog is built.
        /// </summary>
        public static bool PublishGenericFile(string fileName, IWorkflowEngine workflowEngine)
        {
            return PublishGenericFile(fileName, null, null, null, null, workflowEngine);
        }

        /// <summary>
        /// FLAT-15770 Add presetTags parameter.
        /// </summary>
        public static bool PublishGenericFile(string fileName, string rallerexTrl, EventHandler OnFinished, string[] presetTags, string description, IWorkflowEngine workflowEngine = null)
        {
            // These starting values are replaced by the out arguments of the call below.
            List<ConnectMediator> mediators = new List<ConnectMediator>();
            var notPublishableConnections = new Dictionary<string, List<string>>();
            // The file extension decides the artifact type and which connections the file refers
            // to; any connections that cannot be published are returned grouped by key.
            string type = PublishingHelper.GetArtifactInfoByExtension(fileName, out mediators,out notPublishableConnections);
            // A single connection that cannot be published stops the whole publish before any
            // dialog opens; the message names the type, for example "SCRIPT file".
            if (notPublishableConnections != null && notPublishableConnections.Count > 0)
            {
                SqlCheck.GenerateNotEligibleConnectionsMessage(type + " file",notPublishableConnections);
                return false;
            }
            // Project files take their own entry point, with the file path used as both location
            // and original name and the name box locked.
            if (type == "PROJECTMANAGER")
            {
                // FLAT-15770 Add presetTags parameter.
                return PublishProjectManager(fileName, fileName, true, presetTags, description);
            }
            else
            {
                // Set before the internal call so SetObjectNameForPublishGenericFile can see it
                // while the dialog runs; the finally block in PublishToadArtifactInternal clears
                // it once that call returns.
                publishGenericFile = true;
                // FLAT-15770 Add presetTags parameter.
                return PublishToadArtifactInternal(type, fileName, fileName, mediators, rallerexTrl, OnFinished, false, null, presetTags, description, false, null, workflowEngine);
            }
        }

        /// <summary>
        /// Overload that leaves the name editable and passes no collections, tags, description or
        /// parameters.
        /// </summary>
        public static bool PublishToadArtifact(string fileType, string fileName, string originalFileName, List<ConnectMediator> mediators, string rallerexTrl, EventHandler OnFinished)
        {
            return PublishToadArtifactInternal(fileType, fileName, originalFileName, mediators, rallerexTrl, OnFinished, false, null);
        }

        /// <summary>
        /// Same as the overload above, but lets the caller ask for the dataset alone to be
        /// published.
        /// </summary>
        public static bool PublishToadArtifact(string fileType, string fileName, string originalFileName, List<ConnectMediator> mediators, string rallerexTrl, EventHandler OnFinished, bool publishDatasetOnly)
        {
            return PublishToadArtifactInternal(fileType, fileName, originalFileName, mediators, rallerexTrl, OnFinished, false, null, null, null, publishDatasetOnly, null);
        }

        /// <summary>
        /// FLAT-15770 Add presetTags parameter. 
        /// Signal to editor to pre-tag items (if it's supported)
        /// useful when publishing project manager
        /// </summary>
        internal static bool PublishToadArtifactInternal(string fileType, string fileName, string originalFileName, List<ConnectMediator> mediators, string rallerexTrl, EventHandler OnFinished, bool disableName, string[] fileCollections, string[] presetTags = null, string description=null, bool publishDatasetOnly = false, IDataParameter[] parameters = null, IWorkflowEngine workflowEngine = null)
        {
            IConnection publishingConnection;
            // Without a publishing connection the method returns false before any dialog is
            // created.
            if (!CheckForPublishingConnection(out publishingConnection))
            {
                return false;
            }

            // The try/finally clears the static publishGenericFile flag on every exit from the
            // dialog path, including the early return on failed initialization and any exception.
            try
            {
                // The wizard is disposed at the end of the using block, after the modal dialog has
                // closed.
                using (var publishingWizard = new PublishingWizardAero() { Text = Global.GetString("Publish to Intelligence Central") })
                {
                    // A workflow engine marks the publish as coming from a workbook and is kept on
                    // the wizard for later use.
                    if(workflowEngine != null)
                    {
                        ReactiveTool.FeatureClickStreamEvent(DateTime.Now, string.Format("{0}.{1}", "Workbook", "PublishOpenDialog"), new Dictionary<string, string>());
                        publishingWizard.forWorkbook = true;
                        publishingWizard.WorkflowEngine = workflowEngine;
                    }
                    // Every publish started through this method targets the server destination.
                    publishingWizard.publishingAction = new PublishingAction(Destination.RALLEREXServer);

                    if (mediators != null)
                    {
                        // Each mediator is passed through Clone and the action receives the new
                        // list rather than the caller's list.
                        List<ConnectMediator> clonedMediators = mediators.Select(m => m.Clone()).ToList();
                        publishingWizard.publishingAction.ConnectionMedidators = clonedMediators;
                    }
                    if (fileCollections != null)
                    {
                        publishingWizard.publishingAction.FileCollection = fileCollections;
                    }
                    // Parameters become a bind variable table only when at least one is given;
                    // null or an empty array leaves BindVariables unset, which the bind variable
                    // checks treat as a statement without variables.
                    if (parameters != null && parameters.Length != 0)
                    {
                        publishingWizard.publishingAction.BindVariables = Global.ParametersToBindVariablesTable(parameters);
                    }
                    publishingWizard.publishingAction.ObjectType = ObjectType.File;
                    publishingWizard.publishingAction.FileLocation = fileName;
                    publishingWizard.publishingAction.OriginalFileName = originalFileName;
                    publishingWizard.publishingAction.FileType = fileType;
                    publishingWizard.publishingAction.Description=  description;
                    // disableName true locks the object name box, as the connection and file
                    // collection entry points request.
                    publishingWizard.cbeObjectName.Enabled = !disableName;

                    // FLAT-15770 Pre-tag certain scripts/files
                    publishingWizard.PreloadedTags = presetTags;

                    // A non-empty rallerexTrl names an item already on the server and switches the
                    // dialog into edit mode.
                    if (!String.IsNullOrEmpty(rallerexTrl))
                    {
                        try
                        {
                            // A rallerexTrl that cannot be parsed is treated like none, so the dialog
                            // falls back to a new publish instead of failing.
                            publishingWizard.existingTrlOnRALLEREX = TrlScheme.CreateTrl(rallerexTrl);
                        }
                        catch (Exception)
                        {
                            publishingWizard.existingTrlOnRALLEREX = null;
                        }
                    }
                    else
                    {
                        publishingWizard.existingTrlOnRALLEREX = null;
                    }

                    // With no existing item the publish is new: scheduling is cleared and every
                    // control is initialized; if initialization fails the dialog is never shown
                    // and false is returned.
                    if (publishingWizard.existingTrlOnRALLEREX == null)
                    {
                        publishingWizard.publishingAction.SchedulingType = SchedulingType.None;
                        if (!publishingWizard.InitializeAllControls())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // In edit mode the action takes its name from the existing item's display
                        // name and its owner from the item's schema, and is set to overwrite that
                        // item.
                        publishingWizard.publishingAction.EditScript = true;
                        publishingWizard.publishingAction.ObjectName = ((ObjectTrl)(publishingWizard.existingTrlOnRALLEREX)).DisplayName;
                        publishingWizard.publishingAction.FileOwner = publishingWizard.existingTrlOnRALLEREX.Parser.Schema;
                        publishingWizard.publishingAction.OverwriteObject = true;
                        publishingWizard.InitializeAllControlsForExistingScript(publishingWizard.existingTrlOnRALLEREX);

                        // When script unique IDs are supported, the display name is kept apart
                        // from the object name and set to the original file name.
                        if (publishingWizard.IsSupportScriptUniqueID)
                        {
                            publishingWizard.publishingAction.ObjectDisplayName = originalFileName;
                        }
                    }
                    // The finish handler and dataset-only choice are stored just before the dialog
                    // is shown.
                    publishingWizard.onFinished = OnFinished;
                    publishingWizard.PublishDatasetOnly = publishDatasetOnly;
                    {
                        // Only an OK result counts as success; cancelling or closing the dialog
                        // falls through to return false.
                        if (publishingWizard.ShowDialog() == DialogResult.OK)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            finally
            {
                // Cleared here so a later publish of a different kind does not inherit the
                // generic-file name prefix.
                publishGenericFile = false;
            }
        }

        public static bool PublishAutomationScript(string scriptFile, List<ConnectMediator> mediators, string scriptTrl, EventHandler OnFinished, IDataParameter[] parameters)
        {
            // Only the part before the first '@' feeds the display name: "C:\s\job.tas@x" splits
            // into "C:\s\job.tas" and "x", giving "job". A path without '@' is used whole, and the
            // full string is still passed as the file location.
            string[] fileParts = scriptFile.Split('@'); // If the scriptpath contains '@', it can mess up the Path API.  Only want the actual filename.
            return PublishToadArtifactInternal("SCRIPT", scriptFile, Path.GetFileNameWithoutExtension(fileParts[0]), mediators, scriptTrl, OnFinished, false, null, parameters: parameters);
        }

        public static bool PublishObject(object sender, ITrl[] trl)
        {
            IConnection publishingConnection;
            if (!CheckForPublishingConnection(out publishingConnection))
            {
                return false;
            }

            // Only the first trl in the array is published; the others are not used.
            ITrl ptrl = trl[0];
            Destination publishOption = Destination.RALLEREXServer;
            // Stops without a dialog when the object's connection does not support publishing to
            // the server.
            if (!isPublishingSupported(ptrl.Connection) && publishOption == Destination.RALLEREXServer)
            {
                return false;
            }
            using (var publishingWizard = new PublishingWizardAero())
            {
                switch (publishOption)
                {
                    case Destination.LocalStorage:
                        publishingWizard.Text = Global.GetString("Store to Local Storage");
                        break;
                    case Destination.RALLEREXServer:
                        publishingWizard.Text = Global.GetString("Publish to Intelligence Central");
                        publishingWizard.publishingAction = new PublishingAction(Destination.RALLEREXServer);
                        StringBuilder sb = new StringBuilder();
                        // When the trl is a view trl, its own actual connection, statement and
                        // default schema are used; for any other object a SELECT statement is
                        // generated from the object and its parser supplies the schema.
                        ToadViewTrl toadViewTrl = ptrl as ToadViewTrl;
                        if (toadViewTrl != null)
                        {
                            publishingWizard.publishingAction.OriginalConnection = toadViewTrl.ActualConnection;
                            publishingWizard.publishingAction.DerivedSql = toadViewTrl.Statement;
                            publishingWizard.publishingAction.DefaultSchema = toadViewTrl.DefaultSchema;
                        }
                        else
                        {
                            publishingWizard.publishingAction.OriginalConnection = ptrl.Connection;
                            BrowserCallbackActions.GenerateSelectStatement(sb, new ITrl[] { ptrl });
                            publishingWizard.publishingAction.DerivedSql = sb.ToString();
                            publishingWizard.publishingAction.DefaultSchema = ptrl.Parser.Schema;
                        }
                        // Bind variables in the derived SQL are prepared against both the
                        // publishing and the original connection; a failure here ends the publish
                        // before the dialog is shown.
                        if (!PreprocessBindVariables(publishingWizard.publishingAction, publishingConnection, publishingWizard.publishingAction.OriginalConnection, publishingWizard.publishingAction.DerivedSql, null))
                        {
                            return false;
                        }

                        publishingWizard.publishingAction.SchedulingType = SchedulingType.None;
                        publishingWizard.Trl = ptrl;

                        publishingWizard.publishingAction.ObjectName = ptrl.Name;
                        // Tables and materialized views are published as snapshots and views as
                        // views; any other object type keeps whatever ObjectType the new action
                        // already has.
                        if (ptrl.Parser.Type == "TABLE" || ptrl.Parser.Type == "MATERIALIZEDVIEW")
                        {
                            publishingWizard.publishingAction.ObjectType = ObjectType.Snapshot;
                        }
                        else if (ptrl.Parser.Type == "VIEW")
                        {
                            publishingWizard.publishingAction.ObjectType = ObjectType.View;
                        }
                        if (!publishingWizard.InitializeAllControls())
                        {
                            return false;
                        }
                        // As in the file path, only OK returns true; any other result breaks out
                        // and returns false.
                        if (publishingWizard.ShowDialog() == DialogResult.OK)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        private static bool CurrentConnectionOracleDirect(IConnection connection)
        {
            // True only for a non-null connection whose provider is Oracle, whose connection type
            // is Direct, and only outside batch mode.
            if (connection != null && connection.ConnectOptions.ProviderType == "Oracle" && IsOracleDirectConnection(connection) && !Quest.Toad.Util.Global.BatchMode)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether the specified conn is using the 'DIRECT' connection type.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <returns>
        /// <c>true</c> if the specified conn is using the 'DIRECT' connection type; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsOracleDirectConnection(IConnection conn)
        {
            if (conn != null)
            {
                try
                {
                    // The connection options XML is read with DTD processing prohibited, and the
                    // result is true only when the first ConnectionType element's text is exactly
                    // "Direct". Bad XML, or XML with no such element (Item(0) is then null),
                    // throws inside the try and yields false.
                    XmlTextReader reader = new XmlTextReader(new StringReader(conn.ConnectOptions.Xml));
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    XmlDocument document = new XmlDocument();
                    document.Load(reader);

                    XmlNodeList nodes = document.GetElementsByTagName("ConnectionType");
                    if (nodes.Item(0).InnerText == "Direct")
                    {
                        return true;
                    }
                }
                catch
                { }
            }

            return false;
        }

        private void popupContainerEditFolder_Click(object sender, EventArgs e)
        {
        }

        private void popupContainerEditFolder_QueryPopUp(object sender, CancelEventArgs e)
        {
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Jumps straight to the credential page and sets the wizard text to "Run details".
            wizardControlPublish.SelectedPage = wizardPageCredential;
            wizardControlPublish.Text = Global.GetString("Run details");
        }

        private void PublishingWizardAero_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter on the credential page calls the same handler the wizard raises for a
            // forward page change, passing the welcome page as the page being left.
            if (wizardControlPublish.SelectedPage == wizardPageCredential && e.KeyCode == Keys.Enter)
            {
                wizardControlPublish_SelectedPageChanging(this, new DevExpress.XtraWizard.WizardPageChangingEventArgs(welcomeWizardPage, wizardPageCredential, DevExpress.XtraWizard.Direction.Forward));
            }
        }

        /// <summary>
        /// Prefers a schema the user has already chosen and stored on the action; otherwise, and
        /// always for the automation wizard, the folder-derived default is returned.
        /// </summary>
        private string GetDefaultDestinationSchemaWithPublishAction(bool forAutomationPublishingWizard = false)
        {
            string defaultDsetName = GetDefaultDestinationSchema();
            if (forAutomationPublishingWizard) // keep schema name unchanged
            {
                return defaultDsetName;
            }
            if (publishingAction == null || string.IsNullOrEmpty(publishingAction.DestinationSchema))
            {
                return defaultDsetName;
            }
            return publishingAction.DestinationSchema;
        }

        private string GetDefaultDestinationSchema()
        {
            // The selected folder name is turned into a schema name: "Project: Sales Q1/Data"
            // loses "Project:", is trimmed to "Sales Q1/Data" and becomes "Sales_Q1_Data". A null
            // or empty folder name gives "published_objects".
            string defaultDsetName = folderControl.SelectedFolderName;
            if (string.IsNullOrEmpty(defaultDsetName))
            {
                return "published_objects";
            }
            defaultDsetName = defaultDsetName.Replace("Project:", "").Trim().Replace(' ', '_').Replace('/', '_');
            return defaultDsetName;
        }

        private void btnDestinationSchema_Click(object sender, EventArgs e)
        {
            // The schema dialog is seeded with the current schema; only OK stores the custom name
            // and re-checks whether Finish can be enabled.
            string defaultDestinationSchema = GetDefaultDestinationSchemaWithPublishAction();
            using (DestinationSchemaForm destinationSchemaForm = new DestinationSchemaForm(defaultDestinationSchema, publishingConnection))
            {
                if (destinationSchemaForm.ShowDialog() == DialogResult.OK)
                {
                    publishingAction.DestinationSchema = destinationSchemaForm.CustomSchemaName;
                    ValidateFinishButton(true);
                }
            }
        }

        private void cbeObjectName_EditValueChanged(object sender, EventArgs e)
        {

            // The previous flag is kept so a change from existing to new object can be detected;
            // objectExist is cleared and then set again by the object loading below.
            bool preObjectExist = objectExist;
            objectExist = false;
            // The typed name is normalized and written back to both the box and the action in one
            // step, so the two always match.
            publishingAction.ObjectName = cbeObjectName.Text = PublishingHelper.GetValidRALLEREXObjectName(cbeObjectName.Text);
            if (string.IsNullOrWhiteSpace(publishingAction.ObjectName))
            {
                LoadAllObjectsWhenNotInput();
            }
            else
            {
                LoadAllObjects();
            }
            // The Finish button is validated after the load, once objectExist has its new value.
            ValidateFinishButton(true);
            if (!objectExist)
            {
                // Indexing is reloaded when the name stopped matching an existing object or when
                // no new table definition exists yet; the counter is zeroed first so the single
                // indexing worker brings it from 1 back to 0 and enables Finish.
                if (preObjectExist || publishingIndexingControl1.NewTableDefinition == null)
                {
                    lock (bgwLock)
                    {
                        bgwCount = 0;
                    }
                    LoadIndexingAsyn();
                }
            }
        }

        private ITrl GetCurrentObjectTrl()
        {
            // Builds the trl of the object on the server from the publishing connection, the
            // action and the current destination schema.
            var rallerexObjectTrl = PublishingHelper.GetRallerexObjectTrl(publishingConnection as CloudDBConnection, publishingAction, GetDefaultDestinationSchemaWithPublishAction());
            return rallerexObjectTrl;
        }

        /// <summary>
        /// bgwCount holds the number of loads still running, and Finish is enabled by the
        /// completion that brings it to zero. With both the scheduling and the indexing links
        /// visible the count reaches 3 (sharing, scheduling, indexing) and each completion takes
        /// one away.
        /// </summary>
        private void LoadExistingObjectInfoAsync(ITrl objectTrl)
        {
            if (objectTrl == null)
            {
                return;
            }
            lock (bgwLock)
            {
                // Set to 1 rather than incremented, for the sharing and description worker, which
                // discards any count left from an earlier load.
                bgwCount = 1;
            }
            // The slot for the scheduling worker is reserved before any worker starts, so an early
            // completion cannot drop the count to zero while a load is still pending.
            if (linkLabelRefresh.Visible)
            {
                lock (bgwLock)
                {
                    bgwCount++;
                }
            }
            if (linkLabelIndexing.Visible)
            {
                LoadIndexingAsyn();
            }
            BackgroundWorker objectBgw = new BackgroundWorker();
            // DoWork runs on a background thread; the work it calls sends its UI changes through
            // Global.Invoke.
            objectBgw.DoWork += (object sender, DoWorkEventArgs e) =>
            {
                LoadSharingInfoAndDescription(objectTrl);
            };
            // Started from the UI thread, a BackgroundWorker raises RunWorkerCompleted on that
            // thread, so these handlers can update controls directly.
            objectBgw.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
            {
                lock (bgwLock)
                {
                    bgwCount--;
                }
                if (bgwCount == 0)
                {
                    EnableFinishButton(true);
                }
            };
            objectBgw.RunWorkerAsync();
            if (linkLabelRefresh.Visible)
            {
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.DoWork += (object sender, DoWorkEventArgs e) =>
                {
                    LoadSchedulingInfo(objectTrl);
                };
                bgw.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
                {
                    lock (bgwLock)
                    {
                        bgwCount--;
                    }
                    // Once scheduling is loaded, the link shows the scheduler's summary and is
                    // enabled again.
                    linkLabelRefresh.Text = publishingSnapshotSchedueler1.GetSummary();
                    linkLabelRefresh.Enabled = true;
                    if (bgwCount == 0)
                    {
                        EnableFinishButton(true);
                    }
                };
                bgw.RunWorkerAsync();
            }
        }

        private void LoadIndexingAsyn()
        {
            // Each call adds one to the count before its worker starts, so the caller's own
            // reserved slots stay in place.
            lock (bgwLock)
            {
                bgwCount++;
            }
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += (object sender, DoWorkEventArgs e) =>
            {
                // bgwLockDataset keeps two overlapping indexing loads from clearing and
                // re-initializing the indexing control at the same time.
                lock (bgwLockDataset)
                {
                    publishingIndexingControl1.NewTableDefinition = null;
                    InitializePublishingIndexingControl();
                }
            };
            bgw.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
            {
                lock (bgwLock)
                {
                    bgwCount--;
                }
                linkLabelIndexing.Text = publishingIndexingControl1.GetSummary();
                linkLabelIndexing.Enabled = true;
                if (bgwCount == 0)
                {
                    EnableFinishButton(true);
                }
            };
            bgw.RunWorkerAsync();
        }

        private void CombineIndexColumn()
        {
            // The warning is hidden first and shown again only when an existing object is being
            // overwritten and the chosen index set would drop indexes; the tooltip lists the
            // dropped ones.
            peIndexWarning.Visible = false;
            if (publishingAction.OverwriteObject && objectExist)
            {
                ITrl rallerexObjectTrl = GetCurrentObjectTrl();
                string removedIndexes = publishingIndexingControl1.SetIndexInfoAndGetRemovedColumns(rallerexObjectTrl);
                if (!string.IsNullOrEmpty(removedIndexes))
                {
                    peIndexWarning.Visible = true;
                    peIndexWarning.ToolTipTitle = Global.GetString("Index");
                    peIndexWarning.ToolTip = Global.GetString("The following indexes will be removed during publish: {0}", removedIndexes);
                }
            }
        }

        private void RefreshIndexingSummary()
        {
            // Runs through Global.Invoke, as the other helpers that touch controls from background
            // work do.
            Global.Invoke(new Action(() =>
            {
                CombineIndexColumn();
                linkLabelIndexing.Enabled = true;
                linkLabelIndexing.Text = publishingIndexingControl1.GetSummary();
            }
            ));
        }

        private void LoadTags(ITrl objectTrl)
        {
            ITrlTags tagTrl = objectTrl as ITrlTags;
            // Existing tags are copied so preset tags can be added without changing the trl's own
            // collection.
            List<string> tags = new List<string>(tagTrl.Tags);

            //FLAT-15770 Pre-tagged items need to be combined with any existing tags if updating a script
            if (PreloadedTags != null)
            {
                // Preset tags missing from the list are appended in order: existing ["a","b"] and
                // preset ["b","c"] give ["a","b","c"]. The match uses default string equality, so
                // "B" and "b" count as different tags.
                foreach (string tag in PreloadedTags)
                {
                    if (!tags.Contains(tag))
                    {
                        tags.Add(tag);
                    }
                }
            }

            tagIt1.AddExistingTags(tags);
            publishingAction.Tags = tags.ToArray();
        }

        private void LoadSharingInfoAndDescription(ITrl objectTrl)
        {
            Global.Invoke(new Action(()=>
            {
                // The visibility control is reloaded on the UI thread, and its description fills
                // the memo only when overwriting or appending and no containers list is present.
                InitializeObjectVisibilityControl(false);
                if (publishingAction.OverwriteObject || ceAppend.Checked)
                {
                    if (ContainersList == null || ContainersList.Count == 0)
                    {
                        memoEditDescription.Text = objectVisibilityControl1.Description;
                    }
                }
            }
         ));
        }

        private void LoadSchedulingInfo(ITrl objectTrl)
        {
            // Files switch the scheduler to the automation caption and a disable checkbox on the
            // UI thread, then load automation intervals on the calling thread; snapshots load
            // snapshot intervals; any other object type loads nothing.
            if (publishingAction.ObjectType == ObjectType.File)
            {
                Global.Invoke(new Action(()=>
                {
                    publishingSnapshotSchedueler1.SetAutomationCaption();
                    publishingSnapshotSchedueler1.UseDisableCheckbox();
                }));
                publishingSnapshotSchedueler1.LoadAutomationIntervals(objectTrl);
                return;
            }
            if (publishingAction.ObjectType == ObjectType.Snapshot)
            {
                publishingSnapshotSchedueler1.LoadSnapshotIntervals(objectTrl);
            }
        }

        private void LoadExistingIndexingInfo(ITrl objectTrl)
        {
            // The new table definition is cleared first so the control starts from the existing
            // object's indexing.
            publishingIndexingControl1.NewTableDefinition = null;
            publishingIndexingControl1.Initialize(objectTrl);
        }

        private int? LoadLastConfiguration()
        {
            int? lastFolderIndex = null;
            // A stored folder index is restored only when the last destination description matches
            // the current publishing connection and the index is not 0, which
            // SaveLastConfiguration uses for no folder; otherwise null is returned.
            if (settings.LastDestinationDesc == PublishingConnection.Description)
            {
                if (settings.LastFolderIndex != 0)
                {
                    lastFolderIndex = settings.LastFolderIndex;
                }
            }
            Global.Invoke(new Action(() =>
            {
                if (!doNotPublish)
                {
                    if (cmbPublishType.Enabled && existingTrlOnRALLEREX == null)
                    {
                        // The change handler is detached while the saved type is applied, so this
                        // programmatic change does not run it; the variable controls and summary
                        // links are refreshed directly instead, and the handler is attached again
                        // afterwards.
                        cmbPublishType.SelectedIndexChanged -= cmbPublishType_SelectedIndexChanged;
                        // The saved ObjectType is cast back to a combo index, so the combo's item
                        // order must match the enum order that SaveLastConfiguration writes.
                        int newValue = (int)settings.LastPublishingType;
                        if (newValue != cmbPublishType.SelectedIndex)
                        {
                            cmbPublishType.SelectedIndex = newValue;
                            ShowOrHideVariableControls(false);
                            setSummaryLinksPerPublishType();
                        }
                        cmbPublishType.SelectedIndexChanged += cmbPublishType_SelectedIndexChanged;
                    }
                    int lss = PublishingSettings.Instance.LastSharingSetting;
                    // A saved sharing setting of 1 is restored as 0; any other value, such as 2,
                    // is restored as it is.
                    objectVisibilityControl1.SharingSetting = (lss == 1 ? 0 : lss);
                }
                // The public-can-manage choice is restored even when doNotPublish is set.
                objectVisibilityControl1.PublicCanManageChecked = PublishingSettings.Instance.LastPublicCanManageChecked;
            }
            ));
            return lastFolderIndex;
        }

        private void SaveLastConfiguration()
        {
            // The type and sharing choices are saved only from controls that are enabled, so a
            // locked control does not overwrite the saved value.
            if (cmbPublishType.Enabled)
            {
                settings.LastPublishingType = (ObjectType)cmbPublishType.SelectedIndex;
            }
            if (objectVisibilityControl1.Enabled)
            {
                settings.LastSharingSetting = objectVisibilityControl1.SharingSetting;
                // Public-can-manage is stored as true only when it was checked and the sharing
                // setting is 1.
                settings.LastPublicCanManageChecked = (objectVisibilityControl1.PublicCanManageChecked && objectVisibilityControl1.SharingSetting == 1);
            }
            // A missing folder identifier is saved as 0, which LoadLastConfiguration treats as no
            // stored folder.
            settings.LastFolderIndex = publishingAction.FolderIdentifier == null ? 0 : publishingAction.FolderIdentifier.Value;
            settings.LastDestinationDesc = publishingConnection.Description;
            settings.LastAlreadySharedList = objectVisibilityControl1.AllSharedUsers.ToArray();
            settings.LastPublishedDestination = this.publishingConnection.ConnectOptions.Xml;
            settings.LastOverwrite = this.chkOverwrite.Checked;
        }

        /// <returns>Returns false if any bindvars are undefined.</returns>
        private bool SetBindVarLabelText()
        {
            // When every bind value has a default, the label says so and the check passes.
            if (PublishingHelper.AllBindValuesDefined(publishingAction.BindVariables, publishingAction.OriginalConnection))
            {
                lcIncludesDefVars.Text = Global.GetString("(includes default values)");
                return true;
            }

            // Publish type index 2 also passes when the action has a table with at least one row;
            // in that case the label is left unchanged.
            if (cmbPublishType.SelectedIndex == 2 &&
                publishingAction.TableToUse != null && publishingAction.TableToUse.Rows.Count > 0)
            {
                return true;
            }

            string errMsg = Global.GetString("(needs default values)");
            lcIncludesDefVars.Text = errMsg;
            errorProvider.SetError(lcIncludesDefVars, errMsg);
            return false;
        }

        private void ShowOrHideVariableControls(bool updateBindVarLabelText)
        {
            // The variable controls are shown only when bind variables exist and the publish type
            // is View or the file is a script.
            if (publishingAction.BindVariables != null && (cmbPublishType.SelectedIndex == (int)ObjectType.View || publishingAction.FileType == "SCRIPT") )
            {
                lcParameters.Visible = true;
                linkBindVariables.Visible = true;
                lcIncludesDefVars.Visible = true;
                if (updateBindVarLabelText)
                {
                    SetBindVarLabelText();
                }
            }
            else
            {
                lcParameters.Visible = false;
                linkBindVariables.Visible = false;
                lcIncludesDefVars.Visible = false;
            }

            // When the original connection is a team server with bind variables but differs from
            // the publishing connection, the inner views warning appears and the parameters label
            // is forced visible, even if the check above hid it.
            if (CloudDBConnection.IsTeamServerWithBindVariables(publishingAction.OriginalConnection)
                && PublishingConnection != null && publishingAction.OriginalConnection != PublishingConnection)
            {
                lblInnerViewsWarning.Visible = true;
                lcParameters.Visible = true;
            }
            else
            {
                lblInnerViewsWarning.Visible = false;
            }
        }

        /// <returns>Returns false if any bindvars are undefined.</returns>
        private bool CheckBindVarsPublishType()
        {
            string errMsg = null;
            // With no bind variable table the check passes. Otherwise type index 2 needs every
            // value defined or rows in TableToUse, Snapshot rejects any variable in the SQL, View
            // rejects variables only on Odbc and PostgreSQL connections, and a remaining type is
            // rejected unless the file is a script.
            if (publishingAction.BindVariables != null)
            {
                if (cmbPublishType.SelectedIndex == 2)
                {
                    if (!PublishingHelper.AllBindValuesDefined(publishingAction.BindVariables, publishingAction.OriginalConnection) &&
                        (publishingAction.TableToUse == null || publishingAction.TableToUse.Rows.Count == 0))
                    {
                        errMsg = Global.GetString("Cannot publish statement with undefined variables for this type!");
                    }
                }
                else if (cmbPublishType.SelectedIndex == (int)ObjectType.Snapshot)
                {
                    if (PublishingHelper.StatementContainsBindVariables(publishingAction.OriginalConnection, publishingAction.DerivedSql))
                    {
                        errMsg = Global.GetString("Cannot publish SQL with variable as a Snapshot.");
                    }
                }
                else if (cmbPublishType.SelectedIndex == (int)ObjectType.View)
                {
                    bool onlyDefaultBindVars = publishingAction.OriginalConnection.Provider.Type == "Odbc" || publishingAction.OriginalConnection.Provider.Type == "PostgreSQL";
                    if (onlyDefaultBindVars && PublishingHelper.StatementContainsBindVariables(publishingAction.OriginalConnection, publishingAction.DerivedSql))
                    {
                        errMsg = Global.GetString("Cannot publish SQL with variable as a View for this connection type.");
                    }
                }
                else if (cmbPublishType.SelectedIndex != (int)ObjectType.View && publishingAction.FileType != "SCRIPT")
                {
                    errMsg = Global.GetString("Cannot publish statement with variables for this type!");
                }
            }

            // On success the warning is hidden and the type tooltip shown; on failure the reverse,
            // with the message also set as an error on the type combo.
            if (string.IsNullOrEmpty(errMsg))
            {
                lblBindVarWarning.Visible = false;
                pePublishTypeTooltip.Visible = true;
                return true;
            }
            else
            {
                lblBindVarWarning.Visible = true;
                pePublishTypeTooltip.Visible = false;
                lblBindVarWarning.Text = errMsg;
                errorProvider.SetError(cmbPublishType, errMsg);
                return false;
            }
        }

        /// <summary>
        /// Cannot publish scripts with variables to RALLEREX pre 5.13
        /// </summary>
        private bool CheckBindVarsRALLEREXVersion()
        {
            // Fails when bind variables are present but the publishing connection is not a team
            // server that supports them.
            if (publishingAction.BindVariables != null && !CloudDBConnection.IsTeamServerWithBindVariables(PublishingConnection))
            {
                var errMsg = Global.GetString("Publishing of scripts with bind variables isn't supported by your version of RALLEREX.");
                errorProvider.SetError(lcIncludesDefVars, errMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates if bind variables are allowed to be publish as per current settings
        /// Checks for undefined variables
        /// Checks for undefined variables based on publish settings
        /// </summary>
        /// <returns>Returns false if any bindvars are undefined.</returns>
        private bool ValidateBindVariables()
        {
            // All three checks run even after one has failed, so each one sets its own label or
            // error indicator instead of stopping at the first failure.
            bool bindVariablesValid = true;

            if (!SetBindVarLabelText())
            {
                bindVariablesValid = false;
            }

            // cannot publish this way
            if (!CheckBindVarsPublishType())
            {
                bindVariablesValid = false;
            }

            // cannot publish with bind variables due to connection
            if (!CheckBindVarsRALLEREXVersion())
            {
                bindVariablesValid = false;
            }

            return bindVariablesValid;
        }

        private bool AbletoPublishToSelectedFolder()
        {
            bool result = true;
            // Only a secured folder whose publisher right is missing blocks publishing; any other
            // folder, or no folder, passes.
            var trl = folderControl.SelectedFolderTrl as CloudDBSecuredFolderTrl;
            if (trl != null && !trl.HasPublisherRight())
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Update bindvar defaults before publish, Update cache after publish - FLAT-5353
        /// </summary>
        private void UpdateBindVarsCache()
        {
            if (publishingAction.BindVariables != null)
            {
                // Runs only for publish type index 1 with an original connection: each row's
                // Context is set to the publishing connection's TypeTrl, and the global cache is
                // then updated under that same key so later lookups find the new defaults.
                if (publishingAction.OriginalConnection != null && cmbPublishType.SelectedIndex == 1)
                {
                    // Update context for correct cache lookup after update
                    foreach (DataRow row in publishingAction.BindVariables.Rows)
                    {
                        row["Context"] = PublishingConnection.TypeTrl;
                    }

                    // Update cache entry
                    Global.BindVariables.Update(PublishingConnection.TypeTrl, publishingAction.BindVariables);
                }
            }
        }
    }


}
