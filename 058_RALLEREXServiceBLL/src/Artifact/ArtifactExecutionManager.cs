/*
 * Process-wide singleton registry of ArtifactExecution instances looked up by ArtifactKey, with
 * every read and write done under thisLock. AddArtifactExecution ignores a key already present, so
 * the list holds at most one execution per key. Executions in batch mode remove themselves through
 * DeleteArtifact when their task ends.
 */
using log4net;
using System.Collections.Generic;
using System.Data.SqlClient;
using RALLEREXService.Common;
using RALLEREXService.IDAL;
using System.Reflection;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.BLL.ToadAutomationService;
using RALLEREXService.Common.Cache;
using Newtonsoft.Json.Linq;
using ToadBIIdentityService;
using ToadBIIdentityService.Contract.v1;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactExecutionManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly ArtifactExecutionManager instance = new ArtifactExecutionManager();

        private List<ArtifactExecution> artifactsExecution = new List<ArtifactExecution>();

        private object thisLock = new object();

        private ArtifactExecutionManager()
        {
        }

        public static ArtifactExecutionManager Instance
        {
            get
            {
                return instance;
            }
        }

        public bool ArtifactExecutionExists(string artifactKey)
        {
            lock (this.thisLock)
            {
                foreach (ArtifactExecution ae in this.artifactsExecution)
                {
                    if (ae.ArtifactKey == artifactKey)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public IList<ArtifactExecution> ArtifactsExecution
        {
            get
            {
                lock (this.thisLock)
                {
                    // AsReadOnly returns a read-only view of the live list, not a copy, so later
                    // adds and removes show through it.
                    return this.artifactsExecution.AsReadOnly();
                }
            }
        }

        public ArtifactExecution this[string artifactKey]
        {
            get
            {
                lock (this.thisLock)
                {
                    // Linear scan; returns the first match, or null when no execution has that
                    // key.
                    foreach (ArtifactExecution ae in this.artifactsExecution)
                    {
                        if (ae.ArtifactKey == artifactKey)
                        {
                            return ae;
                        }
                    }
                    return null;
                }
            }
        }

        public void AddArtifactExecution(ArtifactExecution artifact)
        {
            lock (this.thisLock)
            {
                // ArtifactExecutionExists takes thisLock again. This works because C# lock is
                // re-entrant on the same thread, and the check and the add happen as one step.
                if (!this.ArtifactExecutionExists(artifact.ArtifactKey))
                {
                    this.artifactsExecution.Add(artifact);
                }
            }
        }

        public void DeleteArtifact(string artifactKey)
        {
            lock (this.thisLock)
            {
                // An unknown key is a no-op.
                if (!this.ArtifactExecutionExists(artifactKey))
                {
                    return;
                }
                ArtifactExecution artifact = this[artifactKey];
                if (artifact != null)
                {
                    this.artifactsExecution.Remove(artifact);
                }
            }
        }
    }
}
