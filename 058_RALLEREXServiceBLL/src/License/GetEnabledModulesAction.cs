/*
 * Fetches the enabled-modules entity directly from the license DAL with UseSpecialUser set. It
 * takes no parameters, and its Validate adds no checks of its own.
 */
using RALLEREXService.Entity.License;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.License
{
    public class GetEnabledModulesAction : BaseAction<EnabledModulesEntity>
    {
        private ILicenseDAL LicenseDAL { get; set; }

        [InjectionConstructor]
        public GetEnabledModulesAction(ILicenseDAL licenseDAL)
        {
            LicenseDAL = licenseDAL;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            LicenseDAL.UseSpecialUser = true;
            Result = LicenseDAL.GetEnabledModules();
        }
    }
}
