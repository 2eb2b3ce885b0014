using System.Collections.Generic;

namespace RALLEREX.Web.Controllers {
    /// <summary>
    /// Tha manager class of the artifact execution
    /// </summary>
    public class ArtifactExecutionManager
    {
        public static ArtifactExecutionManager Instance

        {
            get { return instance; }
        }

        /// <summary>
        /// The single shared instance is created eagerly when the type is initialised, and the
        /// constructor is private, so all callers share one list.
        /// </summary>
        private static readonly ArtifactExecutionManager instance = new ArtifactExecutionManager();

        private List<ArtifactExecution> artifactsExecution = new List<ArtifactExecution>();

        /// <summary>
        /// Every read and write of the list takes this lock; the list itself is not thread-safe.
        /// </summary>
        private object thisLock = new object();

        private ArtifactExecutionManager()
        {
        }

        /// <summary>
        /// Check the artifact execution exist or not
        /// </summary>
        /// <param name="artifactKey">The artifact key</param>
        /// <returns>True if exists</returns>
        public bool ArtifactExecutionExists(string artifactKey)
        {
            // Keys are compared with ordinal string equality, so keys that differ only in case are
            // different entries.
            lock (thisLock)
            {
                foreach (var artifact in artifactsExecution)
                {
                    if (artifact.ArtifactKey == artifactKey)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Get the artifact execution instance
        /// </summary>
        /// <param name="artifactKey">The artifact key</param>
        /// <returns>The artifact execution instance</returns>
        public ArtifactExecution this[string artifactKey]
        {
            // Returns null when no execution has the key, so callers must check before use.
            get
            {
                lock (thisLock)
                {
                    foreach (var artifact in artifactsExecution)
                    {
                        if (artifact.ArtifactKey == artifactKey)
                        {
                            return artifact;
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Add artifact execution to the queue
        /// </summary>
        /// <param name="artifact">The artifact execution instance</param>
        public void AddArtifactExecution(ArtifactExecution artifact)
        {
            // The check and the add happen under one lock, so two callers cannot both add the same
            // key. The lock is re-entrant, so the nested lock in ArtifactExecutionExists does not
            // deadlock.
            lock (thisLock)
            {
                // A second execution with a key already present is silently ignored, and the
                // existing entry is kept.
                if (!ArtifactExecutionExists(artifact.ArtifactKey))
                {
                    artifactsExecution.Add(artifact);
                }
            }
        }

        /// <summary>
        /// Delete artifact execution instance from the queue
        /// </summary>
        /// <param name="artifactKey">The artifact key</param>
        public void DeleteArtifact(string artifactKey)
        {
            lock (thisLock)
            {
                // The indexer is called while the lock is held, so the entry it returns cannot be
                // removed by another thread before Remove runs.
                if (ArtifactExecutionExists(artifactKey))
                {
                    var artifact = this[artifactKey];
                    if (artifact != null)
                    {
                        artifactsExecution.Remove(artifact);
                    }
                }
            }
        }
    }
}
