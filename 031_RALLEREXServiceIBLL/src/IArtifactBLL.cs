/*
 * Contract behind BLLAccess.ArtifactBLL, covering artifact properties, content, links, schedules,
 * parameters, ownership transfer, script connections and run control. Most members address a
 * single artifact by its string key. The remaining members take parameter objects or lists, or
 * take no argument at all. Several calls form groups that share parameter or result types, so
 * changing one of those types usually means changing its partners too.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Schedule;
using System.IO;
using RALLEREXService.Entity.Email;
using RALLEREXService.Entity.Exceptions;
using Newtonsoft.Json.Linq;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.Folder;

namespace RALLEREXService.IBLL
{
    public interface IArtifactBLL
    {
        ArtifactEntity GetArtifactProperties(string artifactKey);

        void UpdateArtifactProperties(string artifactKey, ArtifactEntity artifact, UpdateArtifactParams requestParams);

        ListArtifacts ListArtifactProperties(QueryArtifactParams queryParams);

        void DeleteArtifact(string artifactKey);

        ArtifactContentDataResponse GetArtifactContent(string artifactKey, GetArtifactContentParams requestParams);

        void UpdateArtifactContent(string artifactKey, UpdateArtifactContentParams artifactContent);

        ListArtifactLinks GetArtifactLinks(string artifactKey);

        /// <summary>
        /// CreateArtifactLink and RemoveArtifactLinks both take one ArtifactLinkEntity, while
        /// GetArtifactLinks reads by key and returns a ListArtifactLinks.
        /// </summary>
        void CreateArtifactLink(ArtifactLinkEntity entity);

        void RemoveArtifactLinks(ArtifactLinkEntity entity);

        ListArtifactExceptionResult GetArtifactExceptionStatusList(GetArtifactExceptionStatusListParams param);

        ListColumnsAndSourceResponse ListColumnsAndSource();

        ArtifactSources GetArtifactSources(String artifactkey);

        Query GetArtifactQuery(String artifactkey);

        Columns GetArtifactColumns(String artifactkey);

        ArtifactLogSummary GetArtifactLogSummary(GetArtifactLogSummaryParams queryParams, String artifactkey);

        ArtifactLogDetails GetArtifactLogDetails(GetArtifactLogDetailsParams queryParams, String artifactkey);

        ArtifactRowCount GetArtifactRowCount(String artifactkey);

        ArtifactLockedByUser GetArtifactLockedUser(String artifactkey);

        ArtifactModifiedInfo GetArtifactModified(String artifactkey);

        ArtifactUserCanManage GetArtifactUserCanManage(String artifactkey);

        SampleData GetArtifactSampleData(GetArtifactSampleDataParams queryParams, String artifactkey);

        ObjectParameters GetParameters(string artifactkey);

        SnapshotBatchs GetSnapshotBatchs(string artifactkey);

        ArtifactStatus GetArtifactStatus(string artifactkey);

        /// <summary>
        /// RefreshManually and RefreshManuallyStatus take only the key and share
        /// ArtifactExecutionResult, so the results of both can be read by the same code.
        /// </summary>
        ArtifactExecutionResult RefreshManually(string artifactkey);

        ArtifactExecutionResult RefreshManuallyStatus(string artifactkey);

        /// <summary>
        /// ExecutionManually is the only call in this group that takes ScriptParams. The status and
        /// cancel calls after it take just the key and return the same ArtifactExecutionResult.
        /// </summary>
        ArtifactExecutionResult ExecutionManually(string artifactkey, ScriptParams scriptParameters);

        ArtifactExecutionResult ExecutionManuallyStatus(string artifactkey);

        ArtifactExecutionResult CancelExecutionManually(string artifactkey);

        void RenameArtifact(string artifactKey, string newArtifactName);

        /// <summary>
        /// LockArtifact and UnLockArtifact take only the key and return nothing.
        /// GetArtifactLockedUser returns an ArtifactLockedByUser for the same key.
        /// </summary>
        void LockArtifact(string artifactKey);

        void UnLockArtifact(string artifactKey);

        ArtifactExists CheckArtifactExists(string artifactKey);

        ArtifactSchedule GetArtifactSchedule(string artifactKey);

        void UpateArtifactSchedules(string artifactKey, EditArtifactSchedules schedulesList);

        /// <summary>
        /// Takes an ArtifactEntity with no separate key, unlike UpdateArtifactProperties, and
        /// returns a CreateArtifactResponse.
        /// </summary>
        CreateArtifactResponse CreateArtifact(ArtifactEntity artifact);

        ListTagsResponse ListTags();

        /// <summary>
        /// contentType is passed as a separate string argument next to the ObjectParams.
        /// </summary>
        void SaveParameters(string artifactkey, ObjectParams objParams, string contentType);

        ArifactAuthentication GetArifactAuthentication(string artifactkey);

        void SaveArifactAuthentication(string artifactkey, ArifactAuthentication authentication);

        ArtifactKeyInfos ListXQueryObject(string artifactKey);

        void UpdateOLAKey(OLAKeyInfo request);

        ArtifactKeyInfos GetSharedKey(string artifactKey);

        void DropSharedKey(DropSharedKeyInfo request);

        /// <summary>
        /// The single transfer takes a key and a new owner name. The batch form,
        /// TransferArtifactsOwner, takes one ArtifactsTransferOwner object, and
        /// ListArtifactsForTransfer returns an ArtifactsTransferList.
        /// </summary>
        void TransferArtifactOwner(string artifactKey, string newOwner);

        ArtifactsTransferList ListArtifactsForTransfer(QueryArtifactTransferParams queryParams);

        void TransferArtifactsOwner(ArtifactsTransferOwner artifacts);

        void UpdateScriptsRunAsCredential(ScriptsRunAsCredential artifacts);

        ScriptConnectionInfoList GetScriptConnectionInfo(string artifactkey);

        ScriptConnectionInfoList ListScriptConnectionInfo(ArtifactsKeyList artifacts);

        /// <summary>
        /// CheckScriptConnection and UpdateScriptConnection both take a ScriptConnectionInfo and
        /// return bool. GetScriptConnectionInfo and ListScriptConnectionInfo return a
        /// ScriptConnectionInfoList, for one key or for an ArtifactsKeyList respectively.
        /// </summary>
        bool CheckScriptConnection(ScriptConnectionInfo connection);

        bool UpdateScriptConnection(ScriptConnectionInfo connection);

        /// <summary>
        /// Takes the same UpdateScriptsParams as BatchUpdateScripts but returns only a bool,
        /// whereas BatchUpdateScripts returns an UpdateScriptsResult.
        /// </summary>
        bool CheckBatchUpdateScriptsParams(UpdateScriptsParams scriptsParams);

        UpdateScriptsResult BatchUpdateScripts(UpdateScriptsParams scriptsParams);

        /// <summary>
        /// GetRunningSnapshots and GetRunningScripts return the same List of RunningObject type
        /// that SaveRunningObject accepts.
        /// </summary>
        List<RunningObject> GetRunningSnapshots();

        List<RunningObject> GetRunningScripts();

        void SaveRunningObject(List<RunningObject> runningObjects);

        void SaveResourceUsage(List<ResourceUsage> resourceUsage);

        List<MysqlProcessEntity> GetMysqlProcessListInfo();

        /// <summary>
        /// RunBatchScripts and GetBatchRunningScriptStatus take the same RunScriptParams, and each
        /// returns a list of ArtifactExecutionResult.
        /// </summary>
        List<ArtifactExecutionResult> RunBatchScripts(RunScriptParams parameters);

        List<ArtifactExecutionResult> GetBatchRunningScriptStatus(RunScriptParams parameters);
        
        ArifactAuthentication GetScriptRunasCredentialByConnection(string scriptConnectionOwner, string scriptConnectionId);

        List<HubTableMeta> ListAndUpdateHubTableMeta();

        /// <summary>
        /// Takes no argument and returns a MemoryStream, the only stream result in this contract.
        /// </summary>
        MemoryStream GetAutoScriptError();

        void PublishWorkbook(PublishWorkbookParams wbParams);
    }
}
