/*
 * Returns the current license type as LicenseUtil computes it from the license list on every call,
 * rather than reading its cached CurrentLicenseType.
 */
using Unity.Attributes;

namespace RALLEREXService.BLL.License
{
    public class GetCurrentLicenseTypeAction : BaseAction<string>
    {
        [InjectionConstructor]
        public GetCurrentLicenseTypeAction()
        {
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            Result = LicenseUtil.GetCurrentLicenseType();
        }
    }
}
