/*
 * Derives license state from the stored license list. The current type is cached in a static field
 * under a lock: it is computed lazily on first read and replaced by RefreshCurrentLicenseType.
 * GetCurrentLicenseType sorts licenses by HigherPriority and picks the first non-INVALID type.
 * ResolveLicenseSummary applies the same ranking to flag the primary Base and Data Connectivity
 * licenses.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using RALLEREXService.Entity.License;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.License
{
    public class LicenseUtil
    {
        #region Current License Type

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Current license type
        /// </summary>
        public static string CurrentLicenseType 
        {
            get
            {
                // Initialization happens inside the lock, so concurrent first readers compute the
                // value only once; after that the cached value is returned until a refresh
                // replaces it.
                lock (_lockCurrentLicenseType)
                {
                    if (_currentLicenseType == null)
                    {
                        _currentLicenseType = GetCurrentLicenseType();
                        log.InfoFormat("Init current license type: [{0}]", _currentLicenseType);
                    }
                    return _currentLicenseType;
                }
            }
            private set
            {
                lock (_lockCurrentLicenseType)
                {
                    _currentLicenseType = value;
                    log.InfoFormat("Refresh current license type: [{0}]", _currentLicenseType);
                }
            }
        }

        /// <summary>
        /// Refresh current license type by latest license list.
        /// </summary>
        public static void RefreshCurrentLicenseType()
        {
            // The new value is computed before the setter takes the lock, so the license list is
            // fetched without holding it and only the assignment is serialized.
            CurrentLicenseType = GetCurrentLicenseType();
        }

        /// <summary>
        /// Null means the value has not been computed yet; the getter fills it on first access.
        /// </summary>
        private static string _currentLicenseType = null;
        private static object _lockCurrentLicenseType = new object();

        #endregion

        #region License Comparer

        /// <summary>
        /// Implements LicenseComparer
        /// </summary>
        private class LicenseComparer : System.Collections.Generic.IComparer<LicenseEntity>
        {
            /// <summary>
            /// HigherPriority(x, y) is true when y outranks x, and then x is reported as greater.
            /// An ascending sort therefore puts the highest-ranked license first; for example, a
            /// license expiring later than x moves ahead of it.
            /// </summary>
            public int Compare(LicenseEntity x, LicenseEntity y)
            {
                if (HigherPriority(x, y))
                    return 1;
                else
                    return -1;
            }
        }

        #endregion

        /// <summary>
        /// Enum.Parse is case-sensitive and throws for a string that names no LicenseType member;
        /// only the EXPIRED type counts as expired.
        /// </summary>
        public static bool Expired(LicenseEntity license)
        {
            LicenseType licenseType = (LicenseType)System.Enum.Parse(typeof(LicenseType), license.LicenseType);

            return LicenseType.EXPIRED == licenseType;
        }


        /// <summary>
        /// Returns true when a license flagged DataConnectivityPrimary is unexpired.
        /// ResolveLicenseSummary sets that flag only on the top-ranked Data Connectivity license,
        /// so an unexpired lower-ranked one does not produce true on its own.
        /// </summary>
        public static bool HasActiveConnectivityLicense(ILicenseDAL licenseDAL)
        {
            bool bHasActive = false;

            var licenses = licenseDAL.FetchLicenseList();
            ResolveLicenseSummary(licenses);

            foreach (var each in licenses)
            {
                if (each.DataConnectivityPrimary && !Expired(each))
                {
                    bHasActive = true;
                    break;
                }
            }

            return bHasActive;
        }

        /// <summary>
        /// Makes a single pass that keeps the best-ranked license so far for each module. Because
        /// HigherPriority returns true against a null holder, the first license carrying a module
        /// becomes the initial candidate. Only the final winners have their flags set; flags on
        /// other licenses are left unchanged.
        /// </summary>
        private static void ResolveLicenseSummary(List<LicenseEntity> licenses)
        {
            LicenseEntity basePrimaryLicense = null;
            LicenseEntity dataConnectivityPrimaryLicense = null;

            if (licenses != null && licenses.Any())
            {
                foreach (var license in licenses)
                {
                    // special handling for version '2.X' licenses, as they always cover 'Base' and 'Data Connectivity' modules.
                    if (license.LicenseVersion == "2.X")
                    {
                        license.LicenseModules = new List<string> { "Base", "Data Connectivity" };
                    }

                    LicenseType licenseType = (LicenseType)System.Enum.Parse(typeof(LicenseType), license.LicenseType);

                    var modules = license.LicenseModules;
                    if (modules != null)
                    {
                        if (modules.Contains("Base"))
                        {
                            if (HigherPriority(basePrimaryLicense, license))
                            {
                                basePrimaryLicense = license;
                            }
                        }

                        if (modules.Contains("Data Connectivity"))
                        {
                            if (HigherPriority(dataConnectivityPrimaryLicense, license))
                            {
                                dataConnectivityPrimaryLicense = license;
                            }
                        }
                    }
                }
            }

            if (basePrimaryLicense != null)
            {
                basePrimaryLicense.BasePrimary = true;
            }

            if (dataConnectivityPrimaryLicense != null)
            {
                dataConnectivityPrimaryLicense.DataConnectivityPrimary = true;
            }
        }

        /// <summary>
        /// Returns true when license2 should replace license1. A null license1 always loses and a
        /// null license2 never wins. Between two non-trial licenses, the later LicenseExpiry wins;
        /// on equal expiry, the one with more servers wins. For example, with 5 and 10 servers, (5,
        /// 10) gives true and (10, 5) gives false.
        /// </summary>
        private static bool HigherPriority(LicenseEntity license1, LicenseEntity license2)
        {
            if (license1 == null)
                return true;

            if (license2 == null)
                return false;

            LicenseType type1 = (LicenseType)System.Enum.Parse(typeof(LicenseType), license1.LicenseType);
            LicenseType type2 = (LicenseType)System.Enum.Parse(typeof(LicenseType), license2.LicenseType);

            // Trial licenses rank above non-trial ones. Between two trials only LicenseMaxServers
            // counts, and license2 must have strictly more servers to win, so a tie keeps
            // license1.
            if (type1 == LicenseType.TRIAL && type2 == LicenseType.TRIAL)
            {
                // TRIAL with more servers
                return (license2.LicenseMaxServers - license1.LicenseMaxServers) > 0;
            }
            else if (type1 == LicenseType.TRIAL)
            {
                return false;
            }
            else if (type2 == LicenseType.TRIAL)
            {
                return true;
            }

            // An expiry string that DateTime.Parse rejects under the current culture goes to the
            // catch, is logged, and the method falls through to false, so license1 keeps its rank.
            try
            {
                DateTime expiry1 = DateTime.Parse(license1.LicenseExpiry);
                DateTime expiry2 = DateTime.Parse(license2.LicenseExpiry);

                if (DateTime.Compare(expiry2, expiry1) > 0)
                {
                    return true;
                }
                else if (DateTime.Compare(expiry2, expiry1) == 0)
                {
                    return (license2.LicenseMaxServers - license1.LicenseMaxServers) > 0;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Gets the current license type.
        /// </summary>
        /// <returns>String Value of license type.</returns>
        public static string GetCurrentLicenseType()
        {
            string licenseType = "";
            LicenseList licenseList = BLLAccess.LicenseBLL.ListLicenses();
            // Every call fetches the list again; only CurrentLicenseType keeps the outcome between
            // calls.
            if (licenseList == null || licenseList.Licenses == null || licenseList.Licenses.Count == 0)
            {
                return licenseType;
            }

            // sort licenseList based on "trial, permanent, expiry and maxservers key attribute"
            licenseList.Licenses.Sort(new LicenseComparer());
            // After sorting, the first license whose type is not INVALID (ignoring case) decides
            // the result, with the first letter upper-cased and the rest lower-cased, so TRIAL
            // becomes Trial.
            for (int i = 0; i < licenseList.Count; i++)
            {
                var thisLicenseType = licenseList.Licenses[i].LicenseType;
                if (!thisLicenseType.Equals("INVALID",StringComparison.OrdinalIgnoreCase))
                {
                    licenseType = thisLicenseType[0].ToString().ToUpper() + thisLicenseType.Substring(1).ToLower();
                    return licenseType;
                }
            }

            // When the loop finds only INVALID types, the top-ranked type is title-cased with the
            // current culture, which gives Invalid.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(licenseList.Licenses[0].LicenseType.ToLower(CultureInfo.InvariantCulture));
        }
    }
}
