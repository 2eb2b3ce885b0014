/*
 * Declares the rallerex/v1 REST surface as a WCF contract: each method pairs an HTTP verb and URI
 * template with either a typed result or a raw Stream. RALLEREXService implements every method by
 * reading the caller first and then calling the matching business-layer method. JSON bodies use
 * the Bare style, so the body is the entity's own JSON object or array, with no wrapper named
 * after the parameter. Path variables in braces bind by name to the string parameters.
 * Query-string options are not declared here; the implementation reads them from the request, and
 * operations that return Stream set their own content type.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.AuditLog;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.Entity.Email;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.Entity.License;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.Version;

namespace RALLEREXService
{
    /// <summary>
    /// The hub's main REST service (rallerex/v1): the web application and the desktop client call
    /// it with the user's credentials. Each operation hands on to the business layer (IBLL).
    /// </summary>
    [ServiceContract]
    public interface IRALLEREXService
    {
        // ---- server version ----
        [OperationContract]
        [WebGet(UriTemplate = "version", ResponseFormat = WebMessageFormat.Json)]
        GetVersionResponse GetVersion();

        // ---- users ----
        [OperationContract]
        [WebGet(UriTemplate = "users", ResponseFormat = WebMessageFormat.Json)]
        ListUsers ListUsers();

        /// <summary>
        /// Has the same result type as ListUsers but takes no query options; the implementation
        /// hands straight to the business layer's internal-user list.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "inter-users", ResponseFormat = WebMessageFormat.Json)]
        ListUsers ListInternalUsers();

        /// <summary>
        /// Answers 404 when no user matches, because the implementation filters the user list by
        /// this name and takes the first entry.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/{userName}", ResponseFormat = WebMessageFormat.Json)]
        UserEntity GetUser(string userName);

        /// <summary>
        /// On success the response is 201 Created, with Location set to the request URI, because
        /// the implementation calls Created after the business layer returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "users", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void CreateUser(UserEntity user);

        /// <summary>
        /// The userName from the path overwrites the name in the body before the update, so the
        /// body's name field never chooses which user is changed.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "users/{userName}", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateUser(string userName, UserEntity user);

        /// <summary>
        /// A DELETE with no body; the name in the path is the only input.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "users/{userName}")]
        void DeleteUser(string userName);

        /// <summary>
        /// A PUT that answers with a UserNewPassword as JSON, unlike DisableUser, which answers
        /// with an empty body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "users/{userName}/enable", ResponseFormat = WebMessageFormat.Json)]
        UserNewPassword EnableUser(string userName);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "users/{userName}/disable")]
        void DisableUser(string userName);

        /// <summary>
        /// Of the shared RequestBody only Password is read; any other fields in the JSON are
        /// ignored by this operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "users/{userName}/password", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void ChangeUserPassword(string userName, RequestBody body);

        /// <summary>
        /// A DELETE on the password resource that returns a UserNewPassword as JSON rather than an
        /// empty body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "users/{userName}/password", ResponseFormat = WebMessageFormat.Json)]
        UserNewPassword ResetUserPassword(string userName);

        /// <summary>
        /// Only RequestBody.Role is used, paired with the name from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "users/{userName}/role", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void SetUserRole(string userName, RequestBody body);

        /// <summary>
        /// The body is passed unchanged to the business layer together with the name from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "users/{userName}/windows", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void ConvertUserWindows(string userName, ConvertUserWindowsParam data);

        /// <summary>
        /// Answers text/plain, not JSON: the implementation wraps the business layer's string in a
        /// UTF-8 stream, and a null string becomes an empty body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/{userName}/truncated")]
        Stream GetTruncatedUserName(string userName);

        // ---- groups ----
        [OperationContract]
        [WebGet(UriTemplate = "groups", ResponseFormat = WebMessageFormat.Json)]
        GroupList ListGroups();

        /// <summary>
        /// Answers 201 Created and returns the created group's name object as JSON; the query
        /// options of ListGroups play no part here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "groups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GroupNameBase CreateGroup(NewGroup group);

        /// <summary>
        /// The group name from the path overwrites NewGroup.GroupName before the update.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "groups/{groupName}", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateGroup(string groupName, NewGroup group);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "groups/{groupName}")]
        void DeleteGroup(string groupName);

        [OperationContract]
        [WebGet(UriTemplate = "groups/{groupName}/members", ResponseFormat = WebMessageFormat.Json)]
        GroupMemberList ListGroupMembers(string groupName);

        /// <summary>
        /// POST adds and DELETE removes using the same GroupMembers body; in both, the group name
        /// from the path overwrites GroupMembers.GroupName.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "groups/{groupName}/members", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void AddGroupMembers(string groupName, GroupMembers members);

        /// <summary>
        /// Shares its route with AddGroupMembers and differs only by verb, so this DELETE carries a
        /// JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "groups/{groupName}/members", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void RemoveGroupMembers(string groupName, GroupMembers members);

        /// <summary>
        /// Reads RequestBody.Owner as the new owner of the group named in the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "groups/{groupName}/owner", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void ChangeGroupOwner(string groupName, RequestBody body);

        // ---- artifacts (objects) ----
        [OperationContract]
        [WebGet(UriTemplate = "artifacts", ResponseFormat = WebMessageFormat.Json)]
        ListArtifacts ListArtifacts();

        /// <summary>
        /// Like CreateUser, answers 201 with Location set to the request URI, and also returns the
        /// business layer's response as JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "artifacts", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        CreateArtifactResponse CreateArtifact(ArtifactEntity artifact);

        /// <summary>
        /// Routed at workbooks, outside the artifacts tree; the body goes to the business layer
        /// unchanged and nothing is returned.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "workbooks", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void PublishWorkbook(PublishWorkbookParams wbParams);

        /// <summary>
        /// Filters come from the query string, bound onto GetArtifactExceptionStatusListParams by
        /// property name with underscores, hyphens and letter case ignored.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "artifacts/exceptions", ResponseFormat = WebMessageFormat.Json)]
        ListArtifactExceptionResult GetArtifactExceptionStatusList();

        /// <summary>
        /// Lists the executions held in memory by this server process's execution manager; each
        /// entry carries the name, the type, the status as text and a message.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "artifacts/execution", ResponseFormat = WebMessageFormat.Json)]
        System.Collections.Generic.List<ArtifactExecutionResult> ListArtifactExecutions();

        /// <summary>
        /// The key in the path names the list; a POST to the same key's refresh route asks the
        /// business layer to rebuild it.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "dropdownlists/{key}", ResponseFormat = WebMessageFormat.Json)]
        DropdownList GetDropdownList(string key);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "dropdownlists/{key}/refresh")]
        void RefreshDropdownList(string key);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/columns-source", ResponseFormat = WebMessageFormat.Json)]
        ListColumnsAndSourceResponse ListColumnsAndSource();

        /// <summary>
        /// GET lists the candidates using query filters, and PUT on the same route takes the
        /// transfer body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "artifacts/transfer", ResponseFormat = WebMessageFormat.Json)]
        ArtifactsTransferList ListArtifactsForTransfer();

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/transfer", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void TransferArtifactsOwner(ArtifactsTransferOwner artifacts);

        /// <summary>
        /// WCF's URI matching prefers literal segments over template variables. A PUT to
        /// artifacts/scripts/authentication therefore reaches this operation, not
        /// SaveArifactAuthentication with the key "scripts".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/scripts/authentication", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateScriptsRunAsCredential(ScriptsRunAsCredential artifacts);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/properties", ResponseFormat = WebMessageFormat.Json)]
        ArtifactEntity GetArtifactProperties(string artifactKey);

        /// <summary>
        /// Besides the body, options for the update are read from the query string into
        /// UpdateArtifactParams.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/properties", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateArtifactProperties(string artifactKey, ArtifactEntity artifact);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "artifacts/{artifactKey}")]
        void DeleteArtifact(string artifactKey);

        /// <summary>
        /// Returns the raw file. Its content type, Last-Modified, attachment Content-Disposition
        /// and, when flagged, Content-Encoding gzip come from the business layer's result, and the
        /// request's Accept-Encoding header is passed in.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/content")]
        Stream GetArtifactContent(string artifactKey);

        /// <summary>
        /// The request body arrives as a raw Stream, and its Content-Type, Content-Encoding and
        /// Content-Disposition headers are handed on beside it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/content")]
        void UpdateArtifactContent(string artifactKey, Stream content);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/links", ResponseFormat = WebMessageFormat.Json)]
        ListArtifactLinks GetArtifactLinks(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/status", ResponseFormat = WebMessageFormat.Json)]
        ArtifactStatus GetArtifactStatus(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/exists", ResponseFormat = WebMessageFormat.Json)]
        ArtifactExists CheckArtifactExists(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/sources", ResponseFormat = WebMessageFormat.Json)]
        ArtifactSources GetArtifactSources(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/query", ResponseFormat = WebMessageFormat.Json)]
        Query GetArtifactQuery(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/columns", ResponseFormat = WebMessageFormat.Json)]
        Columns GetArtifactColumns(string artifactKey);

        /// <summary>
        /// Log summary and log details each read further options from the query string through
        /// their own parameter classes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/log/summary", ResponseFormat = WebMessageFormat.Json)]
        ArtifactLogSummary GetArtifactLogSummary(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/log/details", ResponseFormat = WebMessageFormat.Json)]
        ArtifactLogDetails GetArtifactLogDetails(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/rowcount", ResponseFormat = WebMessageFormat.Json)]
        ArtifactRowCount GetArtifactRowCount(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/lockedby", ResponseFormat = WebMessageFormat.Json)]
        ArtifactLockedByUser GetArtifactLockedUser(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/modified", ResponseFormat = WebMessageFormat.Json)]
        ArtifactModifiedInfo GetArtifactModified(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/canmanage", ResponseFormat = WebMessageFormat.Json)]
        ArtifactUserCanManage GetArtifactUserCanManage(string artifactKey);

        /// <summary>
        /// Sample data also reads query options, through GetArtifactSampleDataParams.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/sample", ResponseFormat = WebMessageFormat.Json)]
        SampleData GetArtifactSampleData(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/params", ResponseFormat = WebMessageFormat.Json)]
        ObjectParameters GetParameters(string artifactKey);

        /// <summary>
        /// The request's Content-Type header is passed to the business layer along with the
        /// parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/params", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void SaveParameters(string artifactKey, ObjectParams objParams);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/schedule", ResponseFormat = WebMessageFormat.Json)]
        ArtifactSchedule GetArtifactSchedule(string artifactKey);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/schedule", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateArtifactSchedules(string artifactKey, EditArtifactSchedules schedules);

        /// <summary>
        /// POST starts a manual refresh and GET on the same route reads its status; both answer
        /// with an ArtifactExecutionResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "artifacts/{artifactKey}/refresh", ResponseFormat = WebMessageFormat.Json)]
        ArtifactExecutionResult RefreshManually(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/refresh", ResponseFormat = WebMessageFormat.Json)]
        ArtifactExecutionResult RefreshManuallyStatus(string artifactKey);

        /// <summary>
        /// Script runs follow the same pattern on one route: POST starts a run with ScriptParams,
        /// GET reads its status and DELETE cancels it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "artifacts/{artifactKey}/execution", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        ArtifactExecutionResult ExecutionManually(string artifactKey, ScriptParams scriptParameters);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/execution", ResponseFormat = WebMessageFormat.Json)]
        ArtifactExecutionResult ExecutionManuallyStatus(string artifactKey);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "artifacts/{artifactKey}/execution", ResponseFormat = WebMessageFormat.Json)]
        ArtifactExecutionResult CancelExecutionManually(string artifactKey);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/name", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void RenameArtifact(string artifactKey, RequestBody body);

        /// <summary>
        /// RequestBody.Action must be lock or unlock, in any letter case; any other value,
        /// including a missing one, answers 400 Bad Request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/lock", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void LockArtifact(string artifactKey, RequestBody body);

        /// <summary>
        /// Moves one artifact to RequestBody.Owner; TransferArtifactsOwner moves several at once
        /// from its own body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/owner", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void TransferArtifactOwner(string artifactKey, RequestBody body);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/authentication", ResponseFormat = WebMessageFormat.Json)]
        ArifactAuthentication GetArifactAuthentication(string artifactKey);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "artifacts/{artifactKey}/authentication", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void SaveArifactAuthentication(string artifactKey, ArifactAuthentication authentication);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/xquery", ResponseFormat = WebMessageFormat.Json)]
        ArtifactKeyInfos ListXQueryObject(string artifactKey);

        [OperationContract]
        [WebGet(UriTemplate = "artifacts/{artifactKey}/keys", ResponseFormat = WebMessageFormat.Json)]
        ArtifactKeyInfos GetSharedKey(string artifactKey);

        /// <summary>
        /// A top-level keys route: PUT and DELETE both carry a JSON body, and there is no artifact
        /// key in the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "keys", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateOLAKey(OLAKeyInfo request);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "keys", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void DropSharedKey(DropSharedKeyInfo request);

        [OperationContract]
        [WebGet(UriTemplate = "tags", ResponseFormat = WebMessageFormat.Json)]
        ListTagsResponse ListTags();

        // ---- contributors and object types (client publishing API) ----
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "contributors", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void RegisterContributor(ContributorEntity contributor);

        /// <summary>
        /// Both registration POSTs return nothing on success; the body is handed to the business
        /// layer as it is.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "types", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void RegisterArtifactType(ArtifactType artifactType);

        [OperationContract]
        [WebGet(UriTemplate = "contributors/{contributorCode}/types", ResponseFormat = WebMessageFormat.Json)]
        ListArtifactType ListArtifactTypes(string contributorCode);

        /// <summary>
        /// Answers the icon bytes with the stored image type as content type, or an empty body with
        /// no content type when the type has no icon.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "types/{artifactType}/icon")]
        Stream GetArtifactTypeIcon(string artifactType);

        // ---- folders ----
        [OperationContract]
        [WebGet(UriTemplate = "folders")]
        Stream ListFolders();

        [OperationContract]
        [WebGet(UriTemplate = "folders/creation-type", ResponseFormat = WebMessageFormat.Json)]
        FolderCreationType GetFolderCreationType();

        /// <summary>
        /// The folder path comes from the body or, when the body has none, from the path query
        /// parameter; the response status is whatever the business layer returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "folders", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void CreateFolder(FolderEntity folder);

        /// <summary>
        /// The folder to delete is named only by the path query parameter; there is no body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "folders")]
        void DeleteFolder();

        /// <summary>
        /// Reads Folder and TargetFolder from RequestBody and returns the business layer's
        /// FolderProcessResponse as JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "folders/move", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        FolderProcessResponse MoveFolder(RequestBody body);

        /// <summary>
        /// folderId must parse as an int; any other text throws before the business layer is
        /// called.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "folders/{folderId}/name", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void RenameFolder(string folderId, RequestBody body);

        /// <summary>
        /// Besides the body, options for the update come from the query string through
        /// UpdateFolderParams.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "folders/properties", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UpdateFolder(FolderEntity folder);

        // ---- licences ----
        [OperationContract]
        [WebGet(UriTemplate = "licenses", ResponseFormat = WebMessageFormat.Json)]
        LicenseList ListLicenses();

        /// <summary>
        /// Adding and removing share the route and the body shape, so removal is a DELETE carrying
        /// a JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "licenses", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void AddLicense(LicenseIdenfier licenseId);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "licenses", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void RemoveLicense(LicenseIdenfier licenseId);

        // ---- audit, notifications ----
        [OperationContract]
        [WebGet(UriTemplate = "audit")]
        Stream GetAuditLog();

        /// <summary>
        /// Returns a JSON stream. The query value acknowledged=true selects acknowledged entries,
        /// and the recipient defaults to the calling user.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "notifications")]
        Stream GetNotifications();

        /// <summary>
        /// A PUT with no body; the id in the path is all that is sent.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "notifications/{id}")]
        void AcknowledgeNotification(string id);

        // ---- server settings, SMTP, health check ----
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "server/properties", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void SaveSettingsServer(PropertyEntity property);

        /// <summary>
        /// Each SMTP operation passes the calling user's name to the business layer along with the
        /// request.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "server/smtp", ResponseFormat = WebMessageFormat.Json)]
        SmtpConfiguration GetSmtpServerConfig();

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "server/smtp", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void ConfigureSmtpServer(SmtpConfiguration config);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "server/smtp")]
        void DeleteSmtpServerConfig();

        /// <summary>
        /// A non-empty email_to query value, split on commas, replaces the body's recipient list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "server/smtp/test", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void SendTestEmail(TestEmail email);

        [OperationContract]
        [WebGet(UriTemplate = "server/healthcheck", ResponseFormat = WebMessageFormat.Json)]
        HealthCheckResult HealthCheckGetErrorList();

        /// <summary>
        /// Starts a run; its results are read separately through GET server/healthcheck.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "server/healthcheck")]
        void HealthCheckRun();

        /// <summary>
        /// The body is a bare JSON array of record id strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "server/healthcheck/repair", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void HealthCheckRepair(string[] recordIds);

        /// <summary>
        /// Reads RecordIds and Owner from RequestBody.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "server/healthcheck/repair/transfer", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void HealthCheckRepairTransfer(RequestBody body);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "server/webserver/restart")]
        void TriggerWebServerRestart();

        // ---- e-mail subscriptions ----
        [OperationContract]
        [WebGet(UriTemplate = "email/unsubscribers", ResponseFormat = WebMessageFormat.Json)]
        EmailUnsubscriberList ListEmailUnsubscribers();

        /// <summary>
        /// Uses the same result type as the full list; this route filters by the name in the path,
        /// while the list route passes null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "email/unsubscribers/{userName}", ResponseFormat = WebMessageFormat.Json)]
        EmailUnsubscriberList GetEmailUnsubscriber(string userName);

        /// <summary>
        /// Adding and deleting both take a bare JSON array of user names, so deletion is a DELETE
        /// with a body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "email/unsubscribers", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void AddEmailUnsubscribers(string[] users);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "email/unsubscribers", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void DeleteEmailUnsubscribers(string[] users);

        /// <summary>
        /// Reads RequestBody.UnsubscribedEmailTypes for the user named in the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "email/unsubscribers/{userName}", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void UnsubscribeByTypes(string userName, RequestBody body);

        // ---- usage reports ----
        [OperationContract]
        [WebGet(UriTemplate = "report/artifacts/summary")]
        Stream GetArtifactsSummaryReport();

        /// <summary>
        /// These report routes return raw streams, labelled application/json only when the stream
        /// is not null; each binds its filters from the query string into its own parameter class.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "report/artifacts/details")]
        Stream GetArtifactsDetailsReport();

        [OperationContract]
        [WebGet(UriTemplate = "report/artifacts/utilization")]
        Stream GetArtifactsUtilizationReport();

        [OperationContract]
        [WebGet(UriTemplate = "report/artifacts/unused")]
        Stream GetArtifactsUnusedDetails();

        [OperationContract]
        [WebGet(UriTemplate = "report/accesshistory/summary")]
        Stream GetAccessHistorySummaryReport();

        [OperationContract]
        [WebGet(UriTemplate = "report/accesshistory")]
        Stream GetAccessHistoryByObjectReport();

        [OperationContract]
        [WebGet(UriTemplate = "report/accesshistory/detail")]
        Stream GetAccessHistoryDetailReport();

        /// <summary>
        /// From here on the reports return typed results serialized as JSON, still with their
        /// parameters bound from the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "report/activeuserscount", ResponseFormat = WebMessageFormat.Json)]
        UsersCount GetActiveUsersCountByTime();

        [OperationContract]
        [WebGet(UriTemplate = "report/mostactiveusers", ResponseFormat = WebMessageFormat.Json)]
        ActiveUsersReport GetMostActiveUsersByTime();

        [OperationContract]
        [WebGet(UriTemplate = "report/ticactiveusers", ResponseFormat = WebMessageFormat.Json)]
        ActiveUsersReport GetRallerexActiveUsersByTime();

        [OperationContract]
        [WebGet(UriTemplate = "report/activeuser/artifacts", ResponseFormat = WebMessageFormat.Json)]
        ActiveUserArtifactsReport GetActiveUserArtifactsReport();

        /// <summary>
        /// Options come from the query string through QueryParamsGetGroupsCountByTime.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "report/groupscount", ResponseFormat = WebMessageFormat.Json)]
        GroupsCount GetGroupsCountByTime();
    }
}
