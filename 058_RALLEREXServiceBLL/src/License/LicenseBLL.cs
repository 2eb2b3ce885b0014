/*
 * Facade over the license actions. Each method resolves its action from the Unity container,
 * passes any input through InitActionParameters, runs Process and returns Result where there is
 * one. Adding or removing a license also refreshes LicenseUtil's cached type, while
 * GetCurrentLicenseType recomputes the type instead of reading that cache.
 */
using RALLEREXService.Entity.License;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.License
{
    public class LicenseBLL : ILicenseBLL
    {
        public LicenseList ListLicenses()
        {
            var action = UnityIocHelper.DALInstance.GetService<ListLicensesAction>();
            action.Process();
            return action.Result;
        }

        public void AddLicense(LicenseIdenfier licenseId)
        {
            var action = UnityIocHelper.DALInstance.GetService<AddLicenseAction>();
            // The identifier must be stored before Process runs, because both Validate and
            // DoProcess read it from the action.
            action.InitActionParameters(licenseId);
            action.Process();
        }

        public void RemoveLicense(LicenseIdenfier licenseId)
        {
            var action = UnityIocHelper.DALInstance.GetService<RemoveLicenseAction>();
            action.InitActionParameters(licenseId);
            action.Process();
        }

        public string GetCurrentLicenseType()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetCurrentLicenseTypeAction>();
            action.Process();
            return action.Result;
        }

        public EnabledModulesEntity GetEnabledModules()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetEnabledModulesAction>();
            action.Process();
            return action.Result;
        }
    }
}
