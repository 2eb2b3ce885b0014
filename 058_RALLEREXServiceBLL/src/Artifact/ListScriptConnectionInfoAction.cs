/*
 * Gathers the connection info of several script artifacts into one list, merged by connection ID.
 * It then marks each connection with whether a database provider exists for its type. Each key
 * runs through one shared GetScriptConnectionInfoAction. ObjectName is finally replaced with every
 * script the DAL links to that connection, which can include scripts that were not requested.
 */
using log4net;
using System.Collections.Generic;
using System.Reflection;
using RALLEREXService.BLL.DBConfigProvider;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class ListScriptConnectionInfoAction : BaseAction<ScriptConnectionInfoList>
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IArtifactDAL ArtifactDal { get; set; }
        private ArtifactsKeyList queryParams;

        [InjectionConstructor]
        public ListScriptConnectionInfoAction(
            IArtifactDAL artifactDal)
        {
            ArtifactDal = artifactDal;
        }

        public void InitActionParameters(ArtifactsKeyList artifacts)
        {
            queryParams = artifacts;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            ScriptConnectionInfoList scriptConnectionInfoList = new ScriptConnectionInfoList();
            scriptConnectionInfoList.ConnectionInfos = new List<ScriptConnectionInfo>();

            // One instance is created and re-initialised for each key. Its Result is read right
            // after each Process, before the next key replaces it.
            GetScriptConnectionInfoAction provider = new GetScriptConnectionInfoAction(ArtifactDal);
            foreach (ArtifactKey artifact in queryParams.Artifacts)
            {
                string artifactKey = ArtifactUtils.FormatArtifactKey(artifact.DatabaseName, artifact.ObjectName);
                provider.InitActionParameters(artifactKey);
                provider.Process();
                foreach (ScriptConnectionInfo conn in provider.Result.ConnectionInfos)
                {
                    // Matches on ConnectionID across artifacts, so a connection shared by two
                    // requested scripts appears once.
                    ScriptConnectionInfo exists = scriptConnectionInfoList.ConnectionInfos.Find(x => x.ConnectionID == conn.ConnectionID);
                    if (exists != null)
                    {
                        // This merged name list is overwritten later by SetConnectionObjectsName.
                        exists.ObjectName += ", " + conn.ObjectName;
                    }
                    else
                    {
                        scriptConnectionInfoList.ConnectionInfos.Add(conn);
                    }
                }
            }

            // Runs after merging, so each distinct connection queries the DAL once.
            SetConnectionObjectsName(scriptConnectionInfoList);
            SetSupportDBType(scriptConnectionInfoList);

            Result = scriptConnectionInfoList;
        }

        private void SetConnectionObjectsName(ScriptConnectionInfoList listConnInfo)
        {
            foreach(var connInfo in listConnInfo.ConnectionInfos)
            {
                List<ScriptConnections> listScriptConn = ArtifactDal.ListScriptsOfConnection(connInfo.ConnectionOwner, connInfo.ConnectionID);

                string scriptNames = string.Empty;
                foreach (ScriptConnections scriptConn in listScriptConn)
                {
                    // Each name is added with a leading comma, and Remove(0, 1) drops the first
                    // one. For example, scripts s1 and s2 give ",s1,s2" and then "s1,s2".
                    scriptNames = string.Format("{0},{1}", scriptNames, scriptConn.ScriptID);
                }

                connInfo.ObjectName = scriptNames.Remove(0, 1);
            }
        }

        private void SetSupportDBType(ScriptConnectionInfoList listConnInfo)
        {
            foreach (var connInfo in listConnInfo.ConnectionInfos)
            {
                DBProviderBLL dBProviderBLL = FactoryDBProvider.CreateDBProvider(connInfo.DbType);
                // A type is supported exactly when the factory returns a provider for it.
                connInfo.IsSupportType = dBProviderBLL == null ? false : true;
            }
        }

    }
}
