/*
 * Serves the licensing page and its JSON calls for listing, adding and removing licenses and for
 * checking for an active connectivity license, all through a LicenseRepository held per controller
 * instance. Before licenses are returned, ResolveLicenseSummary walks the list and flags at most
 * one license as the primary Base license and one as the primary Data Connectivity license, using
 * HigherPriority to compare each candidate with the current best. Add and remove call
 * RefreshCurrentLicenseType only after the repository call returns without throwing. Failures are
 * caught and turned into JSON with success false and a message, and add errors are rewritten into
 * fixed user-facing texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using RALLEREX.Web.Repository;
using Newtonsoft.Json;
using RALLEREX.Web.Model;
using System.Reflection;
using System.Net;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    public class LicenseController : BaseController
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private LicenseRepository licenseRepository = new LicenseRepository();

        [HttpGet]
        public ActionResult Index()
        {
            // Without a credential the user is sent to the login page, so the feature click event
            // is only sent for a signed-in user.
            if (Credential != null)
            {
                ReactiveWrapper.Instance.SendFeatureClickEvent("LicensingPage", UserName);
                return View("Index", "_BaseLayout");
            }
            else
            {
                return RedirectToAction("Index", "Login", new { returnUrl = "Index/Group" });
            }
        }

        [HttpGet]
        public JsonResult GetLicenses()
        {
            List<LicenseModel> licenses = licenseRepository.List();
            // Flags the primary licenses in place on the list objects, so the JSON carries
            // BasePrimary and DataConnectivityPrimary. Errors from the repository or from parsing
            // license types are not caught in this action.
            ResolveLicenseSummary(licenses);
            return Json(new { success = true, licenses = licenses });
        }

        [HttpPost]
        public JsonResult AddLicenses([FromBody] [Bind("")] AddLicensesParam license)
        {
            try
            {
                licenseRepository.AddLicenses(license.LicenseKey, license.SiteMessage, Credential);
                log.InfoFormat(Credential.UserName + " add license of {0} successful.", license.LicenseKey);
                // Reached only when AddLicenses did not throw, so the license type is refreshed
                // only after a successful add.
                licenseRepository.RefreshCurrentLicenseType();
                return Json(new { success = true });
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                if (ex is System.Net.WebException)
                {
                    System.Net.WebException webEx = ex as System.Net.WebException;
                    // When the server replied with a non-empty HTTP status description, that text
                    // replaces the exception message, so HandleAddLicensesMessage matches against
                    // the server's own wording.
                    if (webEx.Response is HttpWebResponse webResponse && !String.IsNullOrEmpty(webResponse.StatusDescription))
                    {
                        errorMessage = webResponse.StatusDescription;
                    }
                }
                string newErrorMessage = HandleAddLicensesMessage(errorMessage);
                log.Error(ex);
                // trialOver is always false on this path.
                return Json(new { success = false, error = newErrorMessage, trialOver = false });
            }
        }

        public ActionResult LicenseRemove(string licenseKey, string licenseMessage, bool nonroot, string inputPassword)
        {
            try
            {
                // For a user who is not root, the entered password is checked as the root
                // account's: GetUserDetails is called with a root credential, and only an OK
                // status leads to the delete, which then uses that root credential rather than the
                // session's.
                if (nonroot)
                {
                    UserRepository userRepository = new UserRepository();
                    NetworkCredential credentialRoot = new NetworkCredential();
                    credentialRoot.UserName = "root";
                    credentialRoot.Password = inputPassword;
                    UserModel userDetail = userRepository.GetUserDetails(credentialRoot);
                    if (userDetail.respStatusCode == System.Net.HttpStatusCode.OK)
                    {
                        licenseRepository.Delete(licenseKey, licenseMessage, credentialRoot);
                        log.InfoFormat("Administrator remove license of {0} successful.", licenseKey);
                    }
                }
                else
                {
                    licenseRepository.Delete(licenseKey, licenseMessage, Credential);
                    log.InfoFormat(Credential.UserName + " remove license of {0} successful.", licenseKey);
                }
                licenseRepository.RefreshCurrentLicenseType();
                return Json(new { success = true, error = "" });
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // A CustomException with Unauthorized status, from either branch, is reported as a
                // wrong root password. Every other error returns its own message.
                if (ex is CustomException)
                {
                    CustomException e = ex as CustomException;
                    if (e.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        return Json(new { success = false, error = "Root password is not correct." });
                    }
                }
                return Json(new { success = false, error = ex.Message });
            }
        }

        [HttpGet]
        public JsonResult HasActiveConnectivityLicense()
        {
            try
            {
                bool result = false;
                List<LicenseModel> licenses = licenseRepository.List();
                // This must run first because DataConnectivityPrimary is only set there. The loop
                // therefore finds only the single license chosen as primary for connectivity, and
                // the answer is whether that one license is unexpired.
                ResolveLicenseSummary(licenses);
                foreach (LicenseModel l in licenses)
                {
                    if (l.DataConnectivityPrimary && !l.Expired)
                    {
                        result = true;
                        break;
                    }
                }
                return Json(new { success = true, hasActiveConnectivityLicense = result });
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return Json(new { success = false, error = ex.Message });
            }
        }

        #region private methods
        /// <summary>
        /// Matches substrings of the server message and swaps in fixed texts. A message matching
        /// none of them is returned unchanged, and if a message contains several phrases the first
        /// matching branch wins.
        /// </summary>
        private string HandleAddLicensesMessage(string message)
        {
            string newMessage = message;
            if (newMessage.Contains("The license key has already been added"))
            {
                newMessage = "The license key has already been added.";
            }
            else if (newMessage.Contains("The maximum number of trial keys have been used"))
            {
                newMessage = "You have reached the trial limit. Please contact Examplesoft at https://support.examplesoft.example/contact-us/licensing.";
            }
            else if (newMessage.Contains("Unable to validate license key") || newMessage.Contains("The license key is invalid"))
            {
                newMessage = "The license key that was entered is not a valid Intelligence Central license.";
            }
            return newMessage;
        }

        /// <summary>
        /// Picks a best license for each module. basePriority and connectivityPriority start null,
        /// so HigherPriority(null, l) accepts the first candidate, and each later one replaces it
        /// only when HigherPriority ranks it above. Ties keep the earlier license, and one license
        /// can be primary for both modules. A null or empty list, or licenses whose Modules are
        /// null, leave nothing flagged.
        /// </summary>
        private void ResolveLicenseSummary(List<LicenseModel> licenses)
        {
            LicenseModel basePriority = null;
            LicenseModel connectivityPriority = null;
            if (licenses != null && licenses.Any())
            {
                foreach (LicenseModel l in licenses)
                {
                    if (l.OldVersionLicense)
                    {
                        licenses[0].Modules = new List<string> { "Base", "Data Connectivity" };
                    }
                    LicenseType type = (LicenseType)Enum.Parse(typeof(LicenseType), l.Type);
                    var modules = l.Modules;
                    if (modules != null)
                    {
                        if (modules.Contains("Base") && HigherPriority(basePriority, l))
                        {
                            basePriority = l;
                        }
                        if (modules.Contains("Data Connectivity") && HigherPriority(connectivityPriority, l))
                        {
                            connectivityPriority = l;
                        }
                    }
                }
            }
            if (basePriority != null)
            {
                basePriority.BasePrimary = true;
            }
            if (connectivityPriority != null)
            {
                connectivityPriority.DataConnectivityPrimary = true;
            }
        }

        /// <summary>
        /// Returns true when license2, the candidate, should replace license1, the current best. A
        /// perpetual license outranks any dated one. Between two perpetual licenses, or two with
        /// the same expiry, the larger MaxServers wins; otherwise the later Expiry wins. Example:
        /// both perpetual with MaxServers 5 and 10 gives 10 - 5 &gt; 0, so the candidate wins;
        /// equal MaxServers gives false and keeps the current one.
        /// </summary>
        private bool HigherPriority(LicenseModel license1, LicenseModel license2)
        {
            if (license1 == null)
            {
                return true;
            }
            else if (license2 == null)
            {
                return false;
            }
            // Enum.Parse is case-sensitive here and throws for a Type string that names no
            // LicenseType member. That exception is raised outside the try below.
            LicenseType type1 = (LicenseType)Enum.Parse(typeof(LicenseType), license1.Type);
            LicenseType type2 = (LicenseType)Enum.Parse(typeof(LicenseType), license2.Type);
            if (type1 == LicenseType.PERPETUAL && type2 == LicenseType.PERPETUAL)
            {
                return license2.MaxServers - license1.MaxServers > 0;
            }
            else if (type1 == LicenseType.PERPETUAL)
            {
                return false;
            }
            else if (type2 == LicenseType.PERPETUAL)
            {
                return true;
            }
            else
            {
                try
                {
                    // Expiry strings are parsed with the current culture. If parsing fails, the
                    // error is logged and the method falls through to false, so the current best
                    // is kept.
                    DateTime expiry1 = DateTime.Parse(license1.Expiry);
                    DateTime expiry2 = DateTime.Parse(license2.Expiry);
                    if (DateTime.Compare(expiry2, expiry1) > 0)
                    {
                        return true;
                    }
                    else if (DateTime.Compare(expiry2, expiry1) == 0)
                    {
                        return license2.MaxServers - license1.MaxServers > 0;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    log.Error(e);
                }
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// Request body for AddLicenses, bound from JSON.
    /// </summary>
    public class AddLicensesParam
    {
        public string LicenseKey { get; set; }
        public string SiteMessage { get; set; }
    }
}
