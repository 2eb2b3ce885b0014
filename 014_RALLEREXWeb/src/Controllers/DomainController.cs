/*
 * Manages Active Directory domains for the server settings page. It lists domains with their
 * details, adds or removes a domain, updates a domain's stored credentials and schedule, and hands
 * out a blank schedule. Passwords arrive RSA-encrypted and are decrypted with the application-wide
 * provider before reaching ADRepository, which receives the signed-in user's Credential on every
 * call. StartListenSysnDomain starts one process-wide timer; every minute it lists the domains
 * with the Credential of the controller that created it and, once a root credential is stored,
 * sends one notification per new sync failure, using a static list to avoid repeats. DomainParam
 * and AddDomainParam are the JSON request bodies.
 */
using log4net;
using Newtonsoft.Json;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Filter;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Model;
using RALLEREX.Web.Notification;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Security;
using RALLEREX.Web.Util;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Net;
using System.Timers;

namespace RALLEREX.Web.Controllers
{
    public class DomainController : BaseController
    {
        /// <summary>
        /// This list is shared by all requests and the timer, with one entry per domain name
        /// recording the failure time already notified.
        /// </summary>
        private static List<DomainInfo> notificationDomains = new List<DomainInfo>();
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This is set only when StartListenSysnDomain receives the user name "root"; while it is
        /// null the timer does nothing.
        /// </summary>
        private static NetworkCredential rootCredential = null;
        /// <summary>
        /// The timer is created once per process, and later calls to StartListenSysnDomain reuse
        /// it.
        /// </summary>
        private static Timer timerEvent = null;
        private ADRepository adRepository = new ADRepository();
        /// <summary>
        /// This supplies the RSA provider used to decrypt passwords sent by the browser.
        /// </summary>
        private readonly IApplicationState _applicationState;
        public DomainController(IApplicationState applicationState)
        {
            _applicationState = applicationState;
        }

        [HttpGet]
        public ActionResult Index()
        {
            // Credential is null when the session held no user; such a user is sent to the server
            // settings page with a return URL.
            if (Credential != null)
            {
                return View("Index", "_BaseLayout");
            }
            else
            {
                return RedirectToAction("Index", "SettingServer", new { returnUrl = "Index/SettingServer" });
            }
        }

        [HttpGet]
        public JsonResult GetAllADDomains()
        {
            // Each domain costs one extra repository call, and domains for which GetDomain returns
            // null are left out.
            List<DomainInfo> domains = GetAllDomainInfo();

            return Json(new { success = true, data = domains });
        }

        [HttpGet]
        public JsonResult RemoveDomain(string domainName)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Users.RemoveDomain", UserName);
            bool result = false;
            bool cancelSyncingProgress = false;
            // The sync info is an untyped object, so status is read by reflection; if there is no
            // status property, GetValue is called on null and throws.
            var syncInfo = adRepository.GetSyncInfo(domainName, Credential);
            string status = (string)syncInfo.GetType().GetProperty("status").GetValue(syncInfo, null);

            // Deletion happens only for a sync that has finished, failed or been cancelled, in any
            // letter case; any other state skips the delete and returns success=false with
            // cancelSyncingProgress=true.
            if ("COMPLETE".Equals(status, StringComparison.OrdinalIgnoreCase)
                || "ERROR".Equals(status, StringComparison.OrdinalIgnoreCase)
                || "CANCELLED".Equals(status, StringComparison.OrdinalIgnoreCase))
            {
                result = adRepository.Delete(domainName, Credential);
            }
            else
            {
                cancelSyncingProgress = true;
            }

            return Json(new { success = result, cancelSyncingProgress });
        }

        [HttpPost]
        public JsonResult UpdateDomainCredential([FromBody] [Bind("")] DomainParam domain)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Users.UpdateDomainCredential", UserName);
            // The schedule is deserialized outside the try, so a malformed schedule escapes the
            // credential-error wrapping below.
            ArtifactScheduleDetail artifactScheduleDetail = JsonConvert.DeserializeObject<ArtifactScheduleDetail>(domain.Schedule);
            try
            {
                string decryptedPwd = RSAOperation.Decrypt(_applicationState.RSAProvider, domain.Password, false);
                string userName = domain.Username;
                // An empty name or password is turned into an exception so that it takes the same
                // path as a wrong password.
                if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(decryptedPwd))
                {
                    throw new Exception();
                }
                bool result = adRepository.UpdateDomainCredential(domain.DomainName, userName, decryptedPwd,
                    artifactScheduleDetail, Credential);
                return Json(new { result });
            }
            catch (Exception)
            {
                // wrap inner exception to filter json exception and handle it in ajax error
                var wrapperException = new RALLEREX.Web.Filter.JsonException(Json(new { success = false, message = "The username or password is incorrect." }));

                // Any failure, including a repository error, reaches the client as the same
                // incorrect-credentials JSON through the JsonException wrapper.
                throw wrapperException;
            }
        }

        public void StartListenSysnDomain(string userName, string password)
        {
            // The method returns before touching the timer when no user name is given.
            if (string.IsNullOrEmpty(userName)) return;

            if (timerEvent == null)
            {
                // An interval of 60000 ms means the check runs once a minute, repeating because
                // AutoReset is true; the handler is bound to this controller instance, whose
                // Credential TimeElapsed uses.
                timerEvent = new Timer(60000);
                timerEvent.AutoReset = true;
                timerEvent.Enabled = true;
                timerEvent.Elapsed += new ElapsedEventHandler(TimeElapsed);
            }
            var cred = GetRootCredential(userName, password);
            // A non-root login yields null and keeps any earlier root credential instead of
            // clearing it.
            rootCredential = cred != null ? cred : rootCredential;
        }

        [HttpGet]
        public JsonResult GetServerDomain()
        {
            string serverDomain = adRepository.GetServerDomain(Credential);
            
            return Json(new { success = true, serverDomain });
        }

        [HttpPost]
        public ActionResult AddDomain([FromBody] [Bind("")] AddDomainParam domain)
        {
            try
            {
                string decryptedPwd = RSAOperation.Decrypt(_applicationState.RSAProvider, domain.Password, false);
                // A null from Decrypt is reported as invalidPassword and never reaches the
                // repository.
                if(decryptedPwd == null)
                {
                    return Json(new { success = false, invalidPassword = true });
                }
                string domainName = domain.DomainName;
                ArtifactScheduleDetail artifactScheduleDetail = JsonConvert.DeserializeObject<ArtifactScheduleDetail>(domain.Schedule);
                domainName = adRepository.AddDomain(domain.DomainName, domain.Username, decryptedPwd, domain.PersistCred, artifactScheduleDetail, Credential);
                // This anonymous object carries the decrypted password and is what SaveDomainCreds
                // may store in the session.
                object creds = new { domain.DomainName, domain.Username, password = decryptedPwd };
                // This runs after AddDomain has succeeded; if it throws, the generic catch returns
                // its message, for example "DomainAlreadyExist".
                SaveDomainCreds(domain.DomainName, domain.PersistCred, creds);

                return Json(new { success = true });
            }
            catch (CustomException ex)
            {
                // The cast requires the inner exception to be a WebException, otherwise it throws
                // InvalidCastException; the backend's HTTP status description and code go back to
                // the client, and without a response the original exception is rethrown.
                WebException webEx = (WebException)ex.InnerException;
                var response = (HttpWebResponse)webEx.Response;
                if (response == null) throw;
                string description = response.StatusDescription;
                return Json(new { success = false, message = description, statusCode = response.StatusCode });
            }
            catch (Exception ex)
            {
                // Other failures return the exception text under error rather than message.
                return Json(new { success = false, error = ex.Message });
            }
        }

        [HttpGet]
        public JsonResult GetNewScheduleDetail()
        {
            ArtifactScheduleDetail artifactScheduleDetail = ScheduleComponentModelConvertor.CreateArtifactScheduleDetail();
            
            var response = new { success = true, scheduleDetail = artifactScheduleDetail };
            return Json(response);
        }

        private void SaveDomainCreds(string doaminName, bool persistCred, object creds)
        {
            // The session holds a map from domain name to credentials; it is created empty on
            // first use and written back at the end.
            var credentials = HttpContext.Session.Get<Dictionary<string, object>>("domainCredentials");
            if (credentials == null)
            {
                credentials = new Dictionary<string, object>();
            }

            string domainAlreadyExistStr = "DomainAlreadyExist";

            // Check and remove existing credential for the ad domain.
            // If we have existing saved credentials for that domain, the subsequent operations will fail,
            // because existing creds may be associated to different user.
            foreach (var d in credentials.Keys)
            {
                // The match ignores case, and break is needed because removing an entry while
                // enumerating Keys would fail on the next iteration.
                if (string.Equals(d, doaminName, StringComparison.OrdinalIgnoreCase))
                {
                    credentials.Remove(d);
                    break;
                }
            }

            // When credentials are persisted, nothing is added and only the earlier session entry
            // is dropped.
            if (!persistCred)
            {
                // Add credential into credentials
                List<string> domains = adRepository.GetAllDomains(Credential);

                // If the repository already lists this name, in any case, the exception fires
                // before the session is written, so the earlier removal is not saved either.
                foreach (string domain in domains)
                {
                    if (string.Equals(domain, doaminName, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new Exception(domainAlreadyExistStr);
                    }
                }

                // Indexer assignment adds or overwrites the entry under the name exactly as given.
                credentials[doaminName] = creds;
            }

            HttpContext.Session.Set("domainCredentials", credentials);
        }

        private List<DomainInfo> GetAllDomainInfo()
        {
            List<DomainInfo> fromDB = new List<DomainInfo>();
            List<string> domains = adRepository.GetAllDomains(Credential);
            foreach (string domain in domains)
            {
                DomainInfo domainInfo = adRepository.GetDomain(domain, Credential);
                if (domainInfo != null)
                {
                    fromDB.Add(domainInfo);
                }
            }

            return fromDB;
        }

        private void TimeElapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                // Nothing is checked until a root login has stored a credential.
                if (rootCredential != null)
                {
                    List<DomainInfo> fromDB = GetAllDomainInfo();
                    foreach (DomainInfo domain in fromDB)
                    {
                        // Only domains in ERROR state with a recorded failure time lead to a
                        // notification; ToUpper makes the status check ignore case.
                        if (domain.status.ToUpper() == "ERROR" && !string.IsNullOrEmpty(domain.last_failed_sync))
                        {
                            DateTime dt = Convert.ToDateTime(domain.last_failed_sync);
                            // Convert.ToDateTime parses with the current culture, and a value it
                            // cannot parse throws into the catch, which skips the rest of that
                            // tick. The reformatted invariant month/day/year 12-hour text, with a
                            // trailing period, is also the dedupe key, so the same failure always
                            // yields the same id.
                            domain.last_failed_sync = dt.ToString("M/d/yyyy h:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo) + ".";
                            string notificationDomainId = domain.domainName + domain.last_failed_sync;
                            // ContainDomain both checks and records, so a notification goes out
                            // only on the first tick that sees a new failure time.
                            if (!ContainDomain(domain))
                            {
                                string messageText = string.Format("Domain '{0}' synchronization error on {1} {2} ", domain.domainName, domain.last_failed_sync, domain.last_error_message);
                                // This removes a Name: "<domain>" fragment from the error text so
                                // the domain name is not repeated.
                                messageText = messageText.Replace(string.Format(" Name: \"{0}\" ", domain.domainName), " ");
                                // The text is HTML-encoded before the link markup is appended, so
                                // only the details link renders as HTML.
                                string messageStr = WebUtility.HtmlEncode(messageText) + "<a href='\\SettingServer'>&lt;details&gt;</a>";
                                NotificationHub.Notify(rootCredential, new PersistentNotification()
                                {
                                    Type = NotificationType.Error,
                                    Name = "SYNC_AD_DOMAIN",
                                    Data = new { id = notificationDomainId, message = messageStr }
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so the timer keeps firing.
                log.Error(ex);
            }
        }

        /// <summary>
        /// For example, the first error for domain A at time T adds A and returns false, the next
        /// tick with T returns true, and a later failure at T2 updates A's time and returns false
        /// once more.
        /// </summary>
        private bool ContainDomain(DomainInfo domain)
        {
            foreach (DomainInfo item in notificationDomains)
            {
                if (item.domainName == domain.domainName)
                {
                    if (item.last_failed_sync == domain.last_failed_sync) return true;

                    item.last_failed_sync = domain.last_failed_sync;
                    return false;
                }
            }
            // The DomainInfo instance itself is stored with its already reformatted
            // last_failed_sync, so later comparisons use the same format.
            notificationDomains.Add(domain);
            return false;
        }

        private NetworkCredential GetRootCredential(string userName, string password)
        {
            // Only the exact, case-sensitive name "root" produces a credential.
            if (userName == "root")
            {
                return GetUserCredential(userName, password);
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// These come from the JSON body; Password is RSA-encrypted text and Schedule is a JSON string
    /// that is parsed separately into ArtifactScheduleDetail.
    /// </summary>
    public class DomainParam
    {
        public string DomainName { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Schedule { get; set; }
    }
    public class AddDomainParam : DomainParam
    {
        /// <summary>
        /// When false, SaveDomainCreds keeps the decrypted credentials in the session; when true,
        /// it only drops any earlier session entry; the flag is also passed to the repository.
        /// </summary>
        public bool PersistCred { get; set; }
    }
}
