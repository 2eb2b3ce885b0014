/*
 * Implements every route of IRALLEREXService as a short call into Run, which reads
 * UserContext.Instance.UserName before the work and passes any exception to
 * RALLEREXServiceUtils.HandleException. Inside Run, FromQuery binds query-string options onto the
 * business layer's parameter classes, path values are copied onto request bodies, and Stream
 * answers get their content type from Text, Json or the business layer's result. Created turns a
 * successful creation into 201. WCF builds a new instance per call and the class keeps no fields,
 * so per-request values come from WebOperationContext.Current.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using RALLEREXService.Common.Exception;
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
using RALLEREXService.Misc;
using ToadBIIdentityService;
using static RALLEREXService.IBLL.BLLAccess;

namespace RALLEREXService
{
    /// <summary>
    /// rallerex/v1: each operation checks the caller's credentials (through the user context the
    /// business layer reads), hands on to the business layer and turns its errors into HTTP
    /// statuses (RALLEREXServiceUtils).
    /// </summary>
    [LoggingBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class RALLEREXService : IRALLEREXService
    {
        /// <summary>
        /// Read anew on each access from the operation context, so it is only usable while a
        /// service call is executing.
        /// </summary>
        private static NameValueCollection QueryParameters
        {
            get { return WebOperationContext.Current.IncomingRequest.UriTemplateMatch.QueryParameters; }
        }

        /// <summary>
        /// Fills the public settable properties of T from the query string: "group_by" or
        /// "groupby" sets GroupBy, "visible_to_user" sets Visible_To_User.
        /// </summary>
        internal static T FromQuery<T>() where T : new()
        {
            // Starts from the values T's constructor gives, so any option absent from the query
            // keeps its default.
            T result = new T();
            NameValueCollection query = QueryParameters;
            // Only writable public properties are bound, and only string, bool, int and long (or
            // their nullable forms). Properties of other types keep their defaults even when a key
            // matches, which is why ListGroups fills Members itself afterwards.
            foreach (PropertyInfo property in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                // Keys and property names are compared after Normalize. When a client sends two
                // spellings that normalize alike, such as group_by and group-by, the first key in
                // AllKeys wins.
                string key = query.AllKeys.FirstOrDefault(k => k != null && Normalize(k) == Normalize(property.Name));
                if (key == null)
                {
                    continue;
                }

                string value = query[key];
                // Unwraps Nullable, so an int? property is converted as int and then boxed into
                // the property.
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type == typeof(string))
                {
                    property.SetValue(result, value);
                }
                else if (type == typeof(bool) || type == typeof(int) || type == typeof(long))
                {
                    // Convert.ChangeType parses the text: "true" or "False" work for bool, but
                    // "1", "yes" or an empty value throw FormatException, as does "abc" for int.
                    // Run hands that exception to HandleException before any business call.
                    property.SetValue(result, Convert.ChangeType(value, type));
                }
            }
            return result;
        }

        private static string Normalize(string name)
        {
            // Removes underscores and hyphens and lowercases the rest, so Visible_To_User,
            // visible_to_user and visible-to-user all become visibletouser.
            return name.Replace("_", string.Empty).Replace("-", string.Empty).ToLowerInvariant();
        }

        private static Stream Text(string text, string contentType = "text/plain")
        {
            // The content type must be set on the outgoing response before the stream is returned,
            // because WCF writes headers from this context.
            WebOperationContext.Current.OutgoingResponse.ContentType = contentType;
            // A null text becomes an empty UTF-8 body rather than a null stream.
            return new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        private static Stream Json(Stream stream)
        {
            // When the business layer returns null, the content type is left untouched and null is
            // passed on.
            if (stream != null)
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            }
            return stream;
        }

        private static T Run<T>(Func<T> operation)
        {
            try
            {
                // Reading the user checks the caller's credentials before the business layer runs.
                string caller = UserContext.Instance.UserName;
                // The operation runs only if reading UserName succeeded; if that read throws, the
                // business layer is never reached and the exception takes the same path as any
                // other.
                return operation();
            }
            catch (Exception ex)
            {
                RALLEREXServiceUtils.HandleException(ex);
                // Reached only if HandleException returns instead of throwing; the caller then
                // gets default(T), which is null for every reference result here.
                return default(T);
            }
        }

        private static void Run(Action operation)
        {
            // Lets void operations share the generic error path by returning a dummy null from the
            // lambda.
            Run<object>(() => { operation(); return null; });
        }

        private static void Created()
        {
            WebOperationContext context = WebOperationContext.Current;
            // Location is the request URI itself: a POST to the users collection puts that same
            // collection URL in Location.
            context.OutgoingResponse.Location = context.IncomingRequest.UriTemplateMatch.RequestUri.ToString();
            // Callers invoke this after the business call returns, so a failed creation throws
            // first and never reaches the 201.
            context.OutgoingResponse.StatusCode = HttpStatusCode.Created;
        }

        // ---- server version ----
        public GetVersionResponse GetVersion() => Run(() => VersionBLL.GetVersion());

        // ---- users ----
        public ListUsers ListUsers() => Run(() =>
        {
            string enabled = QueryParameters["enabled"];
            // IncludeDisableUser is false only when enabled is "true" in any case. For example,
            // enabled=TRUE lists only enabled users, while enabled=false, any other text or no
            // parameter lists all users.
            return UserBLL.ListUsers(new UserParam { IncludeDisableUser = !"true".Equals(enabled, StringComparison.OrdinalIgnoreCase) });
        });

        public ListUsers ListInternalUsers() => Run(() => UserBLL.ListInternalUsers());

        public UserEntity GetUser(string userName) => Run(() =>
        {
            // There is no single-user business call here: the list is filtered by name and the
            // first match is taken.
            UserEntity user = UserBLL.ListUsers(new UserParam { UserName = userName }).Users.FirstOrDefault();
            if (user == null)
            {
                throw new RALLEREXException($"User '{userName}' does not exist.", HttpStatusCode.NotFound);
            }
            return user;
        });

        public void CreateUser(UserEntity user) => Run(() => { UserBLL.CreateUser(user); Created(); });

        public void UpdateUser(string userName, UserEntity user) => Run(() =>
        {
            // The path name is written over the body's name, so the route alone decides which user
            // is updated.
            user.UserName = userName;
            UserBLL.UpdateUser(user);
        });

        public void DeleteUser(string userName) => Run(() => UserBLL.DeleteUser(userName));

        public UserNewPassword EnableUser(string userName) => Run(() => UserBLL.EnableUser(userName));

        public void DisableUser(string userName) => Run(() => UserBLL.DisableUser(userName));

        public void ChangeUserPassword(string userName, RequestBody body) => Run(() =>
            UserBLL.ChangeUserPassword(new UserPasswordParam { UserName = userName, Password = body.Password }));

        public UserNewPassword ResetUserPassword(string userName) => Run(() => UserBLL.ResetUserPassword(userName));

        public void SetUserRole(string userName, RequestBody body) => Run(() =>
            UserBLL.SetUserRole(new UserRoleParam { UserName = userName, Role = body.Role }));

        public void ConvertUserWindows(string userName, ConvertUserWindowsParam data) => Run(() => UserBLL.ConvertUserWindows(userName, data));

        /// <summary>
        /// Text labels the answer text/plain.
        /// </summary>
        public Stream GetTruncatedUserName(string userName) => Run(() => Text(UserBLL.TruncateUserName(userName)));

        // ---- groups ----
        public GroupList ListGroups() => Run(() =>
        {
            var queryParams = FromQuery<ListGroupParams>();
            string member = QueryParameters["member"];
            // Splits on commas without trimming, so member=a,b gives ["a","b"] and "a, b" gives
            // ["a"," b"]; no member parameter gives an empty list rather than null.
            queryParams.Members = string.IsNullOrEmpty(member) ? new System.Collections.Generic.List<string>() : member.Split(',').ToList();
            return GroupBLL.ListGroups(queryParams);
        });

        /// <summary>
        /// Created runs only after CreateGroup returns, and the created object is still returned as
        /// the JSON body.
        /// </summary>
        public GroupNameBase CreateGroup(NewGroup group) => Run(() => { var created = GroupBLL.CreateGroup(group); Created(); return created; });

        public void UpdateGroup(string groupName, NewGroup group) => Run(() =>
        {
            group.GroupName = groupName;
            GroupBLL.UpdateGroup(group);
        });

        public void DeleteGroup(string groupName) => Run(() => GroupBLL.DeleteGroup(groupName));

        public GroupMemberList ListGroupMembers(string groupName) => Run(() => GroupBLL.ListGroupMembers(groupName));

        public void AddGroupMembers(string groupName, GroupMembers members) => Run(() =>
        {
            // The path's group name overrides whatever name the body carried.
            members.GroupName = groupName;
            GroupBLL.AddGroupMembers(members);
        });

        public void RemoveGroupMembers(string groupName, GroupMembers members) => Run(() =>
        {
            members.GroupName = groupName;
            GroupBLL.RemoveGroupMembers(members);
        });

        public void ChangeGroupOwner(string groupName, RequestBody body) => Run(() => GroupBLL.ChangeGroupOwner(groupName, body.Owner));

        // ---- artifacts ----
        public ListArtifacts ListArtifacts() => Run(() => ArtifactBLL.ListArtifactProperties(FromQuery<QueryArtifactParams>()));

        public CreateArtifactResponse CreateArtifact(ArtifactEntity artifact) => Run(() => { var created = ArtifactBLL.CreateArtifact(artifact); Created(); return created; });

        public void PublishWorkbook(PublishWorkbookParams wbParams) => Run(() => ArtifactBLL.PublishWorkbook(wbParams));

        public ListArtifactExceptionResult GetArtifactExceptionStatusList() => Run(() => ArtifactBLL.GetArtifactExceptionStatusList(FromQuery<GetArtifactExceptionStatusListParams>()));

        /// <summary>
        /// The runs and refreshes started on this server and not yet forgotten, with their state.
        /// </summary>
        public System.Collections.Generic.List<ArtifactExecutionResult> ListArtifactExecutions() => Run(() =>
        {
            var executions = new System.Collections.Generic.List<ArtifactExecutionResult>();
            // Iterates a ToList copy, so the loop walks a list taken at that moment rather than
            // the manager's collection itself.
            foreach (var execution in global::RALLEREXService.BLL.Artifact.ArtifactExecutionManager.Instance.ArtifactsExecution.ToList())
            {
                executions.Add(new ArtifactExecutionResult
                {
                    ObjectName = execution.ObjectName,
                    ObjectType = execution.ObjectType,
                    Status = execution.StatusForClient.ToString(),
                    Message = execution.GetStatusMessage()
                });
            }
            return executions;
        });

        public DropdownList GetDropdownList(string key) => Run(() => DropdownListBLL.GetDropdownList(key));

        public void RefreshDropdownList(string key) => Run(() => DropdownListBLL.RefreshDropdownList(key));

        public ListColumnsAndSourceResponse ListColumnsAndSource() => Run(() => ArtifactBLL.ListColumnsAndSource());

        public ArtifactsTransferList ListArtifactsForTransfer() => Run(() => ArtifactBLL.ListArtifactsForTransfer(FromQuery<QueryArtifactTransferParams>()));

        public void TransferArtifactsOwner(ArtifactsTransferOwner artifacts) => Run(() => ArtifactBLL.TransferArtifactsOwner(artifacts));

        public void UpdateScriptsRunAsCredential(ScriptsRunAsCredential artifacts) => Run(() => ArtifactBLL.UpdateScriptsRunAsCredential(artifacts));

        public ArtifactEntity GetArtifactProperties(string artifactKey) => Run(() => ArtifactBLL.GetArtifactProperties(artifactKey));

        public void UpdateArtifactProperties(string artifactKey, ArtifactEntity artifact) => Run(() =>
            ArtifactBLL.UpdateArtifactProperties(artifactKey, artifact, FromQuery<UpdateArtifactParams>()));

        public void DeleteArtifact(string artifactKey) => Run(() => ArtifactBLL.DeleteArtifact(artifactKey));

        public Stream GetArtifactContent(string artifactKey) => Run(() =>
        {
            var requestParams = FromQuery<GetArtifactContentParams>();
            // The raw header is passed on and is null when the client sends none, unlike
            // GetAuditLog, which substitutes an empty string.
            requestParams.AcceptEncoding = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.AcceptEncoding];
            ArtifactContentDataResponse content = ArtifactBLL.GetArtifactContent(artifactKey, requestParams);
            if (content == null)
            {
                // A null result is returned as a null stream, with no content type or other
                // headers set.
                return null;
            }
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            response.ContentType = content.ContentType;
            response.LastModified = content.LastModified;
            // The file name from the result is put inside the quotes as it is.
            response.Headers["Content-Disposition"] = "attachment; filename=\"" + content.FileName + "\"";
            if (content.GZip)
            {
                // Content-Encoding gzip is set only when the result's GZip flag is true; the
                // stream itself is returned as the business layer gave it.
                response.Headers[HttpResponseHeader.ContentEncoding] = "gzip";
            }
            return content.FileStream;
        });

        public void UpdateArtifactContent(string artifactKey, Stream content) => Run(() =>
        {
            IncomingWebRequestContext request = WebOperationContext.Current.IncomingRequest;
            // The body stream and the relevant request headers are bundled together, and the
            // business layer decides how to read them.
            ArtifactBLL.UpdateArtifactContent(artifactKey, new UpdateArtifactContentParams
            {
                ContentStream = content,
                MediaType = request.ContentType,
                ContentEncoding = request.Headers[HttpRequestHeader.ContentEncoding],
                ContentDisposition = request.Headers["Content-Disposition"]
            });
        });

        public ListArtifactLinks GetArtifactLinks(string artifactKey) => Run(() => ArtifactBLL.GetArtifactLinks(artifactKey));

        public ArtifactStatus GetArtifactStatus(string artifactKey) => Run(() => ArtifactBLL.GetArtifactStatus(artifactKey));

        public ArtifactExists CheckArtifactExists(string artifactKey) => Run(() => ArtifactBLL.CheckArtifactExists(artifactKey));

        public ArtifactSources GetArtifactSources(string artifactKey) => Run(() => ArtifactBLL.GetArtifactSources(artifactKey));

        public Query GetArtifactQuery(string artifactKey) => Run(() => ArtifactBLL.GetArtifactQuery(artifactKey));

        public Columns GetArtifactColumns(string artifactKey) => Run(() => ArtifactBLL.GetArtifactColumns(artifactKey));

        public ArtifactLogSummary GetArtifactLogSummary(string artifactKey) => Run(() => ArtifactBLL.GetArtifactLogSummary(FromQuery<GetArtifactLogSummaryParams>(), artifactKey));

        public ArtifactLogDetails GetArtifactLogDetails(string artifactKey) => Run(() => ArtifactBLL.GetArtifactLogDetails(FromQuery<GetArtifactLogDetailsParams>(), artifactKey));

        public ArtifactRowCount GetArtifactRowCount(string artifactKey) => Run(() => ArtifactBLL.GetArtifactRowCount(artifactKey));

        public ArtifactLockedByUser GetArtifactLockedUser(string artifactKey) => Run(() => ArtifactBLL.GetArtifactLockedUser(artifactKey));

        public ArtifactModifiedInfo GetArtifactModified(string artifactKey) => Run(() => ArtifactBLL.GetArtifactModified(artifactKey));

        public ArtifactUserCanManage GetArtifactUserCanManage(string artifactKey) => Run(() => ArtifactBLL.GetArtifactUserCanManage(artifactKey));

        public SampleData GetArtifactSampleData(string artifactKey) => Run(() => ArtifactBLL.GetArtifactSampleData(FromQuery<GetArtifactSampleDataParams>(), artifactKey));

        public ObjectParameters GetParameters(string artifactKey) => Run(() => ArtifactBLL.GetParameters(artifactKey));

        public void SaveParameters(string artifactKey, ObjectParams objParams) => Run(() =>
            ArtifactBLL.SaveParameters(artifactKey, objParams, WebOperationContext.Current.IncomingRequest.ContentType));

        public ArtifactSchedule GetArtifactSchedule(string artifactKey) => Run(() => ArtifactBLL.GetArtifactSchedule(artifactKey));

        public void UpdateArtifactSchedules(string artifactKey, EditArtifactSchedules schedules) => Run(() => ArtifactBLL.UpateArtifactSchedules(artifactKey, schedules));

        public ArtifactExecutionResult RefreshManually(string artifactKey) => Run(() => ArtifactBLL.RefreshManually(artifactKey));

        public ArtifactExecutionResult RefreshManuallyStatus(string artifactKey) => Run(() => ArtifactBLL.RefreshManuallyStatus(artifactKey));

        public ArtifactExecutionResult ExecutionManually(string artifactKey, ScriptParams scriptParameters) => Run(() => ArtifactBLL.ExecutionManually(artifactKey, scriptParameters));

        public ArtifactExecutionResult ExecutionManuallyStatus(string artifactKey) => Run(() => ArtifactBLL.ExecutionManuallyStatus(artifactKey));

        public ArtifactExecutionResult CancelExecutionManually(string artifactKey) => Run(() => ArtifactBLL.CancelExecutionManually(artifactKey));

        public void RenameArtifact(string artifactKey, RequestBody body) => Run(() => ArtifactBLL.RenameArtifact(artifactKey, body.Name));

        /// <summary>
        /// Body {"action": "lock"} or {"action": "unlock"}.
        /// </summary>
        public void LockArtifact(string artifactKey, RequestBody body) => Run(() =>
        {
            string action = body.Action;
            // Both comparisons ignore case. A null Action equals neither word, so it falls through
            // to the 400 branch.
            if ("unlock".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ArtifactBLL.UnLockArtifact(artifactKey);
            }
            else if ("lock".Equals(action, StringComparison.OrdinalIgnoreCase))
            {
                ArtifactBLL.LockArtifact(artifactKey);
            }
            else
            {
                throw new RALLEREXException("Request parameter 'action' must be 'lock' or 'unlock'.", HttpStatusCode.BadRequest);
            }
        });

        public void TransferArtifactOwner(string artifactKey, RequestBody body) => Run(() => ArtifactBLL.TransferArtifactOwner(artifactKey, body.Owner));

        public ArifactAuthentication GetArifactAuthentication(string artifactKey) => Run(() => ArtifactBLL.GetArifactAuthentication(artifactKey));

        public void SaveArifactAuthentication(string artifactKey, ArifactAuthentication authentication) => Run(() => ArtifactBLL.SaveArifactAuthentication(artifactKey, authentication));

        public ArtifactKeyInfos ListXQueryObject(string artifactKey) => Run(() => ArtifactBLL.ListXQueryObject(artifactKey));

        public ArtifactKeyInfos GetSharedKey(string artifactKey) => Run(() => ArtifactBLL.GetSharedKey(artifactKey));

        public void UpdateOLAKey(OLAKeyInfo request) => Run(() => ArtifactBLL.UpdateOLAKey(request));

        public void DropSharedKey(DropSharedKeyInfo request) => Run(() => ArtifactBLL.DropSharedKey(request));

        public ListTagsResponse ListTags() => Run(() => ArtifactBLL.ListTags());

        // ---- contributors and object types ----
        public void RegisterContributor(ContributorEntity contributor) => Run(() => ContributorsBLL.RegisterContributor(contributor));

        public void RegisterArtifactType(ArtifactType artifactType) => Run(() => ContributorsBLL.RegisterArtifactType(artifactType));

        public ListArtifactType ListArtifactTypes(string contributorCode) => Run(() => ContributorsBLL.ListArtifactTypes(contributorCode));

        /// <summary>
        /// The icon of an object type as the image itself; an empty answer when the type has none.
        /// </summary>
        public Stream GetArtifactTypeIcon(string artifactType) => Run(() =>
        {
            ArtifactTypeIcon icon = ContributorsBLL.GetArtifactTypeIcon(new ArtifactTypeKey { ArtifactType = artifactType });
            if (icon == null || icon.IconData == null)
            {
                // An empty stream with no content type set stands for "no icon".
                return (Stream)new MemoryStream();
            }
            WebOperationContext.Current.OutgoingResponse.ContentType = icon.IconType;
            return icon.IconData;
        });

        // ---- folders ----
        public Stream ListFolders() => Run(() => Json(FolderBLL.ListFolders(FromQuery<QueryParams>())));

        public FolderCreationType GetFolderCreationType() => Run(() => FolderBLL.GetUserOfFolderCreationType());

        public void CreateFolder(FolderEntity folder) => Run(() =>
        {
            // A path in the body wins; the path query parameter is used only when the body's
            // FolderPath is null.
            folder.FolderPath = folder.FolderPath ?? QueryParameters["path"];
            HttpStatusCode status = FolderBLL.CreateFolder(folder);
            // The business layer chooses the HTTP status, so a create can answer with whatever
            // code it returns rather than a fixed 201.
            WebOperationContext.Current.OutgoingResponse.StatusCode = status;
        });

        /// <summary>
        /// Without a path query parameter, null is passed to the business layer.
        /// </summary>
        public void DeleteFolder() => Run(() => FolderBLL.DeleteFolder(QueryParameters["path"]));

        public FolderProcessResponse MoveFolder(RequestBody body) => Run(() =>
        {
            return FolderBLL.MoveFolder(body.Folder, body.TargetFolder);
        });

        /// <summary>
        /// int.Parse throws FormatException for non-numeric text and OverflowException outside the
        /// int range; both go through Run's handler before any business call.
        /// </summary>
        public void RenameFolder(string folderId, RequestBody body) => Run(() => FolderBLL.RenameFolder(int.Parse(folderId), body.Name));

        public void UpdateFolder(FolderEntity folder) => Run(() => FolderBLL.UpdateFolder(folder, FromQuery<UpdateFolderParams>()));

        // ---- licences ----
        public LicenseList ListLicenses() => Run(() => LicenseBLL.ListLicenses());

        public void AddLicense(LicenseIdenfier licenseId) => Run(() => LicenseBLL.AddLicense(licenseId));

        public void RemoveLicense(LicenseIdenfier licenseId) => Run(() => LicenseBLL.RemoveLicense(licenseId));

        // ---- audit, notifications ----
        /// <summary>
        /// The audit entries (after the "after" time, if given) as a CSV file, gzipped when the
        /// client accepts it.
        /// </summary>
        public Stream GetAuditLog() => Run(() =>
        {
            var param = FromQuery<AuditLogParams>();
            // A missing Accept-Encoding header becomes an empty string here, not null.
            param.AcceptEncoding = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.AcceptEncoding] ?? string.Empty;
            AuditLogResponse audit = AuditLogBLL.GetAuditLog(param);
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            response.ContentType = audit.ContentType;
            response.Headers["Content-Disposition"] = "attachment; filename=\"" + audit.FileName + "\"";
            if (audit.GZip)
            {
                response.Headers[HttpResponseHeader.ContentEncoding] = "gzip";
            }
            // The cast makes the lambda's type Stream, so Run<Stream> is the overload chosen.
            return (Stream)audit.FileStream;
        });

        public Stream GetNotifications() => Run(() =>
        {
            // Only the text "true", in any case, selects acknowledged notifications; no parameter
            // or any other value selects unacknowledged ones.
            bool acknowledged = "true".Equals(QueryParameters["acknowledged"], StringComparison.OrdinalIgnoreCase);
            // Without a recipient parameter, the caller's own user name is used.
            return Json(NotificationBLL.GetNotifications(acknowledged, QueryParameters["recipient"] ?? UserContext.Instance.UserName));
        });

        public void AcknowledgeNotification(string id) => Run(() => NotificationBLL.AcknowledgeNotification(id));

        // ---- server settings, SMTP, health check ----
        public void SaveSettingsServer(PropertyEntity property) => Run(() => ServerPropertyBLL.SaveSettingsServer(property));

        /// <summary>
        /// The caller's user name is passed to the business layer along with each SMTP request.
        /// </summary>
        public SmtpConfiguration GetSmtpServerConfig() => Run(() => EmailBLL.GetSmtpServerConfig(UserContext.Instance.UserName));

        public void ConfigureSmtpServer(SmtpConfiguration config) => Run(() => EmailBLL.ConfigureSmtpServer(UserContext.Instance.UserName, config));

        public void DeleteSmtpServerConfig() => Run(() => EmailBLL.DeleteSmtpServerConfig(UserContext.Instance.UserName));

        public void SendTestEmail(TestEmail email) => Run(() =>
        {
            string to = QueryParameters["email_to"];
            if (!string.IsNullOrEmpty(to))
            {
                // A non-empty email_to query value replaces the body's list, split on commas
                // without trimming; for example, email_to=a,b gives two recipients.
                email.EmailTo = to.Split(',').ToList();
            }
            EmailBLL.SendTestEmail(email);
        });

        public HealthCheckResult HealthCheckGetErrorList() => Run(() => HealthCheckBLL.HealthCheckGetErrorList());

        public void HealthCheckRun() => Run(() => HealthCheckBLL.HealthCheckRun());

        public void HealthCheckRepair(string[] recordIds) => Run(() => HealthCheckBLL.HealthCheckRepair(recordIds));

        public void HealthCheckRepairTransfer(RequestBody body) => Run(() =>
        {
            // Both the record ids and the new owner come from the body.
            HealthCheckBLL.TransferObjectOwner(body.RecordIds, body.Owner);
        });

        public void TriggerWebServerRestart() => Run(() => ServerPropertyBLL.TriggerWebServerRestart());

        // ---- e-mail subscriptions ----
        public EmailUnsubscriberList ListEmailUnsubscribers() => Run(() => EmailBLL.ListEmailUnsubscribers(null));

        /// <summary>
        /// Passes the path's name as a filter, where the list route passes null for all users.
        /// </summary>
        public EmailUnsubscriberList GetEmailUnsubscriber(string userName) => Run(() => EmailBLL.ListEmailUnsubscribers(userName));

        public void AddEmailUnsubscribers(string[] users) => Run(() => EmailBLL.AddEmailUnsubscribers(users));

        public void DeleteEmailUnsubscribers(string[] users) => Run(() => EmailBLL.DeleteEmailUnsubscribers(users));

        public void UnsubscribeByTypes(string userName, RequestBody body) => Run(() => EmailBLL.UnsubscribeByTypes(userName, body.UnsubscribedEmailTypes));

        // ---- usage reports ----
        public Stream GetArtifactsSummaryReport() => Run(() => Json(ReportBLL.GetArtifactsSummaryReport(FromQuery<QueryParamsGetArtifactsSummary>())));

        /// <summary>
        /// Json labels the stream application/json only when it is not null.
        /// </summary>
        public Stream GetArtifactsDetailsReport() => Run(() => Json(ReportBLL.GetArtifactsDetailsReport(FromQuery<QueryParamsGetArtifactsDetails>())));

        public Stream GetArtifactsUtilizationReport() => Run(() => Json(ReportBLL.GetArtifactsUtilizationReport(FromQuery<QueryParamsGetArtifactsUtilization>())));

        public Stream GetArtifactsUnusedDetails() => Run(() => Json(ReportBLL.GetArtifactsUnusedDetails(FromQuery<QueryParamsGetArtifactsUnusedDetails>())));

        public Stream GetAccessHistorySummaryReport() => Run(() => Json(ReportBLL.GetAccessHistorySummaryReport(FromQuery<QueryParamsGetAccessHistorySummary>())));

        public Stream GetAccessHistoryByObjectReport() => Run(() => Json(ReportBLL.GetAccessHistoryByObjectReport(FromQuery<QueryParamsGetAccessHistoryByObject>())));

        public Stream GetAccessHistoryDetailReport() => Run(() => Json(ReportBLL.GetAccessHistoryDetailReport(FromQuery<QueryParamsGetAccessHistoryDetail>())));

        /// <summary>
        /// Typed results like this one are serialized to JSON by WCF itself and need no Json
        /// wrapper.
        /// </summary>
        public UsersCount GetActiveUsersCountByTime() => Run(() => ReportBLL.GetActiveUsersCountByTime(FromQuery<QueryParamsGetActiveUsersCountByTime>()));

        public ActiveUsersReport GetMostActiveUsersByTime() => Run(() => ReportBLL.GetMostActiveUsersByTime(FromQuery<QueryParamsGetMostActiveUsersByTime>()));

        public ActiveUsersReport GetRallerexActiveUsersByTime() => Run(() => ReportBLL.GetRallerexActiveUsersByTime(FromQuery<QueryParamsGetRallerexActiveUsers>()));

        public ActiveUserArtifactsReport GetActiveUserArtifactsReport() => Run(() => ReportBLL.GetActiveUserArtifactsReport(FromQuery<QueryParamsGetActiveUserArtifacts>()));

        public GroupsCount GetGroupsCountByTime() => Run(() => ReportBLL.GetGroupsCountByTime(FromQuery<QueryParamsGetGroupsCountByTime>()));
    }
}
