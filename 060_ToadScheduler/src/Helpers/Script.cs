/*
 * Turns one database row describing a scheduled job into a Script object, then writes the files a
 * batch run needs into a per-owner, per-script data folder under Consts.RootDirectoryName.
 * GetScript reads the row, decrypts the password, streams the script blob to disk and picks the
 * execution type; the Owner and ScriptId it sets drive every later folder lookup. CreateVariables
 * and CreateConnections query SqlEngine for that owner and script and write
 * TDPAutomationVariables.xml, Connections.xml, SharepointConnections.xml and, when needed,
 * FTPConnections.xml with separate private key files. GetcommandLine builds the arguments for the
 * run, and DeleteFtpPrivateKeyFile removes the key files that CreateConnections wrote. Most
 * failures are logged through LogExecution rather than thrown.
 */
namespace Toad.Scheduler.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;

    public class Script
    {
        /// <summary>
        /// Backing field for Domain; it stays null until the setter runs, and the setter never
        /// stores an empty value.
        /// </summary>
        private string domain;

        public enum Status
        {
            NOT_SCHEDULED = 0,
            SCHEDULED = 1,
            ERROR = 2,
            RUNNING = 3,
            DONE = 4,
            INTERRAPTED = 5
        }

        /// <summary>
        /// Private, so instances can only come from GetScript, which fills the properties from a
        /// data reader.
        /// </summary>
        private Script()
        {
        }

        public ExecutionType ExecutionType { get; set; }

        public string Owner { get; set; }
        public string ScriptId { get; set; }
        public string ScriptName { get; set; }
        public string DisplayName { get; set; }
        public string User { get; set; }
        /// <summary>
        /// Plain text produced by GetPassword from column 7 and Key; null when decryption fails.
        /// </summary>
        public string Password { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Read from column 9 and used by GetScript to decrypt the password.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Taken from column 12; 0 when that column is null.
        /// </summary>
        public int MaxExecutionTime { get; set; }
        
        /// <summary> Path to TDP executable </summary>
        public string TDPExecutable { get; set; }

        public string Domain
        {
            get { return this.domain; }
            // A null or empty domain from the row falls back to Environment.MachineName, so once
            // assigned the property never holds an empty string.
            set { this.domain = string.IsNullOrEmpty(value) ? Environment.MachineName : value; }
        }

        public string LogFile
        {
            get
            {
                if (string.IsNullOrEmpty(this.FullName))
                {
                    return string.Empty;
                }

                // For FullName C:\root\o\s\abc.tas this gives the folder C:\root\o\s\Automation
                // and the base name abc.
                string directoryPath = Path.Combine(Path.GetDirectoryName(this.FullName), "Automation");
                string baseName = Path.GetFileNameWithoutExtension(this.FullName);

                if (Directory.Exists(directoryPath))
                {
                    var searchPattern = baseName + "*.log";
                    // Any existing log whose name starts with the base name matches, e.g.
                    // abc_run2.log for abc.tas; the first entry Directory.GetFiles returns is
                    // used.
                    var resultPath = Directory.GetFiles(directoryPath, searchPattern, SearchOption.TopDirectoryOnly);
                    if (resultPath.Length != 0)
                    {
                        return resultPath[0];
                    }
                }
                else
                {
                    LogExecution.WriteLog("Could not find a part of the path: " + directoryPath);
                }

                // With no match, or no Automation folder at all, the expected path ending in
                // abc.log is still returned even though the file may not exist.
                return Path.Combine(directoryPath, baseName + ".log");
            }
        }

        /// <summary>
        /// Builds a Script from fixed reader columns: 0 owner, 1 script id, 2 a file name whose
        /// extension is kept, 6 user, 7 encrypted password, 8 domain, 9 key, 10 script blob, 11
        /// execution type, 12 max execution time, 13 display name. Any exception, including an
        /// unknown execution type, is logged and turns into a null result, so callers must check
        /// for null.
        /// </summary>
        public static Script GetScript(IDataReader reader)
        {
            string owner = null;
            string scriptId = null;
            Script script = new Script();

            try
            {
                owner = GetStringValue(reader, 0);
                // Owner and ScriptId must be set before GetScriptAndSaveInFile runs, because the
                // file path comes from GetDataFolder(Owner, ScriptId).
                script.Owner = owner;
                scriptId = GetStringValue(reader, 1);
                script.ScriptId = scriptId;
                // A new GUID on every call makes each saved file name distinct: script id 42 with
                // column 2 job.tas gives 42, then the GUID, then .tas.
                script.ScriptName = scriptId + Guid.NewGuid().ToString() + System.IO.Path.GetExtension(GetStringValue(reader, 2));
                script.DisplayName = GetStringValue(reader, 13);
                LogExecution.WriteLogExtended("Script:GetScript: script name is " + script.ScriptName);
                script.User = GetStringValue(reader, 6);

                if (!string.IsNullOrEmpty(script.User))
                {
                    LogExecution.WriteLogExtended("Script:GetScript: user name is " + script.User);
                }
                else
                {
                    LogExecution.WriteLogExtended("Script:GetScript: user name is null");
                }

                string encryptedPassword = GetStringValue(reader, 7);
                script.Domain = GetStringValue(reader, 8);
                LogExecution.WriteLog("Domain " + script.Domain);
                script.Key = GetStringValue(reader, 9);

                // GetPassword logs its own failure and returns null, so a bad key leaves Password
                // null without aborting.
                string password = GetPassword(encryptedPassword, script.Key);
                script.Password = password;

                // A null or empty result is only logged; FullName is then left empty, and LogFile
                // returns an empty string for it.
                string filename = script.GetScriptAndSaveInFile(reader, 10/*Xoml field*/);
                if (string.IsNullOrEmpty(filename))
                {
                    LogExecution.WriteError(owner, scriptId, null, "Cannot get script full name and save it ", new Exception("Cannot get script and save it in file"));
                }

                script.FullName = filename;

                int? testConnection = null;

                // A failed read of column 11 is treated like a null value, which selects
                // OnlyScript below.
                try
                {
                    testConnection = GetIntValue(reader, 11);
                }
                catch (Exception e)
                {
                    testConnection = null;
                    LogExecution.WriteError(owner, scriptId, null, "Cannot get testConnection vaue ", e);
                }

                // Unlike column 11, a failure reading this column is not caught here and makes
                // GetScript return null.
                var maxExecutionTime = GetIntValue(reader, 12);
                script.MaxExecutionTime = maxExecutionTime == null ? 0 : (int)maxExecutionTime;

                LogExecution.WriteLogExtended("MaxExecutionTime " + script.MaxExecutionTime);

                LogExecution.WriteLogExtended("Execution type " + testConnection);

                // Mapping: 1 or null gives OnlyScript, 2 gives TestConnection, 3 gives
                // TestConnectionAndScript; a value such as 4 throws, and the outer catch turns
                // that into a null result.
                if (testConnection == 1 || testConnection == null)
                {
                    script.ExecutionType = Helpers.ExecutionType.OnlyScript;
                }
                else if (testConnection == 2)
                {
                    script.ExecutionType = Helpers.ExecutionType.TestConnection;
                }
                else if (testConnection == 3)
                {
                    script.ExecutionType = Helpers.ExecutionType.TestConnectionAndScript;
                }
                else
                {
                    throw new Exception("Wrong value for TestConnection");
                }
            }
            catch (Exception exception)
            {
                LogExecution.WriteError(owner, scriptId, null, "GetScript(IDataReader reader) raises exception ", exception);
                return null;
            }

            return script;
        }

        /// <summary>
        /// Decrypts with the shared Monitor.CryptoProvider and the row's key; exceptions are logged
        /// and swallowed, so the caller gets null.
        /// </summary>
        private static string GetPassword(string encryptedPassword, string key)
        {
            try
            {
                return Quest.Toad.Util.HubEncryption.GetPassword(Monitor.CryptoProvider, encryptedPassword, key);
            }
            catch (Exception e)
            {
                LogExecution.WriteError("Executer.GetPassword: exception ", e);
            }

            return null;
        }

        /// <summary>
        /// Empty FTP connection tree that CreateConnections fills with decrypted FTP mediators; it
        /// is saved only if at least one was added.
        /// </summary>
        private XmlDocument InitFtpConnection()
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "  <FTPConnectionTree Version=\"1\">" +
                " <FTP_x0020_Connections>" +
                " </FTP_x0020_Connections>" +
                " </FTPConnectionTree>");
            return xmlDocument;
        }
        
        /// <summary>
        /// The XPath is relative to the document node, so this is true only when the root element
        /// itself is FTPConnection.
        /// </summary>
        private bool CheckFtp(string xml)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            const string xpath = "FTPConnection";
            return xmlDocument.SelectSingleNode(xpath) != null;
        }

        /// <summary>
        /// The directory of FullName is the script's data folder, so it is also passed as the data
        /// directory where the connection and variable files were written. The test-connection
        /// modes name ConnectionTestResult.xml as the result file. If ExecutionType matches none of
        /// the three branches, only the logging flag, if any, is returned.
        /// </summary>
        public string GetcommandLine()
        {
            string commandline = string.Empty;
            var path = Path.GetDirectoryName(FullName);

            if (this.ExecutionType == Helpers.ExecutionType.OnlyScript)
            {
                commandline = string.Format(" -batch=\"true\" \"{0}\" -datadir=\"{1}\" ", FullName, path);
            }
            else if (this.ExecutionType == Helpers.ExecutionType.TestConnection)
            {
                commandline = string.Format(" -batch=\"true\" -datadir=\"{0}\" -TestConnection={1} ", path, "ConnectionTestResult.xml");
            }
            else if (this.ExecutionType == Helpers.ExecutionType.TestConnectionAndScript)
            {
                commandline = string.Format(" -batch=\"true\" \"{0}\" -datadir=\"{1}\" -TestConnection={2} ", FullName, path, "ConnectionTestResult.xml");
            }

            // Full logging is requested from the executable whenever local debugging or logging is
            // on.
            if (LogExecution.LocalDebug || LogExecution.IsLoggingEnabled)
            {
                commandline += " -log=\"all\" ";
            }

            return commandline;
        }

        /// <summary>
        /// Writes the job's variables as Variable elements with name and value attributes under a
        /// Variables root, e.g. the pair (Env, Prod) becomes name Env and value Prod. Values are
        /// cleared in the database only after the file is saved, so a failed save leaves them in
        /// place; every exception is logged and not rethrown.
        /// </summary>
        internal void CreateVariables(IDbConnection connection)
        {
            LogExecution.WriteLogExtended("Enter CreateVariables");

            try
            {
                List<KeyValuePair<string, string>> variables = SqlEngine.GetVariablesAndValues(connection, Owner, ScriptId);

                string fileName = Path.Combine(GetDataFolder(Owner, ScriptId), "TDPAutomationVariables.xml");
                // A file from an earlier run is removed before anything else, so after a later
                // failure no stale variables file remains.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                var xmlDocument = new XmlDocument();
                XmlNode declaration = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDocument.AppendChild(declaration);

                XmlNode variablesNode = xmlDocument.CreateElement("Variables");
                xmlDocument.AppendChild(variablesNode);

                foreach (KeyValuePair<string, string> pair in variables)
                {
                    var variableNode = xmlDocument.CreateElement("Variable");

                    var nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = pair.Key;
                    variableNode.Attributes.Append(nameAttribute);

                    var valueAttribute = xmlDocument.CreateAttribute("value");

                    valueAttribute.Value = pair.Value;

                    variableNode.Attributes.Append(valueAttribute);
                    variablesNode.AppendChild(variableNode);
                }

                xmlDocument.Save(fileName);
                SqlEngine.SetValuesToNull(connection, Owner, ScriptId);
            }
            catch (Exception exception)
            {
                LogExecution.WriteError(
                    Owner, ScriptId, null, "Exception in CreateVariables ", exception);
            }
        }

        /// <summary>
        /// Sorts each mediator, a key and an encrypted XML value, by the type attribute of its
        /// Connection root. SharePoint ones go to SharepointConnections.xml, other typed ones go to
        /// Connections.xml under a DbPlatform node named after the first segment of their Path, and
        /// untyped ones with an FTPConnection root go to FTPConnections.xml. An untyped mediator
        /// that is not FTP is logged and skipped. An exception in the loop stops it before any file
        /// is saved and is only logged.
        /// </summary>
        public void CreateConnections(IDbConnection connection)
        {
            LogExecution.WriteLogExtended("Enter create Connetcion.xml");
            
            try
            {
                List<KeyValuePair<string, string>> values = SqlEngine.GetMediatorsAndKeys(connection, Owner, ScriptId);

                var document = new XmlDocument();
                var ftpDocument = this.InitFtpConnection();
                bool hasFtpConnection = false;

                // The template must contain ToadStudio/ConnectionHierarchy, the parent under which
                // every DbPlatform node is added.
                var temp = Resource.ConnectionXml;
                document.LoadXml(temp);
                const string xpath = "ToadStudio/ConnectionHierarchy";
                XmlElement connHierarchy = document.SelectSingleNode(xpath) as XmlElement;

                var provider = Monitor.CryptoProvider;

                XmlDocument spDocument = new XmlDocument();
                XmlElement spRootElement = spDocument.CreateElement("Connections");
                spDocument.AppendChild(spRootElement);
                var sharepointMediators = new StringBuilder();

                foreach (KeyValuePair<string, string> pair in values)
                {
                    // The type is read from pair.Value before decryption, so the stored value must
                    // already be parseable XML; otherwise LoadXml throws into the outer catch.
                    string connectionType = GetConnectionType(pair.Value);
                    if (string.IsNullOrEmpty(connectionType))
                    {
                        if (CheckFtp(pair.Value))
                        {
                            //this is FTP
                            var f = ftpDocument.CreateDocumentFragment();
                            string mediator = Quest.Toad.Util.HubEncryption.DecryptConnectionProvider(provider, pair.Value, pair.Key);
                            // Any inline client private key is written to its own file and
                            // replaced by that file's path before the mediator is inserted.
                            mediator = this.CreateClientPrivateKeyFile(mediator);
                            f.InnerXml = mediator;

                            var xmlNode = ftpDocument.SelectSingleNode("FTPConnectionTree/FTP_x0020_Connections");
                            if (xmlNode != null)
                            {
                                LogExecution.WriteLogExtended("FTPConnectionTree/FTP_x0020_Connections node is Not Null");
                            }
                            else
                            {
                                LogExecution.WriteLogExtended("FTPConnectionTree/FTP_x0020_Connections node is null");
                            }

                            xmlNode.AppendChild(f);

                            hasFtpConnection = true;
                        }
                        else
                        {
                            Exception exc = new Exception(string.Format("Wrong mediator format {0} ", pair.Value));
                            LogExecution.WriteError(null, null, null, "No connection ", exc);
                            continue;
                        }
                    }

                    string path = GetConnectionPath(pair.Value);
                    XmlElement serviceRoot = CreateOrFindDbPlatforConnections(document, connHierarchy, path);
                    XmlDocumentFragment connDocFragment = document.CreateDocumentFragment();
                    string decryptedMediator;
                    // If decryption throws, the raw stored value is used in place of the decrypted
                    // one.
                    try
                    {
                        LogExecution.WriteLogExtended($"pair.Value : {pair.Value ?? "is NULL."}");

                        decryptedMediator = Quest.Toad.Util.HubEncryption.DecryptConnectionProvider(provider, pair.Value, pair.Key);

                        LogExecution.WriteLogExtended($"Decrypted mediator: {(decryptedMediator == null ? "is NULL." : "received")}");
                    }
                    catch (Exception ex)
                    {
                        LogExecution.WriteError(Owner, ScriptId, null,
                            "Exception calling HubEncryption.DecryptConnectionProvider(provider, pair.Value, pair.Key)",
                            ex);
                        decryptedMediator = pair.Value;
                    }


                    // SharePoint mediators are joined as text and parsed only once, as the inner
                    // XML of the Connections root after the loop.
                    if (connectionType == "SharePoint")
                    {
                        sharepointMediators.Append(decryptedMediator);
                    }
                    else
                    {
                        connDocFragment.InnerXml = decryptedMediator;
                        serviceRoot.AppendChild(connDocFragment);
                        LogExecution.WriteLogExtended("Added mediator");
                    }
                }

                // Connections.xml and SharepointConnections.xml are written on every successful
                // pass, even with no mediators; FTPConnections.xml is written only when an FTP
                // mediator was found.
                var dataFolder = GetDataFolder(this.Owner, ScriptId);
                string fileName = Path.Combine(dataFolder, "Connections.xml");
                document.Save(fileName);

                //save Sharepoint connections
                spRootElement.InnerXml = sharepointMediators.ToString();
                string spFileName = Path.Combine(dataFolder, "SharepointConnections.xml");
                spDocument.Save(spFileName);

                if (hasFtpConnection)
                {
                    fileName = Path.Combine(dataFolder, "FTPConnections.xml");
                    LogExecution.WriteLogExtended($"FTPConnections.xml file name {fileName}");

                    ftpDocument.Save(fileName);
                }

                // fileName names FTPConnections.xml here when that file was written, otherwise
                // Connections.xml.
                LogExecution.WriteLogExtended($"Connection File name {fileName}");
                LogExecution.WriteLogExtended("Exit create Connetcion.xml");
            }
            catch (Exception exception)
            {
                LogExecution.WriteError(Owner, ScriptId, null, "Exception in CreateConnections ", exception);
            }
        }

        /// <summary>
        /// Returns the text of /Connection/Path up to its first backslash, e.g. Oracle\Prod\DB1
        /// gives Oracle, while a path with no backslash is returned whole. Returns null when there
        /// is no Connection root or no Path child.
        /// </summary>
        private static string GetConnectionPath(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);

            XmlNode nodeConn = xd.SelectSingleNode("/Connection");
            if (nodeConn != null)
            {
                XmlNode nodePath = nodeConn.SelectSingleNode("Path");
                if (nodePath != null)
                {
                    string fullPath = nodePath.InnerText;

                    var lastIndexSlash = fullPath.IndexOf(@"\", StringComparison.InvariantCulture);
                    if (lastIndexSlash < 0)
                    {
                        return fullPath;
                    }

                    string shorterPath = fullPath.Substring(0, lastIndexSlash);
                    return shorterPath;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a decrypted FTP mediator, writes its ClientPrivateKeyFile content to disk if
        /// present, and returns the mediator XML with that element holding the file path instead.
        /// </summary>
        private string CreateClientPrivateKeyFile(string ftpMediator)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(ftpMediator);

            const string xpath = @"FTPConnection/ClientPrivateKeyFile";
            this.CreateClientPrivateKeyFileIfNecessary(xmlDocument.SelectSingleNode(xpath));

            return xmlDocument.OuterXml;
        }

        private string GetClientPrivateKeyFileName()
        {
            return Path.Combine(
                GetDataFolder(this.Owner, this.ScriptId),
                "ClientPrivateKey.xml");
        }

        private void CreateClientPrivateKeyFileIfNecessary(XmlNode node)
        {
            if (node != null)
            {
                string clientPrivateKeyData = node.InnerText;
                if (!string.IsNullOrEmpty(clientPrivateKeyData))
                {
                    var folderName = this.GetClientPrivateKeyFileName();
                    // The base name gets a GUID in N format, e.g. ClientPrivateKey followed by 32
                    // hex digits and .xml, which is the ClientPrivateKey*.xml pattern that
                    // DeleteFtpPrivateKeyFile matches.
                    folderName = Path.Combine(
                        Path.GetDirectoryName(folderName),
                        Path.GetFileNameWithoutExtension(folderName) + Guid.NewGuid().ToString("N") + Path.GetExtension(folderName));
                    // Content that is not valid base64 throws FormatException here, which reaches
                    // the catch in CreateConnections and stops all connection files from being
                    // written.
                    var ftpPrivateKeyBytes = Convert.FromBase64String(clientPrivateKeyData);
                    File.WriteAllBytes(folderName, ftpPrivateKeyBytes);
                    // The inline base64 key is replaced by the path of the file it was written to.
                    // Every FTP connection for this job writes to its own file name, so each
                    // connection keeps its own key.
                    node.InnerText = folderName;
                }
            }
        }

        /// <summary>
        /// Returns the Connections element of the DbPlatform whose name equals type, creating
        /// DbPlatform with empty Path and Connections children under parent if none exists, so
        /// mediators with the same first path segment share one node. The lookup searches the whole
        /// document by absolute path, so parent must be the ToadStudio/ConnectionHierarchy element
        /// for the lookup and the insert to agree.
        /// </summary>
        private static XmlElement CreateOrFindDbPlatforConnections(XmlDocument doc, XmlElement parent, string type)
        {
            const string xpathFormat = "ToadStudio/ConnectionHierarchy/DbPlatform[@name='{0}']";
            string xpath = string.Format(xpathFormat, type);

            XmlNode existingPlatform = doc.SelectSingleNode(xpath);
            if (existingPlatform == null)
            {
                XmlElement platform = doc.CreateElement("DbPlatform");
                platform.SetAttribute("name", type);
                parent.AppendChild(platform);

                XmlElement path = doc.CreateElement("Path");
                platform.AppendChild(path);

                XmlElement connections = doc.CreateElement("Connections");
                platform.AppendChild(connections);

                return connections;
            }
            else
            {
                return existingPlatform.SelectSingleNode("./Connections") as XmlElement;
            }
        }

        /// <summary>
        /// Reads the type attribute of a root Connection element. Returns null when the root is a
        /// different element or the attribute is absent, which CreateConnections takes as a
        /// possible FTP mediator; input that is not XML throws from LoadXml.
        /// </summary>
        private static string GetConnectionType(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);

            XmlNode nodeConn = xd.SelectSingleNode("/Connection");
            if (nodeConn != null)
            {
                XmlElement nodeEl = nodeConn as XmlElement;
                if (nodeEl != null)
                {
                    XmlAttribute attr = nodeEl.Attributes["type"];
                    if (attr != null)
                    {
                        return attr.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Streams the blob in column index to the script's data folder in chunks of bufferSize
        /// bytes, looping while a read fills the whole buffer; with 20000 bytes and a 9241-byte
        /// buffer it writes 9241, 9241 and finally 1518. An IndexOutOfRangeException from a later
        /// read is handed back through exception with a null name, and the partly written file
        /// stays on disk.
        /// </summary>
        private string GetScriptAndSaveInFile(IDataReader reader, int index, int bufferSize, out Exception exception)
        {
            exception = null;
            if (reader.IsDBNull(index))
            {
                return string.Empty;
            }

            string fileName = this.GetScriptFullName(this.ScriptName);
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                long index1 = 0;
                var buffer = new byte[bufferSize];

                using (BinaryWriter bw = new BinaryWriter(fileStream))
                {
                    long len = reader.GetBytes(index, index1, buffer, 0, bufferSize);

                    while (bufferSize == len)
                    {
                        bw.Write(buffer);
                        bw.Flush();

                        index1 += bufferSize;

                        try
                        {
                            len = 0;
                            len = reader.GetBytes(index, index1, buffer, 0, bufferSize);
                        }
                        catch (IndexOutOfRangeException ex)
                        {
                            exception = ex;
                            return null;
                        }
                    }

                    // For a blob that is an exact multiple of bufferSize, the last read returns 0,
                    // so nothing more is written.
                    int expectedLen = Convert.ToInt32(len);

                    bw.Write(buffer, 0, expectedLen);
                    bw.Flush();
                    bw.Close();
                }

                fileStream.Close();
            }

            return fileName;
        }

        /// <summary>
        /// Returns an empty string for a null blob, the saved path on success, and null when both
        /// buffer sizes end in IndexOutOfRangeException. Other exceptions are logged and rethrown
        /// to GetScript, which then returns null.
        /// </summary>
        private string GetScriptAndSaveInFile(IDataReader reader, int index)
        {
            try
            {
                if (reader.IsDBNull(index))
                {
                    return string.Empty;
                }

                Exception exception;
                var bufferSize = 9241;
                string fileName = this.GetScriptAndSaveInFile(reader, index, bufferSize, out exception);
                if (exception == null)
                {
                    // After a successful save, the Xoml name embedded in the file is aligned with
                    // the saved file name.
                    this.ChangeXomlName(fileName);
                    return fileName;
                }

                // try to read with a bigger buffer
                bufferSize = 10267;
                // The retry reuses ScriptName, and FileMode.Create truncates the partial file left
                // by the first attempt.
                fileName = this.GetScriptAndSaveInFile(reader, index, bufferSize, out exception);
                if (exception == null)
                {
                    this.ChangeXomlName(fileName);
                    return fileName;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogExecution.WriteError(null, null, DateTime.Now, "Error GetScriptAndSaveInFile ", ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the Name attribute of the Xoml element to the saved file's base name and keeps that
        /// attribute's own extension. For example, a file named 42 plus a GUID with .tas, holding
        /// Name Flow.xoml, gives 42 plus the GUID with .xoml. A null, empty or missing file name is
        /// ignored.
        /// </summary>
        private void ChangeXomlName(string tasFileName)
        {
            if (string.IsNullOrEmpty(tasFileName) || !File.Exists(tasFileName))
            {
                return;
            }

            var doc = XElement.Load(tasFileName);
            var xamlElement = Utils.GetElement(doc, "Xoml");
            if (xamlElement != null)
            {
                // If the element lacks a Name attribute, this throws a NullReferenceException,
                // which the caller logs and rethrows.
                xamlElement.Attribute("Name").Value = Path.GetFileNameWithoutExtension(tasFileName) + Path.GetExtension(xamlElement.Attribute("Name").Value);
                doc.Save(tasFileName);
            }
        }

        /// <summary>
        /// Builds Consts.RootDirectoryName\owner\scriptId and creates the folder when absent, so
        /// every caller, including plain path lookups, creates it as a side effect. Path.Combine
        /// throws for a null owner or scriptId.
        /// </summary>
        public static string GetDataFolder(string owner, string scriptId)
        {
            var rootFolderName = Consts.RootDirectoryName;
            string ownerScriptPath = Path.Combine(owner, scriptId);

            string datafolder = Path.Combine(rootFolderName, ownerScriptPath);

            CreateFolderIfNotExist(datafolder);

            return datafolder;
        }

        private static void CreateFolderIfNotExist(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        private string GetScriptFullName(string name)
        {
            return Path.Combine(GetDataFolder(this.Owner, this.ScriptId), name);
        }

        /// <summary>
        /// Maps a database null to a C# null; any other value must already be a string or GetString
        /// throws.
        /// </summary>
        private static string GetStringValue(IDataReader reader, int index)
        {
            string value = null;
            if (!reader.IsDBNull(index))
            {
                value = reader.GetString(index);
            }

            return value;
        }

        /// <summary>
        /// Reads the column as a 16-bit integer and widens it to int; a database null gives null.
        /// </summary>
        private static int? GetIntValue(IDataReader reader, int index)
        {
            int? value = null;
            if (!reader.IsDBNull(index))
            {
                value = reader.GetInt16(index);
            }

            return value;
        }

        /// <summary>
        /// Deletes every ClientPrivateKey*.xml file in the data folder, which covers each
        /// GUID-suffixed key file written by CreateClientPrivateKeyFileIfNecessary. GetDataFolder
        /// creates the folder if needed, so the search does not fail on a missing directory.
        /// </summary>
        internal void DeleteFtpPrivateKeyFile()
        {
            string fileName = this.GetClientPrivateKeyFileName();
            foreach (var keyFile in Directory.GetFiles(
                Path.GetDirectoryName(fileName),
                Path.GetFileNameWithoutExtension(fileName) + "*" + Path.GetExtension(fileName),
                SearchOption.TopDirectoryOnly))
            {
                File.Delete(keyFile);
            }
        }
    }
}
