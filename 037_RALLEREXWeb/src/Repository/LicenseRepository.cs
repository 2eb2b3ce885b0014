/*
 * Wraps the license endpoints: listing installed licenses and enabled modules, adding and deleting
 * license keys, and reading the current license type. Lists are read from the utility service URI
 * through the authenticated JSON helper. Adds and deletes go to the main service URI with the
 * caller's credentials. The license type comes as plain text through the simple helper and is
 * cached in a static field shared by every instance, so it is fetched once and reused until
 * RefreshCurrentLicenseType reloads it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;
using System.Net;
using System.IO;

namespace RALLEREX.Web.Repository
{
    public class LicenseRepository : Repository
    {
        /// <summary>
        /// Shared cache for all instances, where null means not yet loaded. GetCurrentLicenseType
        /// never returns null, because ReadToEnd yields at least an empty string, so after the
        /// first load the getter stops calling the server.
        /// </summary>
        private static string _currentLicenseType = null;
        private static object _lockCurrentLicenseType = new object();
        public string LicenseServiceURI { get { return RallerexUtilServiceURI + "licenses"; } }
        public string LicenseServiceURIV2 { get { return RallerexServiceURI + "licenses"; } }
        public string LicenseEnabledModulesURI { get { return RallerexUtilServiceURI + "modules"; } }

        public string CurrentLicenseType
        {
            get
            {
                // The lock spans both the null check and the fetch, so concurrent first readers
                // cause only one request and the others wait for its result.
                lock (_lockCurrentLicenseType)
                {
                    if (_currentLicenseType == null)
                    {
                        _currentLicenseType = GetCurrentLicenseType();
                    }
                    return _currentLicenseType;
                }
            }

            private set
            {
                lock (_lockCurrentLicenseType)
                {
                    _currentLicenseType = value;
                }
            }
        }

        /// <summary>
        /// The fetch runs before the setter takes the lock, so readers keep getting the old cached
        /// type until the new one is swapped in.
        /// </summary>
        public void RefreshCurrentLicenseType()
        {
            CurrentLicenseType = GetCurrentLicenseType();
        }

        public List<LicenseModel> List()
        {
            List<LicenseModel> Licenses = new List<LicenseModel>();
            var allJsonLicenses = AuthenticatedJsonRestHelper.Send(LicenseServiceURI).Body["licenses"];

            // Each element of the licenses array is turned back into JSON text and deserialized
            // into a LicenseModel.
            foreach (var jsonLicense in allJsonLicenses.ToList())
            {
                Licenses.Add((LicenseModel)JsonConvert.DeserializeObject(jsonLicense.ToString(), typeof(LicenseModel)));
            }

            return Licenses;
        }

        public List<string> ListEnabledModules()
        {
            List<string> enabledModules = new List<string>();
            var allModules = AuthenticatedJsonRestHelper.Send(LicenseEnabledModulesURI).Body["enabled_modules"];

            foreach (var jsonModule in allModules.ToList())
            {
                enabledModules.Add(jsonModule.ToString());
            }

            return enabledModules;
        }

        public void AddLicenses(string key, string message, NetworkCredential cred)
        {
            dynamic jObj = new JObject();
            jObj.license_key = key;
            jObj.license_message = message;
            AuthenticatedJsonRestHelper.Send(LicenseServiceURIV2, jObj, RequestMethod.POST, cred);
        }

        public bool Delete(string licenseKey, string licenseMessage, NetworkCredential cred)
        {
            dynamic jObj = new JObject();
            jObj.license_key = licenseKey;
            jObj.license_message = licenseMessage;
            JsonResponse getResponse = AuthenticatedJsonRestHelper.Send(LicenseServiceURIV2, jObj, RequestMethod.DELETE, cred);

            // A null response and any status other than 200 OK both report false.
            if (getResponse == null)
            {
                return false;
            }
            else
            {
                if (getResponse.Response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #region Private Methods

        private string GetCurrentLicenseType()
        {
            string currentLicenseType = "";
            var response = SimpleRestHelper.Send(LicenseServiceURI + "/current-license-type");
            var reader = new StreamReader(response.GetResponseStream());
            currentLicenseType = reader.ReadToEnd();
            reader.Close();
            return currentLicenseType;
        }
        #endregion Private Methods
    }
}
