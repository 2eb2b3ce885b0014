/*
 * Calls the artifact transfer and script endpoints: listing artifacts, handing ownership to
 * another user, and reading or changing script connections and run-as credentials. Each method
 * serializes its model into a JObject and sends it with the caller's credentials through the
 * authenticated JSON helper. Where a result is needed, it is deserialized only on a 200 OK
 * response. Otherwise list methods give an empty list and single-object methods a
 * default-constructed object, and the two list methods turn a not-found CustomException into null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Net;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    public class ObjectsRepository : Repository
    {
        private string TransferServiceURI { get { return RallerexServiceURI + "artifacts/transfer"; } }
        private string TransferScriptServiceURI { get { return RallerexServiceURI + "artifacts/scripts"; } }

        public List<ArtifacsTransfer> ListArtifactsForTransfer(NetworkCredential cred, bool isScript, string searchType, string searchValue)
        {
            List<ArtifacsTransfer> workspaces = new List<ArtifacsTransfer>();

            try
            {
                // With isScript true the request goes to artifacts/transfer?objecttype=script;
                // otherwise it goes to artifacts/transfer with no query.
                string objectTypeParam = isScript ? "?objecttype=script" : string.Empty;

                var jsonDataArtifacts = AuthenticatedJsonRestHelper.Send(string.Format("{0}{1}", TransferServiceURI, objectTypeParam), cred);

                if (jsonDataArtifacts != null && jsonDataArtifacts.Response.StatusCode == HttpStatusCode.OK)
                {
                    foreach (var jsonDataArtifact in jsonDataArtifacts.Body["artifacts"])
                    {
                        workspaces.Add((ArtifacsTransfer)JsonConvert.DeserializeObject(jsonDataArtifact.ToString(), typeof(ArtifacsTransfer)));
                    }
                }
                return workspaces;
            }
            catch (CustomException tre)
            {
                // Not-found becomes null, distinct from the empty list returned for a non-OK
                // response. Any other CustomException propagates through the bare throw with its
                // stack trace kept.
                if (tre.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                else
                {
                    throw;
                }
            }
        }

        public void TransferObjectOwner(NetworkCredential cred, TransferArtifacsOwner artifacts)
        {
            // Ownership changes use PUT on the same transfer URI that lists artifacts, and the
            // response is discarded.
            var jsonRequest = JObject.FromObject(artifacts);
            AuthenticatedJsonRestHelper.Send(TransferServiceURI, jsonRequest, RequestMethod.PUT, cred);
        }

        public void UpdateScriptsRunAsCredential(NetworkCredential cred, ScriptsRunAsCredential newCredential)
        {
            var jsonRequest = JObject.FromObject(newCredential);
            // Run-as credentials for the chosen scripts are replaced by PUT on
            // scripts/authentication, and no result is read.
            AuthenticatedJsonRestHelper.Send(TransferScriptServiceURI + "/authentication", jsonRequest, RequestMethod.PUT, cred);
        }

        public List<ScriptConnectionInfo> ListScriptConnectionInfo(NetworkCredential cred, ArtifacsTransferInfos artifacts)
        {
            List<ScriptConnectionInfo> connections = new List<ScriptConnectionInfo>();

            try
            {
                var jsonRequest = JObject.FromObject(artifacts);
                // The artifact selection travels in a POST body, and the connection details come
                // back under conn_infos.
                var jsonDataArtifacts = AuthenticatedJsonRestHelper.Send(TransferScriptServiceURI + "/connections", jsonRequest, RequestMethod.POST, cred);

                if (jsonDataArtifacts != null && jsonDataArtifacts.Response.StatusCode == HttpStatusCode.OK)
                {
                    foreach (var jsonDataArtifact in jsonDataArtifacts.Body["conn_infos"])
                    {
                        connections.Add((ScriptConnectionInfo)JsonConvert.DeserializeObject(jsonDataArtifact.ToString(), typeof(ScriptConnectionInfo)));
                    }
                }
                return connections;
            }
            catch (CustomException tre)
            {
                // Same not-found mapping as ListArtifactsForTransfer: null here, versus an empty
                // list when the call returns without 200 OK.
                if (tre.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                else
                {
                    throw;
                }
            }
        }

        public bool CheckBatchUpdateScriptsParams(NetworkCredential cred, UpdateScriptsParams scriptParams)
        {
            var jsonRequest = JObject.FromObject(scriptParams);
            var jsonDataArtifacts = AuthenticatedJsonRestHelper.Send(TransferScriptServiceURI + "/check", jsonRequest, RequestMethod.POST, cred);

            // Only a 200 OK counts as a passed check; a null response or any other status gives
            // false, and the body is not read.
            if (jsonDataArtifacts != null && jsonDataArtifacts.Response.StatusCode == HttpStatusCode.OK)
            {
                return true;
            }

            return false;
        }

        public UpdateScriptsResult BatchUpdateScripts(NetworkCredential cred, UpdateScriptsParams scriptParams)
        {
            UpdateScriptsResult updateStatus = new UpdateScriptsResult();

            var jsonRequest = JObject.FromObject(scriptParams);
            var jsonDataArtifacts = AuthenticatedJsonRestHelper.Send(TransferScriptServiceURI + "/update", jsonRequest, RequestMethod.POST, cred);

            if (jsonDataArtifacts != null && jsonDataArtifacts.Response.StatusCode == HttpStatusCode.OK)
            {
                // Unlike the list methods, the whole response body maps onto UpdateScriptsResult
                // rather than one property of it. Without 200 OK the caller gets the empty result
                // created above.
                updateStatus = (UpdateScriptsResult)JsonConvert.DeserializeObject(jsonDataArtifacts.Body.ToString(), typeof(UpdateScriptsResult));
            }

            return updateStatus;
        }

        public void UpdateScriptConnection(NetworkCredential cred, ScriptConnectionInfo newConnection)
        {
            var jsonRequest = JObject.FromObject(newConnection);
            AuthenticatedJsonRestHelper.Send(TransferScriptServiceURI + "/connections/update", jsonRequest, RequestMethod.PUT, cred);
        }

        public void CheckScriptConnection(NetworkCredential cred, ScriptConnectionInfo newConnection)
        {
            var jsonRequest = JObject.FromObject(newConnection);
            // Same PUT shape as UpdateScriptConnection but against connections/check. The response
            // is discarded here, so this method passes nothing back to its caller.
            AuthenticatedJsonRestHelper.Send(TransferScriptServiceURI + "/connections/check", jsonRequest, RequestMethod.PUT, cred);
        }

        public ArifactAuthentication GetScriptRunasCredentialByConnection(NetworkCredential cred, string scriptConnectionOwner, string scriptConnectionId)
        {
            ArifactAuthentication ret = new ArifactAuthentication();
            // Owner and id are URL-encoded before going into the query, so an owner such as "a
            // b&c" is sent as a+b%26c and cannot split into extra parameters.
            var jsonDataArtifacts = AuthenticatedJsonRestHelper.Send(string.Format(TransferScriptServiceURI + "/connections/runas?conn_owner={0}&conn_id={1}",
                System.Net.WebUtility.UrlEncode(scriptConnectionOwner),
                System.Net.WebUtility.UrlEncode(scriptConnectionId)), cred);

            if (jsonDataArtifacts != null && jsonDataArtifacts.Response.StatusCode == HttpStatusCode.OK)
            {
                // A 200 OK replaces the default object with the deserialized body; otherwise an
                // empty ArifactAuthentication is returned.
                ret = (ArifactAuthentication)JsonConvert.DeserializeObject(jsonDataArtifacts.Body.ToString(), typeof(ArifactAuthentication));
            }

            return ret;
        }
    }
}
