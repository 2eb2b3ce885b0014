/*
 * Implements IArtifactBLL as a thin layer with no state of its own: each public method gets one
 * action type from UnityIocHelper.DALInstance, passes the call's arguments through
 * InitActionParameters, runs Process, and for non-void methods returns the action's Result. Result
 * is read only after Process, so what callers receive comes from that run. Methods with no input
 * skip initialization and call Process directly. Nothing here catches exceptions, so failures in
 * resolving or running an action reach the caller, and for void methods finishing without an
 * exception is the only sign of success.
 */
using System.Collections.Generic;
using System.IO;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.Artifact
{
    using RALLEREXService.BLL.Artifact;

    public class ArtifactBLL : IArtifactBLL
    {
        /// <summary>
        /// Returns whatever entity the action put in Result for this key; any handling of an
        /// unknown key lives in the action.
        /// </summary>
        public ArtifactEntity GetArtifactProperties(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactPropertiesAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The key, the new entity and the request options reach the action in the same order as
        /// this signature.
        /// </summary>
        public void UpdateArtifactProperties(string artifactKey, ArtifactEntity artifact,
            UpdateArtifactParams requestParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpdateArtifactAction>();
            action.InitActionParameters(artifactKey, artifact, requestParams);
            action.Process();
        }

        /// <summary>
        /// The query object is passed on unchanged; selection of artifacts is entirely up to the
        /// action.
        /// </summary>
        public ListArtifacts ListArtifactProperties(QueryArtifactParams queryParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<ListArtifactPropertiesAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Key first, then request parameters; the returned response is the action's Result after
        /// Process.
        /// </summary>
        public ArtifactContentDataResponse GetArtifactContent(string artifactKey, GetArtifactContentParams requestParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactContentAction>();
            action.InitActionParameters(artifactKey, requestParams);
            action.Process();
            return action.Result;
        }

        public void UpdateArtifactContent(string artifactKey, UpdateArtifactContentParams artifactContent)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpdateArtifactContentAction>();
            action.InitActionParameters(artifactKey, artifactContent);
            action.Process();
        }

        /// <summary>
        /// Reading links needs only the key, while creating and removing them (below) take a whole
        /// ArtifactLinkEntity.
        /// </summary>
        public ListArtifactLinks GetArtifactLinks(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactLinksAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Create and remove take the same entity type, so one ArtifactLinkEntity describes a link
        /// both when adding it and when removing it.
        /// </summary>
        public void CreateArtifactLink(ArtifactLinkEntity entity)
        {
            var action = UnityIocHelper.DALInstance.GetService<CreateArtifactLinkAction>();
            action.InitActionParameters(entity);
            action.Process();
        }

        public void RemoveArtifactLinks(ArtifactLinkEntity entity)
        {
            var action = UnityIocHelper.DALInstance.GetService<RemoveArtifactLinksAction>();
            action.InitActionParameters(entity);
            action.Process();
        }

        /// <summary>
        /// Takes a single parameter object rather than an artifact key, so it can list exception
        /// status across artifacts.
        /// </summary>
        public ListArtifactExceptionResult GetArtifactExceptionStatusList(GetArtifactExceptionStatusListParams param)
        {
            var action = UnityIocHelper.DALInstance.GetService<ListArtifactExceptionsAction>();
            action.InitActionParameters(param);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// No input, so InitActionParameters is not called; the action runs with its own defaults.
        /// </summary>
        public ListColumnsAndSourceResponse ListColumnsAndSource()
        {
            var action = UnityIocHelper.DALInstance.GetService<ListColumnsAndSourceAction>();
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// From here to GetArtifactStatus, most getters take only the artifact key; the log and
        /// sample-data methods also take a parameter object.
        /// </summary>
        public ArtifactSources GetArtifactSources(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactSourcesAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public Query GetArtifactQuery(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactQueryAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public Columns GetArtifactColumns(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactColumnsAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The signature takes queryParams first, but the action receives artifactKey first. Keep
        /// that order when editing, since the action gets the key in its first position.
        /// </summary>
        public ArtifactLogSummary GetArtifactLogSummary(GetArtifactLogSummaryParams queryParams, string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactLogSummaryAction>();
            action.InitActionParameters(artifactKey, queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Same reversed order as the log summary: the key goes to the action before the query
        /// parameters.
        /// </summary>
        public ArtifactLogDetails GetArtifactLogDetails(GetArtifactLogDetailsParams queryParams, string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactLogDetailsAction>();
            action.InitActionParameters(artifactKey, queryParams);
            action.Process();
            return action.Result;
        }

        public ArtifactRowCount GetArtifactRowCount(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactRowCountAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public ArtifactLockedByUser GetArtifactLockedUser(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactLockedUserAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public ArtifactModifiedInfo GetArtifactModified(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactModifiedAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public ArtifactUserCanManage GetArtifactUserCanManage(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactUserCanManageAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Sample data also passes the key before the query parameters, unlike the order in this
        /// method's signature.
        /// </summary>
        public SampleData GetArtifactSampleData(GetArtifactSampleDataParams queryParams, string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactSampleDataAction>();
            action.InitActionParameters(artifactKey, queryParams);
            action.Process();
            return action.Result;
        }

        public ObjectParameters GetParameters(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetParametersAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public SnapshotBatchs GetSnapshotBatchs(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetSnapshotBatchsAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public ArtifactStatus GetArtifactStatus(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactStatusAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }


        /// <summary>
        /// Starts a refresh and returns an ArtifactExecutionResult; progress is then read through
        /// RefreshManuallyStatus.
        /// </summary>
        public ArtifactExecutionResult RefreshManually(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<ArtifactRefreshAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Uses ArtifactExecutionStatusAction, the same action as ExecutionManuallyStatus, so
        /// refresh status and execution status come from identical code keyed only by the artifact.
        /// </summary>
        public ArtifactExecutionResult RefreshManuallyStatus(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<ArtifactExecutionStatusAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }


        /// <summary>
        /// The third argument is always false here, so callers of this method cannot change it.
        /// </summary>
        public ArtifactExecutionResult ExecutionManually(string artifactKey, ScriptParams scriptParameters)
        {
            var action = UnityIocHelper.DALInstance.GetService<ArtifactExecutionAction>();
            action.InitActionParameters(artifactKey, scriptParameters, false);
            action.Process();
            return action.Result;
        }

        public ArtifactExecutionResult ExecutionManuallyStatus(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<ArtifactExecutionStatusAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Cancel also returns an ArtifactExecutionResult, so callers get a status object back
        /// rather than a bare success flag.
        /// </summary>
        public ArtifactExecutionResult CancelExecutionManually(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<ArtifactExecutionCancelAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }


        /// <summary>
        /// Both arguments are strings, so swapping key and new name would still compile; the key
        /// must come first.
        /// </summary>
        public void RenameArtifact(string artifactKey, string newArtifactName)
        {
            var action = UnityIocHelper.DALInstance.GetService<RenameArtifactAction>();
            action.InitActionParameters(artifactKey, newArtifactName);
            action.Process();
        }

        /// <summary>
        /// Lock and UnLock take only the key and return nothing, so the lock holder is read
        /// separately through GetArtifactLockedUser.
        /// </summary>
        public void LockArtifact(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<LockArtifactAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
        }

        public void UnLockArtifact(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<UnLockArtifactAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
        }

        /// <summary>
        /// The answer comes back inside an ArtifactExists entity, not as a bool.
        /// </summary>
        public ArtifactExists CheckArtifactExists(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<CheckArtifactExistsAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public void DeleteArtifact(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<DeleteArtifactAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
        }


        /// <summary>
        /// Schedules are read with GetArtifactScheduleAction and written back through
        /// UpateArtifactSchedules with an EditArtifactSchedules list.
        /// </summary>
        public ArtifactSchedule GetArtifactSchedule(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArtifactScheduleAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        public void UpateArtifactSchedules(string artifactKey, EditArtifactSchedules schedulesList)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpateArtifactSchedulesAction>();
            action.InitActionParameters(artifactKey, schedulesList);
            action.Process();
        }
        

        /// <summary>
        /// The only method that takes a bare ArtifactEntity with no key, since the artifact does
        /// not exist yet; its key arrives in CreateArtifactResponse.
        /// </summary>
        public CreateArtifactResponse CreateArtifact(ArtifactEntity artifact)
        {
            var action = UnityIocHelper.DALInstance.GetService<CreateArtifactAction>();
            action.InitActionParameters(artifact);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Like ListColumnsAndSource, this takes no input and skips initialization.
        /// </summary>
        public ListTagsResponse ListTags()
        {
            var action = UnityIocHelper.DALInstance.GetService<ListTagsAction>();
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Key, parameter set and content type are passed on in signature order; contentType is a
        /// plain string, so its meaning is set by the action.
        /// </summary>
        public void SaveParameters(string artifactkey, ObjectParams objParams, string contentType)
        {
            var action = UnityIocHelper.DALInstance.GetService<SaveParametersAction>();
            action.InitActionParameters(artifactkey, objParams, contentType);
            action.Process();
        }

        /// <summary>
        /// Read and save use the same ArifactAuthentication type, so a value read here can be
        /// edited and passed back to SaveArifactAuthentication.
        /// </summary>
        public ArifactAuthentication GetArifactAuthentication(string artifactkey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetArifactAuthenticationAction>();
            action.InitActionParameters(artifactkey);
            action.Process();
            return action.Result;
        }

        public void SaveArifactAuthentication(string artifactkey, ArifactAuthentication authentication)
        {
            var action = UnityIocHelper.DALInstance.GetService<SaveArifactAuthenticationAction>();
            action.InitActionParameters(artifactkey, authentication);
            action.Process();
        }


        /// <summary>
        /// Returns ArtifactKeyInfos, the same result type as GetSharedKey below, both keyed by the
        /// artifact.
        /// </summary>
        public ArtifactKeyInfos ListXQueryObject(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<ListXQueryObjectAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Takes a single OLAKeyInfo request with no separate artifact key.
        /// </summary>
        public void UpdateOLAKey(OLAKeyInfo request)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpdateOLAKeyAction>();
            action.InitActionParameters(request);
            action.Process();
        }

        public ArtifactKeyInfos GetSharedKey(string artifactKey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetSharedKeyAction>();
            action.InitActionParameters(artifactKey);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Forwards a DropSharedKeyInfo, the same type that ArifactKeyOperator.DropSharedKey hands
        /// to IArtifactDAL.HubDropSharedKey.
        /// </summary>
        public void DropSharedKey(DropSharedKeyInfo request)
        {
            var action = UnityIocHelper.DALInstance.GetService<DropSharedKeyAction>();
            action.InitActionParameters(request);
            action.Process();
        }

        /// <summary>
        /// Single-artifact transfer takes key and new owner as two strings; the batch form below
        /// takes one ArtifactsTransferOwner object.
        /// </summary>
        public void TransferArtifactOwner(string artifactKey, string newOwner)
        {
            var action = UnityIocHelper.DALInstance.GetService<TransferArtifactOwnerAction>();
            action.InitActionParameters(artifactKey, newOwner);
            action.Process();
        }

        public ArtifactsTransferList ListArtifactsForTransfer(QueryArtifactTransferParams queryParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<ListArtifactsForTransferAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Takes no input and returns a plain List&lt;RunningObject&gt;; GetRunningScripts returns
        /// the same type, and SaveRunningObject accepts it.
        /// </summary>
        public List<RunningObject> GetRunningSnapshots()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetRunningSnapshotsAction>();
            action.Process();
            return action.Result;
        }


        public void TransferArtifactsOwner(ArtifactsTransferOwner artifacts)
        {
            var action = UnityIocHelper.DALInstance.GetService<TransferArtifactsOwnerAction>();
            action.InitActionParameters(artifacts);
            action.Process();
        }

        public void UpdateScriptsRunAsCredential(ScriptsRunAsCredential artifacts)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpdateScriptsRunAsCredentialAction>();
            action.InitActionParameters(artifacts);
            action.Process();
        }
        


        /// <summary>
        /// Looks up connection info for one artifact key; ListScriptConnectionInfo below does the
        /// same for an ArtifactsKeyList.
        /// </summary>
        public ScriptConnectionInfoList GetScriptConnectionInfo(string artifactkey)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetScriptConnectionInfoAction>();
            action.InitActionParameters(artifactkey);
            action.Process();
            return action.Result;
        }
        

        public List<RunningObject> GetRunningScripts()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetRunningScriptsAction>();
            action.Process();
            return action.Result;
        }

        public ScriptConnectionInfoList ListScriptConnectionInfo(ArtifactsKeyList artifacts)
        {
            var action = UnityIocHelper.DALInstance.GetService<ListScriptConnectionInfoAction>();
            action.InitActionParameters(artifacts);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Check and update both take a ScriptConnectionInfo and return a bool produced by the
        /// action.
        /// </summary>
        public bool CheckScriptConnection(ScriptConnectionInfo connection)
        {
            var action = UnityIocHelper.DALInstance.GetService<CheckScriptConnectionAction>();
            action.InitActionParameters(connection);
            action.Process();
            return action.Result;
        }

        public bool UpdateScriptConnection(ScriptConnectionInfo connection)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpdateScriptConnectionAction>();
            action.InitActionParameters(connection);
            action.Process();
            return action.Result;
        }


        /// <summary>
        /// This check is not called by BatchUpdateScripts in this class, so a caller that wants the
        /// parameters checked first must call it before updating.
        /// </summary>
        public bool CheckBatchUpdateScriptsParams(UpdateScriptsParams scriptsParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<CheckBatchUpdateScriptsParamsAction>();
            action.InitActionParameters(scriptsParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Returns an UpdateScriptsResult rather than a bool, so results for the batch come back in
        /// one object.
        /// </summary>
        public UpdateScriptsResult BatchUpdateScripts(UpdateScriptsParams scriptsParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<BatchUpdateScriptsAction>();
            action.InitActionParameters(scriptsParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Running objects and resource usage are saved as whole lists in one action run per call.
        /// </summary>
        public void SaveRunningObject(List<RunningObject> runningObjects)
        {
            var action = UnityIocHelper.DALInstance.GetService<SaveRunningObjectsAction>();
            action.InitActionParameters(runningObjects);
            action.Process();
        }

        public void SaveResourceUsage(List<ResourceUsage> resourceUsage)
        {
            var action = UnityIocHelper.DALInstance.GetService<SaveResourceUsageAction>();
            action.InitActionParameters(resourceUsage);
            action.Process();
        }

        /// <summary>
        /// Another no-input action; the list comes straight from Result.
        /// </summary>
        public List<MysqlProcessEntity> GetMysqlProcessListInfo()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetMysqlProcessListAction>();
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Starting a batch and querying its status both take RunScriptParams, so the status call
        /// receives the same parameter object that started the run.
        /// </summary>
        public List<ArtifactExecutionResult> RunBatchScripts(RunScriptParams parameters)
        {
            var action = UnityIocHelper.DALInstance.GetService<BatchRunScriptsAction>();
            action.InitActionParameters(parameters);
            action.Process();
            return action.Result;
        }


        public List<ArtifactExecutionResult> GetBatchRunningScriptStatus(RunScriptParams parameters)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetBatchRunningScriptAction>();
            action.InitActionParameters(parameters);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Owner and connection id are both strings and reach the action in that order; swapping
        /// them would still compile.
        /// </summary>
        public ArifactAuthentication GetScriptRunasCredentialByConnection(string scriptConnectionOwner,
            string scriptConnectionId)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetScriptRunasCredentialByConnectionAction>();
            action.InitActionParameters(scriptConnectionOwner, scriptConnectionId);
            action.Process();
            return action.Result;
        }
        
        /// <summary>
        /// No input; Result returns the HubTableMeta list that the action produced during Process.
        /// </summary>
        public List<HubTableMeta> ListAndUpdateHubTableMeta()
        {
            var action = UnityIocHelper.DALInstance.GetService<ListAndUpdateHubTableMetaAction>();
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The MemoryStream is returned as the action left it, so its position and its disposal are
        /// left to the caller.
        /// </summary>
        public MemoryStream GetAutoScriptError()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetAutoScriptErrorAction>();
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Takes one PublishWorkbookParams object and returns nothing.
        /// </summary>
        public void PublishWorkbook(PublishWorkbookParams wbParams)
        {
            var action = UnityIocHelper.DALInstance.GetService<PublishWorkbookAction>();
            action.InitActionParameters(wbParams);
            action.Process();
        }
    }
}
