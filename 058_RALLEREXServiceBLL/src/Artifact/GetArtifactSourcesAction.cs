/*
 * Lists the data sources an artifact draws from, as a list of strings. Validate resolves the key
 * into this class's own fields and checks existence and type. DoProcess then takes one of three
 * paths. Scripts and workbooks return their distinct connection ids, and datasets split a stored
 * comma-separated source string. Views, snapshots and tables get their query text parsed into
 * referenced table objects, and each object's database is mapped to a server or URI plus provider
 * type read from that database's hub configuration XML.
 */
using System;
using System.Collections.Generic;
using Unity.Attributes;
using log4net;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Log;
using System.Net;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.Artifact;
using System.Globalization;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactSourcesAction : BaseArtifactAction<Entity.Artifact.ArtifactSources>
    {
        /// <summary>
        /// Validate fills these three fields from the key and the DAL; every path in DoProcess
        /// reads them rather than the base objectName and databaseName.
        /// </summary>
        private string artifactObjectName;
        private string artifactDatabaseName;
        private string artifactObjectType;

        [InjectionConstructor]
        public GetArtifactSourcesAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }
        protected override void SetSupportedTypes()
        {
            // Six types are accepted: DoProcess sends scripts and workbooks down one path,
            // datasets down another, and the rest down the query-parsing path.
            SupportedTypes = new List<string> { RALLEREXConstants.DATASET, RALLEREXConstants.VIEW, RALLEREXConstants.TABLE, RALLEREXConstants.SNAPSHOT, RALLEREXConstants.SCRIPT, RALLEREXConstants.WORKBOOK };
        }

        protected override bool Validate()
        {
            // A null artifactDatabaseName after resolution counts as a key with no database part
            // and is rejected with 400.
            ArtifactUtils.ResolveArtifactKey(artifactKey, out artifactObjectName, out artifactDatabaseName, true);
            if (artifactDatabaseName == null)
            {
                throw new RALLEREXException("The artifact_key must contain database_name.", HttpStatusCode.BadRequest);
            }
            artifactObjectType = ArtifactDal.GetArtifactObjectType(artifactDatabaseName, artifactObjectName);
            if (string.IsNullOrEmpty(artifactObjectType))
            {
                throw new RALLEREXException("This artifact does not exist or is not shared with you.", HttpStatusCode.NotFound);
            }
            if (!SupportedTypes.Contains(artifactObjectType))
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Artifact type '{0}' is not support for this service.", artifactObjectType), HttpStatusCode.BadRequest);
            }
            return true;
        }

        /// <summary>
        /// Collects distinct connection ids in first-seen order, so ids A, B, A give Count 2 with
        /// Sources [A, B]. Result is set directly here.
        /// </summary>
        protected void ResolveAutomationScript()
        {
            var sources = new List<string>();
            var scriptIdEntities = ArtifactDal.GetAutomationScriptConnectionId(artifactObjectName);
            foreach (var scriptId in scriptIdEntities)
            {
                var connectionId = scriptId.ConnectionId;
                if (!sources.Contains(connectionId))
                {
                    sources.Add(connectionId);
                }
            }
            Result = new ArtifactSources { Count = sources.Count, Sources = sources };
        }

        private string ResolveRemoteDataObject(String databaseName, String objectName)
        {
            var artifactObjectName = objectName;

            objectName = ArtifactDal.GetRemoteDataObject(databaseName, objectName);
            if (objectName.IndexOf("\"") > -1)
            {
                artifactObjectName = objectName.Replace("\"", "");
            }
            log.Info("find remote object " + objectName);
            return artifactObjectName;
        }

        /// <summary>
        /// If the configuration fails to parse, the bare database name is used instead, so the
        /// request is not aborted.
        /// </summary>
        private string ResolveDataSource(string databaseName, string objectType)
        {
            var dataSource = string.Empty;
            var config = ArtifactDal.GetHubConfiguration(databaseName);
            try
            {
                dataSource = ParseDatasourceConfiguration(config);
            }
            catch (Exception ex)
            {
                log.Error("Fail to parse datasource configuration", ex);
                dataSource = databaseName;
            }
            return dataSource;
        }

        /// <summary>
        /// Reads the provider/connection element of the datasource XML. It prefers the server
        /// attribute, then uri, then appends the type in parentheses; server 'db1' with type 'ODBC'
        /// gives 'db1 (ODBC)'. A missing provider, connection or type, or a missing uri when server
        /// is empty, throws NullReferenceException, and malformed XML throws XmlException;
        /// ResolveDataSource catches both.
        /// </summary>
        internal static string ParseDatasourceConfiguration(string config)
        {
            string dataSource = "";
            XNamespace nsDatasource = "http://schemas.example/index.php/Xmlns/datasource";
            XDocument xDoc = XDocument.Load(new StringReader(config));
            var connectionElement = xDoc.Root.Element(nsDatasource + "provider").Element(nsDatasource + "connection");
            if (connectionElement.Attribute("server") != null)
            {
                String server = connectionElement.Attribute("server").Value;
                if (!string.IsNullOrEmpty(server))
                {
                    dataSource = server;
                }
            }
            // uri is consulted only when server is absent or empty.
            if (string.IsNullOrEmpty(dataSource))
            {
                String uri = connectionElement.Attribute("uri").Value;
                if (!string.IsNullOrEmpty(uri))
                {
                    dataSource = uri;
                }
            }
            var providerType = connectionElement.Attribute("type").Value;
            if (!string.IsNullOrEmpty(providerType))
            {
                dataSource += " (" + providerType + ")";
            }
            return dataSource;
        }

        /// <summary>
        /// Snapshots and views return their stored query text. Tables and any other type get a
        /// generated SELECT * with backtick-quoted names, and any backtick inside a name is
        /// doubled: database 'a`b' with table 't' gives SELECT * from `a``b`.`t`.
        /// </summary>
        private StringBuilder GetQueryText()
        {
            StringBuilder sb = new StringBuilder();
            string queryText = string.Empty;
            switch (artifactObjectType)
            {
                case RALLEREXConstants.SNAPSHOT:
                    queryText = ArtifactDal.GetSnapshotQueryText(artifactDatabaseName, artifactObjectName);
                    sb.Append(queryText);
                    break;

                case RALLEREXConstants.VIEW:
                    queryText = ArtifactDal.GetViewQueryText(artifactDatabaseName, artifactObjectName);
                    sb.Append(queryText);
                    break;

                case RALLEREXConstants.TABLE:
                default:
                    sb.Append("SELECT * from `" + artifactDatabaseName.Replace("`", "``") + "`.`" + artifactObjectName.Replace("`", "``") + "`");
                    break;
            }
            return sb;
        }

        private void SetDataSources(List<string> sources, List<String[]> sourcesList)
        {
            StringBuilder sb = GetQueryText();
            // Empty query text is logged and leaves both lists empty, so the result reports zero
            // sources.
            if (sb.Length == 0)
            {
                log.Error(artifactObjectType + " '" + artifactDatabaseName + "." + artifactObjectName + "' not exist.");
                return;
            }
            var objectList = GetXQueryObjectList(sb.ToString());
            foreach (ArtifactKeyInfo obj in objectList)
            {
                log.Info("find source object " + obj.DatabaseName + ":" + obj.ObjectName + ":" + obj.ObjectType);
                sourcesList.Add(new[] { obj.DatabaseName, obj.ObjectName, obj.ObjectType });
            }
        }
        /// <summary>
        /// Maps each referenced object's database to its data source string, caching per database
        /// so a repeated database skips the hub configuration lookup. sources keeps distinct
        /// strings in first-seen order, so two databases on the same server and provider yield a
        /// single entry.
        /// </summary>
        private void DealWithDataSource(List<string> sources, List<String[]> sourcesList)
        {
            var databaseCache = new Dictionary<string, string>();
            foreach (String[] databaseArray in sourcesList)
            {
                string databaseName = databaseArray[0];
                string objectType = databaseArray[2];
                var dataSource = databaseCache.ContainsKey(databaseName) ? databaseCache[databaseName] : ResolveDataSource(databaseName, objectType);
                if (!sources.Contains(dataSource))
                {
                    sources.Add(dataSource);
                }
                if (!databaseCache.ContainsKey(databaseName))
                {
                    databaseCache.Add(databaseName, dataSource);
                }
            }
        }

        protected override void DoProcess()
        {
            // Type strings are compared with ==, which is ordinal and case-sensitive, against the
            // same constants SupportedTypes holds.
            if (artifactObjectType == RALLEREXConstants.SCRIPT || artifactObjectType == RALLEREXConstants.WORKBOOK)
            {
                ResolveAutomationScript();
            }
            else if (artifactObjectType == RALLEREXConstants.DATASET)
            {
                ResolveDataset();
            }
            else
            {
                var sources = new List<String>();
                var sourcesList = new List<String[]>();
                SetDataSources(sources, sourcesList);
                DealWithDataSource(sources, sourcesList);
                Result = new ArtifactSources { Count = sources.Count, Sources = sources };
            }
        }

        /// <summary>
        /// A null or empty stored source gives zero sources. Otherwise each comma-separated part
        /// becomes one entry as is, without trimming or de-duplication, so 'a,b' gives two sources.
        /// </summary>
        private void ResolveDataset()
        {
            var source = ArtifactDal.GetDataSource(artifactDatabaseName, artifactObjectName);
            var sources = new List<string>();
            if (!string.IsNullOrEmpty(source))
            {
                sources.AddRange(source.Split(','));
            }
            Result = new ArtifactSources { Count = sources.Count, Sources = sources };
        }

        private bool CheckObjectAccessRight(string databaseName, string objectName, string objectType)
        {
            bool hasRight = false;

            hasRight = !(string.IsNullOrEmpty(ArtifactDal.GetObjectType(databaseName, objectName)));
            if (!hasRight && string.Equals(objectType, RALLEREXConstants.TABLE, System.StringComparison.OrdinalIgnoreCase))
            {
                string tableName = null;
                tableName = ArtifactDal.GetTableName(databaseName, objectName);
                if (!string.IsNullOrEmpty(tableName))
                    hasRight = !(string.IsNullOrEmpty(ArtifactDal.GetObjectType(databaseName, tableName)));

            }
            return hasRight;
        }

        /// <summary>
        /// Keeps only objects whose type is table or Unknown (case-insensitive). The first entry
        /// with all three values Unknown stops the scan and returns what has been collected so far.
        /// </summary>
        private List<ArtifactKeyInfo> GetXQueryObjectList(string xQueryText)
        {
            List<ArtifactKeyInfo> artifactKeyInfos = new List<ArtifactKeyInfo>();

            var body = ArtifactDal.GetArtifactXQueryObjectList(xQueryText);
            foreach (var obj in body)
            {
                if (!CheckValuesForXQueryObjectList(obj))
                {
                    return artifactKeyInfos;
                }
                var objectType = obj.ObjectType;
                if (objectType.Equals("table", System.StringComparison.OrdinalIgnoreCase) || objectType.Equals("Unknown", System.StringComparison.OrdinalIgnoreCase))
                {
                    var info = new ArtifactKeyInfo();
                    info.DatabaseName = obj.DatabaseName;
                    info.ObjectName = obj.ObjectName;
                    info.ObjectType = objectType;
                    info.KeyType = AuthKeyType.None;
                    artifactKeyInfos.Add(info);
                }
            }

            return artifactKeyInfos;
        }

        /// <summary>
        /// Rejects only an entry whose database, object and type are all 'Unknown'; any single
        /// known value lets it pass.
        /// </summary>
        private bool CheckValuesForXQueryObjectList(XQueryObjectListEntity entity)
        {
            var databaseName = entity.DatabaseName;
            var objectName = entity.ObjectName;
            var objectType = entity.ObjectType;
            if (Utils.StringEqualsIgnoreCase(databaseName, "Unknown") && Utils.StringEqualsIgnoreCase(objectName, "Unknown")
                && Utils.StringEqualsIgnoreCase(objectType, "Unknown"))
            {
                log.Error("Find source object return 3 'Unknown' values.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// One static logger, named after the declaring type, shared by every instance.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
