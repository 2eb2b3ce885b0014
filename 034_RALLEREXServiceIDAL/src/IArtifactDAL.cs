/*
 * Declares the data access calls for artifacts. Views, snapshots and tables are named by a
 * database name and an object name, and automation scripts by an owner and a script ID. The
 * interface merges IArtifactPropertiesDAL and IArtifactLinkDAL, so an implementer must also answer
 * their listing, link and blob calls. DataAccess.SpecialArtifactDAL supplies the shared
 * implementation, loaded by reflection from the Artifact sub-namespace with UseSpecialUser set to
 * true.
 */
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Schedule;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace RALLEREXService.IDAL
{
    /// <summary>
    /// IConnectionInfo is reached here through three paths, but C# merges them into one, so an
    /// implementer defines UseSpecialUser and UseInternalPort only once.
    /// </summary>
    public interface IArtifactDAL : IConnectionInfo, IArtifactPropertiesDAL, IArtifactLinkDAL
    {
        ArtifactsTransferList ListArtifactsForTransfer(QueryArtifactTransferParams queryParams);

        /// <summary>
        /// Takes both the old and the new owner, while TransferArtifactOwner below needs only the
        /// new owner beside the database and object name.
        /// </summary>
        void TransferScriptOwner(string databaseName, string objectName, string oldOwner, string newOwner);

        void TransferArtifactOwner(string databaseName, string objectName, string newOwner);

        /// <summary>
        /// Goes from a script's owner and ID to its connections; ListScriptsOfConnection goes the
        /// other way, from a connection's owner and ID to its scripts.
        /// </summary>
        List<ScriptConnections> GetScriptConnections(string scriptOwner, string scriptID);

        ExecutionStatus GetExecutionStatus(string owner, string scriptId);

        string GetToadAutomationServicURL();

        string GetToadAutomationServicURLInternal();

        List<ArtifactVariable> GetArtifactVariable(string scriptId, string owner, string name);

        void AddArtifactVariable(ArtifactVariable param);

        void SetScriptScheduleInitial(ScriptParameters param);

        /// <summary>
        /// Returns a string, which fits the string lastExecuted parameter of GetScriptExecutions,
        /// so the result of this call can be passed straight into that one.
        /// </summary>
        string GetScriptLastExecuted(ScriptParameters param, DateTime defaultValue);

        /// <summary>
        /// The status comes back through the out parameter beside the bool, and C# requires every
        /// implementation to assign status on every return path.
        /// </summary>
        bool GetScriptExecutions(ScriptParameters param, string lastExecuted, out string status);

        string GetScriptErrorMessage(ScriptParameters param);

        bool AutomationScriptExists(string scriptId, string owner);

        /// <summary>
        /// Takes the same ScriptParameters and DateTime default as GetScriptLastExecuted, but
        /// returns an ExecutionStatus; GetExecutionStatus above reaches a status from a plain owner
        /// and script ID instead.
        /// </summary>
        ExecutionStatus GetExecutionStatusFromDB(ScriptParameters param, DateTime defaultValue);

        List<ArtifactScheduleInfo> GetScriptScheduleInfos(string owner, string scriptId);

        /// <summary>
        /// Here a script is addressed by database name plus owner and ID, while
        /// UpdateSnapshotSchedule uses a database and object name; both take the same
        /// EditArtifactSchedules shape.
        /// </summary>
        void UpdateScriptSchedule(string databaseName, string scriptOwner, string sriptId, EditArtifactSchedules schedulesList);

        bool IsScriptEnabled(string scriptOwner, string scriptId);

        string GetScriptMediator(string connectionOwner, string connectionID);

        void HubMapDatabase(string databaseName, string hubConfigurationXml);

        void HubUnmapDatabase(string databaseName);

        /// <summary>
        /// Writes the mediator together with an encryption key, while GetScriptMediator reads it
        /// back by the same connection owner and ID and takes no key.
        /// </summary>
        void UpdateScriptMediator(string connOwner, string connId, string mediator, string encryptionKey);

        List<RunningObject> GetRunningScripts();

        List<ScriptConnections> ListScriptsOfConnection(string connectionOwner, string connectionId);

        /// <summary>
        /// Its only input is an int named remain and no script key is passed, so the signature does
        /// not confine it to one script.
        /// </summary>
        void DeleteScriptExecutions(int remain);

        string GetAutoScriptError();

        void CreateWorkbook(WorkbookInfo wbInfo);

        void DropAutoArtifact(string objectWwner, string objectName, string objectType);

        void CreateScriptConnections(string scriptOwner, string scriptId, ConnectMediator connectMediator);

        List<AutomationScript> GetAutomationScriptsByStatus(ExecutionStatus status);

        /// <summary>
        /// The three filters default to null, so GetExecutions(owner, id) compiles, and a single
        /// filter can be given by name, for example GetExecutions(owner, id, limit: 10).
        /// </summary>
        List<ScriptExecution> GetExecutions(string owner, string scriptId, int? limit = null, ExecutionStatus? status = null, DateTime? startAt = null);

        List<AutomationScript> GetNotRunningScheduleScripts();

        string GetSnapshotStatus(string databaseName, string snapshotName);

        void DropSnapshotScheduleEvents(string databaseName, string snapshotName);

        bool IsRefreshing(string databaseName, string snapshotName);

        void RefreshSnapshot(string databaseName, string snapshotName);

        void RenameSnapshot(string databaseName, string objectName, string newName);

        List<ArtifactScheduleInfo> GetSnapshotScheduleInfos(string databaseName, string objectName);

        void UpdateSnapshotSchedule(string databaseName, string objectName, EditArtifactSchedules schedulesList);

        List<RunningObject> GetRunningSnapshots();

        ArtifactEntity GetSingle(string databaseName, string objectName);

        bool IsUserCanManage(string databaseName, string objectName);

        List<ObjectType> PopulateObjectTypes(string objectTypeString);

        /// <summary>
        /// Takes a creation time beside the database and object name, unlike IsArtifactExists
        /// below, which takes the name pair alone.
        /// </summary>
        bool ObjectExists(string databaseName, string objectName, DateTime createdAt);

        /// <summary>
        /// A NameValueCollection can hold several string values under one key, so filters arrive as
        /// untyped strings rather than as a typed parameter object.
        /// </summary>
        List<ArtifactEntity> ListArtifactsSimple(NameValueCollection parameters);

        ArtifactEntity GetSingleForAutomation(string databaseName, string objectName);

        void DeleteArtifact(string databaseName, string objectName, string objectType);

        void UpdateArtifactDisplayName(ArtifactNameBase artifact);

        void AddArtifactTag(ArtifactTagEntity artifact);

        void ClearArtifactTag(ArtifactKey artifact);

        void SetForceUpdate(ArtifactKey artifact, bool forceUpdate);

        void UpdatePermissionBaseInfo(ArtifactPermissionBaseInfo artifact);

        void ShareAddUser(ArtifactSharedMemberEntity member);

        void ShareAddGroup(ArtifactSharedMemberEntity member);

        void ShareRemoveUser(ArtifactSharedMemberEntity member);

        void ShareRemoveGroup(ArtifactSharedMemberEntity member);

        void GrantObject(string databaseName, string objectName, string userName);

        string GetBlobLink(string blobName);

        void SetSessionVariable(string sessionName, string sessionValue);

        void CreateNotifactionForObjectMove(string databaseName, string objectName, int folderId);

        void CreateNotificationForShared(string databaseName, string objectName, string shareWith, bool canManage);

        void CreateNotificationForUnShared(string databaseName, string objectName, string shareWith);

        void SetExtraProperty(string databaseName, string objectName, string propertyName, string propertyValue);

        List<ArtifactException> GetAutomationScriptExceptions();      // 记录所有Automation Script中查询的对象

        List<ArtifactException> GetSnapshotExceptions();               // 记录所有Snapshot中查询的并且已经建立了行级权限的对象

        List<ArtifactException> GetViewExceptions();                   // 记录所有view中查询的并且已经建立了行级权限的对象

        List<GetColumnsEntity> GetObjectsColumns();// 记录所有对象中的column

        List<GetDatasetSourceEntity> GetObjectsDataSource();// 记录所有新建对象中的columns和source

        List<GetAutomationScriptSourceEntity> GetAutomationScriptsSource(); // 记录所有没有Origin和Source的automation对象

        List<GetOthersSourceEntity> GetTablesSource(); // 记录所有没有Origin的table对象

        List<GetOthersSourceEntity> GetViewsSource(); // 记录所有没有Source的View对象

        List<GetOthersSourceEntity> GetSnapshotsSource(); // 记录所有没有Source的Snapshot对象

        List<GetQueryTextEntity> GetViewsDisplayQueryText(); // 记录所有没有DisplayQueryText的View对象

        List<GetQueryTextEntity> GetSnapshotsDisplayQueryText(); // 记录所有没有DisplayQueryText的Snapshot对象

        string GetArtifactObjectType(string databaseName, string objectName);

        List<ConnectionIdEntity> GetAutomationScriptConnectionId(string scriptId);

        string GetRemoteDataObject(string databaseName, string objectName);

        string GetHubConfiguration(string databaseName);

        string GetSnapshotQueryText(string databaseName, string objectName);

        string GetViewQueryText(string databaseName, string objectName);

        string GetDataSource(string databaseName, string objectName);

        string GetObjectType(string databaseName, string objectName);

        string GetTableName(string databaseName, string objectName);

        string GetSnapshotDisplayQueryText(string databaseName, string objectName);

        string GetViewDisplayQueryText(string databaseName, string objectName);

        string GetTableColumnsOfQueryTest(string databaseName, string tableName, string objectType);

        List<Column> GetViewColumns(string databaseName, string tableName);

        ArtifactLogSummaryObjectTypeOwner GetObjectTypeOwner(string databaseName, string objectName);

        /// <summary>
        /// The limit is nullable, so callers can pass null as well as a number.
        /// </summary>
        List<ArtifactLogSummaryInfo> GetArtifactLogSummaryInfo(string scriptOwner, string objectName, int? limit);

        ArtifactLogDetails GetArtifactLogDetails(GetArtifactLogDetailsParams queryParams, string scriptOwner, string objectName);

        int GetArtifactRowCount(string databaseName, string objectName);

        string GetUserDisplayName(string username);

        /// <summary>
        /// Forms a pair with GetArtifactSampleData below: both take a request object, one returns a
        /// single int count and the other returns the rows as strings.
        /// </summary>
        int GetArtifactSampleDataTotalCounts(SampleDataGetTotalCountsParam param);

        List<string> GetArtifactSampleData(SampleDataGetArtifactSampleDataParam param);

        List<Parameter> GetParametersView(string databaseName, string objectName);

        List<Parameter> GetParametersScript(string objectName, string owner);

        int GetSnapshotCount(string databaseName, string objectName);

        /// <summary>
        /// Returns an int, unlike the void setters around it.
        /// </summary>
        int SetModifiedBy(string modifiedBy);

        /// <summary>
        /// Receives raw SQL text beside the database and object name, so the statement is built by
        /// the caller.
        /// </summary>
        List<SnapshotBatch> GetSnapshotBatchs(string sql, string databaseName, string objectName);

        ArtifactStatus GetArtifactStatusSnapshot(string databaseName, string objectName);

        List<ArtifactScheduleInfo> GetSnapshotSchedule(string databaseName, string objectName);

        ArtifactStatus GetArtifactStatusScript(string scriptOwner, string objectName);

        List<ArtifactScheduleInfo> GetScriptSchedule(string scriptOwner, string objectName);

        ArtifactContentDataOfHubObject GetArtifactContentOfHubObject(GetArtifactContentParams queryParams);

        ArtifactContentDataOfScript GetArtifactContentOfScript(GetArtifactContentParams queryParams);

        ArtifactContentDataOfFile GetArtifactContentOfFile(GetArtifactContentParams queryParams);

        /// <summary>
        /// With two string arguments, as in (db, name), the call binds to the overload below,
        /// because string to string beats string to object in overload resolution; a single string
        /// binds here, and a string meant as parameters must be cast to object.
        /// </summary>
        List<XQueryObjectListEntity> GetArtifactXQueryObjectList(string artifactQueryText, object parameters = null);

        /// <summary>
        /// objectType defaults to "VIEW", so a call that gives only the database and object name is
        /// treated as a view.
        /// </summary>
        List<XQueryObjectListEntity> GetArtifactXQueryObjectList(string databaseName, string objectName, string objectType = "VIEW");

        /// <summary>
        /// Takes and returns ICollection rather than List, so callers may pass any collection type,
        /// such as a HashSet.
        /// </summary>
        ICollection<string> GetArtifactDatabaseProviders(ICollection<string> databases);

        void AddAccessHistoryForArtifact(ArtifactAccessEntity entity);

        List<SharedMember> GetAllSharedWiths(string databaseName, string objectName);

        List<string> GetArtifactTags(string databaseName, string objectName);

        List<Entity.Setting.PropertyEntity> ListExtraProperties(string databaseName, string objectName);

        ArtifactVersionAndETag GetVersionAndETag(string databaseName, string objectName);

        void RenameView(string databaseName, string objectName, string newName);

        void RenameDataset(string databaseName, string objectName, string newName);

        void LockArtifact(string databaseName, string objectName);

        void UnLockArtifact(string databaseName, string objectName);

        void UpdateModifiedInfomation(string databaseName, string objectName);

        ListTagsResponse ListTags();

        void HubViewSetParameter(HubViewSetParameterEntity entity);

        void HubDropdownListLink(HubDropdownListLinkEntity entity);

        void ToadAutoAddVariable(ToadAutoAddVariableEntity entity);

        string GetRSAPublicKeyForAutomationPublishing();

        ArifactAuthentication GetArifactAuthentication(string owner, string scriptid);

        void ToadAutoUpdateScriptCredential(ToadAutoUpdateScriptCredentialEntity entity);

        void ToadAutoUpdateScriptMaxExecution(ToadAutoUpdateScriptMaxExecutionEntity entity);

        string GetDatabaseConfig(string databaseName);

        string GetUserKeysConfig(string keyName, string databaseName);

        void HubSetUserKey(string databaseName, string credentials);

        void HubDropUserKey(string databaseName, string userName);

        void HubDropSharedKey(DropSharedKeyInfo dropSharedKeyInfo);

        /// <summary>
        /// The object's database and the key database are passed separately, so the keys may sit in
        /// a different database from the object.
        /// </summary>
        void HubDropAllPrivateKeys(string objectDatabaseName, string objectName, string keyDatabaseName);

        List<ApplyToAllViewInfos> GetAllVisibleViews(string username, string databaseName, string objectName);

        PublicKeysEx LoadHubPublicKey();

        /// <summary>
        /// Name checks that correspond to the contributor and artifact type records that
        /// IContributorsDAL registers.
        /// </summary>
        bool IsContributorsExists(string contributorName);
        bool IsObjectTypeExists(string objectType);

        void SaveRunningObjects(List<RunningObject> runningObjects);

        void SaveResourceUsage(List<ResourceUsage> resourceUsage);

        List<MysqlProcessEntity> GetMysqlProcessListInfo();

        List<ArtifactEntity> GetArtifactsByFolder(int folderId, List<string> objectNames);

        List<HubTableMeta> ListAndUpdateHubTableMeta();

        List<string> GetNotificationUsers(string databaseName, string objectName);

        bool IsArtifactExists(string databaseName, string objectName);
        /// <summary>
        /// The only single-artifact getter here that takes a userName; GetSingle and
        /// GetSingleForAutomation take just the database and object name.
        /// </summary>
        ArtifactEntity GetSingleWithRight(string databaseName, string objectName, string userName);
    }
}
