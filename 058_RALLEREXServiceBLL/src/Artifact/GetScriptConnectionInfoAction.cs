/*
 * Reads the database connections of one script artifact. For each connection it parses the stored
 * XML into host, database, credentials and auth mode. Only the SCRIPT type is accepted.
 * Connections come from the DAL by owner and artifact key, and duplicate connection IDs are
 * dropped. Missing XML elements become empty strings, except WinAuth, which defaults to "False".
 * ListScriptConnectionInfoAction reuses one instance for many keys.
 */
using System.Collections.Generic;
using log4net;
using System.Reflection;
using System.Xml;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetScriptConnectionInfoAction : BaseArtifactAction<ScriptConnectionInfoList>
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [InjectionConstructor]
        public GetScriptConnectionInfoAction(IArtifactDAL artifactDal)
            : base(null, null, artifactDal)
        {
            ArtifactDal = artifactDal;
        }

        public void InitActionParameters(string artifactKey)
        {
            // Lock and manage checks are off, because reading connection info changes nothing.
            InitBaseActionParameters(artifactKey);
            this.isNeedCheckManage = false;
            this.isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes() {
            // Any other artifact type is outside the supported list that the base checks.
            this.SupportedTypes = new List<string>() { "SCRIPT" };
        }

        protected override void DoProcess()
        {
            ScriptConnectionInfoList scriptConnectionInfoList = new ScriptConnectionInfoList();

            scriptConnectionInfoList.ConnectionInfos = new List<ScriptConnectionInfo>();
            var scriptConnections = ArtifactDal.GetScriptConnections(artifact.Owner, artifact.Key);
            foreach (ScriptConnections conn in scriptConnections) {
                // Keeps the first entry per ConnectionID. A script that links to one connection
                // twice yields one entry.
                if (!scriptConnectionInfoList.ConnectionInfos.Exists(x => (x.ConnectionID == conn.ConnectionID)))
                {
                    ScriptConnectionInfo connection = ConvertToScriptConnectionInfo(conn);
                    scriptConnectionInfoList.ConnectionInfos.Add(connection);
                }
            }

            Result = scriptConnectionInfoList;
        }

        private ScriptConnectionInfo ConvertToScriptConnectionInfo(ScriptConnections conn)
        {
            XmlDocument xmlConn = new XmlDocument();
            // LoadXml throws on malformed connection text, and that stops the whole action.
            xmlConn.LoadXml(conn.ConnectionInfo);

            ScriptConnectionInfo scriptConn = new ScriptConnectionInfo()
            {
                ConnectionID = conn.ConnectionID,
                ConnectionOwner = conn.ConnectionOwner,
                ObjectName = conn.ScriptID,
                DbType = xmlConn.SelectSingleNode("/Connection").Attributes["type"].Value,
                Host = GetHostName(xmlConn),
                Database = GetDataBase(xmlConn),
                UserName = GetXmlNodeValue(xmlConn, "/Connection/User/text()"),
                Password = GetXmlNodeValue(xmlConn, "/Connection/Password/text()"),
                IsWinAuth = GetXmlNodeValue(xmlConn, "/Connection/WinAuth/text()", "False")
            };

            return scriptConn;
        }

        /// <summary>
        /// Uses DataSourceName when Host is missing or empty.
        /// </summary>
        private string GetHostName(XmlDocument xmlConn)
        {
            string host = GetXmlNodeValue(xmlConn, "/Connection/Host/text()");
            if (string.IsNullOrEmpty(host))
            {
                host = GetXmlNodeValue(xmlConn, "/Connection/DataSourceName/text()");
            }

            return host;
        }

        private string GetXmlNodeValue(XmlDocument xmlConn, string xPath, string defaultValue = "")
        {
            XmlNode node = xmlConn.SelectSingleNode(xPath);
            // Text-node paths return null when the element is empty or absent, so both cases give
            // defaultValue.
            return node == null ? defaultValue : node.Value;
        }

        /// <summary>
        /// Sid comes first and Database is the fallback, so a connection with both reports the Sid.
        /// </summary>
        private string GetDataBase(XmlDocument xmlConn)
        {
            string database = GetXmlNodeValue(xmlConn, "/Connection/Sid/text()");
            if (string.IsNullOrEmpty(database))
            {
                database = GetXmlNodeValue(xmlConn, "/Connection/Database/text()");
            }

            return database;
        }

    }
}
