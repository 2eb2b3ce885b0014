/*
 * Behind BLLAccess.LicenseBLL; add and remove both take a LicenseIdenfier, and the current type is
 * a string.
 */
using RALLEREXService.Entity.License;

namespace RALLEREXService.IBLL
{
    public interface ILicenseBLL
    {
        LicenseList ListLicenses();

        void AddLicense(LicenseIdenfier licenseId);

        void RemoveLicense(LicenseIdenfier licenseId);

        string GetCurrentLicenseType();

        EnabledModulesEntity GetEnabledModules();
    }
}
