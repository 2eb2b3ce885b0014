/*
 * Opens the publishing wizard form from several entry points and returns either a confirmation
 * flag or the publishing engine that the dialog produced. Each entry point first asks
 * CheckForPublishingConnection for a publishing connection and builds a PublishingAction
 * describing the SQL, source connection, object type and table. Where SQL is given it runs
 * PreprocessBindVariables, and it calls InitializeAllControls before ShowDialog so the controls
 * show the prepared action. The reflection-driven PublishDataset overload reads optional
 * properties from a caller's options object into the action before the dialog and writes the
 * edited values back to that object only on OK. Multi-table paths go through
 * SetMultiContainerSettings, which turns each FastTable into a DimContainer in ContainersList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data.Extensions;
using DevExpress.XtraEditors.DXErrorProvider;
using Quest.FastData;
using Quest.FastETL;
using Quest.Toad.CloudDB.DOE;
using Quest.Toad.ConnectionManager;
using Quest.Toad.ConnectionManager.Presentation;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Gui.DataDictionary.TagControl;
using Quest.Toad.Licensing;
using Quest.Toad.Promotion;
using Quest.Toad.Publishing;
using Quest.Toad.Publishing.Engines;
using Quest.Toad.Util;
using Quest.Toad.Configuration;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.DimensionalBrowser;

namespace Quest.Toad.CloudDB.Publishing
{
    #region Wizard
    /// <summary>
    /// Wizard for sending cursor or tables settings to generate necessary PubilshingaAction
    /// </summary>
    public partial class PublishingWizardAero : BaseDialogForm, IPublishingWizard
    {
        #region Static Methods
        /// <summary>
        /// Publishes a query snapshot as an on-demand view. It returns true only when the user
        /// confirms the wizard with OK. It returns false when no publishing connection is found,
        /// the source connection does not support publishing, bind-variable preprocessing fails or
        /// control initialization fails.
        /// </summary>
        public static bool PublishSnapshot( string sql, string schema
                                            , FastTable table
                                            , IConnection connection, bool isAllRead)
        {
            // conn receives the publishing connection found by the check and is later handed to
            // PreprocessBindVariables together with the source connection.
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return false;

            // dest is set to MyDB here, so the support check on the source connection applies and
            // the MyDB branch of the switch below is the one that runs.
            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return false;

            // The using block disposes the form on every exit, including the early returns inside
            // the switch.
            using (var wizard = new PublishingWizardAero())
            {
                switch (dest)
                {
                    case Destination.LocalRepository:
                        wizard.Text = Global.GetString("Store to Local Storage");
                        break;
                    case Destination.MyDB:
                        wizard.Text = Global.GetString("Publish to Intelligence Central");
                        wizard.publishingAction = new PublishingAction(Destination.MyDB);
                        wizard.publishingAction.OriginalConnection = connection;
                        wizard.publishingAction.ObjectType = ObjectType.View;
                        wizard.publishingAction.SchedulingType = SchedulingType.OnDemand;
                        wizard.publishingAction.DerivedSql = sql;
                        // Bind variables in the SQL are processed against both the publishing and
                        // the source connection, with no predefined parameters; a false result
                        // ends the call before any dialog is shown.
                        if (!PreprocessBindVariables(wizard.publishingAction, conn, connection, sql, null))
                            return false;
                        wizard.publishingAction.DefaultSchema = schema;
                        wizard.publishingAction.TableToUse = table;
                        wizard.publishingAction.IsAllRead = isAllRead;
                        wizard.SourceSchemaTable = table;
                        // InitializeAllControls runs after every action field is set because the
                        // controls are filled from the action; a false result returns without
                        // showing the form.
                        if (!wizard.InitializeAllControls()) return false;
                        if (wizard.ShowDialog() == DialogResult.OK)
                            return true;
                        else
                            return false;
                            
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow as PublishSnapshot, except that it publishes a Table, carries the ETL steps
        /// and output on the action, and puts the wizard in dataset-only mode.
        /// </summary>
        public static bool PublishETLSnapshot(string originalSql, string schema
                                            , FastTable table
                                            , IConnection connection, bool isAllRead, IETLStep[] steps, IETLOutput output)
        {
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return false;

            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return false;

            using (var wizard = new PublishingWizardAero())
            {
                switch (dest)
                {
                    case Destination.LocalRepository:
                        wizard.Text = Global.GetString("Store to Local Storage");
                        break;
                    case Destination.MyDB:
                        wizard.Text = Global.GetString("Publish to Intelligence Central");
                        wizard.publishingAction = new PublishingAction(Destination.MyDB);
                        wizard.publishingAction.OriginalConnection = connection;
                        wizard.publishingAction.ObjectType = ObjectType.Table;
                        wizard.publishingAction.SchedulingType = SchedulingType.OnDemand;
                        wizard.publishingAction.DerivedSql = originalSql;
                        if (!PreprocessBindVariables(wizard.publishingAction, conn, connection, originalSql, null))
                            return false;
                        wizard.publishingAction.DefaultSchema = schema;
                        wizard.publishingAction.TableToUse = table;
                        wizard.publishingAction.ETLSteps = steps;
                        wizard.publishingAction.ETLOutput = output;
                        wizard.publishingAction.IsAllRead = isAllRead;
                        wizard.SourceSchemaTable = table;
                        // PublishDatasetOnly is set before InitializeAllControls so the controls
                        // are built for dataset-only publishing.
                        wizard.PublishDatasetOnly = true;
                        if (!wizard.InitializeAllControls()) return false;
                        if (wizard.ShowDialog() == DialogResult.OK)
                            return true;
                        else
                            return false;

                }
            }
            return false;
        }

        /// <summary>
        /// Convenience overload that passes no predefined parameters and forwards the optional ETL
        /// steps and output down the chain to the private PublishDataset.
        /// </summary>
        public static bool PublishDataset(string sql
                            , IConnection sourceConnection, object datasetPublishingOptions
                            , IETLStep[] steps = null, IETLOutput output = null)                        
        {
            return PublishDataset(sql, sourceConnection, datasetPublishingOptions, null, steps, output);
        }

        public static bool PublishDataset(string sql
                            , IConnection sourceConnection, object datasetPublishingOptions
                            , IDataParameter[] predefinedParameters, IETLStep[] steps, IETLOutput output)
        {
            return PublishDataset(sql, sourceConnection, datasetPublishingOptions
                            , predefinedParameters, steps, output, false, false);
        }

        /// <summary>
        /// Publish dataset
        /// </summary>
        /// <param name="sql">Sql to publish</param>
        /// <param name="sourceConnection">Sql connection</param>
        /// <param name="steps">Optional step of data preparation</param>
        /// <param name="output">ETL output for outcome of prepared data</param>
        /// <returns>True when the wizard was confirmed</returns>
        public static bool PublishDataset(string sql
                            , IConnection sourceConnection, object datasetPublishingOptions
                            , IDataParameter[] predefinedParameters, IETLStep[] steps, IETLOutput output
                            , bool hideIndexingOptions = false, bool hideAppend = false)
        {
            // All SQL-based public overloads end here with engineOnly false, no tables and
            // tableOnly false, so a source connection is required.
            return PublishDataset(false, null, false, sql, sourceConnection, datasetPublishingOptions, predefinedParameters
                , steps, output, hideIndexingOptions, hideAppend);
        }

        /// <summary>
        /// Table-based overloads: tableOnly is true, so no SQL, source connection, parameters or
        /// ETL steps are used, and the settings object supplies the publishing options.
        /// </summary>
        public static bool PublishDataset(List<FastTable> tables, object settings, bool engineOnly = false)
        {
            return PublishDataset(engineOnly, tables, true, null, null, settings, null, null, null);
        }

        public static bool PublishDataset(List<FastTable> tables, object settings, bool engineOnly = false, bool hideIndexingOptions = false, bool hideAppend = false)
        {
            return PublishDataset(engineOnly, tables, true, null, null, settings, null, null, null, hideIndexingOptions, hideAppend);
        }

        /// <summary>
        /// Publish dataset
        /// </summary>
        /// <param name="sql">Sql to publish</param>
        /// <param name="sourceConnection">Sql connection</param>
        /// <param name="steps">Optional step of data preparation</param>
        /// <param name="output">ETL output for outcome of prepared data</param>
        /// <returns>True when the wizard was confirmed</returns>
        private static bool PublishDataset(bool engineOnly, List<FastTable> tables, bool tableOnly, string sql
                            , IConnection sourceConnection, object datasetPublishingOptions
                            , IDataParameter[] predefinedParameters, IETLStep[] steps, IETLOutput output
                            , bool hideIndexingOptions = false, bool hideAppend = false)
        {
            // Drives the wizard from a duck-typed options object: each known property is looked up
            // by name with reflection and used only when the object declares it, so callers may
            // pass any type carrying a subset of them. tableOnly chooses between publishing a list
            // of FastTables and publishing SQL from sourceConnection. engineOnly becomes the
            // wizard's ReturnEngineOnly. The result is true only when the dialog closes with OK,
            // after the edited values are copied back into the options object.
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return false;

            // SQL mode needs a source connection because its Database, DefaultSchema and bind
            // variables are read below; table mode never touches it.
            if (!tableOnly && sourceConnection == null)
                return false;

            // A trace is started on the publishing connection, and the InitAeroForm debug markers
            // bracket the form construction.
            Logger.StartTrace(conn);
            Logger.DebugStart("InitAeroForm", "");
            using (var wizard = new PublishingWizardAero(predefinedParameters))
            {
                Logger.DebugEnd("InitAeroForm", "");
                // The wizard is flagged for automation in SQL mode, and Append can only be hidden
                // in SQL mode; this path sets doNotPublish unconditionally.
                wizard.forAutomation = !tableOnly;
                wizard.HideAppend = !tableOnly && hideAppend;
                wizard.doNotPublish = true;
                wizard.ReturnEngineOnly = engineOnly;
                wizard.publishingAction = new PublishingAction(Destination.MyDB);
                // Only a lone table becomes the source schema table; with several tables the
                // multi-container setup further down handles them.
                if (tables != null && tables.Count == 1) { wizard.SourceSchemaTable = tables[0]; }
                if (!tableOnly)
                {
                    wizard.publishingAction.DerivedSql = sql;
                    if (!PreprocessBindVariables(wizard.publishingAction, conn, sourceConnection, sql, predefinedParameters))
                        return false;
                    wizard.publishingAction.OriginalConnection = sourceConnection;
                    // The default schema is the connect options' Database when that is non-empty,
                    // otherwise the connection's DefaultSchema; an empty Database with
                    // DefaultSchema "dbo" gives "dbo".
                    wizard.publishingAction.DefaultSchema = (!string.IsNullOrEmpty(sourceConnection.ConnectOptions.Database) ?
                                                             sourceConnection.ConnectOptions.Database : sourceConnection.DefaultSchema);
                    wizard.publishingAction.ETLSteps = steps;
                    wizard.publishingAction.ETLOutput = output;
                }
                else
                    wizard.lcSQL.Visible = wizard.linkLabelSQL.Visible = false;

                #region Publishing Action Defaults - Set from SnapShot
                // Each property below is read only when present; a missing property leaves the
                // action's own default in place.
                var destSchemaProp = datasetPublishingOptions.GetType().GetProperty("DestinationSchema");
                if (destSchemaProp != null)
                    wizard.publishingAction.DestinationSchema = (string)destSchemaProp.GetValue(datasetPublishingOptions, null);
                // An empty destination schema is turned into null so later code sees a single
                // unset value; the write-back after OK does the same.
                wizard.publishingAction.DestinationSchema = String.IsNullOrEmpty(wizard.publishingAction.DestinationSchema) ? null : wizard.publishingAction.DestinationSchema;

                var objTypeProp = datasetPublishingOptions.GetType().GetProperty("ObjectType");
                if (objTypeProp != null)
                    wizard.publishingAction.ObjectType = (ObjectType)objTypeProp.GetValue(datasetPublishingOptions, null);

                // Indexing options are loaded in table mode in every case, and in SQL mode unless
                // they are hidden. The property handle is fetched either way because the
                // write-back after OK uses it.
                bool idxOption = tableOnly || !hideIndexingOptions;
                var indexingTableProp = datasetPublishingOptions.GetType().GetProperty("IndexingTable");
                if (idxOption)
                {
                    if (indexingTableProp != null)
                    {
                        string idxTable = (string)indexingTableProp.GetValue(datasetPublishingOptions, null);
                        if (!String.IsNullOrEmpty(idxTable))
                        {
                            // IndexingTable travels as Base32 text of a serialized FastTable. It
                            // is decoded to bytes and read back into a FastTable, the reverse of
                            // the SaveToStream and Base32Encode step after OK.
                            using (MemoryStream stream = new MemoryStream(Global.Base32Decode(idxTable)))
                            {
                                wizard.publishingAction.IndexingTable = new FastTable(stream);
                            }
                        }
                    }
                }
                // PublicCanManage, ObjectVisibility and the users list are unboxed by direct
                // casts, so these option properties must hold exactly those types or the cast
                // throws.
                var publicCanManageProp = datasetPublishingOptions.GetType().GetProperty("PublicCanManage");
                if (publicCanManageProp != null)
                    wizard.publishingAction.PublicCanManage = (bool)publicCanManageProp.GetValue(datasetPublishingOptions, null);

                var visibilityProp = datasetPublishingOptions.GetType().GetProperty("ObjectVisibility");
                if (visibilityProp != null)
                    wizard.publishingAction.ObjectVisibility = (Visibility)visibilityProp.GetValue(datasetPublishingOptions, null);

                var usersVisibleToProp = datasetPublishingOptions.GetType().GetProperty("UsersCanManage");
                if (usersVisibleToProp != null)
                {
                    // The action's list is cleared before the saved users are added, so the
                    // options replace any default entries instead of merging with them.
                    wizard.publishingAction.UsersCanManage.Clear();
                    wizard.publishingAction.UsersCanManage.AddRange((VisibilityObject[])usersVisibleToProp.GetValue(datasetPublishingOptions, null));
                }
                var objNameProp = datasetPublishingOptions.GetType().GetProperty("ObjectName");
                if (objNameProp != null)
                    wizard.publishingAction.ObjectName = (string)objNameProp.GetValue(datasetPublishingOptions, null);
                var descriptionProp = datasetPublishingOptions.GetType().GetProperty("Description");
                if (descriptionProp != null)
                    wizard.publishingAction.Description = (string)descriptionProp.GetValue(datasetPublishingOptions, null);
                var tagsProp = datasetPublishingOptions.GetType().GetProperty("Tags");
                if (tagsProp != null)
                    wizard.publishingAction.Tags = (string[])tagsProp.GetValue(datasetPublishingOptions, null);

                var overwriteObjProp = datasetPublishingOptions.GetType().GetProperty("OverwriteObject");
                if (overwriteObjProp != null)
                    wizard.publishingAction.OverwriteObject = (bool)overwriteObjProp.GetValue(datasetPublishingOptions, null);

                var connectOptionsXmlProp = datasetPublishingOptions.GetType().GetProperty("ConnectOptionsXml");
                if (connectOptionsXmlProp != null)
                {
                    string connectOptionsXml = (string)connectOptionsXmlProp.GetValue(datasetPublishingOptions, null);
                    if (!string.IsNullOrEmpty(connectOptionsXml))
                    {
                        // The connection-changed handler is detached while the saved connection
                        // and its datasources are loaded, and reattached afterwards, so that
                        // handler does not run for this assignment.
                        wizard.ConnectionChanged -= wizard.PublishingWizard_ConnectionChanged;

                        try
                        {
                            // The saved connect-options XML is turned into a live connection; a
                            // DatabaseException leaves the wizard with no publishing connection
                            // instead of failing the call.
                            wizard.PublishingConnection = ConnectionFacade.GetConnection(ConnectMediator.CreateInstance(connectOptionsXml));
                        }
                        catch (DatabaseException)
                        {
                            wizard.PublishingConnection = null;
                        }

                        var publishingDatasourcesProp = datasetPublishingOptions.GetType().GetProperty("PublishingDatasources");
                        if (publishingDatasourcesProp != null)
                        {
                            // Datasources are restored only when non-empty connection XML was
                            // saved, because this lookup sits inside that branch.
                            wizard.publishingAction.Datasources.Clear();
                            wizard.publishingAction.Datasources.AddRange((PublishingDatasource[])publishingDatasourcesProp.GetValue(datasetPublishingOptions, null));
                        }

                        wizard.ConnectionChanged += wizard.PublishingWizard_ConnectionChanged;
                    }
                }

                var folderIdentifierProp = datasetPublishingOptions.GetType().GetProperty("FolderIdentifier");
                if (folderIdentifierProp != null)
                {
                    // FolderIdentifier is read as int?, so a null value passes straight through to
                    // the action.
                    wizard.publishingAction.FolderIdentifier = (int?)folderIdentifierProp.GetValue(datasetPublishingOptions, null);
                    // The folder control is initialized with PublishingConnection, so this must
                    // follow the connection restore above.
                    wizard.folderControl.Initialize(wizard.PublishingConnection, wizard.publishingAction.FolderIdentifier);
                }

                var containersListProp = datasetPublishingOptions.GetType().GetProperty("ContainersList");
                if (containersListProp != null)
                {
                    // A supplied container list replaces the wizard's list unless it is null or
                    // already the same instance.
                    var containerList = (BindingList<DimContainer>)containersListProp.GetValue(datasetPublishingOptions, null);
                    if (containerList != null && containerList != wizard.ContainersList)
                    {
                        wizard.ContainersList = containerList;
                    }
                    // With more than one container, or more than one table, the object name field
                    // is disabled and SetMultiContainerSettings builds one container per table.
                    // This step only runs when the options object declares ContainersList.
                    if (((wizard.ContainersList != null && wizard.ContainersList.Count > 1) || (tables != null && tables.Count > 1)) )
                    {
                        wizard.ObjectNameEnabled = false;
                        wizard.SetMultiContainerSettings(sql, tables, sourceConnection, engineOnly);
                    }
                }
                #endregion

                wizard.Text = Global.GetString("Publish to Intelligence Central");
                // HideIndexingOptions is set before InitializeAllControls so the controls are
                // built with it.
                wizard.HideIndexingOptions = hideIndexingOptions;
                wizard.InitializeAllControls();

                // The publish-type choice is offered only in SQL mode with ETL steps. When
                // ETLSqlAvailable returns false for the action and its original connection, the
                // wizard is switched to dataset-only at index 2 and the choice is locked.
                wizard.cmbPublishType.Enabled = !tableOnly && steps != null;
                if (wizard.cmbPublishType.Enabled) {
                    if(!PublishingEngine.ETLSqlAvailable(wizard.publishingAction, wizard.publishingAction.OriginalConnection, true)) {
                        wizard.PublishDatasetOnly = true;
                        wizard.cmbPublishType.SelectedIndex = 2;
                        wizard.cmbPublishType.Enabled = false;
                    }
                    else {
                        wizard.PublishDatasetOnly = false;
                    }
                }

                // Values go back to the options object only on OK; cancelling leaves the object
                // exactly as it was passed in.
                if (wizard.ShowDialog() == DialogResult.OK)
                {
                    #region Publishing Action Options Output
                    // ObjectType is written back as its int value, while on input the property
                    // value was cast to ObjectType.
                    if (objTypeProp != null)
                        objTypeProp.SetValue(datasetPublishingOptions, (int)wizard.publishingAction.ObjectType, null);

                    if (indexingTableProp != null && wizard.publishingAction.IndexingTable != null)
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            wizard.publishingAction.IndexingTable.SaveToStream(stream);
                            indexingTableProp.SetValue(datasetPublishingOptions, Global.Base32Encode(stream.ToArray()), null);
                        }
                    }

                    if (publicCanManageProp != null)
                        publicCanManageProp.SetValue(datasetPublishingOptions, wizard.publishingAction.PublicCanManage, null);

                    if (visibilityProp != null)
                        visibilityProp.SetValue(datasetPublishingOptions, wizard.publishingAction.ObjectVisibility, null);

                    if (usersVisibleToProp != null)
                        usersVisibleToProp.SetValue(datasetPublishingOptions, wizard.publishingAction.UsersCanManage.ToArray(), null);

                    if (objNameProp != null)
                        objNameProp.SetValue(datasetPublishingOptions, wizard.publishingAction.ObjectName, null);

                    if (descriptionProp != null)
                        descriptionProp.SetValue(datasetPublishingOptions, wizard.publishingAction.Description, null);

                    if (tagsProp != null)
                        tagsProp.SetValue(datasetPublishingOptions, wizard.publishingAction.Tags, null);

                    if (folderIdentifierProp != null)
                        folderIdentifierProp.SetValue(datasetPublishingOptions, wizard.publishingAction.FolderIdentifier, null);

                    if (overwriteObjProp != null)
                        overwriteObjProp.SetValue(datasetPublishingOptions, wizard.publishingAction.OverwriteObject, null);

                    if (connectOptionsXmlProp != null)
                        connectOptionsXmlProp.SetValue(datasetPublishingOptions, wizard.PublishingConnection.ConnectOptions.Xml, null);

                    // WorkingSql is only written, never read: it receives the action's DerivedSql
                    // as it stands after the dialog.
                    var workingSql = datasetPublishingOptions.GetType().GetProperty("WorkingSql");
                    if (workingSql != null)
                        workingSql.SetValue(datasetPublishingOptions, wizard.publishingAction.DerivedSql, null);

                    // As on input, an empty destination schema is stored as null.
                    if (destSchemaProp != null)
                        destSchemaProp.SetValue(datasetPublishingOptions, (!string.IsNullOrEmpty(wizard.publishingAction.DestinationSchema) ? wizard.publishingAction.DestinationSchema : null), null);

                    // Datasources and containers are written back only when non-empty, so an empty
                    // result leaves the caller's earlier values in place.
                    if (wizard.publishingAction.Datasources.Count > 0)
                    {
                        var publishingDatasourcesProp = datasetPublishingOptions.GetType().GetProperty("PublishingDatasources");
                        if (publishingDatasourcesProp != null)
                            publishingDatasourcesProp.SetValue(datasetPublishingOptions, wizard.publishingAction.Datasources.ToArray(), null);
                    }

                    if (wizard.ContainersList != null && wizard.ContainersList.Count > 0)
                    {
                        if (containersListProp != null)
                            containersListProp.SetValue(datasetPublishingOptions, wizard.ContainersList, null);
                    }
                    #endregion
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Publishes one table through PublishDatasetByExternalTable with engineOnly false. The
        /// engine that call returns is not kept, and the method returns true once that call
        /// returns.
        /// </summary>
        public static bool PublishDataset(string sql, string schema
                        , FastTable table
                        , IConnection connection)
        {
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return false;

            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return false;

            using (var wizard = new PublishingWizardAero())
            {
                wizard.PublishDatasetByExternalTable(sql, schema, table, connection,false);
                return true;
            }
        }

        public static bool PublishDataset(string sql, string schema
                        , FastTable table
                        , IConnection connection,bool hideAppend)
        {
            // Forwards with indexing options left visible.
            return PublishDataset(sql, schema, table, connection, hideAppend, false);
        }

        public static bool PublishDataset(string sql, string schema
                        , FastTable table
                        , IConnection connection, bool hideAppend, bool hideIndexing)
        {
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return false;

            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return false;

            using (var wizard = new PublishingWizardAero())
            {
                // HideAppend and HideIndexingOptions are set before PublishDatasetByExternalTable,
                // which reads HideAppend after InitializeAllControls to configure the overwrite
                // and append boxes.
                wizard.HideAppend = hideAppend;
                wizard.HideIndexingOptions = hideIndexing;
                wizard.PublishDatasetByExternalTable(sql, schema, table, connection, false);
                return true;
            }
        }

        /// <summary>
        /// Publishes dimension viewer tables as containers; an empty table list returns false
        /// before the support check runs.
        /// </summary>
        public static bool PublishDimViewerDatasets(string sql, string schema
                    , List<FastTable> tables
                    , IConnection connection)
        {
            // This check uses the overload without the out connection, since no bind variables are
            // processed on the multi-table path.
            if (!CheckForPublishingConnection())
                return false;

            if (tables.Count < 1)
                return false;

            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return false;

            using (var wizard = new PublishingWizardAero())
            {
                wizard.PublishDatasetByExternalTable(sql, schema, tables, connection, false);
                return true;
            }
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Instance overloads that default engineOnly to true: the wizard is set to
        /// ReturnEngineOnly, and the call yields EngineToReturn on OK and null otherwise.
        /// </summary>
        public IPublishingEngine PublishDatasetByExternalTable(string sql, string schema
                                                 , FastTable table
                                                 , IConnection connection)
        {
            return PublishDatasetByExternalTable(sql, schema, table, connection, true);
        }

        public IPublishingEngine PublishDatasetByExternalTable(string sql, string schema
                                                 , List<FastTable> tables
                                                 , IConnection connection)
        {
            return PublishDatasetByExternalTable(sql, schema, tables, connection, true);
        }

        /// <summary>
        /// Replaces each run of whitespace with one underscore, then drops every character other
        /// than ASCII letters, digits, dots and underscores. For example, "Net Sales #1" becomes
        /// "Net_Sales_#1" and then "Net_Sales_1".
        /// </summary>
        private string RemoveSpecialChars(string input)
        {
            input = Regex.Replace(input, @"\s+", "_");
            return Regex.Replace(input, @"[^0-9a-zA-Z\._]", string.Empty);
        }

        /// <summary>
        /// Multi-table form of the external-table entry. A null or empty list, or a missing
        /// publishing connection, returns null. Otherwise it sets up the containers, initializes
        /// the controls, shows the dialog and returns EngineToReturn on OK.
        /// </summary>
        public IPublishingEngine PublishDatasetByExternalTable(string sql, string schema
                                                , List<FastTable> tables
                                                , IConnection connection, bool engineOnly)
        {
            if (!CheckForPublishingConnection() || tables == null || tables.Count == 0)
                return null;

            var dest = Destination.MyDB;

            switch (dest)
            {
                case Destination.LocalRepository:
                    Text = Global.GetString("Store to Local Storage");
                    break;
                case Destination.MyDB:
                    SetMultiContainerSettings(sql, tables, connection, engineOnly);
                    if (!InitializeAllControls()) return null;
                    if (ShowDialog() == DialogResult.OK)
                        return EngineToReturn;
                    else
                        return null;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Builds or completes one DimContainer per table in ContainersList, matched by the table's
        /// position in the list, then picks the publish type from the resulting container count. It
        /// leaves SourceSchemaTable, ReturnEngineOnly and publishingAction.TableToUse set from the
        /// last table processed.
        /// </summary>
        private void SetMultiContainerSettings(string sql, List<FastTable> tables, IConnection connection, bool engineOnly)
        {
            Text = Global.GetString("Publish to Intelligence Central");
            if (ContainersList == null)
                ContainersList = new BindingList<DimContainer>();

            int pos = 0;
            foreach (FastTable table in tables)
            {
                if (table.TableName == null || table.TableName.Equals(String.Empty))
                    table.TableName = "DimensionViewContainer" + tables.TakeWhile((n) => n != table).Count().ToString();

                // Names are cleaned after defaulting, so both supplied and generated names pass
                // through RemoveSpecialChars.
                table.TableName = RemoveSpecialChars(table.TableName);

                // Outside engine-only mode each table gets a new action. In engine-only mode an
                // existing action is reused, and its fields are overwritten for each table.
                if (publishingAction == null || !engineOnly)
                        publishingAction = new PublishingAction(Destination.MyDB);

                publishingAction.OriginalConnection = connection;
                publishingAction.ObjectType = ObjectType.DimContainer;
                publishingAction.SchedulingType = SchedulingType.OnDemand;
                // A null SQL becomes an empty string, so the action always holds a non-null
                // DerivedSql.
                publishingAction.DerivedSql = sql != null ? sql : String.Empty;
                publishingAction.TableToUse = table;
                publishingAction.Tags = new string[] { };

                // A new container is appended when pos is past the end of the list. An existing
                // container at pos keeps its own settings and receives this action only when it
                // has none.
                if (!ContainersList.IsValidIndex(pos))
                {
                    ContainersList.Add(new DimContainer
                    {
                        PublishAction = publishingAction,
                        Position = pos,
                        Include = true,
                        Name = publishingAction.TableToUse.TableName,
                        Description = publishingAction.Description
                    });
                }
                else if (ContainersList[pos].PublishAction == null)
                {
                    ContainersList[pos].PublishAction = publishingAction;
                }
                SourceSchemaTable = table;
                // The publish type is locked on each pass because it is set below from the final
                // container count.
                cmbPublishType.Enabled = false;
                ReturnEngineOnly = engineOnly;

                pos += 1;
            }

            // More than one container adds a "Dim DataSet" entry to the publish-type list and
            // selects it. A single container selects index 2, the same index PublishDataset sets
            // for dataset-only publishing.
            if (ContainersList.Count() > 1)
            {       
                cmbPublishType.Properties.Items.Add("Dim DataSet", "DimDataSet", 810);
                cmbPublishType.SelectItemByDescription("Dim DataSet");
                return;
            }
            else
                cmbPublishType.SelectedIndex = 2;        
        }

        /// <summary>
        /// Single-table entry that prepares an on-demand Table action, reusing publishingAction
        /// when one is already set. It returns EngineToReturn on OK, or null on cancel or on any
        /// failed check.
        /// </summary>
        public IPublishingEngine PublishDatasetByExternalTable(string sql, string schema
                                                 , FastTable table
                                                 , IConnection connection, bool engineOnly)
        {
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return null;

            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return null;

            switch (dest)
            {
                case Destination.LocalRepository:
                    Text = Global.GetString("Store to Local Storage");
                    break;
                case Destination.MyDB:
                    Text = Global.GetString("Publish to Intelligence Central");
                    if (publishingAction == null)
                        publishingAction = new PublishingAction(Destination.MyDB);
                    publishingAction.OriginalConnection = connection;
                    publishingAction.ObjectType = ObjectType.Table;
                    publishingAction.SchedulingType = SchedulingType.OnDemand;
                    publishingAction.DerivedSql = sql;
                    if (!PreprocessBindVariables(publishingAction, conn, connection, sql, null))
                        return null;
                    publishingAction.DefaultSchema = schema;
                    publishingAction.TableToUse = table;
                    SourceSchemaTable = table;
                    // Publish type index 2 is selected and locked, matching the dataset-only
                    // choice used elsewhere in this class.
                    cmbPublishType.SelectedIndex = 2;
                    cmbPublishType.Enabled = false;
                    ReturnEngineOnly = engineOnly;
                    if (!InitializeAllControls()) return null;
                    // With HideAppend, overwrite is shown as a standard checkbox that is forced on
                    // and disabled, and the append box is hidden, so overwrite is the only choice.
                    // Otherwise both boxes use the radio style.
                    if (HideAppend)
                    {
                        chkOverwrite.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
                        chkOverwrite.Checked = true;
                        chkOverwrite.Enabled = false;
                        ceAppend.Visible = false;
                    }
                    else
                    {
                        chkOverwrite.Properties.CheckStyle = ceAppend.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                    }
                    if (ShowDialog() == DialogResult.OK)
                        return EngineToReturn;
                    else
                        return null;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Publishes SQL as a table or virtual view on demand and returns true only when the wizard
        /// closes with OK.
        /// </summary>
        public static bool PublishView(string sql, string schema
                            , IConnection connection
                            , FastTable ft)
        {
            IConnection conn = null;
            if (!CheckForPublishingConnection(out conn))
                return false;

            var dest = Destination.MyDB;
            if (!isPublishingSupported(connection) && dest == Destination.MyDB)
                return false;

            using (var form = new PublishingWizardAero())
            {
                switch (dest)
                {
                    case Destination.LocalRepository:
                        form.Text = Global.GetString("Store to Local Storage");
                        break;
                    case Destination.MyDB:
                        form.Text = Global.GetString("Publish to Intelligence Central");
                        form.publishingAction = new PublishingAction(Destination.MyDB);
                        form.publishingAction.DerivedSql = sql;
                        if (!PreprocessBindVariables(form.publishingAction, conn, connection, sql, null))
                            return false;
                        form.publishingAction.OriginalConnection = connection;
                        form.publishingAction.SchedulingType = SchedulingType.OnDemand;
                        form.publishingAction.DefaultSchema = schema;
                        form.SourceSchemaTable = ft;

                        // Sources that PublishingHelper.IsLocalDatabase reports as local, judged
                        // by provider type, publish as a Table; all other sources publish as a
                        // VirtualView.
                        if (PublishingHelper.IsLocalDatabase(connection.Provider.Type))
                            form.publishingAction.ObjectType = ObjectType.Table;
                        else
                            form.publishingAction.ObjectType = ObjectType.VirtualView;

                        if (!form.InitializeAllControls()) return false;
                        if (form.ShowDialog() == DialogResult.OK)
                            return true;
                        else
                            return false;
                }
            }

            return false;
        }
        #endregion Instance Methods
    }
    #endregion
}
