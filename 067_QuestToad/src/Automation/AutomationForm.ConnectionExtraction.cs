/*
 * Works out which database and FTP connections an automation script depends on, and gives the main
 * form static entry points that act on the active automation document. ExtractFtpMediators and
 * ExtractConnections walk every activity from BindVariableCheck.GetAllScriptActivities and fill
 * result lists plus a list of connection names that could not be resolved. ExtractConnections uses
 * the private FindMediatorAndAdd and the SqlCheck helpers so each connection is added only once.
 * Within ExtractConnections, connection strings found in SQL text (Analyst app only) take the
 * place of an activity's configured connections, and child scripts are walked recursively. The
 * remaining static members run only when Global.MainForm.ActiveDocument is an AutomationForm, and
 * they marshal to the UI thread with Invoke when needed.
 */
namespace Quest.Toad.Automation
{
    using ActiproSoftware.SyntaxEditor;
    using ActiproSoftware.Text;
    using ActiproSoftware.Windows.Controls.Docking;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using Quest.FastETL;
    using Quest.Toad.ActionManagement;
    using Quest.Toad.Analyst;
    using Quest.Toad.Automation;
    using Quest.Toad.Automation.Document;
    using Quest.Toad.Automation.Scheduler;
    using Quest.Toad.ConnectionManager;
    using Quest.Toad.DataCompare;
    using Quest.Toad.Db;
    using Quest.Toad.DimensionalModeling;
    using Quest.Toad.Exceptions;
    using Quest.Toad.FTP;
    using Quest.Toad.Grouping;
    using Quest.Toad.ImportExport;
    using Quest.Toad.ImportExport.CodeModel;
    using Quest.Toad.LocalStorage;
    using Quest.Toad.Map;
    using Quest.Toad.ObjectCompare;
    using Quest.Toad.Pivot;
    using Quest.Toad.Profiling;
    using Quest.Toad.Properties;
    using Quest.Toad.SmartGrid.Helpers;
    using Quest.Toad.Util;
    using Quest.Toad.Workflow;
    using Quest.Toad.Workflow.Activities;
    using Quest.Toad.Workflow.Activities.Database;
    using Quest.Toad.Workflow.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Workflow.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Automation
    /// </summary>
    /// <seealso cref="Quest.Toad.Gui.ActionDocument" />
    /// <seealso cref="Quest.Toad.Gui.IEditControlExecute" />
    /// <seealso cref="Quest.Toad.Analyst.IAnalystContext" />
    /// <seealso cref="Quest.Toad.Notification.IFocusEventSink" />
    public partial class AutomationForm : Quest.Toad.Gui.ActionDocument, Quest.Toad.Gui.IEditControlExecute, Quest.Toad.Analyst.IAnalystContext, Quest.Toad.Notification.IFocusEventSink
    {
        /// <summary>
        /// Extracts the FTP mediators.
        /// </summary>
        /// <param name="toadAutomationScript">The toad automation script.</param>
        /// <param name="notFoundConnections">The not found connections.</param>
        /// <param name="ftpActivities">The FTP activities.</param>
        /// <returns></returns>
        public static List<FTPMediator> ExtractFtpMediators(ToadAutomationScript toadAutomationScript, out List<string> notFoundConnections, out List<FtpActivity> ftpActivities)
        {
            // All three result lists are created fresh on every call, so the out lists are never
            // null, even when the script has no FTP activities.
            ftpActivities = new List<FtpActivity>();
            var ftpMediators = new List<FTPMediator>();
            notFoundConnections = new List<string>();

            // Only FtpActivity instances are looked at; every other activity type is skipped.
            foreach (var activity in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                if (activity is FtpActivity)
                {
                    var ftpScriptActivity = (FtpActivity)activity;
                    // GetConnection resolves the activity's FTP connection and, through notFound,
                    // reports a name it could not resolve.
                    var ftpMediator = ftpScriptActivity.GetConnection(out var notFound);

                    // Not-found names are recorded for every FTP activity, even one whose mediator
                    // turns out to be a duplicate, so the same name can appear more than once.
                    if (!string.IsNullOrEmpty(notFound))
                    {
                        notFoundConnections.Add(notFound);
                    }

                    // This is a linear duplicate check using FTPMediator.Equals, so each lookup is
                    // O(n) in the number of distinct mediators gathered so far.
                    var found = false;
                    foreach (var ftpMed in ftpMediators)
                    {
                        if (ftpMed.Equals(ftpMediator))
                        {
                            found = true;
                            break;
                        }
                    }

                    // The mediator and its activity are added together, which keeps the two lists
                    // parallel. Index i of ftpActivities is the first activity that used mediator
                    // i; later activities that share the same mediator are not recorded.
                    if (!found)
                    {
                        ftpMediators.Add(ftpMediator);
                        ftpActivities.Add(ftpScriptActivity);
                    }
                }
            }

            return ftpMediators;
        }

        /// <summary>
        /// Extracts the connections.
        /// </summary>
        /// <param name="toadAutomationScript">The toad automation script.</param>
        /// <param name="useProjectFiles">if set to <c>true</c> [use project files].</param>
        /// <param name="notFoundConnections">The not found connections.</param>
        /// <returns>System.Collections.Generic.List&lt;Quest.Toad.ConnectionManager.ConnectMediator&gt;.</returns>
        /// <exception cref="System.InvalidOperationException">
        /// {0}: Missing both the file and its embedded contents: {1}
        /// or
        /// {0}: Missing both the file and its embedded contents: {1}
        /// or
        /// {0}: Missing both the file and its embedded contents: {1}
        /// </exception>
        /// <exception cref="System.ApplicationException">Unable to deserialize an automation script without a valid SerializationManager instance</exception>
        public static List<ConnectMediator> ExtractConnections(ToadAutomationScript toadAutomationScript, bool useProjectFiles, out List<string> notFoundConnections)
        {
            // Every branch below passes this list through a FindMediatorAndAdd variant and assigns
            // the result back, so duplicates are filtered as the list is built.
            var connectMediators = new List<ConnectMediator>();
            notFoundConnections = new List<string>();

            foreach (var activity in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                // The first if/else-if chain gathers connections that an activity names directly,
                // such as publish destinations or configured connections. The SQL-based scan
                // further down runs for every activity, whichever branch is taken here.
                if (activity is ImportWizardActivity)
                {
                    var importWizardActivity = (ImportWizardActivity)activity;

                    // When the import uses the automation connection, its ConnectionDescription is
                    // resolved through the connection hierarchy. Otherwise the connections are
                    // read from the import template.
                    if (importWizardActivity.UseAutomationConnection)
                    {
                        connectMediators = FindMediatorAndAdd(importWizardActivity.ConnectionDescription, connectMediators, ref notFoundConnections);
                    }
                    else
                    {
                        // The template must exist as a file or as embedded XML; if neither is
                        // present the whole extraction stops with an exception. Connection strings
                        // are then read only from the embedded XML.
                        if (!File.Exists(importWizardActivity.ImportTemplate) && string.IsNullOrEmpty(importWizardActivity.ImportTemplateXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, importWizardActivity.ImportTemplate));
                        }

                        var ar = SqlCheck.ExtractTrlConnectionEmbedded(importWizardActivity.ImportTemplateXml);
                        foreach (var trln in ar)
                        {
                            // A connection string that Provider cannot turn into a mediator is
                            // kept by name in notFoundConnections instead of being dropped.
                            var cm = Provider.GetConnectMediator(trln);
                            if (cm != null)
                            {
                                connectMediators = SqlCheck.FindMediatorAndAdd(cm, connectMediators);
                            }
                            else
                            {
                                notFoundConnections.Add(trln);
                            }
                        }
                    }
                }
                else if (activity is SelectDataActivity && (((SelectDataActivity)activity).SaveDestinationType == StorageType.Publish))
                {
                    connectMediators = SqlCheck.FindMediatorAndAdd(ConnectMediator.CreateInstance(((SelectDataActivity)activity).DatasetPublishingOptions.ConnectOptionsXml), connectMediators);
                }
                else if (activity is DataCleansingActivity && (((DataCleansingActivity)activity).SaveDestinationType == StorageType.Publish))
                {
                    connectMediators = SqlCheck.FindMediatorAndAdd(ConnectMediator.CreateInstance(((DataCleansingActivity)activity).DatasetPublishingOptions.ConnectOptionsXml), connectMediators);
                }
                else if (activity is PublishActivity)
                {
                    connectMediators = SqlCheck.FindMediatorAndAdd(ConnectMediator.CreateInstance(((PublishActivity)activity).Settings.PublishingSettings.LastPublishedDestination), connectMediators);
                }
                else if (activity is DimViewActivity)
                {
                    // A DimView can add up to two connections: its publish destination, when it
                    // publishes, and its own source connection.
                    var dimViewActivity = (DimViewActivity)activity;
                    if (dimViewActivity.SaveDestinationType == StorageType.Publish)
                    {
                        connectMediators = SqlCheck.FindMediatorAndAdd(ConnectMediator.CreateInstance(dimViewActivity.Settings.PublishingSettings.LastPublishedDestination), connectMediators);
                    }

                    var dimViewConnect = ConnectMediator.CreateInstance(dimViewActivity.ConnectionMediator);
                    // A source whose provider type is "Local Storage" is left out; every other
                    // provider type is added.
                    if (dimViewConnect.ProviderType != "Local Storage")
                    {
                        connectMediators = SqlCheck.FindMediatorAndAdd(ConnectMediator.CreateInstance(dimViewActivity.ConnectionMediator), connectMediators);
                    }
                }

                // containsNoCnns decides whether the second, configuration-based chain runs. It
                // becomes true only when the SQL scan below finds connection strings for an
                // activity that is not an import or export wizard.
                var containsNoCnns = false;
                var cnnsContainedInSql = new List<string>();
                var sql = string.Empty;
                string rawSql = null;
                // The SQL scan runs only in the Analyst app. Outside it, sql stays empty and
                // containsNoCnns stays false, so every activity goes through the
                // configuration-based chain.
                if (MapValidation.IsAnalystsApp())
                {
                    sql = string.Empty;
                    var sqlList = new List<string>();

                    // Each branch fills rawSql and/or sql with the activity's query text. The
                    // later checks use rawSql when it is non-empty and fall back to sql otherwise.
                    if (activity is DataCleansingActivity)
                    {
                        var dcActivity = ((DataCleansingActivity)activity);
                        // A legacy cleansing engine holds a single SQL statement. The ETL engine
                        // can hold several, which go into sqlList and are scanned one by one.
                        if (dcActivity.LegacyEngine(""))
                        {
                            sql = rawSql = dcActivity.RestoreCleansingEngine().SQL;
                        }
                        else
                        {
                            var engine = dcActivity.RestoreCleansingETLEngine(out var etlActiveSource);
                            sqlList = DataCleansingActivity.GetSqls(engine);
                        }
                    }
                    else if (activity is ExecuteToEditorActivity)
                    {
                        // These script-based activities keep the query both as the raw script and
                        // as an embedded copy, and both are handed to the connection scan.
                        rawSql = ((ExecuteToEditorActivity)activity).SqlScript;
                        sql = ((ExecuteToEditorActivity)activity).SqlScriptEmbed;
                    }
                    else if (activity is SelectDataActivity)
                    {
                        rawSql = ((SelectDataActivity)activity).SqlScript;
                        sql = ((SelectDataActivity)activity).SqlScriptEmbed;
                    }
                    else if (activity is SelectToExcelActivity)
                    {
                        rawSql = ((SelectToExcelActivity)activity).SqlScript;
                        sql = ((SelectToExcelActivity)activity).SqlScriptEmbed;
                    }
                    else if (activity is DimViewActivity)
                    {
                        sql = rawSql = ((DimViewActivity)activity).SqlQuery;
                    }
                    else if (activity is RunAutomationScriptActivity)
                    {
                        // A Run Automation Script activity is handled by loading the child script
                        // and calling ExtractConnections on it recursively.
                        var safActivity = ((RunAutomationScriptActivity)activity);
                        var tad = BindVariableCheck.GetToadAutomationScript(activity);

                        // The child script is deserialized with the parent's SerializationManager,
                        // so a missing parent script or manager stops the extraction with an
                        // exception.
                        if (tad == null || tad.SerializationManager == null)
                        {
                            var ae = new ApplicationException("Unable to deserialize an automation script without a valid SerializationManager instance");
                            throw ae;
                        }

                        var toadAutomationXoml = string.Empty;

                        // Choice of source for the child script: if the file exists, read the file
                        // when useProjectFiles is true or there is no embedded copy, and use the
                        // embedded copy otherwise. If the file does not exist, the embedded copy
                        // is always used.
                        if (!string.IsNullOrWhiteSpace(safActivity.AutomationScript) && File.Exists(safActivity.AutomationScript))
                        {
                            if (useProjectFiles || string.IsNullOrEmpty(safActivity.ScriptEmbed))
                            {
                                // The script file is read as UTF-16 (Encoding.Unicode).
                                toadAutomationXoml = File.ReadAllText(safActivity.AutomationScript, Encoding.Unicode);
                            }
                            else
                            {
                                toadAutomationXoml = safActivity.ScriptEmbed;
                            }
                        }
                        else
                        {
                            toadAutomationXoml = safActivity.ScriptEmbed;
                        }

                        ToadAutomationScript toadAutomationScriptInternal = null;
                        toadAutomationScriptInternal = Helpers.DeserializeAutomationScript(toadAutomationXoml, tad.SerializationManager);

                        // A child script that cannot be deserialized ends the whole extraction
                        // with an exception naming its path.
                        if (toadAutomationScriptInternal == null)
                        {
                            var ae = new ApplicationException(string.Format("Unable to deserialize child automation script: {0}", safActivity.AutomationScript));
                            throw ae;
                        }

                        // The recursive call passes the same useProjectFiles flag. The child's
                        // not-found names are appended to the parent's list, and the child's
                        // mediators are appended directly instead of going through
                        // FindMediatorAndAdd.
                        var childMediators = ExtractConnections(toadAutomationScriptInternal, useProjectFiles, out var childNotFoundConnections);
                        notFoundConnections.AddRange(childNotFoundConnections);
                        if (childMediators != null)
                        {
                            connectMediators.AddRange(childMediators);
                        }
                    }
                    else if (activity is ExportWizardActivity)
                    {
                        var actActivity = ((ExportWizardActivity)activity);
                        if (!File.Exists(actActivity.ExportTemplate) && string.IsNullOrEmpty(actActivity.ExportTemplateXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, actActivity.ExportTemplate));
                        }

                        // Each SQL statement embedded in the export template is scanned on its
                        // own, and the connections found are collected into cnnsContainedInSql
                        // here.
                        var sqll = SqlCheck.ExtractEmbeddedSqlExport(actActivity.ExportTemplateXml);
                        foreach (var v in sqll)
                        {
                            cnnsContainedInSql.AddRange(SqlCheck.CheckforXQueryAndExtractConnections(v, v));
                        }

                        // sql and rawSql are cleared so that the branch at the single-SQL check is
                        // skipped. That branch would replace the list just collected rather than
                        // add to it.
                        sql = string.Empty;
                        rawSql = string.Empty;
                    }
                    else if (activity is ImportWizardActivity)
                    {
                        var aitActivity = ((ImportWizardActivity)activity);
                        if (!File.Exists(aitActivity.ImportTemplate) && string.IsNullOrEmpty(aitActivity.ImportTemplateXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, aitActivity.ImportTemplate));
                        }

                        // The import template is handled the same way as the export template: its
                        // embedded statements are scanned and the SQL text is cleared afterwards.
                        var sqll = SqlCheck.ExtractEmbeddedSqlImport(aitActivity.ImportTemplateXml);
                        foreach (var v in sqll)
                        {
                            cnnsContainedInSql.AddRange(SqlCheck.CheckforXQueryAndExtractConnections(v, v));
                        }

                        sql = string.Empty;
                        rawSql = string.Empty;
                    }
                    else if (activity is RefreshPivotReportActivity)
                    {
                        var rprActivity = ((RefreshPivotReportActivity)activity);
                        if (!File.Exists(rprActivity.PivotGridFile) && string.IsNullOrEmpty(rprActivity.PivotGridFileXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, rprActivity.PivotGridFile));
                        }

                        // The pivot SQL is taken from the "SQL" extended property of the first
                        // table in the embedded dataset.
                        var ds = SqlCheck.LoadDataSetEmbed(rprActivity.PivotGridFileXml);
                        var dtMetadata = ds.Tables[0];
                        sql = rawSql = (string)dtMetadata.ExtendedProperties["SQL"];
                    }
                    else if (activity is ToadReportActivity)
                    {
                        sql = rawSql = string.Empty;
                        var reportActivivty = ((ToadReportActivity)activity);
                        // Each report file in turn overwrites sql, so only the last file that
                        // carries SQL is scanned. On a table, the "SQL" property is preferred and
                        // "AdapterSQL" is the fallback.
                        foreach (var fileName in reportActivivty.ReportFileNames)
                        {
                            if (!File.Exists(fileName.FileName) && string.IsNullOrEmpty(fileName.Xml))
                            {
                                throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, fileName.FileName));
                            }

                            var ds = SqlCheck.LoadDataSetEmbed(fileName.Xml);

                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].ExtendedProperties.Contains("SQL"))
                                {
                                    sql = rawSql = ds.Tables[0].ExtendedProperties["SQL"].ToString();
                                }
                                else
                                {
                                    if (ds.Tables[0].ExtendedProperties.Contains("AdapterSQL"))
                                    {
                                        sql = rawSql = ds.Tables[0].ExtendedProperties["AdapterSQL"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    else if (activity is DataVisualizationActivity)
                    {
                        var datavisualActivity = ((DataVisualizationActivity)activity);
                        if (!File.Exists(datavisualActivity.VisualizationDocument) && string.IsNullOrEmpty(datavisualActivity.VisualizationDocumentXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, datavisualActivity.VisualizationDocument));
                        }

                        // ReadVisualizationDocument is given both the file path and the embedded
                        // XML, and the star schema query becomes the SQL to scan.
                        var vd = DataVisualizationActivity.ReadVisualizationDocument(datavisualActivity.VisualizationDocument, datavisualActivity.VisualizationDocumentXml);
                        sql = rawSql = vd.StarSchema.Query;
                    }
                    else if (activity is DataProfilingActivity)
                    {
                        var dpActivity = ((DataProfilingActivity)activity);
                        // SourceInformation is cast directly to ToadProfileSource to read its SQL.
                        sql = rawSql = ((ToadProfileSource)dpActivity.ProfilingOptions.SourceInformation).Sql;
                    }
                    // In the Analyst app every activity's SQL is checked for Toad Views. If any
                    // are found, the views listed in tviews abort the extraction with an
                    // InformationException that names each view on its own line.
                    var tviews = new ArrayList();
                    if (SqlCheck.ContainsToadView(string.IsNullOrEmpty(rawSql) ? sql : rawSql, ref tviews))
                    {
                        throw new InformationException(
                                                    Global.GetString(
                                                        "We do not currently support publishing automation scripts that utilize Toad Views." +
                                                        "\n" +
                                                        "Please replace the following Toad View with its SQL before publishing: " + "\n" +
                                                        "\n" +
                                                        "{0} ", string.Join(Environment.NewLine, tviews.ToArray())));
                    }
                    // A single SQL text replaces cnnsContainedInSql with the scan result. The ETL
                    // cleansing statements in sqlList are scanned and appended one at a time
                    // instead.
                    if (!string.IsNullOrEmpty(rawSql) || !string.IsNullOrEmpty(sql))
                    {
                        cnnsContainedInSql = SqlCheck.CheckforXQueryAndExtractConnections(rawSql, sql);
                    }
                    else if (sqlList.Count > 0)
                    {
                        foreach (var item in sqlList)
                        {
                            cnnsContainedInSql.AddRange(SqlCheck.CheckforXQueryAndExtractConnections(item, item));
                        }
                    }

                    if (cnnsContainedInSql.Count > 0)
                    {
                        // The SqlCheck overload resolves each connection string found and records
                        // unresolved ones in notFoundConnections.
                        connectMediators = SqlCheck.FindMediatorAndAdd(cnnsContainedInSql, connectMediators, ref notFoundConnections);
                    }

                    // Example: an ExecuteToEditor activity whose SQL names one connection sets
                    // this to true, so its configured connection is not added as well. An import
                    // wizard with the same SQL leaves it false, so its template is still read
                    // below.
                    containsNoCnns = cnnsContainedInSql.Count > 0 && !(activity is ImportWizardActivity) && !(activity is ExportWizardActivity);
                }

                if (!containsNoCnns)
                {
                    // Description and loop-branch activities carry no connections of their own.
                    // continue also skips the Variables scan at the end of the loop.
                    if (activity is DefaultDescriptionActivity ||
                        activity is LoopConnectionsBranchActivity)
                    {
                        continue;
                    }

                    if (activity is ExportWizardActivity)
                    {
                        var ewa = ((ExportWizardActivity)activity);
                        if (ewa.UseAutomationConnection && !containsNoCnns)
                        {
                            // With UseAutomationConnection the export's ConnectionDescription is
                            // resolved; otherwise the connections are read from the export
                            // template XML.
                            connectMediators = FindMediatorAndAdd(ewa.ConnectionDescription, connectMediators, ref notFoundConnections);
                        }
                        else
                        {
                            if (!File.Exists(ewa.ExportTemplate) && string.IsNullOrEmpty(ewa.ExportTemplateXml))
                            {
                                throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, ewa.ExportTemplate));
                            }

                            var xmlDoc = new XmlDocument();
                            // The embedded XML is used when present; the file is loaded only when
                            // there is no embedded copy.
                            if (string.IsNullOrEmpty(ewa.ExportTemplateXml))
                            {
                                xmlDoc.Load(ewa.ExportTemplate);
                            }
                            else
                            {
                                xmlDoc.LoadXml(ewa.ExportTemplateXml);
                            }
                            var xmlNodeList = xmlDoc.SelectSingleNode("ExportList");
                            // Enumerating the ExportList node visits its child nodes, one per
                            // export item.
                            foreach (var xxn in xmlNodeList)
                            {
                                var qn = ((XmlNode)xxn).SelectSingleNode("Queries");
                                if (qn != null)
                                {
                                    var q = qn.SelectSingleNode("Query");
                                    if (q != null)
                                    {
                                        sql = q.InnerText;
                                        // A query's ConnectionTypeTrl attribute is used only when
                                        // the query text itself names no connection. A trailing
                                        // "/" is added if missing; for example "abc" becomes
                                        // "abc/" before it is passed to
                                        // Provider.GetConnectMediator.
                                        if (SqlCheck.CheckforXQueryAndExtractConnections(sql, sql).Count == 0)
                                        {
                                            var trlc = qn.Attributes.GetNamedItem("ConnectionTypeTrl").Value;
                                            connectMediators = SqlCheck.FindMediatorAndAdd(Provider.GetConnectMediator((!trlc.EndsWith("/")) ? trlc + "/" : trlc), connectMediators);
                                        }
                                    }
                                }
                                else
                                {
                                    // An item without Queries is read by position: its second
                                    // child node, then that node's Table child if the node is
                                    // named Tables, or its Schema child otherwise. The connection
                                    // string is found in that node's text and normalised with a
                                    // trailing "/".
                                    var cn = ((XmlNode)xxn).ChildNodes[1];
                                    cn = cn.SelectSingleNode(cn.Name.Equals("Tables") ? "Table" : "Schema");
                                    var constr = ValidateConnection.FindConnectionStr(cn.InnerText);
                                    connectMediators = SqlCheck.FindMediatorAndAdd(Provider.GetConnectMediator((!constr.EndsWith("/")) ? constr + "/" : constr), connectMediators);
                                }
                            }
                        }
                    }
                    else if (activity is ImportWizardActivity)
                    {
                        var iwa = ((ImportWizardActivity)activity);
                        if (!File.Exists(iwa.ImportTemplate) && string.IsNullOrEmpty(iwa.ImportTemplateXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, iwa.ImportTemplate));
                        }

                        // In this chain the import template is scanned with
                        // ExtractQueryConnectionEmbedded, whereas the first chain uses
                        // ExtractTrlConnectionEmbedded.
                        var ar = SqlCheck.ExtractQueryConnectionEmbedded(iwa.ImportTemplateXml);
                        foreach (var trln in ar)
                        {
                            var cm = Provider.GetConnectMediator(trln);
                            if (cm != null)
                            {
                                connectMediators = SqlCheck.FindMediatorAndAdd(cm, connectMediators);
                            }
                            else
                            {
                                notFoundConnections.Add(trln);
                            }
                        }
                    }
                    else if (activity is LoopConnectionsActivity)
                    {
                        var lca = ((LoopConnectionsActivity)activity);
                        // Each connection description the loop iterates over is resolved
                        // separately, and unresolved names go to notFoundConnections.
                        foreach (var cnDescr in lca.ConnectionDescriptions)
                        {
                            connectMediators = FindMediatorAndAdd(cnDescr, connectMediators, ref notFoundConnections);
                        }
                    }
                    else if (activity is DataVisualizationActivity)
                    {
                        var dva = ((DataVisualizationActivity)activity);
                        if (!File.Exists(dva.VisualizationDocument) && string.IsNullOrEmpty(dva.VisualizationDocumentXml))
                        {
                            throw new InvalidOperationException(string.Format("{0}: Missing both the file and its embedded contents: {1}", activity.Name, dva.VisualizationDocument));
                        }

                        var starSchema = DataVisualizationActivity.ReadVisualizationDocument(dva.VisualizationDocument, dva.VisualizationDocumentXml).StarSchema;
                        // The star schema's connection is read through reflection from its
                        // non-public instance field "mediator". If that field does not exist, no
                        // connection is added for this activity.
                        var field = starSchema.GetType().GetField("mediator", BindingFlags.NonPublic | BindingFlags.Instance);

                        if (field != null)
                        {
                            // The mediator read from the field is matched against
                            // Global.ConnHierarchy before it is added.
                            connectMediators = SqlCheck.FindMediatorAndAdd(Global.ConnHierarchy.Find((ConnectMediator)field.GetValue(starSchema), false), connectMediators);
                        }
                    }
                    else if (activity is DataCleansingActivity)
                    {
                        var dca = (DataCleansingActivity)activity;
                        if (dca.LegacyEngine(""))
                        {
                            // The legacy engine stores one connection string, normalised with a
                            // trailing "/" in the same way as the export queries.
                            var cnns = dca.RestoreCleansingEngine().ConnectTrl;
                            connectMediators = SqlCheck.FindMediatorAndAdd(Provider.GetConnectMediator((!cnns.EndsWith("/")) ? cnns + "/" : cnns), connectMediators);
                        }
                        else
                        {
                            foreach (var cm in
                                DataCleansingActivity.GetConnectMediators(dca.RestoreCleansingETLEngine(out var etlActiveSource)))
                                connectMediators = SqlCheck.FindMediatorAndAdd(cm, connectMediators);
                        }
                    }
                    else if (activity is DataCompareActivity)
                    {
                        var dataCompareActivity = (DataCompareActivity)activity;
                        var dataCompareEngine = dataCompareActivity.DataCompareEngineInstance;
                        // Data compare contributes both its source and target connections through
                        // the data-compare variant of FindMediatorAndAdd.
                        connectMediators = SqlCheck.FindMediatorAndAddDataCompare(dataCompareEngine.SourceServerConnectMediator, connectMediators, ref notFoundConnections);
                        connectMediators = SqlCheck.FindMediatorAndAddDataCompare(dataCompareEngine.TargetServerConnectMediator, connectMediators, ref notFoundConnections);
                    }
                    else if (activity is ObjectCompareActivity)
                    {
                        var objectCompareActivity = (ObjectCompareActivity)activity;
                        var objectCompareEngine = objectCompareActivity.ObjectCompareEngineInstance;
                        // The object compare is executed before its source and target mediators
                        // are read, and the activity's temporary file is deleted afterwards.
                        objectCompareEngine.ExecuteCompare();
                        connectMediators = SqlCheck.FindMediatorAndAddDataCompare(objectCompareEngine.SourceServerConnectMediator, connectMediators, ref notFoundConnections);
                        connectMediators = SqlCheck.FindMediatorAndAddDataCompare(objectCompareEngine.TargetServerConnectMediator, connectMediators, ref notFoundConnections);
                        objectCompareActivity.DeleteTempFile();
                    }
                    else if (activity is SmartGridExportActivity)
                    {
                        var smart = (SmartGridExportActivity)activity;

                        foreach (var trln in smart.ConnectMediators)
                        {
                            // Each stored entry is turned into a mediator with
                            // ConnectMediator.CreateInstance before the duplicate check.
                            connectMediators = SqlCheck.FindMediatorAndAdd(ConnectMediator.CreateInstance(trln), connectMediators);
                        }
                    }
                    else
                    {
                        // For any other activity type, every public property whose declared type
                        // is exactly ConnectionDescription is resolved. Null property values are
                        // ignored by FindMediatorAndAdd.
                        var props = activity.GetType().GetProperties();
                        foreach (var prop in props)
                        {
                            if (prop.PropertyType == typeof(ConnectionDescription) && !containsNoCnns)
                            {
                                connectMediators = FindMediatorAndAdd((ConnectionDescription)prop.GetValue(activity, null), connectMediators, ref notFoundConnections);
                            }
                        }
                    }
                }

                // Every activity that reaches this point, except LoopConnectionsActivity, has any
                // "Variables" property scanned through reflection.
                if (!(activity is LoopConnectionsActivity))
                {
                    var varsProp = activity.GetType().GetProperty("Variables");
                    if (varsProp != null)
                    {
                        var vars = (List<VariableDescription>)varsProp.GetValue(activity, null);
                        foreach (var var in vars)
                        {
                            // Only list-type variables are checked, since they are the ones that
                            // carry SQL and a connection.
                            if (var.Variable_Type == VarType.List)
                            {
                                bool found = false;

                                // In the Analyst app, connection strings in the variable's SQL are
                                // used first. The variable's ConnectDesc is the fallback when none
                                // are found, and the only source outside the Analyst app.
                                if (MapValidation.IsAnalystsApp())
                                {
                                    var connStrings = SqlCheck.CheckforXQueryAndExtractConnections(var.Sql, var.Sql);
                                    found = connStrings.Count > 0;
                                    if (found)
                                    {
                                        connectMediators = SqlCheck.FindMediatorAndAdd(connStrings, connectMediators, ref notFoundConnections);
                                    }
                                }

                                if (!found)
                                {
                                    connectMediators = FindMediatorAndAdd(var.ConnectDesc, connectMediators, ref notFoundConnections);
                                }
                            }
                        }
                    }
                }
            }

            return connectMediators;
        }

        /// <summary>
        /// Finds the mediator and add.
        /// </summary>
        /// <param name="connDescr">The connection description.</param>
        /// <param name="mediators">The mediators.</param>
        /// <param name="notFoundConnections">The not found connections.</param>
        /// <returns>System.Collections.Generic.List&lt;Quest.Toad.ConnectionManager.ConnectMediator&gt;.</returns>
        private static List<ConnectMediator> FindMediatorAndAdd(ConnectionDescription connDescr, List<ConnectMediator> mediators, ref List<string> notFoundConnections)
        {
            // A null description leaves both lists unchanged.
            if (connDescr == null)
            {
                return mediators;
            }

            // GetNode looks the description up in the connection hierarchy. A null result means
            // the connection is unknown, so only its Description text is recorded.
            var node = connDescr.GetNode(connDescr);
            if (node != null)
            {
                var found = false;
                foreach (var mediator in mediators)
                {
                    // A linear scan with IsEqual keeps the mediators list free of duplicates. The
                    // list passed in is the one modified and returned.
                    if (node.ConnectOptions.IsEqual(mediator, true, false))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    mediators.Add(node.ConnectOptions);
                }
            }
            else
            {
                notFoundConnections.Add(connDescr.Description);
            }

            // notFoundConnections is deduplicated here and replaced with a new list. That is why
            // it is passed by ref: the caller's variable must receive the new list.
            notFoundConnections = notFoundConnections.Distinct().ToList();
            return mediators;
        }

        /// <summary>
        /// Gets the enabled platforms.
        /// </summary>
        /// <value>The enabled platforms.</value>
        private static Platform EnabledPlatforms
        {
            get
            {
                // In the Analyst app the result is always Workflow alone. Elsewhere
                // ConnectionManager is added only when the SQL Server provider facility exists and
                // is loaded.
                if (!MapValidation.IsAnalystsApp())
                {
                    var facility = FacilityFactory.GetFacility("Database:SqlServer/Provider:SqlServer");
                    if ((facility != null) && facility.Loaded)
                    {
                        return Platform.ConnectionManager | Platform.Workflow;
                    }
                }

                return Platform.Workflow;
            }
        }

        /// <summary>
        /// Adds the automation script to project manager.
        /// </summary>
        public static void AddAutomationScriptToProjectManager()
        {
            // Nothing happens unless the active document is an automation form.
            var main = Global.MainForm;

            if (main.ActiveDocument is AutomationForm)
            {
                var automationForm = (AutomationForm)main.ActiveDocument;
                // Save runs on the form's UI thread; Invoke marshals the call when this is called
                // from another thread.
                if (automationForm.InvokeRequired)
                {
                    automationForm.Invoke(new SimpleDelegate(automationForm.Save));
                }
                else
                {
                    automationForm.Save();
                }
            }
        }

        /// <summary>
        /// Gets the toad automation script.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>ToadAutomationScript.</returns>
        public ToadAutomationScript GetToadAutomationScript(string file)
        {
            // A missing file yields null rather than an exception.
            if (!File.Exists(file))
            {
                return null;
            }

            // The file is a serialized ScriptDocument that wraps the workflow markup. That markup
            // is written to a temporary file so the designer can load it from disk.
            var workflowSerializer = new XmlSerializer(typeof(ScriptDocument));
            string tempXoml;
            using (var workflowReader = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                var loadedDoc = (ScriptDocument)workflowSerializer.Deserialize(workflowReader);
                var baseDirectory = Path.GetDirectoryName(Path.GetFullPath(file));
                // The temporary file path comes from Xoml.Name resolved against the script's
                // folder. The trailing separator on the prefix stops a sibling folder from
                // matching; for example, with base "C:\a", "C:\ab\x.xoml" does not start with
                // "C:\a\".
                tempXoml = Path.GetFullPath(Path.Combine(baseDirectory, loadedDoc.Xoml.Name));
                var basePrefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())
                    ? baseDirectory
                    : baseDirectory + Path.DirectorySeparatorChar;
                // Example: a script in C:\scripts whose Xoml.Name is "..\x.xoml" resolves to
                // C:\x.xoml, which does not start with "C:\scripts\", so null is returned and
                // nothing is written.
                if (!tempXoml.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }

                // Writing the file overwrites any existing file at tempXoml.
                using (var workflowWriter = new StreamWriter(tempXoml))
                {
                    workflowWriter.Write(loadedDoc.Xoml.Source);
                    workflowWriter.Flush();
                }
            }
            if (!File.Exists(tempXoml))
            {
                return null;
            }
            try
            {
                // The workflow is loaded into this form's uiDesigner, so the returned script comes
                // from the designer's current state.
                uiDesigner.LoadWorkflow(tempXoml);

                return uiDesigner.GetToadAutomationScript();
            }
            finally
            {
                // The temporary file is deleted whether loading succeeds or throws.
                File.Delete(tempXoml);
            }
        }
        /// <summary>
        /// Gets the default description activity.
        /// </summary>
        /// <returns>DefaultDescriptionActivity.</returns>
        public static DefaultDescriptionActivity GetDefaultDescriptionActivity()
        {
            // This returns null when the active document is not an automation form.
            AutomationForm main = Global.MainForm.ActiveDocument as AutomationForm;
            if (main != null)
            {
                return main.uiDesigner.GetDefaultDescriptionActivity();
            }
            return null;
        }

        /// <summary>
        /// Saves the automation script.
        /// </summary>
        public static void SaveAutomationScript()
        {
            AutomationForm automationScript = Global.MainForm.ActiveDocument as AutomationForm;
            if (automationScript != null)
            {
                // Saving goes through the main form's SaveFile and not the form's own Save.
                Global.MainForm.SaveFile(automationScript);
            }
        }

        /// <summary>
        /// Tests the automation script idle delegate.
        /// </summary>
        /// <param name="item">The item.</param>
        public static void TestAutomationScriptIdleDelegate(BarItem item)
        {
            //Here we want to change the display of the "Test" toolbar button if the script was opened fromthe server
            var uiEntry = UIActionEntry.GetUIActionEntry(item);
            // The button is updated only when it has a registered UI action entry.
            if (uiEntry != null)
            {
                // OpenedFromServer is a static flag. When it is set the button reads "Test";
                // otherwise it reads "Run".
                if (OpenedFromServer)
                {
                    item.Caption = "Test";
                    item.Hint = "Test automation script";
                }
                else
                {
                    item.Caption = "Run";
                    item.Hint = "Run automation script";
                }

                // Whenever an action entry exists, the button is enabled in both cases.
                item.Enabled = true;
            }
        }

        /// <summary>
        /// Tests the automation script.
        /// </summary>
        public static void TestAutomationScript()
        {
            AutomationForm main = Global.MainForm.ActiveDocument as AutomationForm;
            if (main != null)
            {
                // Test runs on the form's UI thread, and the call is marshalled with Invoke when
                // needed.
                if (main.InvokeRequired)
                {
                    main.Invoke(new SimpleDelegate(main.Test));
                }
                else
                {
                    main.Test();
                }
            }
        }

        /// <summary>
        /// Schedules the automation script.
        /// </summary>
        public static void ScheduleAutomationScript()
        {
            AutomationForm automationScript = Global.MainForm.ActiveDocument as AutomationForm;
            if (automationScript != null)
            {
                // Schedule is marshalled to the form's UI thread in the same way as Save and Test.
                if (automationScript.InvokeRequired)
                {
                    automationScript.Invoke(new SimpleDelegate(automationScript.Schedule));
                }
                else
                {
                    automationScript.Schedule();
                }
            }
        }
    }
}
