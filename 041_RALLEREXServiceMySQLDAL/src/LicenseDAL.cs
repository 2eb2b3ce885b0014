/*
 * Reads, adds and removes licenses held by the hub and works out which modules are enabled.
 * FetchLicenseList maps the license view, then normalises each row: string fields pass through
 * Utils, the expiry becomes a UTC string with a far-future default, and a zero module flag becomes
 * the Pre27 default. GetEnabledModules ORs a base flag of 2 with the module flags of every license
 * that has not expired. It then lists module names for bits 2 and 4.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RALLEREXService.Common.Extensions;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.License;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public class LicenseDAL : BaseDAL, ILicenseDAL
    {
        public List<LicenseEntity> FetchLicenseList()
        {
            var sql = "select license_key as LicenseKey, " +
                "license_message as LicenseMessage, " +
                "license_number as LicenseNumber, " +
                "license_version as LicenseVersion, " +
                "license_type as LicenseType, " +
                "license_expiry as LicenseExpiry, " +
                "license_max_users as LicenseMaxUsers, " +
                "current_users as LicenseCurrentUsers, " +
                "license_max_servers as LicenseMaxServers, " +
                "license_modules as LicenseModulesFlag " +
                "from hub_get_license";
            var licenses = DBHelper.Query<LicenseEntity>(sql, null);
            
            // A null result is returned as it is, without normalising.
            if (licenses == null)
                return licenses;

            foreach(var license in licenses)
            {
                license.LicenseNumber = Common.Utils.GetStringValue(license.LicenseNumber);
                license.LicenseVersion = Common.Utils.GetStringValue(license.LicenseVersion);
                license.LicenseType = Common.Utils.GetStringValue(license.LicenseType);
                // A missing expiry is written as DateTime.MaxValue in the same
                // yyyy-MM-ddTHH:mm:ssZ form; any other value is converted to a UTC string.
                license.LicenseExpiry = (string.IsNullOrEmpty(license.LicenseExpiry))
                    ? DateTime.MaxValue.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.CurrentCulture)
                    : license.LicenseExpiry.ToUniversalTimeString(true);
                // Pre27License records that the raw flag was 0 before the next line replaces it
                // with LicenseConstants.Pre27ModulesFlag.
                license.Pre27License = license.LicenseModulesFlag == 0;
                license.LicenseModulesFlag = (license.LicenseModulesFlag == 0) ? LicenseConstants.Pre27ModulesFlag : license.LicenseModulesFlag;
                license.LicenseModules = new List<string>();
                // Only bit 4 is turned into a module name here; bit 2 is not listed, unlike in
                // GetEnabledModules.
                if ((license.LicenseModulesFlag & 4) != 0){
                    license.LicenseModules.Add(LicenseConstants.GetModuleName(4));
                }
            }
            
            return licenses;
        }
        
        public void AddLicense(LicenseIdenfier licenseId)
        {
            if (licenseId == null)
                return;

            var paramList = new Dictionary<string, object>();
            paramList.Add("license_key", licenseId.LicenseKey);
            paramList.Add("license_message", licenseId.LicenseMessage);
            DBHelper.CallStoredProcedure("hub_set_license", paramList);
        }
        
        public void RemoveLicense(LicenseIdenfier licenseId)
        {
            // Removal mirrors AddLicense: both key and message go to the drop procedure, and null
            // is ignored.
            if (licenseId == null)
                return;

            var paramList = new Dictionary<string, object>();
            paramList.Add("license_key", licenseId.LicenseKey);
            paramList.Add("license_message", licenseId.LicenseMessage);
            DBHelper.CallStoredProcedure("hub_drop_license", paramList);
        }

        public EnabledModulesEntity GetEnabledModules()
        {
            // The flag starts at 2, so bit 2 is enabled even when the view is empty or every
            // license has expired.
            var enabledModulesFlag = 2;
            string sqlLicense = @"select license_expiry, license_modules from hub_get_license";

            // Gather all currently enabled modules from all currently valid licenses in hub_get_license
            using(var conn = Connector.GetOpenConnection(true))
            {
                using(var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sqlLicense;
                    using(IDataReader dataReader = cmd.ExecuteReader())
                    {
                        while(dataReader.Read())
                        {
                            // A NULL expiry means the license has no end date and always counts.
                            DateTime expiry = (dataReader.IsDBNull(0)) ? DateTime.MaxValue : dataReader.GetDateTime(0);
                            // Only licenses whose expiry is before the current local time are
                            // skipped; one expiring exactly now still counts.
                            if (DateTime.Now > expiry)
                                continue;
                            
                            // A NULL module column falls back to the same Pre27 default that
                            // FetchLicenseList uses for a flag of 0.
                            int modulesFlag = (dataReader.IsDBNull(1)) ? LicenseConstants.Pre27ModulesFlag : dataReader.GetInt32(1);

                            // For example, valid licenses with flags 4 and 2 give 2|4|2 = 6, and
                            // both module names are listed.
                            enabledModulesFlag |= modulesFlag;
                        }
                    }
                }
            }

            List<string> enabledModules = new List<string>();
            // Only bits 2 and 4 map to names; other bits stay in EnabledModulesFlag but add no
            // name.
            if ((enabledModulesFlag & 2) != 0)
            {
                enabledModules.Add(LicenseConstants.GetModuleName(2));
            }
            if ((enabledModulesFlag & 4) != 0)
            {
                enabledModules.Add(LicenseConstants.GetModuleName(4));
            }

            return new EnabledModulesEntity() {
                EnabledModulesFlag = enabledModulesFlag,
                EnabledModules = enabledModules
            };
        }
    }
}
