/*
 * Wraps the app server's artifact endpoints. Each method builds a URI under RallerexServiceURI,
 * mostly ArtifactsURI/{key}/{path}, and passes it with the caller's NetworkCredential to the
 * inherited Get or Send, which return model objects. Most lists come back as a typed list from
 * Get. ListByParameters instead reads a JObject and takes both a count and the artifact list from
 * it. Running an artifact uses one EXECUTION path: POST starts a run, GET reads its status and
 * DELETE cancels it. CreateTreeStructure is the only step done locally, filing already fetched
 * artifacts into a folder tree without a server call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// The hub's objects (artifacts) on the app server: listing, details, editing, running.
    /// </summary>
    public class ArtifactRepository : Repository
    {
        private string ArtifactsURI { get { return RallerexServiceURI + Constants.ARTIFACTS; } }

        /// <summary>
        /// Always appends "/" and path, so ArtifactURI("k", Constants.SCHEDULE) gives
        /// ArtifactsURI/{Segment("k")}/{SCHEDULE}. The path is not escaped, which lets callers add
        /// query strings such as LOG + "/" + SUMMARY + "?limit=" + limit.
        /// </summary>
        private string ArtifactURI(string artifactKey, string path)
        {
            return ArtifactsURI + "/" + Segment(artifactKey) + "/" + path;
        }

        public List<ArtifactInfoDetail> ListOfArtifactsVisibleToUser(string username, NetworkCredential cred)
        {
            // Get receives ARTIFACTS as its third argument, the same name ListByParameters uses
            // with Member to read the list out of its reply.
            return Get<List<ArtifactInfoDetail>>(ArtifactsURI + "?" + Constants.VisibleToUser + Segment(username), cred, Constants.ARTIFACTS);
        }

        public List<ArtifactInfoDetail> ListVisibleToUserForReport(string username, NetworkCredential cred)
        {
            // Same request as ListOfArtifactsVisibleToUser, except that caller=report comes before
            // the user filter.
            return Get<List<ArtifactInfoDetail>>(ArtifactsURI + "?caller=report&" + Constants.VisibleToUser + Segment(username), cred, Constants.ARTIFACTS);
        }

        public List<ArtifactInfo> ListVisibleToUser(string username, NetworkCredential cred)
        {
            // Adds the Concise query value and maps the reply to the smaller ArtifactInfo type;
            // the next two methods differ only in which filter value follows Concise.
            return Get<List<ArtifactInfo>>(ArtifactsURI + "?" + Constants.Concise + "&" + Constants.VisibleToUser + Segment(username), cred, Constants.ARTIFACTS);
        }

        public List<ArtifactInfo> ListOwnedByUser(string username, NetworkCredential cred)
        {
            return Get<List<ArtifactInfo>>(ArtifactsURI + "?" + Constants.Concise + "&" + Constants.Owner + Segment(username), cred, Constants.ARTIFACTS);
        }

        public List<ArtifactInfo> ListVisibleToGroup(string groupName, NetworkCredential cred)
        {
            return Get<List<ArtifactInfo>>(ArtifactsURI + "?" + Constants.Concise + "&" + Constants.VisibleToGroup + Segment(groupName), cred, Constants.ARTIFACTS);
        }

        /// <summary>
        /// Lists by the given query parameters ("name=value"); total is the count of all matches.
        /// </summary>
        public List<ArtifactInfoDetail> ListByParameters(out int total, NetworkCredential cred, List<string> parameters)
        {
            // Unlike the other methods here, the values in parameters are not passed through
            // Segment; StringUtils.getURLParamStr turns the list into the query part.
            var page = Get<JObject>(ArtifactsURI + StringUtils.getURLParamStr(parameters), cred);
            // total is read from COUNT on its own, while a missing ARTIFACTS member still gives an
            // empty list.
            total = Member<int>(page, Constants.COUNT);
            return Member<List<ArtifactInfoDetail>>(page, Constants.ARTIFACTS) ?? new List<ArtifactInfoDetail>();
        }

        /// <summary>
        /// Files the artifacts under their folder paths, below a root node.
        /// </summary>
        public TreeStructure CreateTreeStructure(List<ArtifactInfo> artifacts)
        {
            TreeStructure root = new TreeStructure(Constants.ROOT_FOLDER);
            // A null list yields a root with no children. Each artifact is handed to AddChild with
            // the root as both the target and the first argument.
            foreach (var artifact in artifacts ?? new List<ArtifactInfo>())
            {
                root.AddChild(root, artifact);
            }
            return root;
        }

        public List<string> ListTags(NetworkCredential cred)
        {
            return Get<List<string>>(RallerexServiceURI + "tags", cred, "tags");
        }

        public List<ArtifactColumnsAndSource> ListColumnsAndSource(NetworkCredential cred)
        {
            return Get<List<ArtifactColumnsAndSource>>(ArtifactsURI + "/" + Constants.COLUMNS_SOURCE, cred, "data_list");
        }

        /// <summary>
        /// The artifact types of each contributor: contributor code, then artifact type to its name.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetArtifactType(List<string> contributorCodes, NetworkCredential cred)
        {
            var types = new Dictionary<string, Dictionary<string, string>>();
            // contributorCodes must not be null. Null or empty codes are skipped, and a repeated
            // code is fetched again and overwrites its earlier entry.
            foreach (var code in contributorCodes.Where(c => !string.IsNullOrEmpty(c)))
            {
                var artifactTypes = Get<List<JObject>>(RallerexServiceURI + Constants.CONTRIBUTORS + "/" + Segment(code) + "/" + Constants.TYPES, cred, "artifact_types") ?? new List<JObject>();
                // Grouping by artifact_type keeps one entry per type even when the server lists a
                // type twice, taking the first entry's singular_name; for example, two rows of
                // type "t1" named "A" and "B" give t1 -> "A".
                types[code] = artifactTypes.GroupBy(t => (string)t["artifact_type"]).ToDictionary(t => t.Key, t => (string)t.First()["singular_name"]);
            }
            return types;
        }

        public ArtifactTypeIcon GetArtifactTypeIcon(string type, NetworkCredential cred)
        {
            // The server answers with the image itself and its type in Content-Type; no icon gives an empty body.
            RestResponse response = AuthenticatedRestHelper.Send(RallerexServiceURI + Constants.TYPES + "/" + Segment(type) + "/" + Constants.ICON, JSON_CONTENT_TYPE, RequestMethod.GET, cred);
            // Goes straight to AuthenticatedRestHelper.Send to keep the raw body instead of a
            // parsed reply. A null response gives an empty byte array and a null IconType, so
            // callers always get an object back.
            return new ArtifactTypeIcon { Icon = response?.Body ?? new byte[0], IconType = response?.Response.ContentType };
        }

        public ArtifactInfoDetail GetArtifactProperties(NetworkCredential cred, string artifactKey)
        {
            return Get<ArtifactInfoDetail>(RallerexServiceURI + string.Format(Constants.ARTIFACT_PROPERTIES, Segment(artifactKey)), cred);
        }

        public void UpdateArtifactProperties(ArtifactInfoDetail artifact, NetworkCredential cred)
        {
            // The URI key is taken from artifact.key, so the object must carry its own key; the
            // whole object is sent as the PUT body.
            Send(RallerexServiceURI + string.Format(Constants.ARTIFACT_PROPERTIES, Segment(artifact.key)), artifact, RequestMethod.PUT, cred);
        }

        public string GetArtifactSourceTables(string artifactKey, NetworkCredential cred)
        {
            return Get<string>(ArtifactURI(artifactKey, Constants.SOURCES), cred);
        }

        public string GetArtifactStatus(string artifactKey, NetworkCredential cred)
        {
            return Get<string>(ArtifactURI(artifactKey, Constants.STATUS), cred);
        }

        public ArtifactSchedule GetArtifactSchedule(string artifactKey, NetworkCredential cred)
        {
            return Get<ArtifactSchedule>(ArtifactURI(artifactKey, Constants.SCHEDULE), cred);
        }

        public void UpdateArtifactSchedules(string artifactKey, ArtifactSchedule schedule, NetworkCredential cred)
        {
            Send(ArtifactURI(artifactKey, Constants.SCHEDULE), schedule, RequestMethod.PUT, cred);
        }

        public List<ArtifactColumn> GetArtifactColumns(string artifactKey, NetworkCredential cred)
        {
            return Get<List<ArtifactColumn>>(ArtifactURI(artifactKey, Constants.COLUMNS), cred, Constants.COLUMNS);
        }

        public string GetArtifactQueryText(string artifactKey, NetworkCredential cred)
        {
            return Get<string>(ArtifactURI(artifactKey, Constants.QUERYTEXT), cred, "query_text");
        }

        public List<ArtifactLogSummary> GetArtifactLogSummary(string artifactKey, int limit, NetworkCredential cred)
        {
            // limit is an int appended to the query as is; the list is read from the summaries
            // member.
            return Get<List<ArtifactLogSummary>>(ArtifactURI(artifactKey, Constants.LOG + "/" + Constants.SUMMARY + "?limit=" + limit), cred, "summaries");
        }

        public string GetArtifactLogDetails(string artifactKey, string executionStart, NetworkCredential cred)
        {
            // executionStart is escaped with Segment and placed after EXECUTION_START; the log
            // text comes from the execution_log member.
            return Get<string>(ArtifactURI(artifactKey, Constants.LOG + "/" + Constants.DETAILS + "?" + Constants.EXECUTION_START + Segment(executionStart)), cred, "execution_log");
        }

        public string GetArtifactRowCount(string artifactKey, NetworkCredential cred)
        {
            return Get<string>(ArtifactURI(artifactKey, Constants.ROWCOUNT), cred, "row_count");
        }

        public string GetArtifactLockedby(string artifactKey, NetworkCredential cred)
        {
            return Get<string>(ArtifactURI(artifactKey, Constants.LOCKEDBY), cred, "user_name");
        }

        public bool GetArtifactLUserCanManage(string artifactKey, NetworkCredential cred)
        {
            return Get<bool>(ArtifactURI(artifactKey, Constants.CANMANAGE), cred, "can_manage");
        }

        public ArtifactModified GetArtifactModified(string artifactKey, NetworkCredential cred)
        {
            return Get<ArtifactModified>(ArtifactURI(artifactKey, Constants.MODIFIED), cred);
        }

        public bool CheckArtifactLExists(string artifactKey, NetworkCredential cred)
        {
            return Get<bool>(ArtifactURI(artifactKey, Constants.EXISTS), cred, "is_exists");
        }

        public ViewParametersModel GetViewParameters(string artifactKey, NetworkCredential cred)
        {
            return Get<ViewParametersModel>(RallerexServiceURI + string.Format(Constants.VIEW_PARAMETERS, Segment(artifactKey)), cred);
        }

        public void UpdateViewParameters(ViewParametersModel viewParameters, NetworkCredential cred)
        {
            // The key in the URI is rebuilt from DatabaseName and ViewName with
            // Utils.ConcatArtifactKey, so it follows those fields of the model being saved.
            Send(RallerexServiceURI + string.Format(Constants.VIEW_PARAMETERS, Segment(Utils.ConcatArtifactKey(viewParameters.DatabaseName, viewParameters.ViewName))), viewParameters, RequestMethod.PUT, cred);
        }

        /// <summary>
        /// The content of an artifact (a file, or its data as CSV), filtered and with view parameters
        /// where given.
        /// </summary>
        public ArtifactContent GetArtifactContent(NetworkCredential cred, string artifactKey, string filter, string viewParams)
        {
            var parameters = new List<string>();
            // filter and params are added only when non-empty, in that order, each escaped with
            // Segment.
            if (!string.IsNullOrEmpty(filter)) parameters.Add("filter=" + Segment(filter));
            if (!string.IsNullOrEmpty(viewParams)) parameters.Add("params=" + Segment(viewParams));
            return Get<ArtifactContent>(RallerexServiceURI + string.Format(Constants.ARTIFACT_CONTENT, Segment(artifactKey)) + StringUtils.getURLParamStr(parameters), cred);
        }

        public ArtifactSampleData GetArtifactSampleData(string artifactKey, string filter, string viewParams, int skip, int take, string orderBy, NetworkCredential cred)
        {
            // skip and take are always sent first, even when zero; for skip 20 and take 10 the
            // list starts SKIP + "20", TOP + "10", followed by any filter, params and orderBy
            // values.
            var parameters = new List<string> { Constants.SKIP + skip, Constants.TOP + take };
            if (!string.IsNullOrEmpty(filter)) parameters.Add("filter=" + Segment(filter));
            if (!string.IsNullOrEmpty(viewParams)) parameters.Add("params=" + Segment(viewParams));
            if (!string.IsNullOrEmpty(orderBy)) parameters.Add(Constants.ORDERBY + Segment(orderBy));
            return Get<ArtifactSampleData>(ArtifactURI(artifactKey, Constants.SAMPLE) + StringUtils.getURLParamStr(parameters), cred);
        }

        public ArtifacExecutionStatus ArtifactExecution(string artifactKey, string scriptParams, NetworkCredential cred)
        {
            // A null scriptParams is sent as an empty string body; the returned status can then be
            // followed with ArtifactExecutionStatus on the same path.
            return Send<ArtifacExecutionStatus>(ArtifactURI(artifactKey, Constants.EXECUTION), scriptParams ?? string.Empty, RequestMethod.POST, cred);
        }

        public ArtifacExecutionStatus ArtifactRefresh(string artifactKey, NetworkCredential cred)
        {
            // Posts an empty body to REFRESH and returns its status in the same type that an
            // execution uses.
            return Send<ArtifacExecutionStatus>(ArtifactURI(artifactKey, Constants.REFRESH), string.Empty, RequestMethod.POST, cred);
        }

        public ArtifacExecutionStatus ArtifactExecutionStatus(string artifactKey, NetworkCredential cred)
        {
            return Get<ArtifacExecutionStatus>(ArtifactURI(artifactKey, Constants.EXECUTION), cred);
        }

        public ArtifacExecutionStatus ArtifactCancelExecution(string artifactKey, NetworkCredential cred)
        {
            // DELETE with no body on the EXECUTION path that ArtifactExecution posts to.
            return Send<ArtifacExecutionStatus>(ArtifactURI(artifactKey, Constants.EXECUTION), null, RequestMethod.DELETE, cred);
        }

        public List<ArtifacExecutionStatus> ArtifactExecutionList(NetworkCredential cred)
        {
            return Get<List<ArtifacExecutionStatus>>(ArtifactsURI + "/" + Constants.EXECUTION, cred);
        }

        public void RenameArtifact(string artifactType, string database, string artifactName, string newName, NetworkCredential cred)
        {
            // This method and the next three build the key from database and artifactName with
            // Utils.ConcatArtifactKey before it is escaped into the URI.
            Send(ArtifactURI(Utils.ConcatArtifactKey(database, artifactName), "name"), new { artifact_type = artifactType, name = newName }, RequestMethod.PUT, cred);
        }

        /// <summary>
        /// lockAction is "lock" or "unlock".
        /// </summary>
        public void UpdateArtifactLock(string database, string artifactName, string lockAction, NetworkCredential cred)
        {
            Send(ArtifactURI(Utils.ConcatArtifactKey(database, artifactName), "lock"), new { action = lockAction }, RequestMethod.PUT, cred);
        }

        public void DropObject(string database, string artifactName, NetworkCredential cred)
        {
            // ArtifactURI always adds a path segment after the key, so the bare artifact URI is
            // built here by hand.
            Send(ArtifactsURI + "/" + Segment(Utils.ConcatArtifactKey(database, artifactName)), null, RequestMethod.DELETE, cred);
        }

        public ArifactAuthentication GetArtifactAuthentication(string artifactKey, NetworkCredential cred)
        {
            return Get<ArifactAuthentication>(ArtifactURI(artifactKey, Constants.AUTHENTICATION), cred);
        }

        public void SaveArifactAuthentication(string artifactKey, ArifactAuthentication auth, NetworkCredential cred)
        {
            Send(ArtifactURI(artifactKey, Constants.AUTHENTICATION), auth, RequestMethod.PUT, cred);
        }

        public List<XQueryObjectInfo> ListXQueryObject(string database, string artifactName, NetworkCredential cred)
        {
            return Get<List<XQueryObjectInfo>>(ArtifactURI(Utils.ConcatArtifactKey(database, artifactName), "xquery"), cred, "objectlist");
        }

        public void UpataOLAKey(OLAKeyInfo olaKeyInfo, NetworkCredential cred)
        {
            // Saving and dropping a key both use the same keys URI, PUT here and DELETE in
            // DropSharedKey, and the body object carries the key data.
            Send(RallerexServiceURI + "keys", olaKeyInfo, RequestMethod.PUT, cred);
        }

        public List<XQueryObjectInfo> GetSharedKey(string artifactKey, NetworkCredential cred)
        {
            return Get<List<XQueryObjectInfo>>(ArtifactURI(artifactKey, "keys"), cred, "objectlist");
        }

        public void DropSharedKey(DropSharedKeyInfo dropSharedKeyInfo, NetworkCredential cred)
        {
            // This DELETE carries a body, unlike DropObject, which sends null.
            Send(RallerexServiceURI + "keys", dropSharedKeyInfo, RequestMethod.DELETE, cred);
        }

        public DropdownList GetDropdownList(string key, NetworkCredential cred)
        {
            return Get<DropdownList>(RallerexServiceURI + "dropdownlists/" + Segment(key), cred);
        }

        public void RefreshDropdownList(string key, NetworkCredential cred)
        {
            // Posts an empty string body to the list's REFRESH path; GetDropdownList reads the
            // same list URI without that suffix.
            Send(RallerexServiceURI + "dropdownlists/" + Segment(key) + "/" + Constants.REFRESH, string.Empty, RequestMethod.POST, cred);
        }
    }
}
