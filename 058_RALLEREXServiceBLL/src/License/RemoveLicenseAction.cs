/*
 * Removes a license for an administrator. InitActionParameters stores the identifier. Validate
 * rejects non-admins with Forbidden, and rejects a null identifier or an empty key or message with
 * BadRequest. DoProcess deletes the license through the DAL with UseSpecialUser set, then rebuilds
 * the cached current license type in LicenseUtil.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.License;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.License
{
    public class RemoveLicenseAction : BaseAction<object>
    {
        private LicenseIdenfier licenseId;

        private ILicenseDAL LicenseDAL { get; set; }

        [InjectionConstructor]
        public RemoveLicenseAction(ILicenseDAL licenseDAL)
        {
            LicenseDAL = licenseDAL;
        }

        public void InitActionParameters(LicenseIdenfier licenseId)
        {
            this.licenseId = licenseId;
        }

        protected override bool Validate()
        {
            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(
                    string.Format("Only user with Administrator role is allowed to add/delete license."),
                    HttpStatusCode.Forbidden);
            }

            if (licenseId == null || string.IsNullOrEmpty(licenseId.LicenseKey) || string.IsNullOrEmpty(licenseId.LicenseMessage))
            {
                throw new RALLEREXException(
                    string.Format("Please provide valid values for parameters 'license_key' and 'license_message'."),
                    HttpStatusCode.BadRequest);
            }

            return true;
        }

        protected override void DoProcess()
        {
            LicenseDAL.UseSpecialUser = true;
            // The refresh has to follow the removal. LicenseUtil recomputes the cached type from
            // the remaining licenses, so skipping it would leave CurrentLicenseType reporting a
            // license that no longer exists.
            LicenseDAL.RemoveLicense(this.licenseId);

            // trigger refresh CurrentLicenseType
            LicenseUtil.RefreshCurrentLicenseType();
        }
    }
}
