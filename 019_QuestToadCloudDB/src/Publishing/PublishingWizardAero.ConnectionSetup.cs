/*
 * Handles the destination-connection side of the publishing wizard, plus page navigation and the
 * Apply and Reset buttons. A popup connection tree, restricted to the group of mediatorTS, lets
 * the user pick a CloudDBConnection. That pick is stored in PublishingConnection and shown in
 * cbeConnection. Before the wizard is used, the static CheckForPublishingConnection finds or opens
 * a TeamServer-type connection, trying in order an already visible one, the last published
 * destination and the first such node in the hierarchy. It then starts a background prefetch of
 * object info for that connection. The instance methods share publishingAction, which holds the
 * object type, file type, derived SQL and bind variables that the indexing, SQL and bind-variable
 * pages read, and they switch wizardControlPublish between pages from summary links.
 */
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraWizard;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Documentation;
using Quest.Toad.ReportBuilder.Controls;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.Trimming;
using Quest.Toad.WebBrowser;
using System.Diagnostics;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using Quest.Toad.Gui;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Threading;
using Quest.Toad.CloudDB.Trl.Publishing;
using Quest.Toad.Publishing;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Grouping;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.CloudDB.Utils;
using Quest.WorkflowInterface;

namespace Quest.Toad.CloudDB.Publishing
{
    public partial class PublishingWizardAero : BaseDialogForm, Quest.Toad.Publishing.IPublishingWizard
    {
        /// <summary>
        /// Projects each row's "FinalName" into a display name. For Automation objects, every
        /// "FILE\" is removed and, unless the file type is one of the listed kinds, the directory
        /// and extension are dropped too: "FILE\Sales.csv" becomes "Sales", or stays "Sales.csv"
        /// for a listed type. Returns null, not an empty list, when the input is null or any row
        /// fails.
        /// </summary>
        private List<string> GetObjectNames(IEnumerable<FastRow> existingObjects)
        {
            List<string> list = null;
            if (existingObjects != null)
            {
                try
                {
                    // ToList runs the whole projection inside the try, so a failure on any single
                    // row, such as a missing column or a null value, leaves list null and no
                    // partial list is returned.
                    list = existingObjects.Select(obj =>
                    {
                        var value = obj["FinalName"].ToString();
                        if (publishingAction.ObjectType == Quest.Toad.Publishing.ObjectType.Automation)
                        {
                            // Replace strips every occurrence of the marker anywhere in the name,
                            // not only a leading one.
                            value = value.Replace("FILE\\", "");
                            if (!publishingAction.FileType.In(new[] { "URL", "DBCONNECTION", "FTP",
                                "NAMEDSQL", "DBOBJECT" }))
                            {
                                // GetFileNameWithoutExtension also drops any remaining directory
                                // part, so "a\b.txt" yields "b".
                                value = Path.GetFileNameWithoutExtension(value);
                            }
                        }
                        return value;
                    }).ToList();
                }
                catch
                {
                    // ignored
                }
            }
            return list;
        }


        /// <summary>
        /// Builds the connection tree lazily and docks it in the popup container. The null check
        /// makes repeated calls harmless, and the event handlers are attached only once, on
        /// creation, so selections are not handled twice.
        /// </summary>
        private void SetUpConnectionControl()
        {
            if (connectionControlQuery == null)
            {
                connectionControlQuery = new ConnectionControl();
                popupContainerControl1.Controls.Add(connectionControlQuery);
                connectionControlQuery.Dock = DockStyle.Fill;
                connectionControlQuery.Connection = null;
                connectionControlQuery.DocumentsItemVisible = BarItemVisibility.Always;
                helpTopicProvider.SetHelpFile(connectionControlQuery, string.Empty);
                helpTopicProvider.SetHelpTopic(connectionControlQuery, string.Empty);
                connectionControlQuery.Name = "connectionControlQuery";
                connectionControlQuery.NewGroupConnectionVisible = BarItemVisibility.Always;
                connectionControlQuery.PropertiesVisible = BarItemVisibility.Never;
                connectionControlQuery.ReconnectVisible = BarItemVisibility.Always;
                connectionControlQuery.SecurityMigrationVisible = BarItemVisibility.Never;
                connectionControlQuery.SelectColumnsVisibility = BarItemVisibility.Always;
                connectionControlQuery.SetCurrentConnectionVisible = BarItemVisibility.Always;
                connectionControlQuery.ToolBarVisible = false;
                // Limits the tree to the group that mediatorTS belongs to. The same call is
                // repeated when a group node is selected, to restore this filter.
                connectionControlQuery.HideAllGroupsExceptThisOne(mediatorTS);
                connectionControlQuery.ShowColumns(ConnectionControl.ColumnNames.Server);
                // Focus changes drive selection handling, while clicks and Return only close the
                // popup; the chosen connection is applied in
                // connectionControlQuery_SelectionChange.
                connectionControlQuery.FocusChange += connectionControlQuery_SelectionChange;
                connectionControlQuery.ConnectionTree.MouseClick += ConnectionTree_MouseClick;
                connectionControlQuery.ConnectionTree.KeyUp += ConnectionTree_KeyUp;
            }
        }

        /// <summary>
        /// Scans the visible connections whose Type is "TeamServer". The first one found becomes
        /// the fallback, and a later one whose Description equals the last destination description
        /// replaces it and ends the loop. With A and B visible and "B" stored, A is taken first and
        /// then B wins. With none visible, both the result and connection are null.
        /// </summary>
        private static ConnectMediator GetAvailableRALLEREXConnection(out Toad.Db.IConnection connection)
        {
            Logger.DebugStart("GetAvailableRALLEREXConnection", "");
            ConnectMediator connectionToUse = null;
            connection = null;

            // The stored description is compared only with connections found after the first
            // match, because the first match is taken before any comparison.
            string LastUsedRALLEREX = PublishingSettings.Instance.LastDestinationDesc;

            foreach (Toad.Db.Connection conn in Global.VisibleConnections)
            {
                if (conn.Type == "TeamServer")
                {
                    if (connectionToUse == null)
                    {
                        connection = conn;
                        connectionToUse = conn.ConnectOptions;
                    }
                    else if (conn.Description == LastUsedRALLEREX)
                    {
                        connection = conn;
                        connectionToUse = conn.ConnectOptions;
                        break;
                    }
                }
            }
            Logger.DebugEnd("GetAvailableRALLEREXConnection", "");
            return connectionToUse;
        }

        /// <summary>
        /// Chooses a TeamServer mediator from the connection hierarchy. The last published
        /// destination is preferred when both its stored form and the hierarchy copy carry a
        /// password or save it; otherwise the first TeamServer node is used. When connect is true,
        /// the chosen mediator is opened, and the fallback is opened only if it has credentials.
        /// </summary>
        private static ConnectMediator GetDefaultRALLEREXConnection(bool connect)
        {
            Logger.DebugStart("GetDefaultRALLEREXConnection", "");
            NodeCollection nodes = Global.ConnHierarchy.FindAll(typeof(TeamServerConnectMediator));
            ConnectMediator mediator = null;
            PublishingSettings appGuiSettings = PublishingSettings.Instance;
            if (!String.IsNullOrEmpty(appGuiSettings.LastPublishedDestination))
            {
                try
                {
                    // LastPublishedDestination holds a serialized mediator, which is rebuilt here
                    // and then matched against the hierarchy, so a destination that has been
                    // deleted there yields no match.
                    ConnectMediator cm = ConnectMediator.CreateInstance(appGuiSettings.LastPublishedDestination);
                    if ((cm != null) && (!String.IsNullOrEmpty(cm.Password) || cm.SavePassword))
                    {
                        mediator = Global.ConnHierarchy.Find(cm, false);
                        if ((mediator != null) && (!String.IsNullOrEmpty(mediator.Password) || mediator.SavePassword))
                        {
                            if (connect)
                            {
                                ConnectionFacade.GetConnection(mediator, true);
                            }
                            Logger.DebugEnd("GetDefaultRALLEREXConnection", "");
                            return mediator;
                        }
                    }
                }
                catch (Exception)
                {
                    // A stored destination that cannot be rebuilt or connected is cleared, so
                    // later calls stop retrying it and go straight to the hierarchy fallback.
                    appGuiSettings.LastPublishedDestination = String.Empty;
                }
            }
            // If the stored destination was found but lacked credentials, mediator still holds it
            // here. It is replaced only when the hierarchy has TeamServer nodes.
            if (nodes.Count > 0)
            {
                try
                {
                    mediator = Global.ConnHierarchy.Find(nodes[0].ConnectOptions, false);
                    if (mediator != null)
                    {
                        if (connect && (!String.IsNullOrEmpty(mediator.Password) || mediator.SavePassword))
                        {
                            ConnectionFacade.GetConnection(mediator, true);
                        }
                        Logger.DebugEnd("GetDefaultRALLEREXConnection", "");
                        return mediator;
                    }
                }
                catch (Exception)
                {
                    // The fallback path clears the stored destination as well, even though that
                    // destination may not be the one that failed.
                    appGuiSettings.LastPublishedDestination = String.Empty;
                }
            }
            Logger.DebugEnd("GetDefaultRALLEREXConnection", "");
            return mediator;
        }

        /// <summary>
        /// Supplies the popup editor's value: the tree's current connection name when one exists,
        /// otherwise whatever text the user typed.
        /// </summary>
        private void cbeConnection_QueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            e.Value = connectionControlQuery.Connection != null ?
                connectionControlQuery.Connection.Name : cbeConnection.Text;
        }

        /// <summary>
        /// For a leaf node, opens its connection and adopts it only when the tree's resulting
        /// connection is a CloudDBConnection; any other type leaves the previous choice untouched.
        /// Selecting a group node just re-applies the group filter. On failure, a node matching the
        /// last published destination is cleared from settings before the exception is rethrown.
        /// </summary>
        private void connectionControlQuery_SelectionChange(object sender, ConnectionControlSelectionArgs e)
        {
            try
            {
                if (!e.HierarchyNode.IsGroup)
                {
                    // Any warning from a previous selection is cleared before the new connection
                    // attempt, so a stale message does not survive a successful pick.
                    connectionWarning = String.Empty;
                    ConnectionFacade.GetConnection(e.HierarchyNode.ConnectOptions, true);

                    if (!(connectionControlQuery.Connection is CloudDBConnection))
                        return;

                    cbeConnection.Text = e.HierarchyNode.Name;
                    PublishingConnection = connectionControlQuery.Connection;
                }
                else
                {
                    connectionControlQuery.HideAllGroupsExceptThisOne(mediatorTS);
                }
            }
            catch (Exception ex)
            {
                if (e.HierarchyNode.ConnectOptions.Xml == settings.LastPublishedDestination)
                    settings.LastPublishedDestination = String.Empty;

                throw ex;
            }
        }

        /// <summary>
        /// Return closes the popup so a keyboard selection is committed, the same way a left mouse
        /// click is.
        /// </summary>
        private void ConnectionTree_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode.Equals(Keys.Return)) || (e.KeyCode.Equals(Keys.Return)))
                popupContainerControl1.OwnerEdit.ClosePopup();
        }

        private void ConnectionTree_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Left))
                popupContainerControl1.OwnerEdit.ClosePopup();
        }

        /// <summary>
        /// Opens the properties dialog for the current publishing connection or, when none exists,
        /// for mediatorTS placed under the "Intelligence Central" group path. Afterwards, if the
        /// tree's connection name differs from the combo's value, that connection is opened anew
        /// and adopted as the publishing connection.
        /// </summary>
        private void btnConnectionProperties_Click(object sender, EventArgs e)
        {
            if (publishingConnection != null)
            {
                ConnectionPropertiesForm.ShowDialog((Toad.Db.Connection)publishingConnection);
            }
            else
            {
                mediatorTS.GroupPath = "Intelligence Central";
                Quest.Toad.ConnectionManager.ConnectionPropertiesForm.ShowDialog(mediatorTS);
            }

            if ((connectionControlQuery.Connection != null) &&
                (!cbeConnection.EditValue.Equals(connectionControlQuery.Connection.Name)))
            {
                ConnectionFacade.NewConnection(connectionControlQuery.Connection.ConnectOptions as ConnectMediator);
                cbeConnection.EditValue = connectionControlQuery.Connection.Name;
                PublishingConnection = connectionControlQuery.Connection;
            }
        }

        /// <summary>
        /// Changing the publish type refreshes, in this order, the summary links, object name,
        /// object list, authentication keys and summary, and the variable controls.
        /// </summary>
        private void cmbPublishType_SelectedIndexChanged(object sender, EventArgs e)
        {
            setSummaryLinksPerPublishType();
            SetObjectName();
            LoadAllObjects();
            publishingAuthenticationControl1.SetAllowedKeys();
            linkLabelAuthentication.Text = publishingAuthenticationControl1.GetSummary(peFTPwarning);
            ShowOrHideVariableControls(false);
            // Update the finish button after showing or hiding variables
            ValidateFinishButton();
        }

        /// <summary>
        /// Runs only while the indexing control has no table definition rows, so index edits
        /// survive revisiting the page. When not overwriting and the object exists, the existing
        /// object's indexing is loaded. Otherwise columns come from SourceSchemaTable, or are
        /// parsed from the SQL only when it has no bind parameters. With bind parameters and no
        /// SourceSchemaTable, the control is left uninitialized but the summary is still refreshed.
        /// </summary>
        private void InitializePublishingIndexingControl()
        {
            if ((publishingIndexingControl1.NewTableDefinition == null) ||
                (publishingIndexingControl1.NewTableDefinition.Rows.Count == 0))
            {
                IDataParameter[] bindVars;

                if (!publishingAction.OverwriteObject)
                {
                    var existingTrl = GetCurrentObjectTrl();

                    if (existingTrl != null && objectExist)
                    {
                        LoadExistingIndexingInfo(existingTrl);
                        RefreshIndexingSummary();
                        return;
                    }
                }

                bindVars = Db.SqlFunction.EvaluateParameters(publishingAction.OriginalConnection, publishingAction.DerivedSql);

                if (SourceSchemaTable != null)
                    publishingIndexingControl1.Initialize(SourceSchemaTable);
                else if (bindVars.Length == 0)
                    publishingIndexingControl1.Initialize(LoadSchema());

                RefreshIndexingSummary();
            }
        }

        /// <summary>
        /// When set, this schema takes priority over columns derived from the SQL text for the
        /// indexing page.
        /// </summary>
        public FastTable SourceSchemaTable { get; set; }

        /// <summary>
        /// Casts every element to IDataParameter, so a non-parameter element throws
        /// InvalidCastException, and stores each one under its ParameterName through the
        /// collection's indexer.
        /// </summary>
        public static PredefinedParameterCollection ConvertToPredefinedParameterCollection(object[] bindVars)
        {
            var predefinedParameters = new PredefinedParameterCollection();
            foreach (var bindVar in bindVars)
            {
                var parameter = (IDataParameter)bindVar;
                predefinedParameters[parameter.ParameterName] = parameter;
            }
            return predefinedParameters;
        }

        /// <summary>
        /// Derives the distinct column names referenced by the derived SQL, while showing a busy
        /// indicator. Empty SQL gives an empty list. Outside batch mode, the parameters of the
        /// first statement are resolved and, when the SQL matches the connection type's regex, the
        /// SQL is rewritten with those values before analysis. Every parser chunk is then analyzed
        /// against the default schema.
        /// </summary>
        private List<string> LoadSchema()
        {
            using (new Busy())
            {
                var columnNames = new List<string>();
                if (!String.IsNullOrEmpty(publishingAction.DerivedSql))
                {
                    // Trailing terminators are removed first: "select a from t;\r\n" becomes
                    // "select a from t".
                    string m_sql = publishingAction.DerivedSql.TrimEnd(';', '\r', '\n');
                    IDataParameter[] parameters = new IDataParameter[0];
                    Toad.Db.Connection connection = (Toad.Db.Connection)publishingAction.OriginalConnection;
                    IDataParameter[] bindVars = new IDataParameter[0];
                    if (!Global.BatchMode)
                    {
                        var predefinedParameters = new PredefinedParameterCollection();
                        if (this.predefinedParameters != null)
                        {
                            foreach (IDataParameter p in this.predefinedParameters)
                            {
                                // Each predefined parameter is copied into a new SqlParameter
                                // holding only its name and value, and the copies go into a local
                                // collection that shadows the field of the same name.
                                var newP = new SqlParameter(p.ParameterName, p.Value);
                                predefinedParameters.Add(p.ParameterName, newP);
                            }
                        }
                        
                        // Only the first chunk's text is used to collect statement parameters,
                        // even when the script holds several statements.
                        Toad.Util.StatementParameter[] statementParams = Global.StatementParameters(connection,
                            connection.Parser.Chunks(m_sql).FirstOrDefault().Text.Trim(),
                            predefinedParameters);
                        bindVars = statementParams;

                        Regex rUsing = Db.SqlFunction.GetRegex(((Toad.Db.Connection)publishingAction.OriginalConnection).Type);
                        Match match = rUsing.Match(m_sql);
                        // The SQL is rewritten only on a regex match; otherwise the original text
                        // is analyzed with its placeholders still in place.
                        if (match.Success)
                            m_sql = Db.SqlFunction.EvaluateSql((Toad.Db.Connection)publishingAction.OriginalConnection, m_sql, bindVars, out parameters);
                    }
                    var analyzer = new Toad.LocalStorage.QueryAnalyzer((Toad.Db.Connection)publishingAction.OriginalConnection);
                    foreach (var chunk in ((Toad.Db.Connection)publishingAction.OriginalConnection).Parser.Chunks(m_sql))
                    {
                        var tablesAndColumns = analyzer.GetTablesAndColumns(chunk, publishingAction.DefaultSchema);
                        foreach (var column in tablesAndColumns.Columns)
                        {
                            // Names are de-duplicated across all chunks and tables in first-seen
                            // order, so two tables that both expose "ID" contribute a single "ID".
                            if (!columnNames.Contains(column.Name))
                                columnNames.Add(column.Name);
                        }
                    }
                }
                return columnNames;
            }
        }

        /// <summary>
        /// Convenience overload that discards the found connection and keeps only the yes-or-no
        /// result.
        /// </summary>
        private static bool CheckForPublishingConnection()
        {
            IConnection connection;
            return CheckForPublishingConnection(out connection);
        }

        /// <summary>
        /// Returns true with an open TeamServer connection, or false with null after telling the
        /// user why. When no TeamServer node exists at all, an information dialog with a link is
        /// shown. Otherwise a visible connection is preferred, then the default mediator through
        /// the connection dialog. On success, object info is prefetched on a background thread
        /// before returning.
        /// </summary>
        private static bool CheckForPublishingConnection(out Toad.Db.IConnection connection)
        {
            Logger.DebugStart("CheckForPublishingConnection", "");
            NodeCollection nodes = Global.ConnHierarchy.FindAll(typeof(TeamServerConnectMediator));
            Toad.Db.IConnection connectionToUse = null;
            if (nodes.Count == 0)
            {
                /// No intelligence server connections.  Tell the user that they have to
                /// create at least one intelligence server connection before they can 
                /// publish.      
                using (System.Windows.Forms.WebBrowser wb = new System.Windows.Forms.WebBrowser())
                {
                    // The message is passed through Global.GetString, and the resolved link is
                    // appended after it in the HTML below.
                    string intelligenceServerText = Global.GetString("Toad did not detect a Toad Intelligence Central connection.  You must have at least one Toad Intelligence Central connection before you can publish to a Toad Intelligence Central Server.  To learn more about Toad Intelligence Central, visit ");
                    string link = ToadResolver.ResolveLink("toad://toadbisuite");

                    PanelControl plLabels = new PanelControl();
                    plLabels.Controls.Add(wb);
                    wb.Dock = DockStyle.Fill;
                    Font f = plLabels.Appearance.Font;

                    StringBuilder sb = new StringBuilder("<head><body>");
                    sb.AppendFormat("<p style=\"font-family:arial;font-size:11px;margin-top:0;margin-bottom:4px;\">{0}", intelligenceServerText);
                    sb.AppendFormat("<a href=\"{0}\">{1}</a>.</p>", link, link.Replace("http://www.", ""));
                    sb.AppendLine("</style>");
                    sb.AppendLine("</body></head>");
                    wb.DocumentText = sb.ToString();
                    // The navigation handler is attached only while the modal confirmation is open
                    // and is detached right after, so clicks open the link externally instead of
                    // inside the embedded browser.
                    wb.Navigating += webBrowser_Navigating;
                    ConfirmationForm.Show(Confirmations.IntervalMinutesBetweenServerChecksMax, ConfirmationButtons.Close, SystemIcons.Information, Global.ApplicationTitle, string.Empty, null, plLabels);
                    wb.Navigating -= webBrowser_Navigating;
                }
                connection = null;
                return false;
            }
            else
            {
                /// We have intelligence server connections.
                ///   1. Determine which connection to use.  
                ///   2. If an available connection exists, use it.
                ///   3. Otherwise, try to connect using the most recently used connection.
                ConnectMediator connectionMediatorToUse = GetAvailableRALLEREXConnection(out connectionToUse);
                if (connectionMediatorToUse == null)
                {
                    // The default mediator is not connected here; the connection dialog that
                    // follows does the connecting and may return null if the user does not
                    // connect.
                    connectionMediatorToUse = GetDefaultRALLEREXConnection(false);
                    connectionToUse = ConnectionForm.ShowConnectionDialog(connectionMediatorToUse, false, true);
                }

                if ((connectionMediatorToUse != null) && (connectionToUse != null))
                {
                    try
                    {
                        // Object info for the chosen server is prefetched on a separate thread, so
                        // the wizard does not wait for it. A failure to start the thread is
                        // swallowed here. Exceptions inside PrefetchAllObjectInfo are caught and
                        // ignored on that thread.
                        var cacheTask = new System.Threading.Thread(() =>
                        {
                            try
                            {
                                PrefetchAllObjectInfo(connectionToUse);
                            }
                            catch (Exception)
                            {
                            }
                        });
                        cacheTask.Start();
                    }
                    catch (Exception)
                    {
                    }

                    Logger.DebugEnd("CheckForPublishingConnection", "");
                    connection = connectionToUse;
                    return true;

                }

                /// This block will be hit if there is a RALLEREX Connection
                /// but no connection to RALLEREX was made
                ConfirmationForm.Show(Confirmations.IntervalMinutesBetweenServerChecksMax, ConfirmationButtons.Close, SystemIcons.Information, Global.ApplicationTitle,
                                    Global.GetString("You must have at least one Toad Intelligence Central connection open before you can publish."));
                Logger.DebugEnd("CheckForPublishingConnection", "");
                connection = null;
                return false;
            }
        }

        /// <summary>
        /// Marks the publish session on the connection and builds the all-object-info resource for
        /// it. It returns the number of rows fetched, and is meant to run on the background thread
        /// started by CheckForPublishingConnection.
        /// </summary>
        private static int PrefetchAllObjectInfo(IConnection connectionToUse)
        {
            Logger.DebugStart("PrefetchAllObjectInfo", "");
            PublishingHelper.SetPublishSessionVariable(connectionToUse, true, null);
            var allObjectInfo = RALLEREXAllObjectInfoTrl.CreateAllobjectInfoTrl(connectionToUse);
            Logger.DebugEnd("PrefetchAllObjectInfo", "");
            return (allObjectInfo.Data as FastTable).Rows.Count;
        }
        /// <summary>
        /// Intercepts every navigation in the embedded browser. A "toad" link is resolved to a real
        /// address, and one that still resolves to "toad" throws rather than loop. The browser's
        /// own navigation is always cancelled, and the address is opened with the system's default
        /// handler through Process.Start.
        /// </summary>
        private static void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string url = e.Url.OriginalString;
            string scheme = Toad.Trl.TrlParser.GetScheme(url);
            if (scheme == "toad")
            {
                url = ToadResolver.ResolveLink(url);
                if (Toad.Trl.TrlParser.GetScheme(url) == "toad")
                    throw new Exceptions.BaseException(string.Format("Circular reference to toad scheme ({0} to {1})", e.Url.OriginalString, url));
            }

            e.Cancel = true;
            Process.Start(url);
        }

        #region Navigation
        /// <summary>
        /// Each summary link below switches the wizard page and sets the matching title. Apply and
        /// Reset follow the sharing control's enabled state here, so they are unavailable when
        /// sharing cannot be edited.
        /// </summary>
        private void linkLabelSharing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            wizardControlPublish.SelectedPage = wizardPageSharing;
            wizardControlPublish.Text = Global.GetString("Sharing settings");
            btnApply.Enabled = objectVisibilityControl1.Enabled;
            btnReset.Enabled = objectVisibilityControl1.Enabled;
        }

        private void linkLabelIndexing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Ignored during loading, so the indexing control is not initialized from partly
            // loaded state.
            if (loading)
                return;
            InitializePublishingIndexingControl();
            wizardControlPublish.SelectedPage = wizardPageIndexing;
            wizardControlPublish.Text = Global.GetString("Indexing settings");
        }

        private void linkLabelAuthentication_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            wizardControlPublish.SelectedPage = wizardPageAuthentication;
            wizardControlPublish.Text = Global.GetString("Authentication settings");
        }

        private void linkLabelRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            wizardControlPublish.SelectedPage = wizardPageSnapshotRefresh;
            // The title compares the combo index with the ObjectType value, which assumes the
            // combo items are listed in enum order.
            if (cmbPublishType.SelectedIndex == (int)Quest.Toad.Publishing.ObjectType.Automation)
                wizardControlPublish.Text = Global.GetString("Scheduling settings");
            else
                wizardControlPublish.Text = Global.GetString("Snapshot refresh settings");
        }

        private void linkLabelSQL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The editor is seeded with the derived SQL only when it is empty, so earlier edits
            // are kept on later visits.
            if (!editorControl1.EditorHasText())
                editorControl1.Editor.Text = publishingAction.DerivedSql;
            wizardControlPublish.SelectedPage = wizardPageSQL;
            wizardControlPublish.Text = Global.GetString("SQL Script");
        }

        // We want to show Bind Variables screen when you click the link.
        private void linkBindVariables_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Servers without bind-variable support get an error, and the wizard stays on its
            // current page.
            if (!(CloudDBConnection.IsTeamServerWithBindVariables(PublishingConnection)))
            {
                string msg = Global.GetString("Publishing of scripts with bind variables isn't supported by your version of RALLEREX. Please upgrade to Toad Intelligence Central version 3.3 or later.");
                ConfirmationForm.Show(SystemIcons.Error, msg);
                return;
            }
            // The parameters control gets the publishing connection and variables only when the
            // action has bind variables; otherwise the page opens with whatever it already held.
            if (publishingAction.BindVariables != null)
            {
                pcBindVars.Connection = PublishingConnection;
                pcBindVars.Variables = publishingAction.BindVariables;
                FormatCaptionsForAutomationScript();
            }
            wizardControlPublish.SelectedPage = wizardPageBindVars;
            wizardControlPublish.Text = Global.GetString("Bind Variables and Parameters");
        }

        /// <summary>
        /// Only Automation objects of file type "SCRIPT" get the special caption formatting on the
        /// parameters control.
        /// </summary>
        private void FormatCaptionsForAutomationScript()
        {
            if (publishingAction.ObjectType == Quest.Toad.Publishing.ObjectType.Automation && publishingAction.FileType == "SCRIPT")
                Global.FormatParametersControl(pcBindVars);
        }

        #endregion

        #region WorkBook
        /// <summary>
        /// Adds one to stepCount and shows the running total, so the third call produces "3 steps
        /// selected".
        /// </summary>
        private void AppendStep(string name)
        {
            linkEdit.Text = (++stepCount) + " steps selected";
        }

        /// <summary>
        /// Recounts the selected workbook steps from the checked nodes in every tree list,
        /// optionally unchecking all of them first. Each step's Publish flag is set to its check
        /// state. The warning is shown when any checked step has unprepared outputs or prepared
        /// outputs with a count of zero. Null outputs make the null-conditional count compare
        /// unequal to 0, so that case skips the warning.
        /// </summary>
        private void ClearSteps(bool clearModel)
        {
            linkEdit.Text = "Select Steps";
            stepCount = 0;
            peWorkbookWarning.Visible = false;
            lcWorkbookWarning.Visible = false;

            foreach (ToadTreeList treeList in treeListLayout.Controls)
            {
                foreach (var node in treeList.GetNodesRecursive())
                {
                    if (clearModel)
                        node.Checked = false;

                    object item = node.GetValue((int)TreeListColumns.Description);
                    IStepWorkflow step = item as IStepWorkflow;
                    if (step != null)
                    {
                        step.Publish = node.Checked;
                        if (node.Checked)
                        {
                            AppendStep(step.Name);
                            if (step.IsOutputPrepared)
                            {
                                if (step.AvailableOutputs?.Count != 0)
                                    continue;
                            }
                            peWorkbookWarning.Visible = true;
                            lcWorkbookWarning.Visible = true;
                        }
                    }
                }
            }
        }
        #endregion

        private void btnApply_Click(object sender, EventArgs e)
        {
            // On the workbook containers page, Apply recounts the steps from the trees without
            // clearing them and saves the workflow state.
            if (wizardControlPublish.SelectedPage == wizardPagePublishConainers && forWorkbook)
            {
                ClearSteps(false);
                WorkflowEngine.Save();
            }
            else if (wizardControlPublish.SelectedPage == wizardPageSharing)
            {
                // Sharing requires at least one selected user; otherwise Apply warns and stays on
                // the page without returning to the welcome page.
                if (!objectVisibilityControl1.AtLeastOneUserToBeSharedWith())
                {
                    ConfirmationForm.Show(SystemIcons.Warning, Global.GetString("Please select at least one user to be shared with."));
                    return;
                }
                // For a secured folder with editable sharing, the warning icon is shown exactly
                // when no users are shared.
                if (publishingAction.FolderIdentifier.HasValue && publishingAction.UseSecuredFolder && objectVisibilityControl1.Enabled)
                    peSharingWaring.Visible = objectVisibilityControl1.AllSharedUsers.Count == 0;

                // The manager list is copied onto the action only when the selected folder is not
                // a secured CloudDB folder.
                if (!(folderControl.SelectedFolderTrl is CloudDBSecuredFolderTrl))
                {
                    publishingAction.UsersCanManage = objectVisibilityControl1.AllSharedUsers;
                }

                linkLabelSharing.Text = objectVisibilityControl1.GetSummary();
            }

            // Every Apply that is not rejected returns to the welcome page and commits any pending
            // edit in the containers grid.
            wizardControlPublish.SelectedPage = welcomeWizardPage;
            containersGridView.CloseEditor();
        }

        /// <summary>
        /// Restores defaults for whichever page is shown; other pages ignore Reset. For workbooks,
        /// every step reached from each workflow's main step is unflagged before the tree lists are
        /// rebuilt, so nothing stays checked.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            if (wizardControlPublish.SelectedPage == wizardPagePublishConainers && forWorkbook)
            {
                IEnumerable<IWorkflow> allWorkflows = WorkflowEngine.Workflows;
                IEnumerable<IStepWorkflow> allSteps = GetSteps(allWorkflows.Select(x => x.MainStep));

                foreach (IStepWorkflow rootStep in allSteps)
                    rootStep.Publish = false;
                CreateTreeLists();
            }
            else if (wizardControlPublish.SelectedPage == wizardPageSharing)
            {
                objectVisibilityControl1.ResetSelection();
                objectVisibilityControl1.SetDefault();
            }
            else if (wizardControlPublish.SelectedPage == wizardPageIndexing)
            {
                publishingIndexingControl1.ClearIndex();
            }
            else if (wizardControlPublish.SelectedPage == wizardPageAuthentication)
            {
                // Authentication reset drops the chosen data sources and then repopulates the data
                // source list.
                publishingAction.Datasources = null;
                publishingAuthenticationControl1.PopulateDatasourceList();
            }
            else if (wizardControlPublish.SelectedPage == wizardPageSnapshotRefresh)
            {
                publishingSnapshotSchedueler1.Reset();
            }
        }

        public void PublishingWizardAero_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// False for anything other than Automation. A "SCRIPT" counts as existing whenever an
        /// existing server object was found. Other file types also need that object to be on the
        /// current publishing connection with a display name equal to the object name text.
        /// </summary>
        private bool IsExisitingScript
        {
            get
            {
                if (publishingAction.ObjectType != Quest.Toad.Publishing.ObjectType.Automation)
                    return false;

                if (publishingAction.FileType == "SCRIPT" && existingTrlOnRALLEREX != null)
                    return true;

                return (existingTrlOnRALLEREX != null) &&
                       (existingTrlOnRALLEREX.Connection == publishingConnection) &&
                       (existingTrlOnRALLEREX.DisplayName() == cbeObjectName.Text);
            }
        }

        public BindingList<DimContainer> ContainersList
        {
            get { return containersList; }
            set { containersList = value; }
        }

        /// <summary>
        /// Readable by callers but settable only from inside this class.
        /// </summary>
        public bool HideIndexingOptions { get; private set; }
    }
}
