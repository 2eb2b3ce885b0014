/*
 * Serves the server objects page for administrators and JSON endpoints to list artifacts with the
 * folder tree, move artifact ownership, check and change script run-as credentials and script
 * connections. Every action works with the base controller's Credential and passes the posted
 * model to ObjectsRepository. Passwords in posted credentials and connections arrive RSA-encrypted
 * and are decrypted in place with the shared RSA provider before the repository call. Each action
 * catches every exception and returns JSON with success false and the message, so errors never
 * surface as HTTP failures.
 */
using log4net;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Security;
using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    public class ObjectsController : BaseController
    {
        /// <summary>
        /// Supplies the RSAProvider used to decrypt posted passwords.
        /// </summary>
        private readonly IApplicationState _applicationState;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private ObjectsRepository _objectsRepository = new ObjectsRepository();
        private FolderRepository _folderRepository = new FolderRepository();
        private ArtifactRepository _artifactRepository = new ArtifactRepository();

        public ObjectsController(IApplicationState applicationState)
        {
            _applicationState = applicationState;
        }

        [HttpGet]
        public ActionResult Index(string returnURL)
        {
            // Without a credential the user goes to login with a return URL; signed-in users who
            // are not administrators go to Home. Only administrators get the page, after a
            // feature-click event is sent.
            if (Credential != null)
            {
                if (IsAdminLogin)
                {
                    ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage", UserName);
                    return View("Index", "_BaseLayout");
                }

                return RedirectToAction("Index", "Home");
            }

            return RedirectToAction("Index", "Login", new { returnURL = "Index/Objects" });
        }

        [HttpGet]
        public ActionResult ListArtifactsForTransfer(bool isScript, string searchType, string searchValue)
        {
            try
            {
                // Artifacts and the full folder structure come from two separate calls and are
                // returned together. This success path has no success field, so clients tell the
                // cases apart by the presence of folders and artifacts.
                List<ArtifacsTransfer> list = _objectsRepository.ListArtifactsForTransfer(Credential, isScript, searchType, searchValue);
                RALLEREXFolder folder = _folderRepository.GetFolderStructure(Credential);
                return Json(new { folders = folder, artifacts = list });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult TransferObjectToNewUser([FromBody] [Bind("")] TransferArtifacsOwner artifactsOwner)
        {
            try
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ObjectPage.Transfer.Owner", UserName);
                _objectsRepository.TransferObjectOwner(Credential, artifactsOwner);
                // The count in the message is the number of artifacts posted, for example 3 posted
                // gives "A total of 3 object(s)...". It is built only after the repository call
                // returns without throwing.
                return Json(new { success = true, msg = string.Format("A total of {0} object(s) were transferred owner.", artifactsOwner.artifacts.Count) });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult UpdateScriptsRunAsCredential([FromBody] [Bind("")] ScriptsRunAsCredential newCredential)
        {
            try
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("ObjectPage.Transfer.RunAsCredential", UserName);
                // The new run-as password is decrypted before the repository sees it; the message
                // counts the posted artifacts.
                DecryptNewCredentialPwd(newCredential.new_credential);
                _objectsRepository.UpdateScriptsRunAsCredential(Credential, newCredential);
                return Json(new { success = true, msg = string.Format("A total of {0} script(s) were updated credential.", newCredential.artifacts.Count) });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult ListScriptConnectionInfo([FromBody] [Bind("")] ArtifacsTransferInfos artifactsInfo)
        {
            try
            {
                List<ScriptConnectionInfo> conInfos = _objectsRepository.ListScriptConnectionInfo(Credential, artifactsInfo);
                return Json(new { success = true, results = conInfos });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        /// <summary>
        /// Decrypts only when SpecifyUser is exactly the string "true"; any other value leaves
        /// Password as posted. The object is changed in place, so the caller's model carries the
        /// plain password afterwards.
        /// </summary>
        private void DecryptNewCredentialPwd(ArifactAuthentication newCredential)
        {
            if (newCredential.SpecifyUser == "true")
            {
                string decPwd = RSAOperation.Decrypt(_applicationState.RSAProvider, newCredential.Password);
                newCredential.Password = decPwd;
            }
        }

        [HttpPost]
        public ActionResult CheckBatchUpdateScriptsParams([FromBody] [Bind("")] UpdateScriptsParams scriptParams)
        {
            try
            { 
                // The check decrypts only the credential password, while BatchUpdateScripts
                // decrypts the connection passwords too.
                DecryptNewCredentialPwd(scriptParams.new_credential);
                bool success = _objectsRepository.CheckBatchUpdateScriptsParams(Credential, scriptParams);
                return Json(new { success = success });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult BatchUpdateScripts([FromBody] [Bind("")] UpdateScriptsParams scriptParams)
        {
            try
            {
                DecryptNewCredentialPwd(scriptParams.new_credential);
                DecryptNewConnectionPwd(scriptParams.new_connections);
                UpdateScriptsResult result = _objectsRepository.BatchUpdateScripts(Credential, scriptParams);
                // A null result is logged and thrown, and the catch below turns it into success
                // false with that message.
                if (result == null)
                {
                    log.Error("BatchUpdateScripts() return value is null.");
                    throw new Exception("BatchUpdateScripts() return value is null.");
                }
                // With a non-empty ErrorMsg the response is still a failure but carries SuccessMsg
                // in msg and the errors in err_msg, so partial results reach the client.
                if (string.IsNullOrEmpty(result.ErrorMsg))
                {
                    return Json(new { success = true, msg = result.SuccessMsg });
                }
                else
                {
                    return Json(new { success = false, msg = result.SuccessMsg, err_msg = result.ErrorMsg });
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        [HttpPost]
        public ActionResult UpdateScriptConnection([FromBody] [Bind("")] ScriptConnectionInfo newConnection)
        {
            try
            { 
                DecryptNewConnectionPwd(newConnection);
                _objectsRepository.UpdateScriptConnection(Credential, newConnection);
                return Json(new { success = true });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        /// <summary>
        /// Decrypts every connection in the list in place through the single-connection overload.
        /// </summary>
        private void DecryptNewConnectionPwd(List<ScriptConnectionInfo> newConnections)
        {
            foreach (ScriptConnectionInfo newConnection in newConnections)
            {
                DecryptNewConnectionPwd(newConnection);
            }
        }

        /// <summary>
        /// Unlike DecryptNewCredentialPwd there is no flag check, so pwd is always treated as
        /// encrypted.
        /// </summary>
        private void DecryptNewConnectionPwd(ScriptConnectionInfo newConnection)
        {
            string decPwd = RSAOperation.Decrypt(_applicationState.RSAProvider, newConnection.pwd);
            newConnection.pwd = decPwd;
        }

        [HttpPost]
        public ActionResult CheckScriptConnection([FromBody] [Bind("")] ScriptConnectionInfo newConnection)
        {
            try
            {
                DecryptNewConnectionPwd(newConnection);
                // Success is reported only when the repository check returns without throwing; its
                // failure message comes back in msg.
                _objectsRepository.CheckScriptConnection(Credential, newConnection);
                return Json(new { success = true });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

        [HttpGet]
        public ActionResult GetScriptRunasCredentialByConnection(string scriptConnectionOwner, string scriptConnectionId)
        {
            try
            {
                // Looks up the run-as credential for the connection given by owner and id, and
                // returns it under results.
                ArifactAuthentication scriptRunAs = _objectsRepository.GetScriptRunasCredentialByConnection(Credential, scriptConnectionOwner, scriptConnectionId);
                return Json(new { success = true, results = scriptRunAs });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, msg = ex.Message });
            }
        }

    }

}
