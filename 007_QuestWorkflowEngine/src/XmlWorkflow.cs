/*
 * Saves a workflow engine to an XML file and rebuilds one from such a file. Serialize builds a
 * WorkflowEngine root with a Version attribute and the project name. It then writes each
 * workflow's step tree with its module, connection text and reports, followed by the share email
 * list, the notification emails and the variables. Deserialize loads the file into the shared
 * _xmlDoc field, sets engine properties, and walks each Workflow node, recursing through Step and
 * ChildSteps to add modules and reports to the engine. Connections named in a step are opened or
 * re-added before its module is created, and for Source steps the project file may be rewritten to
 * use them. Failures of that rewrite are collected in Errors, keyed by workflow; both entry points
 * clear Errors first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.ConnectionManager;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Utils.Email;
using Quest.WorkflowInterface;
using System.Security.Cryptography;

namespace Quest.WorkflowEngine
{
    /// <summary>
    /// Keeps state between calls only in _xmlDoc, which each Serialize or Deserialize replaces, and
    /// in Errors, which each of them clears.
    /// </summary>
    public class XmlWorkflow : IXmlWorkflow
    {
        /// <summary>
        /// Every Serialize* helper creates its nodes from this document, so those helpers work only
        /// during a Serialize call, after it has been assigned.
        /// </summary>
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Set to false before a Source step's project connections are reconciled, and set back to
        /// true by SetConnectionToQueryBuilder; DeserializeStep waits on it.
        /// </summary>
        private bool _canCreateStep;

        #region Desserializer

        /// <summary>
        /// Filled only by LogErrorChangeConnection during Deserialize, with at most one entry per
        /// workflow.
        /// </summary>
        public Dictionary<IWorkflow, IWorkflowNotification> Errors { get; }

        public XmlWorkflow()
        {
            Errors = new Dictionary<IWorkflow, IWorkflowNotification>();
        }

        /// <summary>
        /// Only ProjectName is required at root level; ShareSetting, NotificationEmailSetting and
        /// VariablesSetting are each read only when present. Nodes are found by path, so their
        /// order in the file does not matter; Serialize, for example, writes the Workflow nodes
        /// before ShareSetting.
        /// </summary>
        public void Deserialize(string destination, IWorkflowEngine engine, IShare share, out Version engineVersion)
        {
            // Errors is cleared first so it reports only problems from this load; Load throws for
            // a missing file or malformed XML before the engine is changed.
            Errors.Clear();
            _xmlDoc = new XmlDocument();
            _xmlDoc.Load(destination);

            // The ProjectName node must exist, since InnerText is read from it directly.
            var nameProject = _xmlDoc.SelectSingleNode("WorkflowEngine/ProjectName").InnerText;
            engine.Name = nameProject;

            // A missing Version attribute yields null through ?., so TryParse fails and the
            // current SerializerVersion is reported; a malformed value such as "1.x" ends the same
            // way.
            if (Version.TryParse(_xmlDoc.SelectSingleNode("WorkflowEngine").Attributes["Version"]?.InnerText, out var version))
            {
                engineVersion = version;
            }
            else
            {
                engineVersion = WorkflowEngine.SerializerVersion;
            }

            var share_node = _xmlDoc.SelectSingleNode("WorkflowEngine/ShareSetting");
            if (share_node != null)
            {
                var shareSetting = engine.ShareItem;
                DeserializeShareItems(shareSetting, share_node, engine, share);
            }

            var notification_node = _xmlDoc.SelectSingleNode("WorkflowEngine/NotificationEmailSetting");
            if (notification_node != null)
            {
                // The values are written into the existing notification object on the scheduler
                // item; that object is not replaced.
                DeserializeNotificationEmailSetting(share, engine.WorkbookSchedulerItem.NotificationEmailSetting, notification_node);
            }

            var variables_node = _xmlDoc.SelectSingleNode("WorkflowEngine/VariablesSetting");
            if (variables_node != null)
            {
                DeserializeVariablesSetting(engine, variables_node);
            }

            // Cancellation is checked before each workflow, and workflows already added stay in
            // the engine when the loop stops.
            var workflow_nodes = _xmlDoc.SelectNodes("WorkflowEngine/Workflow");
            for (int i = 0; i < workflow_nodes.Count; i++)
            {
                if (engine.IsCancellationRequested)
                    break;

                var workflow_node = workflow_nodes[i];
                DeserializeWorkflow(engine, workflow_node);
            }
        }

        /// <summary>
        /// The Guid text must parse, or Guid.Parse throws. The root Step is attached under the new
        /// workflow's MainStep.
        /// </summary>
        private IWorkflow DeserializeWorkflow(IWorkflowEngine engine, XmlNode xmlWorkflow)
        {
            var workflowName = xmlWorkflow.SelectSingleNode("WorkflowName").InnerText;
            var guidWorkflow = xmlWorkflow.SelectSingleNode("Guid").InnerText;

            var workflow = engine.AddWorkflow(workflowName, Guid.Parse(guidWorkflow));
            var xmlStep = xmlWorkflow.SelectSingleNode("Step");
            DeserializeStep(xmlStep, workflow.MainStep, workflow, engine);

            return workflow;
        }

        private void DeserializeShareItems(IShareSetting shareSetting, XmlNode xmlShare, IWorkflowEngine engine, IShare share)
        {
            // Each child of EmailList is one EmailItem. Its Attachments child is read
            // unconditionally, and every attachment's text is added as a report path.
            var xmlMailList = xmlShare["EmailList"];

            foreach (XmlNode xmlEmail in xmlMailList.ChildNodes)
            {
                EmailSetting emailSetting = DeserializeEmail(share, xmlEmail);
                XmlNode xmlAttachments = xmlEmail["Attachments"];
                foreach (XmlNode xmlAttachment in xmlAttachments.ChildNodes)
                {
                    emailSetting.ReportsPath.Add(xmlAttachment.InnerText);
                }

                // EngineVersion 1.1 is not greater than 1.1, so ReportsGuid is not read for it; at
                // 1.2 it is read, and each entry must parse as a Guid.
                if (engine.EngineVersion > new Version(1, 1))
                {
                    XmlNode xmlReportsGuid = xmlEmail["ReportsGuid"];
                    foreach (XmlNode xmlReportGuid in xmlReportsGuid.ChildNodes)
                    {
                        emailSetting.ReportsGuid.Add(Guid.Parse(xmlReportGuid.InnerText));
                    }
                }

                shareSetting.AddToEmailList(emailSetting);
            }
        }

        /// <summary>
        /// Each EmailItem is optional. The matching AttachLog flag is read only when its email
        /// exists, and it must be "True" or "False" in any letter case for bool.Parse.
        /// </summary>
        private void DeserializeNotificationEmailSetting(IShare share, INotificationEmailSetting notificationEmailSetting, XmlNode xmlNot)
        {
            var emailNodeError = xmlNot.SelectSingleNode("EmailError/EmailItem");
            if (emailNodeError != null)
            {
                notificationEmailSetting.EmailError = DeserializeEmail(share, emailNodeError);
                var attachLogError = xmlNot["AttachLogError"];
                if (attachLogError != null)
                {
                    notificationEmailSetting.AttachLogError = bool.Parse(xmlNot["AttachLogError"].InnerText);
                }
            }

            var emailNodeSuccess = xmlNot.SelectSingleNode("EmailSuccess/EmailItem");
            if (emailNodeSuccess != null)
            {
                notificationEmailSetting.EmailSuccess = DeserializeEmail(share, emailNodeSuccess);
                var attachLogSuccess = xmlNot["AttachLogSuccess"];
                if (attachLogSuccess != null)
                {
                    notificationEmailSetting.AttachLogSuccess = bool.Parse(xmlNot["AttachLogSuccess"].InnerText);
                }
            }
        }

        /// <summary>
        /// Every child of VariablesSetting must have Name, Description and Value elements; each
        /// child becomes one VariableFromFile added to the engine's variables item.
        /// </summary>
        private void DeserializeVariablesSetting(IWorkflowEngine engine, XmlNode xmlVar)
        {
            foreach (XmlNode variable in xmlVar.ChildNodes)
            {
                var variableItem = new Variables.VariableFromFile()
                {
                    Name = variable["Name"].InnerText,
                    Description = variable["Description"].InnerText,
                    Value = variable["Value"].InnerText
                };
                engine.WorkbookVariablesItem.AddToVariablesFromFile(variableItem);
            }
        }

        /// <summary>
        /// Each call builds a new EmailSetting with its own ToadSmtpClient. All six child elements
        /// must be present, which matches what SerializeEmail writes.
        /// </summary>
        private EmailSetting DeserializeEmail(IShare share, XmlNode xmlEmail)
        {
            EmailSetting emailSetting = new EmailSetting(share, new ToadSmtpClient())
            {
                EmailName = xmlEmail["EmailName"].InnerText,
                SendTo = xmlEmail["To"].InnerText,
                SendFrom = xmlEmail["From"].InnerText,
                SendCC = xmlEmail["Cc"].InnerText,
                Subject = xmlEmail["Subject"].InnerText,
                Body = xmlEmail["Body"].InnerText
            };
            return emailSetting;
        }

        /// <summary>
        /// Returns null for a Step element with no text, which is what SerializeStep writes for a
        /// null step, so an absent step loads back as nothing. Cancellation is checked at several
        /// points along the way.
        /// </summary>
        private IStepWorkflow DeserializeStep(XmlNode xmlStep, IStepWorkflow parentStep, IWorkflow workflow, IWorkflowEngine engine)
        {
            if (engine.IsCancellationRequested)
                return null;

            if (string.IsNullOrWhiteSpace(xmlStep.InnerText))
            {
                return null;
            }

            // ProjectType is stored as the enum's integer value, the way SerializeInt writes it.
            ProjectTypeEnum projectType = (ProjectTypeEnum)Convert.ToInt32(xmlStep.SelectSingleNode("ProjectType").InnerText);

            // In batch mode a Source step is loaded as an Intergration step, which also sends it
            // down the Intergration connection path below.
            if (projectType == ProjectTypeEnum.Source && Global.BatchMode)
            {
                projectType = ProjectTypeEnum.Intergration;
            }

            var xmlModuleWorkflow = xmlStep.SelectSingleNode("ModuleWorkflow");

            if (engine.IsCancellationRequested)
                return null;

            // Output_id, ProjectName, Name and Guid are required. Publish may be absent, in which
            // case the step keeps its default.
            int outPut = Convert.ToInt32(xmlModuleWorkflow.SelectSingleNode("Output_id").InnerText);
            string projectName = xmlModuleWorkflow.SelectSingleNode("ProjectName").InnerText;
            string nameStep = xmlStep.SelectSingleNode("Name").InnerText;
            string stepGuid = xmlStep.SelectSingleNode("Guid").InnerText;
            string publish = xmlStep.SelectSingleNode("Publish")?.InnerText;

            // The module's project file is looked up in the workflow's folder, because only its
            // file name is stored.
            string projectPath = Path.Combine(workflow.WorkflowPath, projectName);
            Dictionary<IConnectMediator, IConnection> connections = null;
            // Only Intergration and Source steps resolve connections; for every other type,
            // connections stays null.
            if (projectType == ProjectTypeEnum.Intergration || projectType == ProjectTypeEnum.Source)
            {
                connections = GetConnection(xmlModuleWorkflow);
            }
            // The project file's connections are reconciled before AddModule is given projectPath.
            // The loop pumps Windows messages and sleeps 500 ms per pass until _canCreateStep is
            // true. SetConnectionToQueryBuilder sets the flag before returning on each of its
            // normal paths, so after that synchronous call the loop makes a single pass.
            if (projectType == ProjectTypeEnum.Source)
            {
                _canCreateStep = false;
                SetConnectionToQueryBuilder(connections, projectPath, workflow);
                do
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                }
                while (_canCreateStep != true);
            }
            // Guid.Parse throws for a malformed step Guid.
            IStepWorkflow step = workflow.AddModule(parentStep, projectType, projectPath, Guid.Parse(stepGuid));
            // A cancel here returns null even though AddModule has already been called for this
            // step.
            if (engine.IsCancellationRequested)
                return null;

            // Source steps skip this block. For other modules with a connection, RowsToFetch is
            // applied only when present, and the resolved connections are pushed only for
            // Intergration steps.
            if (!(step is ISourceStepWorkflow))
            {
                var moduleConnection = step.ModuleWorkflow as IModuleWithConnection;
                if (moduleConnection != null)
                {
                    // When present, RowsToFetch must be an integer; when absent,
                    // ExplicitlySetFetchRows is left as it is.
                    var rowsToFetch = xmlModuleWorkflow.SelectSingleNode("RowsToFetch") != null ? Convert.ToInt32(xmlModuleWorkflow.SelectSingleNode("RowsToFetch").InnerText) : default(int?);
                    if (rowsToFetch != null)
                    {
                        moduleConnection.ExplicitlySetFetchRows = (int)rowsToFetch;
                    }
                    if (projectType == ProjectTypeEnum.Intergration)
                    {
                        SetConnectionToQueryEditor(moduleConnection, connections);
                    }
                }
            }

            if (engine.IsCancellationRequested)
                return null;

            // Name, Publish and Output_id are applied after ShowModule has been called.
            step.ShowModule();
            step.Name = nameStep;
            if (!string.IsNullOrEmpty(publish))
            {
                step.Publish = bool.Parse(publish);
            }
            step.ModuleWorkflow.Output_id = outPut;

            if (engine.IsCancellationRequested)
                return null;

            // Reports are read before child steps. Each child is attached with this step as its
            // parent, so the recursion follows the ChildSteps nesting.
            DeserializeReports(xmlStep, step, engine);
            DeserializeSteps(xmlStep, step, workflow, engine);

            return step;
        }

        /// <summary>
        /// Null connections means the Step had no Connection or ConnectionList nodes; in that case
        /// the project file's own connections are checked through RunBackwarCompatible. If no
        /// connection is usable, the file is left alone and the wait is released.
        /// </summary>
        private void SetConnectionToQueryBuilder(Dictionary<IConnectMediator, IConnection> connections, string projectPath, IWorkflow workflow)
        {
            if (connections == null)
            {
                connections = new Dictionary<IConnectMediator, IConnection>();
                RunBackwarCompatible(connections, projectPath);
            }

            if (connections.Count == 0)
            {
                _canCreateStep = true;
                return;
            }

            // isChanged becomes true when any resolved connection has no IsEqual match among those
            // saved in the project file. For example, if the XML names connections A and B and the
            // file holds only A, the file is rewritten.
            bool isChanged = false;
            List<IConnectMediator> myConnection = QueryBuilder.GetConnections(projectPath);
            foreach (var connectOption in connections)
            {
                var currentMediator = connectOption.Value.ConnectOptions as ConnectMediator;
                IConnectMediator connectMediator = myConnection.Find(m => currentMediator.IsEqual(m as ConnectMediator, true, false));
                if (connectMediator == null)
                {
                    isChanged = true;
                }
            }

            // A rewrite failure is recorded in Errors and the load continues; finally releases the
            // wait in DeserializeStep in both outcomes.
            if (isChanged)
            {
                try
                {
                    QueryBuilder.DoChangeConnectionAndSaveToFile(projectPath, connections);
                }
                catch (Exception ex)
                {
                    LogErrorChangeConnection(connections, workflow, ex);
                }
                finally
                {
                    _canCreateStep = true;
                }
            }
            else
            {
                _canCreateStep = true;
            }
        }

        /// <summary>
        /// Each connection saved in the project file goes through CheckConnection, which adds the
        /// ones that can be opened or re-added.
        /// </summary>
        private static void RunBackwarCompatible(Dictionary<IConnectMediator, IConnection> connections, string projectPath)
        {
            List<IConnectMediator> myConnections = QueryBuilder.GetConnections(projectPath);
            foreach (IConnectMediator connectionMediator in myConnections)
            {
                CheckConnection(connectionMediator, connections);
            }
        }

        /// <summary>
        /// Reads both the ConnectionList entries and the single Connection element. Returns null
        /// only when both are absent; otherwise it returns a map, which may be empty.
        /// </summary>
        protected virtual Dictionary<IConnectMediator, IConnection> GetConnection(XmlNode xmlStep)
        {
            var connectionListNodes = xmlStep.SelectNodes("ConnectionList/Connection");
            var connectNode = xmlStep.SelectSingleNode("Connection");

            if ((connectionListNodes == null || connectionListNodes.Count <= 0) && connectNode == null)
            {
                return null;
            }

            Dictionary<IConnectMediator, IConnection> connections = new Dictionary<IConnectMediator, IConnection>();
            bool isValid = true;
            if (connectionListNodes != null && connectionListNodes.Count > 0)
            {
                for (int i = 0; i < connectionListNodes.Count; i++)
                {
                    var connectionListNode = connectionListNodes[i];
                    // A list entry whose text equals the Connection element is skipped here,
                    // because that connection is handled after the loop.
                    if (connectionListNode.InnerText != connectNode?.InnerText)
                    {
                        ConnectMediator connectMediator = ConnectMediator.CreateInstance(connectionListNode.InnerText);
                        // isValid is reassigned for each checked entry, so after the loop it
                        // reflects only the last one.
                        isValid = CheckConnection(connectMediator, connections);
                    }
                }
            }


            // The main Connection is added only when isValid is true, the mediator is not already
            // a key, and its Name is not "Heterogeneous Connection".
            if (connectNode != null && isValid)
            {
                ConnectMediator connectMediator = ConnectMediator.CreateInstance(connectNode.InnerText);
                connectMediator.ConvertPassword(null, null);
                if (!connections.ContainsKey(connectMediator) && connectMediator.Name != "Heterogeneous Connection")
                {
                    CheckConnection(connectMediator, connections);
                }
            }

            return connections;
        }

        /// <summary>
        /// Returns true when the mediator was opened directly or re-added through AddConnections,
        /// and false in batch mode or when neither worked. An opened connection is stored under the
        /// given mediator, but only if its ConnectOptions is not already a key.
        /// </summary>
        private static bool CheckConnection(IConnectMediator connectMediator, Dictionary<IConnectMediator, IConnection> connections)
        {
            IConnection connectionTest;
            Dictionary<IConnectMediator, IConnection> newConnections = null;
            try
            {
                // GetConnection is called with false and a null bool?. A null result and an
                // exception both lead to the fallback below.
                connectionTest = ConnectionFacade.GetConnection(connectMediator as ConnectMediator, false, default(bool?));
                if (connectionTest != null && !connections.ContainsKey(connectionTest.ConnectOptions))
                {
                    connections.Add(connectMediator, connectionTest);
                }
            }
            catch
            {
                // Any exception while opening is treated the same as a null result.
                connectionTest = null;
            }

            if (connectionTest == null)
            {
                // Batch mode never reaches AddConnections, so a connection that cannot be opened
                // simply returns false.
                if (Global.BatchMode)
                {
                    return false;
                }
                try
                {
                    newConnections = AddConnections.AddConnectionsAndOpen(new List<IConnectMediator>() { connectMediator });
                    if (newConnections == null || newConnections.Count == 0)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Entries returned by AddConnectionsAndOpen are merged into connections, skipping keys
            // that are already present.
            if (newConnections != null)
            {
                foreach (var connection in newConnections)
                {
                    if (connections.Count == 0 || !connections.ContainsKey(connection.Key))
                        connections.Add(connection.Key, connection.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Reached only after SetConnectionToQueryBuilder has found at least one connection, so
        /// FirstOrDefault has a value. With connections named A and B the message lists "A; B";
        /// with one connection it names that one alone.
        /// </summary>
        private void LogErrorChangeConnection(Dictionary<IConnectMediator, IConnection> connections, IWorkflow workflow, Exception ex)
        {
            WorkflowException workflowError = connections.Count > 1 ? new WorkflowException($"This workflow uses some objects that are not available in one of your connections {string.Join("; ", connections.Select(c => c.Value.Name).ToList())}.", "Failed to change connections", ex) :
                new WorkflowException($"This workflow uses some objects that are not available in your connection {connections.FirstOrDefault().Value.Name}.", "Failed to change connection", ex);
            // Only the first error is kept when the same workflow fails more than once, for
            // example when two Source steps in one workflow both fail to rewrite.
            if (!Errors.ContainsKey(workflow))
            {
                Errors.Add(workflow, workflowError);
            }
        }

        /// <summary>
        /// Every connection is set on the module. Only when exactly one exists is it also set as
        /// the original connection, so with two connections no original connection is set.
        /// </summary>
        private void SetConnectionToQueryEditor(IModuleWithConnection moduleConnection, Dictionary<IConnectMediator, IConnection> connections)
        {
            foreach (var connection in connections)
            {
                moduleConnection.SetConnection(connection.Key);
            }

            if (connections.Count == 1)
            {
                moduleConnection.SetOriginalConnection(connections.First().Key);
            }            
        }

        /// <summary>
        /// Reads ChildSteps/Step in document order. A Step child with no text returns null from
        /// DeserializeStep and adds nothing.
        /// </summary>
        private void DeserializeSteps(XmlNode xmlPaternStep, IStepWorkflow step, IWorkflow workflow, IWorkflowEngine engine)
        {
            var stepNodes = xmlPaternStep.SelectNodes("ChildSteps/Step");
            for (int i = 0; i < stepNodes.Count; i++)
            {
                XmlNode xmlStep = stepNodes[i];
                DeserializeStep(xmlStep, step, workflow, engine);
            }
        }

        private void DeserializeReports(XmlNode xmlStep, IStepWorkflow step, IWorkflowEngine engine)
        {
            var reportNodes = xmlStep.SelectNodes("Reports/Report");
            for (int i = 0; i < reportNodes.Count; i++)
            {
                XmlNode xmlReport = reportNodes[i];
                DeserializeReport(xmlReport, step, engine);
            }
        }

        /// <summary>
        /// Returns quietly on cancellation. ReportType, ReportName, ReportPath and Setting must all
        /// exist, and ReportType must be an integer.
        /// </summary>
        private void DeserializeReport(XmlNode xmlReport, IStepWorkflow step, IWorkflowEngine engine)
        {
            if (engine.IsCancellationRequested)
                return;

            var reportType = (ReportTypeEnum)Convert.ToInt32(xmlReport.SelectSingleNode("ReportType").InnerText);
            string reportName = xmlReport.SelectSingleNode("ReportName").InnerText;
            string reportPath = xmlReport.SelectSingleNode("ReportPath").InnerText;
            string reportSetting = xmlReport.SelectSingleNode("Setting").InnerText;
            // The Guid element is read only when EngineVersion is above 1.1. Files at 1.1 or below
            // get a new random Guid on each load, so their reports have no fixed identity across
            // loads.
            Guid guid = engine.EngineVersion > new Version(1, 1) ? Guid.Parse(xmlReport.SelectSingleNode("Guid").InnerText) : Guid.NewGuid();

            // ReportName is passed to CreateReport and then set again on the returned report,
            // together with Setting and ReportPath.
            IReport report = step.CreateReport(reportType, reportName, guid);
            report.ReportName = reportName;
            report.Setting = reportSetting;
            report.ReportPath = reportPath;
        }
        #endregion Desserializer

        #region Serializer

        /// <summary>
        /// Builds a fresh document through CreateXmlDocument, which subclasses can override, and
        /// clears Errors, which nothing in this path fills.
        /// </summary>
        public void Serialize(string destination, IWorkflowEngine workflowEngine)
        {
            Errors.Clear();
            _xmlDoc = CreateXmlDocument();

            XmlDeclaration declaration = _xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            // DocumentElement is still null here, so InsertBefore appends the declaration, making
            // it the first node.
            _xmlDoc.InsertBefore(declaration, _xmlDoc.DocumentElement);

            XmlElement rootNode = _xmlDoc.CreateElement("WorkflowEngine");

            // add version attribute
            XmlAttribute attribute = _xmlDoc.CreateAttribute("Version");
            // The written version is always the current SerializerVersion, which Deserialize
            // reports back when it reads the file.
            attribute.Value = WorkflowEngine.SerializerVersion.ToString();
            rootNode.Attributes.Append(attribute);

            rootNode.AppendChild(SerializeString(workflowEngine.Name, "ProjectName"));

            foreach (IWorkflow workflow in workflowEngine.Workflows)
            {
                rootNode.AppendChild(SerializeWorkflow(workflow));
            }
            // ShareSetting, NotificationEmailSetting and VariablesSetting are always written, even
            // when empty, so on reload all three branches in Deserialize run.
            rootNode.AppendChild(SerializeShareItems(workflowEngine.ShareItem));
            rootNode.AppendChild(SerializeNotificationEmailSetting(workflowEngine.WorkbookSchedulerItem.NotificationEmailSetting));
            rootNode.AppendChild(SerializeVariables());

            // The root is attached only after all of its children have been built.
            _xmlDoc.AppendChild(rootNode);

            _xmlDoc.Save(destination);
        }

        protected virtual XmlDocument CreateXmlDocument()
        {
            return new XmlDocument();
        }

        /// <summary>
        /// Attachments and ReportsGuid are written for every email, even when empty; the reader
        /// requires Attachments and reads ReportsGuid only above version 1.1.
        /// </summary>
        private XmlNode SerializeShareItems(IShareSetting shareSetting)
        {
            XmlElement rootNode = _xmlDoc.CreateElement("ShareSetting");
            XmlElement xmlMailList = _xmlDoc.CreateElement("EmailList");

            foreach (IEmailSetting email in shareSetting.EmailList)
            {
                XmlElement xmlEmail = SerializeEmail(email);
                XmlElement xmlAttachments = _xmlDoc.CreateElement("Attachments");
                foreach (string attach in email.ReportsPath)
                {
                    xmlAttachments.AppendChild(SerializeString(attach, "Report"));
                }
                xmlEmail.AppendChild(xmlAttachments);

                XmlElement xmlReportsGuid = _xmlDoc.CreateElement("ReportsGuid");
                foreach (Guid reportGuid in email.ReportsGuid)
                {
                    xmlReportsGuid.AppendChild(SerializeGuid(reportGuid, "Guid"));
                }
                xmlEmail.AppendChild(xmlReportsGuid);

                xmlMailList.AppendChild(xmlEmail);
            }

            rootNode.AppendChild(xmlMailList);
            return rootNode;
        }

        /// <summary>
        /// Each section is written only when its email exists. The AttachLog flag goes directly
        /// under this root, beside the EmailError or EmailSuccess element and not inside it, which
        /// is where the reader looks for it.
        /// </summary>
        private XmlNode SerializeNotificationEmailSetting(INotificationEmailSetting setting)
        {
            XmlElement rootNode = _xmlDoc.CreateElement("NotificationEmailSetting");

            if (setting != null && setting.EmailError != null)
            {
                XmlElement xmlEmailError = _xmlDoc.CreateElement("EmailError");
                xmlEmailError.AppendChild(SerializeEmail(setting.EmailError));

                rootNode.AppendChild(SerializeBool(setting.AttachLogError, "AttachLogError"));
                rootNode.AppendChild(xmlEmailError);
            }

            if (setting != null && setting.EmailSuccess != null)
            {
                XmlElement xmlEmailSuccess = _xmlDoc.CreateElement("EmailSuccess");
                xmlEmailSuccess.AppendChild(SerializeEmail(setting.EmailSuccess));

                rootNode.AppendChild(SerializeBool(setting.AttachLogSuccess, "AttachLogSuccess"));
                rootNode.AppendChild(xmlEmailSuccess);
            }

            return rootNode;
        }

        /// <summary>
        /// Variables come from Global.GetVariablesMethod only in workflow mode. Otherwise an empty
        /// VariablesSetting element is written, which loads as no variables.
        /// </summary>
        private XmlNode SerializeVariables()
        {
            XmlElement rootNode = _xmlDoc.CreateElement("VariablesSetting");

            if (Global.WorkflowMode && Global.GetVariablesMethod != null)
            {
                var variables = Global.GetVariablesMethod.Invoke();
                foreach (var variable in variables)
                {
                    XmlElement xmlVar = _xmlDoc.CreateElement("Variable");
                    xmlVar.AppendChild(SerializeString(variable.ParameterName, "Name"));
                    xmlVar.AppendChild(SerializeString(variable.Description, "Description"));
                    xmlVar.AppendChild(SerializeString(variable.Value?.ToString(), "Value"));
                    rootNode.AppendChild(xmlVar);
                }

            }

            return rootNode;
        }

        private XmlElement SerializeEmail(IEmailSetting email)
        {
            XmlElement emailNode = _xmlDoc.CreateElement("EmailItem");

            emailNode.AppendChild(SerializeString(email.EmailName, "EmailName"));
            emailNode.AppendChild(SerializeString(email.SendTo, "To"));
            emailNode.AppendChild(SerializeString(email.SendFrom, "From"));
            emailNode.AppendChild(SerializeString(email.SendCC, "Cc"));
            emailNode.AppendChild(SerializeString(email.Subject, "Subject"));
            emailNode.AppendChild(SerializeString(email.Body, "Body"));

            return emailNode;
        }

        private XmlNode SerializeWorkflow(IWorkflow workflow)
        {
            XmlElement workflowXmlNode = _xmlDoc.CreateElement("Workflow");

            workflowXmlNode.AppendChild(SerializeString(workflow.Name, "WorkflowName"));
            workflowXmlNode.AppendChild(SerializeGuid(workflow.Guid, "Guid"));

            workflowXmlNode.AppendChild(SerializeStep(workflow.MainStep));

            return workflowXmlNode;
        }

        /// <summary>
        /// A null step yields a bare Step element with no type attribute and no children, which
        /// DeserializeStep reads as empty. The reader selects children by name, so their order here
        /// is not significant.
        /// </summary>
        private XmlNode SerializeStep(IStepWorkflow step)
        {
            XmlElement stepXmlNode = SerializeType(step, "Step");

            if (step != null)
            {
                stepXmlNode.AppendChild(SerializeInt((int)step.ProjectType, "ProjectType"));
                stepXmlNode.AppendChild(SerializeModule(step.ModuleWorkflow));
                stepXmlNode.AppendChild(SerializeString(step.Name, "Name"));
                stepXmlNode.AppendChild(SerializeGuid(step.Guid, "Guid"));
                // Publish is always written, while the reader also accepts a file without it.
                stepXmlNode.AppendChild(SerializeBool(step.Publish, "Publish"));

                stepXmlNode.AppendChild(SerializeReports(step.Reports));
                stepXmlNode.AppendChild(SerializeSteps(step.ChildSteps));
            }

            return stepXmlNode;
        }

        /// <summary>
        /// Children are written in list order, and DeserializeSteps reproduces that order because
        /// SelectNodes returns nodes in document order.
        /// </summary>
        private XmlNode SerializeSteps(IList<IStepWorkflow> childSteps)
        {
            XmlElement stepsXmlNode = _xmlDoc.CreateElement("ChildSteps");

            for (int i = 0; i < childSteps.Count; i++)
            {
                IStepWorkflow step = childSteps[i];
                stepsXmlNode.AppendChild(SerializeStep(step));
            }

            return stepsXmlNode;
        }

        /// <summary>
        /// Reports are written in list order, one Report element each, and are read back in the
        /// same order.
        /// </summary>
        private XmlNode SerializeReports(IList<IReport> stepReports)
        {
            XmlElement reportsXmlNode = _xmlDoc.CreateElement("Reports");

            for (int i = 0; i < stepReports.Count; i++)
            {
                IReport report = stepReports[i];
                reportsXmlNode.AppendChild(SerializeReport(report));
            }

            return reportsXmlNode;
        }

        /// <summary>
        /// The type attribute added by SerializeType is not read back by DeserializeReport.
        /// </summary>
        private XmlNode SerializeReport(IReport report)
        {
            XmlElement reportXmlNode = SerializeType(report, "Report");

            reportXmlNode.AppendChild(SerializeString(report.ReportPath, "ReportPath"));
            reportXmlNode.AppendChild(SerializeString(report.ReportName, "ReportName"));
            reportXmlNode.AppendChild(SerializeString(report.Setting, "Setting"));
            reportXmlNode.AppendChild(SerializeInt((int)report.ReportType, "ReportType"));
            reportXmlNode.AppendChild(SerializeGuid(report.Guid, "Guid"));

            return reportXmlNode;
        }

        /// <summary>
        /// RowsToFetch, Connection and ConnectionList are written only for modules with a
        /// connection. Connection is left out when there is neither an open connection nor a
        /// missing one.
        /// </summary>
        private XmlNode SerializeModule(IModuleWorkflow moduleWorkflow)
        {
            XmlElement moduleWorkflowXmlNode = SerializeType(moduleWorkflow, "ModuleWorkflow");

            moduleWorkflowXmlNode.AppendChild(SerializeInt(moduleWorkflow.Output_id, "Output_id"));
            var moduleWithConnection = moduleWorkflow as IModuleWithConnection;
            if (moduleWithConnection != null)
            {
                moduleWorkflowXmlNode.AppendChild(SerializeInt(moduleWithConnection.ExplicitlySetFetchRows, "RowsToFetch"));
                var connectionNode = SerializeConnection(moduleWithConnection);
                if (connectionNode != null)
                {
                    moduleWorkflowXmlNode.AppendChild(connectionNode);
                }
                if (moduleWithConnection.ConnectionList != null)
                {
                    moduleWorkflowXmlNode.AppendChild(SerializeSubConnections(moduleWithConnection.ConnectionList));
                }
            }

            moduleWorkflowXmlNode.AppendChild(SerializeString(moduleWorkflow.ProjectName, "ProjectName"));

            return moduleWorkflowXmlNode;
        }

        /// <summary>
        /// Each entry produces one Connection element through the same conversion; GetConnection
        /// reads these back as ConnectionList/Connection.
        /// </summary>
        private XmlNode SerializeSubConnections(IEnumerable<IConnection> connectionList)
        {
            XmlElement connectionsListXmlNode = _xmlDoc.CreateElement("ConnectionList");

            foreach (IConnection connection in connectionList)
            {
                connectionsListXmlNode.AppendChild(SerializeConnection(connection));
            }

            return connectionsListXmlNode;
        }

        private XmlNode SerializeConnection(IModuleWithConnection moduleWithConnection)
        {
            if (moduleWithConnection.Connection != null)
            {
                return SerializeConnection(moduleWithConnection.Connection);
            }

            // With no open connection, the first missing connection is saved instead, so the file
            // keeps the reference. If there is none, null is returned and no Connection is written.
            return SerializeConnection(moduleWithConnection.MissingConnections.FirstOrDefault() as ConnectMediator);
        }

        private XmlNode SerializeConnection(IConnection connection)
        {
            return SerializeConnection(connection.ConnectOptions);
        }

        /// <summary>
        /// ConvertPassword is applied to the object returned by Clone, not to the module's own
        /// options. The mediator's Xml text becomes the Connection element, which
        /// ConnectMediator.CreateInstance parses on load.
        /// </summary>
        private XmlNode SerializeConnection(IConnectMediator connectOptions)
        {
            if (connectOptions != null)
            {
                connectOptions = (IConnectMediator)connectOptions.Clone();
                connectOptions.ConvertPassword(null, null);
                return SerializeString(connectOptions.Xml, "Connection");
            }

            return null;
        }
        #endregion Serialization

        #region Utility Methods

        /// <summary>
        /// The type attribute records the full name of the runtime type; for a null object the
        /// element is created without it.
        /// </summary>
        private XmlElement SerializeType(object obj, string name)
        {
            XmlElement rootNode = _xmlDoc.CreateElement(name);

            if (obj != null)
            {
                rootNode.SetAttribute("type", obj.GetType().FullName);
            }

            return rootNode;
        }

        private XmlNode SerializeGuid(Guid value, string name)
        {
            return SerializeString(value.ToString(), name);
        }

        private XmlNode SerializeInt(int value, string name)
        {
            return SerializeString(value.ToString(), name);
        }

        private XmlNode SerializeBool(bool value, string name)
        {
            return SerializeString(value.ToString(), name);
        }

        /// <summary>
        /// Every scalar is written as an element holding one text node. Guid, int and bool go
        /// through ToString, so true becomes "True", which bool.Parse reads back.
        /// </summary>
        private XmlNode SerializeString(string value, string name)
        {
            XmlElement valueNode = _xmlDoc.CreateElement(name);
            XmlText textNode = _xmlDoc.CreateTextNode(value);
            valueNode.AppendChild(textNode);
            return valueNode;
        }

        #endregion
    }
}
