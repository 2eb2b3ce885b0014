/*
 * Declares license storage: fetching the license list, adding or removing one license by
 * LicenseIdenfier, and reading the enabled modules.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.License;

namespace RALLEREXService.IDAL
{
    public interface ILicenseDAL : IConnectionInfo
    {
        /// <summary>
        /// 取出当前所有有效的License列表
        /// </summary>
        List<LicenseEntity> FetchLicenseList();

        /// <summary>
        /// 增加License
        /// </summary>
        void AddLicense(LicenseIdenfier licenseId);

        /// <summary>
        /// 减少License
        /// </summary>
        void RemoveLicense(LicenseIdenfier licenseId);

        EnabledModulesEntity GetEnabledModules();
    }
}
