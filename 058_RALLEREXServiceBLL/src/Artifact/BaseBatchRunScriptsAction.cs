/*
 * Shared validation for batch script requests that name folders and script names. Validate walks
 * each requested folder entry. It turns each bad entry into an ERROR result instead of failing the
 * request, resolves the folder path one level at a time through FolderDal, loads the named
 * artifacts and groups them by folder path in _artifacts. Only a null or empty script list fails
 * the whole request, with 400. Subclasses then walk _artifacts in DoProcess and append their
 * results to the same Result list, so validation errors come first in the response.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Artifact
{
    public abstract class BaseBatchRunScriptsAction : BaseAction<List<ArtifactExecutionResult>>
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected IArtifactDAL ArtifactDal { get; set; }
        protected IFolderDAL FolderDal { get; set; }

        public const string FORWARD_SLASH = "/";
        public const string STATUS_NOT_RUNNING = "NOT RUNNING";

        /// <summary>
        /// Set by InitActionParameters; Validate throws 400 when it is still null.
        /// </summary>
        protected RunScriptParams _parameters;
        /// <summary>
        /// Maps the folder path string as requested to the artifacts found there. A folder listed
        /// twice, under exactly the same path, shares one key.
        /// </summary>
        protected Dictionary<string, List<ArtifactEntity>> _artifacts = new Dictionary<string, List<ArtifactEntity>>();
       
        public BaseBatchRunScriptsAction(IArtifactDAL artifactDal, IFolderDAL folderDal)
        {
            this.ArtifactDal = artifactDal;
            this.FolderDal = folderDal;
            // Result is created here so that Validate can add errors before any subclass DoProcess
            // runs.
            Result = new List<ArtifactExecutionResult>();
        }

        public void InitActionParameters(RunScriptParams parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Returns true whenever the script list is non-empty, even if every entry produced an
        /// error.
        /// </summary>
        protected override bool Validate()
        {
            if (_parameters != null && _parameters.Scripts != null && _parameters.Scripts.Count > 0)
            {
                foreach (ScriptPath s in _parameters.Scripts)
                {
                    if (string.IsNullOrWhiteSpace(s.Folder))
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        // Validation errors carry only Message and Status, with no ObjectName or
                        // ObjectType.
                        result.Message = "The parameter of folder is empty.";
                        result.Status = "ERROR";
                        Result.Add(result);
                        continue;
                    }

                    if (!s.Folder.StartsWith(FORWARD_SLASH))
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        result.Message = "The parameter of folder must start with '/'.";
                        result.Status = "ERROR";
                        Result.Add(result);
                        continue;
                    }

                    if (s.ScriptNames.Count < 1)
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        result.Message = "The parameter of script_names is empty.";
                        result.Status = "ERROR";
                        Result.Add(result);
                        continue;
                    }

                    bool isEnptyScriptNames = false;
                    foreach (string name in s.ScriptNames)
                    {
                        if (string.IsNullOrWhiteSpace(name))
                        {
                            isEnptyScriptNames = true;
                            break;
                        }
                    }

                    if (isEnptyScriptNames)
                    {
                        ArtifactExecutionResult result = new ArtifactExecutionResult();
                        result.Message = "The parameter of script_names can't have blank/empty value.";
                        result.Status = "ERROR";
                        Result.Add(result);
                        continue;
                    }

                    int folderId = -1;

                    // This pseudo path, compared without regard to case, skips the folder lookup
                    // and keeps folderId at -1, the same id GetFolder uses as the parent of
                    // top-level folders.
                    if (!"/No folder assigned".Equals(s.Folder, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            folderId = GetFolder(s.Folder).FolderId;
                        }
                        catch (RALLEREXException e)
                        {
                            ArtifactExecutionResult result = new ArtifactExecutionResult();
                            result.Message = e.Message;
                            result.Status = "ERROR";
                            Result.Add(result);

                            // The folder error is logged and recorded, and the remaining entries
                            // are still processed.
                            log.Error(e);
                            continue;
                        }
                    }
       
                    List<ArtifactEntity> artifacts = ArtifactDal.GetArtifactsByFolder(folderId, s.ScriptNames);

                    // Counts are compared first, so missing names are only searched for when fewer
                    // artifacts came back than were asked for.
                    if (artifacts.Count < s.ScriptNames.Count)
                    {
                        //handle no found artifacts
                        List<string> foundArtifacts = new List<string>();

                        artifacts.ForEach(a => foundArtifacts.Add(a.Key));

                        // Names and keys are matched without regard to case. Example: names [a, b,
                        // c] and found keys [A, c] give count 2 < 3, so one error is added, "Can't
                        // find script of 'b' in /Sales.". Except is set-based, so a repeated name
                        // yields at most one error.
                        s.ScriptNames.Except(foundArtifacts, StringComparer.OrdinalIgnoreCase)
                            .ToList()
                            .ForEach(n => {
                                ArtifactExecutionResult result = new ArtifactExecutionResult();
                                result.Message = "Can't find script of '" + n + "' in " + s.Folder + ".";
                                result.Status = "ERROR";
                                Result.Add(result);
                            });
                    }

                    if (_artifacts.ContainsKey(s.Folder))
                    {
                        // Artifacts are appended, not merged, so the same script asked for twice
                        // under one folder runs or is reported twice.
                        _artifacts[s.Folder].AddRange(artifacts);
                    }
                    else
                    {
                        _artifacts.Add(s.Folder, artifacts);
                    }
                }
                return true;
            }

            throw new RALLEREXException("The parameter is not correct.", System.Net.HttpStatusCode.BadRequest);         
        }

        /// <summary>
        /// Example: "/Sales/Q1" becomes ["Sales", "Q1"]. It looks up "Sales" under parent -1, say
        /// id 5, then "Q1" under parent 5, and returns that folder. Any missing level throws 400
        /// naming that level. A trailing slash adds an empty last name to look up.
        /// </summary>
        private FolderEntity GetFolder(string folderPath)
        {
            string[] dirs = folderPath.Substring(1).Split('/');
            int parentId = -1;
            FolderEntity folder = null;
            foreach (var dir in dirs)
            {
                folder = FolderDal.GetSingle(dir, parentId, "");

                if (folder == null)
                {
                    throw new RALLEREXException("There is no folder of '" + dir + "'.", System.Net.HttpStatusCode.BadRequest);
                }
                parentId = folder.FolderId;
            }

            return folder;
        }
    
        /// <summary>
        /// Matches "NONE" without regard to case and leaves every other status as it is.
        /// </summary>
        protected void ConvertNoneToNotRunning(ArtifactExecutionResult result)
        {
            if (ExecutionStatus.NONE.ToString().Equals(result.Status, StringComparison.OrdinalIgnoreCase))
            {
                result.Status = STATUS_NOT_RUNNING;
            }
        }
    }
}
